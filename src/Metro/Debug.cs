namespace Metro
{
	/// <summary>
	/// The game's log: formatted messages and assertions, written through Unity's log.
	/// </summary>
	public static class Debug
	{
		// Nothing to set up: the messages go to Unity's log.
		public static void Awake()
		{
		}

		public static void Log(string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format(format, args));
		}

		public static void LogWarning(string format, params object[] args)
		{
			UnityEngine.Debug.LogWarning(Format(format, args));
		}

		public static void LogError(string format, params object[] args)
		{
			UnityEngine.Debug.LogError(Format(format, args));
		}

		public static void Assert(bool condition)
		{
			Assert(condition, "Assertion failed.");
		}

		public static void Assert(bool condition, string format, params object[] args)
		{
			if (!condition)
			{
				UnityEngine.Debug.LogError(Format(format, args));
			}
		}

		private static string Format(string format, object[] args)
		{
			return (args == null || args.Length == 0) ? format : string.Format(format, args);
		}
	}
}
