// Stand-in for GoKit's tweens (Prime31.GoKit, outside code): AbstractGoTween, GoTween and GoTweenState.
// A GoTween sets named properties or fields of its target (float, int, Color, Color32) by reflection,
// eased from the values they have when it starts (after its delay) to the config's end values.
using System;
using System.Reflection;
using UnityEngine;

namespace Prime31.GoKit
{
	public enum GoTweenState
	{
		Running,
		Paused,
		Complete,
		Destroyed,
	}

	public abstract class AbstractGoTween
	{
		private Action<AbstractGoTween> onCompleteHandler;
		// Local clock, delay included; runs at timeScale.
		protected float time;

		public GoTweenState state { get; internal set; } = GoTweenState.Paused;
		public float duration { get; protected set; }
		public float delay { get; protected set; }
		public float timeScale { get; set; } = 1.0f;
		public int completedIterations { get; private set; }

		// Time run since the delay ended.
		public float totalElapsedTime
		{
			get { return Math.Clamp(time - delay, 0.0f, duration); }
		}

		// Called when the tween ends, not when it is destroyed.
		public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
		{
			onCompleteHandler = onComplete;
		}

		public void play()
		{
			Go.addTween(this);
		}

		// Stops the tween where it is; no complete handler runs.
		public void destroy()
		{
			state = GoTweenState.Destroyed;
			Go.removeTween(this);
		}

		internal void update(float deltaTime)
		{
			goTo(time + deltaTime * timeScale);
		}

		// Moves the tween to the given local time (run by Go, or by the flow or chain holding it).
		internal abstract void goTo(float newTime);

		internal abstract void destroyTweensWithTarget(object target);

		protected virtual void complete()
		{
			state = GoTweenState.Complete;
			completedIterations++;
			onCompleteHandler?.Invoke(this);
		}
	}

	public class GoTween : AbstractGoTween
	{
		private readonly GoTweenProperty[] properties;
		private readonly Func<float, float, float, float, float> ease;
		private readonly Action<AbstractGoTween> onStartHandler;
		private readonly Action<AbstractGoTween> onConfigCompleteHandler;
		private bool started;

		internal object target { get; }

		public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
		{
			this.target = target;
			this.duration = duration;
			delay = config.delay;
			ease = GoEase.Function(config.easeType);
			onStartHandler = config.onStartHandler;
			onConfigCompleteHandler = config.onCompleteHandler;
			properties = new GoTweenProperty[config.properties.Count];
			for (int i = 0; i < properties.Length; i++)
			{
				properties[i] = new GoTweenProperty(target, config.properties[i]);
			}
			setOnCompleteHandler(onComplete);
		}

		internal override void goTo(float newTime)
		{
			time = newTime;
			if (time < delay || state == GoTweenState.Complete || state == GoTweenState.Destroyed)
			{
				return;
			}
			if (!started)
			{
				started = true;
				state = GoTweenState.Running;
				foreach (GoTweenProperty property in properties)
				{
					property.Prepare();
				}
				onStartHandler?.Invoke(this);
			}
			if (totalElapsedTime >= duration)
			{
				foreach (GoTweenProperty property in properties)
				{
					property.Apply(1.0f);
				}
				complete();
				return;
			}
			float factor = ease(totalElapsedTime, 0.0f, 1.0f, duration);
			foreach (GoTweenProperty property in properties)
			{
				property.Apply(factor);
			}
		}

		internal override void destroyTweensWithTarget(object target)
		{
			if (this.target == target)
			{
				destroy();
			}
		}

		protected override void complete()
		{
			onConfigCompleteHandler?.Invoke(this);
			base.complete();
		}
	}

	// One tweened property or field of a target: its end value is given as float, int, Color or Color32
	// and converted to the member's own type; the value is eased channel by channel.
	internal sealed class GoTweenProperty
	{
		private readonly object target;
		private readonly GoTweenConfig.Property config;
		private readonly PropertyInfo property;
		private readonly FieldInfo field;
		private readonly Type type;
		private float[] from;
		private float[] to;

		internal GoTweenProperty(object target, GoTweenConfig.Property config)
		{
			this.target = target;
			this.config = config;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null && property == null && field == null; t = t.BaseType)
			{
				property = t.GetProperty(config.name, flags);
				field = property == null ? t.GetField(config.name, flags) : null;
			}
			if (property == null && field == null)
			{
				throw new ArgumentException("GoKit: " + target.GetType().Name + " has no property or field \"" + config.name + "\"");
			}
			type = property != null ? property.PropertyType : field.FieldType;
		}

		// Reads the start value; a relative end value is added to it.
		internal void Prepare()
		{
			from = Channels(property != null ? property.GetValue(target) : field.GetValue(target));
			to = Channels(config.endValue);
			if (config.isRelative)
			{
				for (int i = 0; i < to.Length; i++)
				{
					to[i] += from[i];
				}
			}
		}

		internal void Apply(float factor)
		{
			float[] channels = new float[from.Length];
			for (int i = 0; i < channels.Length; i++)
			{
				channels[i] = factor == 1.0f ? to[i] : from[i] + (to[i] - from[i]) * factor;
			}
			object value = Value(channels);
			if (property != null)
			{
				property.SetValue(target, value);
			}
			else
			{
				field.SetValue(target, value);
			}
		}

		private float[] Channels(object value)
		{
			if (type == typeof(Color))
			{
				Color c = value is Color32 c32 ? (Color) c32 : (Color) value;
				return new[] { c.r, c.g, c.b, c.a };
			}
			if (type == typeof(Color32))
			{
				Color32 c = value is Color color ? (Color32) color : (Color32) value;
				return new float[] { c.r, c.g, c.b, c.a };
			}
			return new[] { Convert.ToSingle(value) };
		}

		private object Value(float[] channels)
		{
			if (type == typeof(Color))
			{
				return new Color(channels[0], channels[1], channels[2], channels[3]);
			}
			if (type == typeof(Color32))
			{
				return new Color32(Byte(channels[0]), Byte(channels[1]), Byte(channels[2]), Byte(channels[3]));
			}
			if (type == typeof(int))
			{
				return (int) Math.Round(channels[0]);
			}
			return channels[0];
		}

		private static byte Byte(float channel)
		{
			return (byte) Math.Clamp(Math.Round(channel), 0, 255);
		}
	}
}
