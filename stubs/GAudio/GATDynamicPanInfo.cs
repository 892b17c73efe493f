// Stand-in for G-Audio's GATDynamicPanInfo (outside code: the per-channel gains of a moving sound source, which
// its player applies while mixing). It keeps the player and the gains it is given.
namespace GAudio
{
	public class GATDynamicPanInfo
	{
		private readonly GATPlayer player;
		private readonly float[] channelGains = new float[2];

		public GATDynamicPanInfo(GATPlayer player, bool active)
		{
			this.player = player;
			Active = active;
		}

		public bool Active { get; set; }

		public void SetGainForChannel(float gain, int channel)
		{
			channelGains[channel] = gain;
		}
	}
}
