// What a delegate walking the links of a line answers for each link: go on, stop here (found), or give up.
public enum LinkTraversalResult
{
	Continue,
	Success,
	Fallback
}
