/// <summary>
/// Whether merging another copy of saved data into ours changed anything.
/// </summary>
public enum MergeResult
{
    NoChanges,
    Changes,
}
