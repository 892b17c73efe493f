using System.Text;

// Developer overlay: the audio system's clock and pulse.
public class DevAudioView : DevView
{
	public static readonly DevAudioView Instance = new DevAudioView();

	protected override void Describe(StringBuilder text)
	{
		AudioSystem audio = AudioSystem.Instance;
		text.AppendLine("AUDIO");
		text.AppendLine("Running: " + audio.IsRunning);
		text.AppendLine("DSP time: " + audio.DspTime.ToString("0.000"));
		text.AppendLine("Pulse latency: " + audio.PulseLatency.ToString("0.000"));
	}
}
