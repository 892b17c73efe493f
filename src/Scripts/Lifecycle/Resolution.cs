using System.Collections.Generic;

namespace Metro
{
	/// <summary>
	/// A screen resolution the display offers. The list is read once from the display, smallest first (the last is
	/// the display's native resolution), and read again after the display changes.
	/// </summary>
	public class Resolution
	{
		private static List<Resolution> resolutions;

		public int Width { get; private set; }
		public int Height { get; private set; }

		private Resolution(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public static List<Resolution> GetResolutions()
		{
			if (resolutions == null)
			{
				resolutions = new List<Resolution>();
				foreach (UnityEngine.Resolution resolution in UnityEngine.Screen.resolutions)
				{
					resolutions.Add(new Resolution(resolution.width, resolution.height));
				}
			}
			return resolutions;
		}

		public static void ClearResolutions()
		{
			resolutions = null;
		}
	}
}
