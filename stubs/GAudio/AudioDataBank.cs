// Stand-in for the game's bank of sample buffers over G-Audio (outside code: a device). Samples are art and none
// ship, so no buffer is ever loaded and there is nothing to prune.
public static class AudioDataBank
{
	public static void PruneSampleBuffers()
	{
	}
}
