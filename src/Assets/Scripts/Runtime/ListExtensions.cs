using System.Collections.Generic;

// Helpers on List used as a stack.
public static class ListExtensions
{
	// Removes and returns the last item of the list.
	public static T Pop<T>(this List<T> list)
	{
		int last = list.Count - 1;
		T item = list[last];
		list.RemoveAt(last);
		return item;
	}
}
