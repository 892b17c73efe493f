/// <summary>
/// What happened in the UI, for the audio system to answer.
/// </summary>
public enum UIEventType
{
	None,
	Click,
	MouseDown,
	MouseUp,
	MouseOver,
	MouseOut,
	ButtonSecondary,
	CheckboxChecked,
	CheckboxUnchecked,
	ToggleOn,
	ToggleOff,
	Transition,
	ScreenTransitionIn,
	ScreenTransitionOut,
	PageSnap,
	CitySelected,
	CityButtonPressed,
	AlternateCityPressed,
	DogEarUp,
	DogEarDown,
	AssetPanelUp,
	AssetPanelDown,
	AssetPulse,
	AssetDetailLocked,
	AssetDetailUnlocked
}
