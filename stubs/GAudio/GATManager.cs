// Stand-in for G-Audio's GATManager and GATPlayer (outside code: the sample player that mixes the game's sounds
// on the sound card). It plays nothing: the player keeps the latest samples it is given.
using System.Collections.Generic;

namespace GAudio
{
	public static class GATManager
	{
		public static readonly GATPlayer DefaultPlayer = new GATPlayer();
	}

	public class GATPlayer
	{
		private const int MaxKeptSamples = 256;

		private readonly List<AudioSample> samples = new List<AudioSample>();

		/// The samples given to play, oldest first (the latest 256).
		public IList<AudioSample> Samples
		{
			get { return samples; }
		}

		public void Play(AudioSample sample)
		{
			if (samples.Count == MaxKeptSamples)
			{
				samples.RemoveAt(0);
			}
			samples.Add(sample);
		}
	}
}
