using System.Text;

// Developer overlay: one train (tapped in the city) and what it carries.
public class DevTrainView : DevView
{
	public static readonly DevTrainView Instance = new DevTrainView();

	public Train Train { get; set; }

	protected override void Describe(StringBuilder text)
	{
		text.AppendLine("TRAINS");
		if (Train == null)
		{
			text.AppendLine("Tap a train");
			return;
		}

		text.AppendLine(Train.ToString());
		text.AppendLine("Direction: " + Train.Direction);
		text.AppendLine("Passengers: " + Train.PeepCount + " (free " + Train.FreePeepCapacity + ")");
		text.AppendLine("Stop: " + (Train.Stop == null ? "none" : Train.Stop.ToString()));
		text.AppendLine("Next train: " + Train.DistanceToNextTrain.ToString("0.0"));
	}
}
