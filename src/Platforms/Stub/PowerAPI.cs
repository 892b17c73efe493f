/// <summary>
/// SetIdleTimerDisabled accepts a flag and has an empty body, so calling it changes nothing.
/// </summary>
public class PowerAPI
{
    public static void SetIdleTimerDisabled (bool enableTimer)
    {}
}
