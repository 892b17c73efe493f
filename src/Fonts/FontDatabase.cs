/// <summary>
/// The fonts the UI draws with, by face and size. Main makes the database once the locales are loaded
/// and loads the fonts of the current locale once Futile has started.
/// </summary>
public class FontDatabase
{
	const string Helvetica = "Helvetica";
	const string HelveticaBold = "Helvetica-Bold";
	const string HelveticaNeue = "HelveticaNeue";
	const string HelveticaNeueBold = "HelveticaNeue-Bold";

	public static readonly Font Helvetica14 = Make(Helvetica, 14);
	public static readonly Font Helvetica15 = Make(Helvetica, 15);
	public static readonly Font Helvetica15Bold = Make(HelveticaBold, 15);
	public static readonly Font Helvetica18 = Make(Helvetica, 18);
	public static readonly Font Helvetica18Bold = Make(HelveticaBold, 18);
	public static readonly Font Helvetica19 = Make(Helvetica, 19);
	public static readonly Font Helvetica22 = Make(Helvetica, 22);
	public static readonly Font Helvetica22Bold = Make(HelveticaBold, 22);
	public static readonly Font Helvetica24 = Make(Helvetica, 24);
	public static readonly Font Helvetica24Bold = Make(HelveticaBold, 24);
	// Helvetica 24 with digits of even width, for columns of numbers.
	public static readonly Font Helvetica24D = Make("Helvetica-Digits", 24);
	public static readonly Font Helvetica28 = Make(Helvetica, 28);
	public static readonly Font Helvetica30Bold = Make(HelveticaBold, 30);
	public static readonly Font Helvetica38 = Make(Helvetica, 38);
	public static readonly Font Helvetica38Bold = Make(HelveticaBold, 38);
	public static readonly Font Helvetica40Bold = Make(HelveticaBold, 40);
	public static readonly Font Helvetica45 = Make(Helvetica, 45);
	public static readonly Font Helvetica45Bold = Make(HelveticaBold, 45);
	public static readonly Font Helvetica55Bold = Make(HelveticaBold, 55);
	public static readonly Font Helvetica60Bold = Make(HelveticaBold, 60);
	public static readonly Font Helvetica65Bold = Make(HelveticaBold, 65);
	public static readonly Font Helvetica72Bold = Make(HelveticaBold, 72);
	public static readonly Font Helvetica85Bold = Make(HelveticaBold, 85);
	public static readonly Font Helvetica90Bold = Make(HelveticaBold, 90);
	public static readonly Font Helvetica100Bold = Make(HelveticaBold, 100);
	public static readonly Font Helvetica110Bold = Make(HelveticaBold, 110);
	public static readonly Font HelveticaNeue18 = Make(HelveticaNeue, 18);
	public static readonly Font HelveticaNeue18Bold = Make(HelveticaNeueBold, 18);
	public static readonly Font HelveticaNeue22 = Make(HelveticaNeue, 22);
	public static readonly Font HelveticaNeue22Bold = Make(HelveticaNeueBold, 22);
	public static readonly Font HelveticaNeue24 = Make(HelveticaNeue, 24);
	public static readonly Font HelveticaNeue30 = Make(HelveticaNeue, 30);

	static readonly Font[] all = new Font[]
	{
		Helvetica14, Helvetica15, Helvetica15Bold, Helvetica18, Helvetica18Bold, Helvetica19, Helvetica22,
		Helvetica22Bold, Helvetica24, Helvetica24Bold, Helvetica24D, Helvetica28, Helvetica30Bold, Helvetica38,
		Helvetica38Bold, Helvetica40Bold, Helvetica45, Helvetica45Bold, Helvetica55Bold, Helvetica60Bold,
		Helvetica65Bold, Helvetica72Bold, Helvetica85Bold, Helvetica90Bold, Helvetica100Bold, Helvetica110Bold,
		HelveticaNeue18, HelveticaNeue18Bold, HelveticaNeue22, HelveticaNeue22Bold, HelveticaNeue24, HelveticaNeue30
	};

	/// <summary>
	/// Whether text is drawn a size up, for players who asked for larger text.
	/// </summary>
	public static bool UseBigFonts { get; set; }

	/// <summary>
	/// Makes the Futile fonts of the current locale, so that the first screen does not make them.
	/// </summary>
	public void LoadFonts()
	{
		Locale locale = LocaleDatabase.Instance.CurrentLocale;
		for (int i = 0; i < all.Length; i++)
		{
			all[i].GetFFont(locale);
		}
	}

	static Font Make(string face, int size)
	{
		return new Font(new UI.DynamicFont(face, size, new FTextParams()));
	}
}
