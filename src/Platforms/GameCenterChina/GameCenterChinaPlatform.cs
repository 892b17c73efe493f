using System;
using AntiAddiction.StandAlone;
using UnityEngine;

/// <summary>
/// Game Center platform variant that sends profile login through the standalone anti-addiction SDK.
/// Every SDK result arrives in onAntiAddictionHandler.
/// </summary>
public class GameCenterChinaPlatform : GameCenterPlatform
{
    /// <summary>
    /// This is status text. Each callback overwrites it except 3001, which writes last3001Msg
    /// instead.
    /// </summary>
    public string callbackStatus = "None";
    public string last3001Msg = "No 3001 yet";

    public Action<int, string> onAntiAddictionResult;

    public override bool SupportsAntiAddictionProfiles
    {
        get { return true; }
    }

    public override bool SupportsSocialMediaLinks
    {
        get { return false; }
    }

    private bool reachedTimeLimit;

    private AntiAddictionConfig config;

    public override bool Start()
    {
        // Subscribe before init. init receives the delegate instance as it is at this moment, and
        // a later += builds a new delegate the SDK never sees.
        onAntiAddictionResult += onAntiAddictionHandler;
        AntiAddiction.StandAlone.AntiAddiction.init(onAntiAddictionResult);
        AntiAddiction.StandAlone.AntiAddiction.saveBizIdAndSku("YOUR_BIZ_ID", "YOUR_SKU");

        config = new AntiAddictionConfig.Builder()
            .UseSdkRealName(true) //use the sdk RealName function
            .UseSdkPaymentLimit(true) //use the sdk Payment function
            .UseSdkOnlineTimeLimit(true) //use the sdk OnlineTime function
            .ShowSwitchAccountButton(false) //show SwitchAccount buttom, default false
            .Build();
        AntiAddiction.StandAlone.AntiAddiction.fuctionConfig(config);

        AntiAddiction.StandAlone.AntiAddiction.closeCheckID(); //closeCheckID, default AntiAddictionUserType Child

        return base.Start();
    }

    public override void OnActiveChange(bool isActive)
    {
        base.OnActiveChange(isActive);
        if (isActive)
        {
            AntiAddiction.StandAlone.AntiAddiction.onResume();
        }
        else
        {
            AntiAddiction.StandAlone.AntiAddiction.onStop();
        }
    }

    public void OpenAntiAddictionLogin()
    {
        AntiAddiction.StandAlone.AntiAddiction.openRealName();
    }

    public override void AntiAddictionLogout()
    {
        AntiAddiction.StandAlone.AntiAddiction.logout();
    }

    public override void OnAntiAddictionProfileLogin(string aaProfileId)
    {
        // Cleared on each login so that 3001 callbacks are handled again after an earlier session
        // hit its time limit.
        reachedTimeLimit = false;

        OnAaAsyncFunctionStart();
        AntiAddiction.StandAlone.AntiAddiction.checkLogin(aaProfileId);
    }

    private void onAntiAddictionHandler(int resultCode, string msg)
    {
        if (resultCode == 500) //success
        {
            callbackStatus = "Successfully Entered Game";

            if (!Profile.Instance.ActiveAaProfile.IsSaved)
            {
                OnAaProfileCreated();
            }
            else if (Profile.Instance.ActiveAaProfile.IsEditing)
            {
                OnAaProfileEdit();
            }
            else
            {
                OnAaProfileLogin();
            }

            OnAaAsyncFunctionEnd();
        }
        else if (resultCode == 1000) //the player changes the account.
        {
            callbackStatus = "Click to Switch Account";
            //Do Nothing
        }
        else if (resultCode == 1020) //Unlimited Payment
        {
            callbackStatus = "Unlimited Payment";
            //Do Nothing
        }
        else if (resultCode == 1025) //Restricted Payment
        {
            callbackStatus = "Restricted Payment";
            //Do Nothing
        }
        else if (resultCode == 1030) //The game time is used up.
        {
            callbackStatus = "Time Limit Reached";

            reachedTimeLimit = true;

            OnAaTimeLimitReached();
        }
        else if (resultCode == 1060) //Open the real-name window
        {
            callbackStatus = "Open Real Name Window";
            //Do Nothing
        }
        else if (resultCode == 1080) //Unlimited Chat
        {
            callbackStatus = "Unlimited Chat";
            //Do Nothing
        }
        else if (resultCode == 1500) //The player type changes.
        {
            callbackStatus = "User Type Changed";
            //Do Nothing
        }
        else if (resultCode == 2000) //The SDK window is displayed.
        {
            callbackStatus = "SDK Window Shown";
            //Do Nothing
        }
        else if (resultCode == 2500) //The SDK window disappears.
        {
            callbackStatus = "SDK Window Dismissed";
            //Do Nothing
        }
        else if (resultCode == 3001) //automatically landing
        {
            // Once time is up, every further 3001 is ignored until the next
            // OnAntiAddictionProfileLogin resets the flag.
            if (reachedTimeLimit)
            {
                // AA SDK triggers 3001 callback multiple times
                return;
            }

            last3001Msg = string.Format("{0}: {1}", DateTime.Now, msg);

            // Expects at least "userId+userType". With fewer than two parts msgParts[1] throws,
            // and a non-numeric type makes int.Parse throw. Example: "abc+2" gives userId "abc",
            // type 2 and an empty failReason.
            var msgParts = msg.Split('+');
            string userId = msgParts[0]; //real-name UUID, if it's a logged-in user.
            AntiAddictionUserType userType = (AntiAddictionUserType) int.Parse(msgParts[1]);
            string failReason = msgParts.Length > 2 ? msgParts[2] : string.Empty; //test automatic landing error reasons (the player is a registered player to log in, not a registered player will not have this field.)

            // Don't login an aaProfile we are already logged in
            AaProfileData duplicateAaProfile = null;
            // Only other profiles are searched, and the first match wins.
            foreach (var iAaProfile in Profile.Instance.AllAaProfiles())
            {
                if (iAaProfile != Profile.Instance.ActiveAaProfile &&
                    iAaProfile.RealNameId == failReason)
                {
                    duplicateAaProfile = iAaProfile;
                    break;
                }
            }

            // A matching stored profile is selected instead of logging the SDK in again.
            if (duplicateAaProfile != null)
            {
                Profile.Instance.SelectAaProfile(duplicateAaProfile);
            }
            else if (string.IsNullOrWhiteSpace(failReason) &&
                     !Profile.Instance.ActiveAaProfile.IsSaved)
            {
                //open the realname window
                AntiAddiction.StandAlone.AntiAddiction.openRealName();
            }
            else
            {
                // An unsaved profile takes failReason as its RealNameId, so later duplicate checks
                // can match it.
                if (!Profile.Instance.ActiveAaProfile.IsSaved)
                {
                    // Auto-created AaProfile
                    Profile.Instance.ActiveAaProfile.RealNameId = failReason;
                }

                AntiAddiction.StandAlone.AntiAddiction.login(userId, (int) userType, failReason);
            }
        }
        else if (resultCode == 1010) //Successful login
        {
            callbackStatus = "Real Name Success";

            if (!Profile.Instance.ActiveAaProfile.IsSaved)
            {
                // Read before logout so that the re-login uses this same profile's id.
                var oldTempAaProfileId = Profile.Instance.ActiveAaProfile.Id;

                AntiAddictionLogout();
                OnAntiAddictionProfileLogin(oldTempAaProfileId);
            }

            OnAaAsyncFunctionEnd();
        }
        else if (resultCode == 1015) //Login Failed
        {
            callbackStatus = "Real Name Fail";

            OnAaAsyncFunctionEnd();
        }
        else
        {
            callbackStatus = "Unknown result code: " + resultCode;
        }

        // The 3001 branch sets no callbackStatus, so appending msg here would attach it to the
        // previous callback's status.
        if (resultCode != 3001)
        {
            callbackStatus += " msg: " + msg;
        }
    }

    public override string LocaleId
    {
        get
        {
            return "zh_CN"; // China Simplified Chinese
        }
    }
}
