// Stand-in for HSLColor (outside code: a Unity community script): a colour as hue (degrees), saturation
// and lightness (0..1) with alpha, converted from and back to RGB.
using UnityEngine;

public struct HSLColor
{
	public float h;
	public float s;
	public float l;
	public float a;

	public HSLColor(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float delta = max - min;
		h = 0;
		s = 0;
		l = (max + min) / 2;
		a = color.a;
		if (delta > 0)
		{
			s = delta / (1 - Mathf.Abs(2 * l - 1));
			if (max == color.r)
			{
				h = 60 * (((color.g - color.b) / delta) % 6);
			}
			else if (max == color.g)
			{
				h = 60 * ((color.b - color.r) / delta + 2);
			}
			else
			{
				h = 60 * ((color.r - color.g) / delta + 4);
			}
			if (h < 0)
			{
				h += 360;
			}
		}
	}

	public Color ToRGBA()
	{
		float hue = ((h % 360) + 360) % 360;
		float lightness = Mathf.Clamp01(l);
		float chroma = (1 - Mathf.Abs(2 * lightness - 1)) * Mathf.Clamp01(s);
		float x = chroma * (1 - Mathf.Abs((hue / 60) % 2 - 1));
		float m = lightness - chroma / 2;
		float r = 0, g = 0, b = 0;
		if (hue < 60) { r = chroma; g = x; }
		else if (hue < 120) { r = x; g = chroma; }
		else if (hue < 180) { g = chroma; b = x; }
		else if (hue < 240) { g = x; b = chroma; }
		else if (hue < 300) { r = x; b = chroma; }
		else { r = chroma; b = x; }
		return new Color(r + m, g + m, b + m, a);
	}
}
