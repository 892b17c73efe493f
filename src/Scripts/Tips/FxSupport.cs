/// <summary>
/// Whether the compositing effects are known to work on this machine: Testing until a frame has been
/// drawn with them (Main.FutileUpdate), then Supported.
/// </summary>
public enum FxSupport
{
	Testing,
	Supported,
}
