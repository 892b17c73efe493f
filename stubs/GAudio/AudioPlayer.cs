// Stand-in for the game's sample player over G-Audio (outside code: a device). PlayStatic and LoopStatic hand a
// sample to G-Audio's default player, which plays nothing; samples are art and none ship, so no sample buffer is
// loaded. A dspTime below 0 means now.
using UnityEngine;

public static class AudioPlayer
{
	public static AudioSample PlayStatic(string sampleName, bool isImportant, float pan, double dspTime, float gain, float pitch, double fadeInDuration)
	{
		return Play(new AudioSample(sampleName, isImportant, false, pan, dspTime, gain, pitch));
	}

	public static AudioSample LoopStatic(string sampleName, bool isImportant, float pan, double dspTime, double fadeInDuration, float gain, float pitch)
	{
		return Play(new AudioSample(sampleName, isImportant, true, pan, dspTime, gain, pitch));
	}

	private static AudioSample Play(AudioSample sample)
	{
		GAudio.GATManager.DefaultPlayer.Play(sample);
		return sample;
	}
}

// A sample handed to the player, as it was given; fading out only notes when it stops.
public class AudioSample
{
	public AudioSample(string name, bool isImportant, bool isLooping, float pan, double dspTime, float gain, float pitch)
	{
		Name = name;
		IsImportant = isImportant;
		IsLooping = isLooping;
		Pan = pan;
		DspTime = dspTime < 0.0 ? AudioSettings.dspTime : dspTime;
		Gain = gain;
		Pitch = pitch;
		StopTime = -1.0;
	}

	public string Name { get; private set; }

	public bool IsImportant { get; private set; }

	public bool IsLooping { get; private set; }

	public float Pan { get; private set; }

	public double DspTime { get; private set; }

	public float Gain { get; private set; }

	public float Pitch { get; private set; }

	/// The DSP time at which the sample has faded out, or -1 while it plays on.
	public double StopTime { get; private set; }

	public void FadeOutAndStop(double fadeDuration)
	{
		StopTime = AudioSettings.dspTime + fadeDuration;
	}

	public void ScheduleFadeOut(double dspTime, double fadeDuration)
	{
		StopTime = dspTime + fadeDuration;
	}
}
