// What GifCaptureScreen asks of a GIF it shows and saves: the train loop (TrainLoopGif) or the timelapse (TimelapseGif).
public interface GifCapturer
{
	int FrameCount { get; }
	float GifDuration { get; }
	bool IsSaving { get; }
	void SetFrame(Game game, int frame);
	bool SaveGIF(Game game, string tag);
	float ProcessSave(Game game);
}
