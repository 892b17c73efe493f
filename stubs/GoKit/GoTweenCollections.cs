// Stand-in for GoKit's tween collections (Prime31.GoKit, outside code): GoTweenFlow runs tweens from
// given start times, GoTweenChain one after another. The collection's clock drives its tweens; play()
// hands the collection to Go.
using System;
using System.Collections.Generic;

namespace Prime31.GoKit
{
	public abstract class AbstractGoTweenCollection : AbstractGoTween
	{
		private readonly List<(float start, AbstractGoTween tween)> items = new List<(float, AbstractGoTween)>();

		protected void add(float start, AbstractGoTween tween)
		{
			items.Add((start, tween));
			duration = Math.Max(duration, start + tween.delay + tween.duration);
		}

		internal override void goTo(float newTime)
		{
			time = newTime;
			foreach ((float start, AbstractGoTween tween) in items.ToArray())
			{
				if (isOver())
				{
					return;
				}
				if (time >= start)
				{
					tween.goTo(time - start);
				}
			}
			if (time >= duration && !isOver())
			{
				complete();
			}
		}

		private bool isOver()
		{
			return state == GoTweenState.Complete || state == GoTweenState.Destroyed;
		}

		internal override void destroyTweensWithTarget(object target)
		{
			foreach ((float start, AbstractGoTween tween) in items)
			{
				tween.destroyTweensWithTarget(target);
			}
		}
	}

	public class GoTweenFlow : AbstractGoTweenCollection
	{
		public void insert(float startTime, AbstractGoTween tween)
		{
			add(startTime, tween);
		}
	}

	public class GoTweenChain : AbstractGoTweenCollection
	{
		public void append(AbstractGoTween tween)
		{
			add(duration, tween);
		}

		public void appendDelay(float seconds)
		{
			duration += seconds;
		}
	}
}
