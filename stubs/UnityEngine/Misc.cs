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

	// No on-screen keyboard on this platform: isSupported is false and an opened keyboard never shows.
	public class TouchScreenKeyboard
	{
		public enum Status
		{
			Visible,
			Done,
			Canceled,
			LostFocus
		}

		public static bool isSupported { get { return false; } }

		public string text { get; set; }
		public bool active { get; set; }
		public Status status { get; private set; }

		private TouchScreenKeyboard(string text)
		{
			this.text = text;
			status = Status.LostFocus;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard(text);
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
