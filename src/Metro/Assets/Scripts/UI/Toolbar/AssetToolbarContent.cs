using System;

/// <summary>
/// What a toolbar holds: the asset buttons, the line buttons, or both (one toolbar along the bottom).
/// </summary>
[Flags]
public enum AssetToolbarContent
{
	Asset = 1 << 0,
	Line = 1 << 1
}
