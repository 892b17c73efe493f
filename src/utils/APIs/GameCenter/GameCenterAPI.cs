/*
 * Exposes game-center login, achievement and leaderboard queries as bool or int results, with each
 * public method forwarding to a private GC-prefixed method of the same name. Bool arguments are
 * turned into 1 or 0 on the way in, and int results are turned back into bool by testing against
 * zero. The private methods ignore their arguments and return fixed values. As a result, start,
 * authentication, readiness, achievement and leaderboard requests report success, while entry
 * counts are zero, fetching an entry reports failure and recurring leaderboards are reported
 * unsupported. No state is kept between calls, so the order of calls does not matter.
 */
using System;
using System.Runtime.InteropServices;

public class GameCenterAPI
{
    //----------------------------------------------
    // CALLBACK DELEGATES
    //----------------------------------------------
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void LogDelegate (string logMessage);

    /// <summary>
    /// The Cdecl attribute fixes the calling convention used when this delegate is marshaled to an
    /// unmanaged function pointer, like the IntPtr parameters Start takes.
    /// </summary>
    [UnmanagedFunctionPointer (CallingConvention.Cdecl)]
    public delegate void FocusChangedDelegate (bool gameCenterHasFocus);

    //----------------------------------------------
    // INITIALIZATION
    //----------------------------------------------
    static private int GCStart (IntPtr logDelegate, IntPtr focusChangeDelegate, int autoAuthenticate, int useRecurringLeaderboards)
    {
        // Returns 1 whatever pointers or flags are passed, so Start reports true even with
        // IntPtr.Zero callbacks.
        return 1;
    }

    static private int GCAuthenticate ()
    {
        return 1;
    }

    static private int GCHasAttemptedAuthentication ()
    {
        // Returning 0 makes HasAttemptedAuthentication false while IsAuthenticated is true, so
        // callers must not infer one from the other.
        return 0;
    }

    static private int GCCanAuthenticate ()
    {
        return 1;
    }

    static private int GCIsAuthenticated ()
    {
        return 1;
    }

    static private int GCAreAchievementsReady ()
    {
        return 1;
    }

    static private int GCAreLeaderboardsReady ()
    {
        return 1;
    }

    public static bool Start (IntPtr logDelegate, IntPtr focusChangeDelegate, bool autoAuthenticate, bool useRecurringLeaderboards)
    {
        // The two flags become 1 or 0 for the int-based signature, and any nonzero result counts
        // as success.
        return GCStart (logDelegate, focusChangeDelegate, autoAuthenticate ? 1 : 0, useRecurringLeaderboards ? 1 : 0) != 0;
    }

    public static bool Authenticate ()
    {
        return GCAuthenticate () != 0;
    }

    public static bool HasAttemptedAuthentication ()
    {
        return GCHasAttemptedAuthentication () != 0;
    }

    public static bool CanAuthenticate ()
    {
        return GCCanAuthenticate () != 0;
    }

    public static bool IsAuthenticated ()
    {
        return GCIsAuthenticated () != 0;
    }

    public static bool AreAchievementsReady ()
    {
        return GCAreAchievementsReady () != 0;
    }

    public static bool AreLeaderboardsReady ()
    {
        return GCAreLeaderboardsReady () != 0;
    }

    //----------------------------------------------
    // ACHIEVEMENTS
    //----------------------------------------------
    static private int GCSetAchievement (string achievementId, int showBanner)
    {
        return 1;
    }

    static private int GCIsAchievementRequestFinished ()
    {
        return 1;
    }

    static private int GCGetAchievement (string achievementId)
    {
        return 1;
    }

    //----------------------------------------------
    // LEADERBOARDS
    //----------------------------------------------
    static private int GCSetLeaderboardScore (string leaderboardId, int score, int time)
    {
        return 1;
    }

    static private int GCRequestTopLeaderboardEntries (string leaderboardId, int weekOnly)
    {
        return 1;
    }

    static private int GCRequestFriendsLeaderboardEntries (string leaderboardId, int weekOnly)
    {
        return 1;
    }

    static private int GCRequestSurroundingLeaderboardEntries (string leaderboardId, long playerRank, int weekOnly)
    {
        return 1;
    }

    static private int GCRequestLocalLeaderboardEntry (string leaderboardId, int weekOnly)
    {
        return 1;
    }

    static private int GCGetLeaderboardEntryCount (string leaderboardId)
    {
        // Returns 0 for every leaderboard id, so GetLeaderboardEntryCount is always 0.
        return 0;
    }

    static private int GCIsLeaderboardRequestFinished ()
    {
        return 1;
    }

    static private int GCGetRetrievedLeaderboardEntryCount ()
    {
        // A retrieved count of 0 means a loop from 0 to this count fetches no entries.
        return 0;
    }

    static private int GCGetRetrievedLeaderboardEntry (int entryIndex, ref IntPtr id, ref IntPtr name, ref int score, ref long rank, ref int context, ref int isLocal, ref int isFriend)
    {
        // Returns 0 without writing to any ref argument, so the caller's values come back
        // unchanged.
        return 0;
    }

    static private int GCShowAchievementsView ()
    {
        return 1;
    }

    public static bool SetAchievement (string achievementId, bool showBanner)
    {
        return GCSetAchievement (achievementId, showBanner ? 1 : 0) != 0;
    }

    public static bool IsAchievementRequestFinished ()
    {
        return GCIsAchievementRequestFinished () != 0;
    }

    public static bool GetAchievement (string achievementId)
    {
        return GCGetAchievement (achievementId) != 0;
    }

    public static bool SetLeaderboardScore (string leaderboardId, int score, int time)
    {
        return GCSetLeaderboardScore (leaderboardId, score, time) != 0;
    }

    public static bool RequestTopLeaderboardEntries (string leaderboardId, bool weekOnly)
    {
        return GCRequestTopLeaderboardEntries (leaderboardId, weekOnly ? 1 : 0) != 0;
    }

    public static bool RequestFriendsLeaderboardEntries (string leaderboardId, bool weekOnly)
    {
        return GCRequestFriendsLeaderboardEntries (leaderboardId, weekOnly ? 1 : 0) != 0;
    }

    public static bool RequestSurroundingLeaderboardEntries (string leaderboardId, long playerRank, bool weekOnly)
    {
        return GCRequestSurroundingLeaderboardEntries (leaderboardId, playerRank, weekOnly ? 1 : 0) != 0;
    }

    public static int GetLeaderboardEntryCount (string leaderboardId)
    {
        return GCGetLeaderboardEntryCount (leaderboardId);
    }

    public static bool IsLeaderboardRequestFinished ()
    {
        return GCIsLeaderboardRequestFinished () != 0;
    }

    public static int GetRetrievedLeaderboardEntryCount ()
    {
        return GCGetRetrievedLeaderboardEntryCount ();
    }

    /// <summary>
    /// id and name are native pointers passed through untouched, while isLocal and isFriend are out
    /// bools built from int flags.
    /// </summary>
    public static bool GetRetrievedLeaderboardEntry (int entryIndex, ref IntPtr id, ref IntPtr name, ref int score, ref long rank, ref int context, out bool isLocal, out bool isFriend)
    {
        // Both flags start at 0 so the out bools have a value even when the private call leaves
        // them alone. Here it does, so the method returns false with isLocal and isFriend both
        // false.
        int intLocal = 0, intFriend = 0;
        int retval = GCGetRetrievedLeaderboardEntry (entryIndex, ref id, ref name, ref score, ref rank, ref context, ref intLocal, ref intFriend);
        isLocal = (intLocal != 0);
        isFriend = (intFriend != 0);
        return retval != 0;
    }

    public static bool ShowAchievementsView ()
    {
        return GCShowAchievementsView () != 0;
    }

    //----------------------------------------------
    // RECURRING LEADERBOARDS
    //----------------------------------------------
    static private int GCSupportsRecurringLeaderboards ()
    {
        // Returns 0, so SupportsRecurringLeaderboards is false even when Start was called with
        // useRecurringLeaderboards true.
        return 0;
    }

    public static bool SupportsRecurringLeaderboards ()
    {
        return GCSupportsRecurringLeaderboards () != 0;
    }
}
