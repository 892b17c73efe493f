using System.Collections.Generic;
using Xunit;

// UI.Label (src/Content/Scripts/UI/Label.cs) shows the text of its string key from the English table
// that ships in Resources/Strings, through LocaleDatabase and FontDatabase.
public class UITests
{
	public UITests()
	{
		LocaleDatabase.Instance.Load();
	}

	[Fact]
	public void LabelShowsTheEnglishTextOfItsStringId()
	{
		UI.Label label = new UI.Label(null, StringId.PLAY, FontDatabase.Helvetica45Bold, UI.Constants.BLACK, UI.TextJustification.DontBreak, -1, 0);
		Assert.Equal("Play", label.GetText());
		Assert.Equal("Helvetica-Bold45", label.font.name);
		Assert.True(label.textRect.width > 0);

		label.StringKey = StringId.LONDON;
		Assert.Equal("London", label.GetText());
	}

	[Fact]
	public void KeysFillTheirParametersAndPickTheirPluralForm()
	{
		Locale english = LocaleDatabase.Instance.CurrentLocale;
		Assert.Equal("en_US", english.Id);
		Assert.Equal("You get 3 new locomotives.", english.GetString(new StringKey(StringId.NEW_LOCOMOTIVE_BLURB, 3)).localString);
		Assert.Equal("You get a new locomotive.", english.GetString(new StringKey(StringId.NEW_LOCOMOTIVE_BLURB, 1)).localString);
		Dictionary<StringParameterId, string> parameters = new Dictionary<StringParameterId, string> { { StringParameterId.PERCENTILE, "5" } };
		Assert.Equal("Top 5%", english.GetString(new StringKey(StringId.TOP_PERCENTILE, parameters)).localString);
		Assert.Equal("Mon", english.GetString(english.GetDayLabel(0)).localString);
	}
}
