// Stand-in for GoKit's Go (Prime31.GoKit, outside code): the tween runner. Its one instance is a
// MonoBehaviour made on first use; the engine calls its Update every frame, and it moves every running
// tween on by Time.deltaTime.
//
// Names: the game calls GoKit both by global names (Go.to, new GoTweenConfig(), ...) and through aliases
// such as `using Go = Prime31.GoKit.Go;` (CityGrid.cs, CityLayer.cs). C# can't give one type two full
// names, and a type in the global namespace makes such an alias an error (CS0576, even from another
// assembly); a derived global class can't stand for an enum either. So the types live only in
// namespace Prime31.GoKit, and Game.csproj imports that namespace everywhere (`<Using Include="Prime31.GoKit" />`,
// i.e. `global using Prime31.GoKit;`): global names and aliases then name the very same types.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31.GoKit
{
	public class Go : MonoBehaviour
	{
		private static Go instance;
		private static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

		public static GoTween to(object target, float duration, GoTweenConfig config)
		{
			GoTween tween = new GoTween(target, duration, config);
			addTween(tween);
			return tween;
		}

		// Runs the tween (a GoTween, flow or chain) from the next frame on.
		public static void addTween(AbstractGoTween tween)
		{
			if (!instance)
			{
				instance = new GameObject("GoKit").AddComponent<Go>();
			}
			if (!tweens.Contains(tween))
			{
				tweens.Add(tween);
			}
			tween.state = GoTweenState.Running;
		}

		public static void removeTween(AbstractGoTween tween)
		{
			tweens.Remove(tween);
		}

		// Destroys every tween of the target, also those inside flows and chains (which go on with the rest).
		public static void killAllTweensWithTarget(object target)
		{
			foreach (AbstractGoTween tween in tweens.ToArray())
			{
				tween.destroyTweensWithTarget(target);
			}
		}

		private void Update()
		{
			foreach (AbstractGoTween tween in tweens.ToArray())
			{
				if (tween.state == GoTweenState.Running)
				{
					tween.update(Time.deltaTime);
				}
				if (tween.state == GoTweenState.Complete || tween.state == GoTweenState.Destroyed)
				{
					tweens.Remove(tween);
				}
			}
		}
	}
}
