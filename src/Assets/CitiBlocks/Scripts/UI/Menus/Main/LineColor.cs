// Line colour indexes the menu names: a UGC city's classic mode is shown in the sixth line colour
// (the index ModeScreen gives it).
public enum LineColor
{
	Ugc = 5
}
