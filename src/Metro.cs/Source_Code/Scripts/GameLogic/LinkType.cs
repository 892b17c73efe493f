// The kind of a link. The code only stores it (Line.Type, Link.Type) and archives it as an int (LinkArchive); no named
// value is ever used, so the only value is the default one.
public enum LinkType
{
}
