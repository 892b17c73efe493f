// Stand-in for GoKit's GoTweenConfig and GoEaseType (Prime31.GoKit, outside code): what a tween sets
// (end values by property name), its easing, delay and start/complete handlers. A config can serve
// several tweens: each tween copies what it needs when it is made.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.GoKit
{
	public enum GoEaseType
	{
		Linear,
		SineIn,
		SineOut,
		SineInOut,
		QuadIn,
		QuadOut,
		QuadInOut,
		CubicIn,
		CubicOut,
		CubicInOut,
		CircIn,
		CircInOut,
		ExpoOut,
		ElasticOut,
		BackIn,
		BackOut,
	}

	public class GoTweenConfig
	{
		internal struct Property
		{
			public string name;
			public object endValue;
			public bool isRelative;
		}

		internal readonly List<Property> properties = new List<Property>();
		internal GoEaseType easeType = GoEaseType.Linear;
		internal float delay;
		internal Action<AbstractGoTween> onStartHandler;
		internal Action<AbstractGoTween> onCompleteHandler;

		public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
		{
			return prop(propertyName, endValue, isRelative);
		}

		public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
		{
			return prop(propertyName, endValue, isRelative);
		}

		public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
		{
			return prop(propertyName, endValue, isRelative);
		}

		public GoTweenConfig color32Prop(string propertyName, Color32 endValue, bool isRelative = false)
		{
			return prop(propertyName, endValue, isRelative);
		}

		public GoTweenConfig setEaseType(GoEaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public GoTweenConfig setDelay(float seconds)
		{
			delay = seconds;
			return this;
		}

		// Runs when a tween made from this config starts, after its delay.
		public GoTweenConfig onStart(Action<AbstractGoTween> onStart)
		{
			onStartHandler += onStart;
			return this;
		}

		// Runs when a tween made from this config ends, besides the tween's own complete handler.
		public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
		{
			onCompleteHandler += onComplete;
			return this;
		}

		private GoTweenConfig prop(string propertyName, object endValue, bool isRelative)
		{
			properties.Add(new Property { name = propertyName, endValue = endValue, isRelative = isRelative });
			return this;
		}
	}
}
