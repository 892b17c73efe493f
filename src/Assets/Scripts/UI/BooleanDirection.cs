// Left or right (FAQInfoPanel's page drags).
public enum BooleanDirection
{
	Left,
	Right
}
