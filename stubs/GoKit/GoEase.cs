// Stand-in for GoKit's easing functions (Prime31.GoKit, outside code): Robert Penner's easing equations,
// f(t, b, c, d) = value at time t of d, going from b by c. The game calls some directly; GoEase maps a
// GoEaseType to its function for tweens.
using System;

namespace Prime31.GoKit
{
	internal static class GoEase
	{
		internal static Func<float, float, float, float, float> Function(GoEaseType easeType)
		{
			switch (easeType)
			{
				case GoEaseType.SineIn: return GoEaseSinusoidal.EaseIn;
				case GoEaseType.SineOut: return GoEaseSinusoidal.EaseOut;
				case GoEaseType.SineInOut: return GoEaseSinusoidal.EaseInOut;
				case GoEaseType.QuadIn: return GoEaseQuadratic.EaseIn;
				case GoEaseType.QuadOut: return GoEaseQuadratic.EaseOut;
				case GoEaseType.QuadInOut: return GoEaseQuadratic.EaseInOut;
				case GoEaseType.CubicIn: return GoEaseCubic.EaseIn;
				case GoEaseType.CubicOut: return GoEaseCubic.EaseOut;
				case GoEaseType.CubicInOut: return GoEaseCubic.EaseInOut;
				case GoEaseType.CircIn: return GoEaseCircular.EaseIn;
				case GoEaseType.CircInOut: return GoEaseCircular.EaseInOut;
				case GoEaseType.ExpoOut: return GoEaseExponential.EaseOut;
				case GoEaseType.ElasticOut: return GoEaseElastic.EaseOut;
				case GoEaseType.BackIn: return GoEaseBack.EaseIn;
				case GoEaseType.BackOut: return GoEaseBack.EaseOut;
				default: return GoEaseLinear.EaseNone;
			}
		}
	}

	public static class GoEaseLinear
	{
		public static float EaseNone(float t, float b, float c, float d)
		{
			return c * t / d + b;
		}
	}

	public static class GoEaseSinusoidal
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			return -c * MathF.Cos(t / d * (MathF.PI / 2)) + c + b;
		}

		public static float EaseOut(float t, float b, float c, float d)
		{
			return c * MathF.Sin(t / d * (MathF.PI / 2)) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			return -c / 2 * (MathF.Cos(MathF.PI * t / d) - 1) + b;
		}
	}

	public static class GoEaseQuadratic
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t + b;
		}

		public static float EaseOut(float t, float b, float c, float d)
		{
			t /= d;
			return -c * t * (t - 2) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			t /= d / 2;
			if (t < 1)
			{
				return c / 2 * t * t + b;
			}
			t--;
			return -c / 2 * (t * (t - 2) - 1) + b;
		}
	}

	public static class GoEaseCubic
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t + b;
		}

		public static float EaseOut(float t, float b, float c, float d)
		{
			t = t / d - 1;
			return c * (t * t * t + 1) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			t /= d / 2;
			if (t < 1)
			{
				return c / 2 * t * t * t + b;
			}
			t -= 2;
			return c / 2 * (t * t * t + 2) + b;
		}
	}

	public static class GoEaseQuartic
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t * t + b;
		}
	}

	public static class GoEaseQuintic
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * t * t * t + b;
		}

		public static float EaseOut(float t, float b, float c, float d)
		{
			t = t / d - 1;
			return c * (t * t * t * t * t + 1) + b;
		}
	}

	public static class GoEaseCircular
	{
		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return -c * (MathF.Sqrt(1 - t * t) - 1) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			t /= d / 2;
			if (t < 1)
			{
				return -c / 2 * (MathF.Sqrt(1 - t * t) - 1) + b;
			}
			t -= 2;
			return c / 2 * (MathF.Sqrt(1 - t * t) + 1) + b;
		}
	}

	public static class GoEaseExponential
	{
		public static float EaseOut(float t, float b, float c, float d)
		{
			return t == d ? b + c : c * (-MathF.Pow(2, -10 * t / d) + 1) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			if (t == 0)
			{
				return b;
			}
			if (t == d)
			{
				return b + c;
			}
			t /= d / 2;
			if (t < 1)
			{
				return c / 2 * MathF.Pow(2, 10 * (t - 1)) + b;
			}
			t--;
			return c / 2 * (-MathF.Pow(2, -10 * t) + 2) + b;
		}
	}

	public static class GoEaseElastic
	{
		public static float EaseOut(float t, float b, float c, float d)
		{
			if (t == 0)
			{
				return b;
			}
			t /= d;
			if (t == 1)
			{
				return b + c;
			}
			float p = d * 0.3f;
			float s = p / 4;
			return c * MathF.Pow(2, -10 * t) * MathF.Sin((t * d - s) * (2 * MathF.PI) / p) + c + b;
		}
	}

	public static class GoEaseBack
	{
		private const float Overshoot = 1.70158f;

		public static float EaseIn(float t, float b, float c, float d)
		{
			t /= d;
			return c * t * t * ((Overshoot + 1) * t - Overshoot) + b;
		}

		public static float EaseOut(float t, float b, float c, float d)
		{
			t = t / d - 1;
			return c * (t * t * ((Overshoot + 1) * t + Overshoot) + 1) + b;
		}

		public static float EaseInOut(float t, float b, float c, float d)
		{
			float s = Overshoot * 1.525f;
			t /= d / 2;
			if (t < 1)
			{
				return c / 2 * (t * t * ((s + 1) * t - s)) + b;
			}
			t -= 2;
			return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
		}
	}
}
