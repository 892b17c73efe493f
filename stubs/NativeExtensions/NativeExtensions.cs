// Stand-in for NativeExtensions (outside code): the C# wrapper of the game's native plug-in, which isn't here.
// The window's part: one display (index 0), a window that is never being dragged; Screen.SetResolution does
// the resizing. The renderer's part draws nothing: the alpha fringe is not added (the geo keeps its triangles
// and counts) and geo sprites don't write into the render buffers.
using System;

public static class NativeExtensions
{
	public static void Start()
	{
	}

	public static void addAlphaFringe(IntPtr vertices, IntPtr fringeNormals, IntPtr alphas, ref int vertexCount,
									  IntPtr indices, ref int indexCount,
									  IntPtr pathPoints, int pathPointCount, int isLooping, int matchAlpha)
	{
	}

	public static void transformGeoSprite(IntPtr vertices, IntPtr normals, IntPtr colors, int vertexIndex,
										  IntPtr geoVertices, IntPtr geoFringeNormals, IntPtr geoAlphas, int geoVertexCount,
										  IntPtr geoIndices, int geoIndexCount,
										  float a, float b, float c, float d, float tx, float ty, float worldScaleRatio,
										  byte red, byte green, byte blue, byte alpha)
	{
	}

	public static int getActiveDisplayIndex()
	{
		return 0;
	}

	public static int getDisplayCount()
	{
		return 1;
	}

	public static bool getWindowMoving()
	{
		return false;
	}

	public static void setActiveDisplay(int displayIndex)
	{
	}

	public static void resizeWindow(int width, int height)
	{
	}
}
