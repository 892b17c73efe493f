/// <summary>
/// An audio module that answers the events of its filter the moment they are due (the audio system hands them over
/// at their DSP time) by playing its sample. An environment creates its modules from its loadout and activates them;
/// a module hears only the events of its environment.
/// </summary>
public abstract class ImmediateAudioModule
{
	protected AudioEventFilter filter;
	protected string sampleName;
	protected bool isImportant;
	protected float gain;
	protected float pan;
	protected string moduleName;
	protected float pitch;

	protected ImmediateAudioModule(AudioEventFilter filter, string sampleName, bool isImportant, float gain, float pan, string moduleName, float pitch)
	{
		this.filter = filter;
		this.sampleName = sampleName;
		this.isImportant = isImportant;
		this.gain = gain;
		this.pan = pan;
		this.moduleName = moduleName;
		this.pitch = pitch;
	}

	protected AudioEnvironment Environment { get; private set; }

	/// <summary>
	/// The module's handlers while it is active, else null.
	/// </summary>
	protected AudioEventListener EventListener { get; private set; }

	public void Activate(AudioEnvironment environment)
	{
		if (EventListener != null)
		{
			return;
		}
		Environment = environment;
		EventListener = new AudioEventListener(environment);
		AddEventListeners();
		AudioSystem.Instance.AddListener(EventListener);
	}

	protected virtual void AddEventListeners()
	{
		EventListener.Add(OnAudioEvent, filter);
	}

	public virtual void Deactivate()
	{
		if (EventListener != null)
		{
			AudioSystem.Instance.RemoveListener(EventListener);
			EventListener = null;
		}
	}

	protected abstract void OnAudioEvent(AudioEvent audioEvent);
}
