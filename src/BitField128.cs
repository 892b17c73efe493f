// A set of up to 128 small ids as a value (copying it copies the set): the stations a route search has visited.
public struct BitField128
{
	private ulong low;
	private ulong high;

	public void Clear()
	{
		low = 0;
		high = 0;
	}

	public void SetBit(int index, bool value)
	{
		ulong mask = 1UL << (index & 63);
		if (index < 64)
		{
			low = value ? (low | mask) : (low & ~mask);
		}
		else
		{
			high = value ? (high | mask) : (high & ~mask);
		}
	}

	public bool IsBitSet(int index)
	{
		ulong mask = 1UL << (index & 63);
		return ((index < 64 ? low : high) & mask) != 0;
	}
}
