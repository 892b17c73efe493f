/// <summary>
/// The audio loadouts the cities play with (AudioSystem.Database). Only the type is declared here, for the timing
/// part of the audio system; its members (GetLoadout, LoadUgc) belong to the sound layer.
/// </summary>
public partial class AudioDatabase
{
}
