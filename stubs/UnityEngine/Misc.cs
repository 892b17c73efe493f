// Stand-in for small pieces of UnityEngine (outside code): AudioSettings.dspTime, TouchScreenKeyboard,
// UnityException, the SerializeField attribute, and AOT.MonoPInvokeCallbackAttribute.
using System;

namespace UnityEngine
{
	public static class AudioSettings
	{
		// The audio clock runs with real time.
		public static double dspTime
		{
			get { return Time.realtimeSinceStartupAsDouble; }
		}
	}

	public enum TouchScreenKeyboardType
	{
		EmailAddress = 7
	}

	// The on-screen keyboard: this platform doesn't offer one (isSupported is false), but one that is opened
	// shows until the host types into it (Host.TypeOnKeyboard), which finishes it.
	public class TouchScreenKeyboard
	{
		public enum Status
		{
			Visible,
			Done,
			Canceled,
			LostFocus
		}

		private static TouchScreenKeyboard open;

		public static bool isSupported { get { return false; } }

		public static bool visible { get { return open != null && open.active; } }

		public string text { get; set; }
		public bool active { get; set; }
		public Status status { get; private set; }

		private TouchScreenKeyboard(string text)
		{
			this.text = text;
			active = true;
			status = Status.Visible;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			open = new TouchScreenKeyboard(text);
			return open;
		}

		internal static void Type(string text)
		{
			if (visible)
			{
				open.text = text;
				open.status = Status.Done;
				open.active = false;
			}
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message)
			: base(message)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}
}
