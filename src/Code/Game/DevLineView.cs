using System.Text;

// Developer overlay: the city's lines, each with its links and trains.
public class DevLineView : DevView
{
	public static readonly DevLineView Instance = new DevLineView();

	public City City { get; set; }

	protected override void Describe(StringBuilder text)
	{
		text.AppendLine("LINES");
		if (City == null)
		{
			return;
		}

		for (int i = 0; i < City.LineCount; i++)
		{
			Line line = City.GetLine(i);
			if (line == null)
			{
				continue;
			}

			text.AppendLine(line.ToString());
			for (int j = 0; j < line.TrainCount; j++)
			{
				text.AppendLine("  " + line.GetTrain(j));
			}
		}
	}
}
