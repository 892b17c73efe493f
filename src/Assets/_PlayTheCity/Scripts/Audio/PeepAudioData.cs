/// <summary>
/// A passenger of the train an AudioEvent is about (AudioEvent.GetPeep), with the railcar that carries it; both
/// null when there is none.
/// </summary>
public struct PeepAudioData
{
	public PeepAudioData(Peep peep, Railcar railcar)
	{
		Peep = peep;
		Railcar = railcar;
	}

	public Peep Peep { get; private set; }

	public Railcar Railcar { get; private set; }
}
