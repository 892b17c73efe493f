/// <summary>
/// IsRatingDialogSupported returns false because the native check returns 0, and
/// DisplayRatingDialog does nothing.
/// </summary>
public class GameRatingDialogAPI
{
    static private int NativeIsRatingDialogSupported ()
    {
        return 0;
    }

    public static void DisplayRatingDialog ()
    {
        
    }

    public static bool IsRatingDialogSupported ()
    {
        return NativeIsRatingDialogSupported () == 0 ? false : true;
    }
}
