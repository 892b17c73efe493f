/// <summary>
/// A thing an anchored message points at (a station, a link): told when the message shows and hides,
/// so that it can mark itself as the message's target.
/// </summary>
public interface IMessageAnchor
{
	void OnMessageShow();

	void OnMessageHide();
}
