/// <summary>
/// What Main runs: the menu or a game. Main hands each frame and each change of the app's state to it.
/// </summary>
public interface IController
{
	void Release();
	void Update(float deltaTime);
	void LateUpdate(float deltaTime);
	void FixedUpdate(float deltaTime);
	void HandleThemeChanged();
	void HandleProfileChanged();
	void HandleGameArchivesChanged();
	void HandleOrientationChanged();
	void HandleResolutionChanged(int width, int height);
	void HandleApplicationResumed();
	void HandleApplicationPaused();
	void HandleApplicationLostFocus();
}
