/// <summary>
/// An object that shows localized text: LocaleDatabase tells it when the current locale changes.
/// </summary>
public interface ILocalized
{
	void HandleLocaleChanged(Locale newLocale);
}
