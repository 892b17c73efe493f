// Two values kept together (the tips' pair of anchored messages: TipSystem, ExtendLineTip, ...).
public class Pair<T, U>
{
	public Pair(T first, U second)
	{
		First = first;
		Second = second;
	}

	public T First { get; set; }

	public U Second { get; set; }
}
