// Stand-in for G-Audio's GATManager and GATPlayer (outside code: the sample player that mixes the game's sounds
// on the sound card). It plays nothing: as a device's output, the player logs each sample it is given.
namespace GAudio
{
	public static class GATManager
	{
		public static readonly GATPlayer DefaultPlayer = new GATPlayer();
	}

	public class GATPlayer
	{
		public void Play(AudioSample sample)
		{
			UnityEngine.Debug.Log("GATPlayer: playing " + sample.Name);
		}
	}
}
