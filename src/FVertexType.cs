using System;

// The attributes an FGeo's vertices carry; written as an int at the head of a geo in a stream (FGeo.ToStream).
[Flags]
public enum FVertexType
{
	POSITION = 1,
	NORMAL = 2,
	ALPHA = 4,
}
