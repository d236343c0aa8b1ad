/*
 * Sends achievement and leaderboard calls to Google Play Games and retries them. Creating a
 * SendGameService registers it with GameServiceManager and sends it at once. Update, called per
 * frame, then moves it through AccessStat. It removes the item on success, resends failures after
 * _RetryInter seconds, and removes failed progress increments without resending.
 */
using UnityEngine;

[System.Serializable]
public class GameServiceInfo
{
    public string _Name;
    public string _Id;


    public GameServiceInfo  (string aStrName, string aStrId)
    {
        _Name = aStrName;
        _Id = aStrId;
    }
}


[System.Serializable]
public class SendGameService
{
    public enum Type
    {
        reveal,
        complete,
        progress,
        score,
    }



    public string _StrName;
    public Type _Type;
    public string _StrId;
    /// <summary>
    /// Holds the numeric payload as text: Access parses it as an int for progress and as a long for
    /// score, and ignores it for reveal and complete.
    /// </summary>
    public string _StrVal;



    /// <summary>
    /// Seconds that Update has accumulated since construction or the last retry, counted in every
    /// state.
    /// </summary>
    public float _CurTime;
    public AccessStat _AccessStat;



    public SendGameService(string aStrName, Type aType, string aStrId, string aStrVal)
    {
        _StrName = aStrName;
        _Type = aType;
        _StrId = aStrId;
        _StrVal = aStrVal;

        _CurTime = 0f;
        _AccessStat = AccessStat.none;

        GameServiceManager.AddSendGameService(this);
        DebugManager.Log(_StrName, _Type, _StrId, _StrVal);
        Access();
    }


    public void Update()
    {
        switch(_AccessStat)
        {
            case AccessStat.none:
                break;
            case AccessStat.accsessing:
                break;
            case AccessStat.success:
                DebugManager.Log(_StrName, "success", _StrVal);
                GameServiceManager.RemoveSendGameService(this);
                break;
            case AccessStat.fail:
                DebugManager.Log(_StrName, "fail", _StrVal);
                if(_Type == Type.progress)
                {
                    GameServiceManager.RemoveSendGameService(this);
                }
                else
                {
                    _AccessStat = AccessStat.retry_wait;
                }
                break;
            case AccessStat.retry_wait:
                // Because the clock also runs during accsessing, the first resend can follow a
                // failure immediately. Otherwise, with _RetryInter at 5, it fires once five
                // seconds have passed, resets to zero and sends again.
                if(_CurTime > GameServiceManager.instance._RetryInter)
                {
                    _CurTime = 0f;
                    Access();
                }
                break;
        }
        _CurTime += Time.deltaTime;
    }

    public void Access()
    {
        switch(_Type)
        {
            case SendGameService.Type.reveal:
                GoogleGamesBinding.DoRevealAchievementImmediate(_StrId);
                break;
            case SendGameService.Type.complete:
                GoogleGamesBinding.DoUnlockAchievementImmediate(_StrId);
                break;
            case SendGameService.Type.progress:
                GoogleGamesBinding.DoIncrementAchievementImmediate(_StrId, int.Parse(_StrVal));
                break;
            case SendGameService.Type.score:
                GoogleGamesBinding.DoSubmitScoreImmediate(_StrId, long.Parse(_StrVal));
                break;
        }
        // Update does nothing with the item while it is in this state, until _AccessStat becomes
        // success or fail.
        _AccessStat = AccessStat.accsessing;
        DebugManager.Log(_StrName, _Type, _StrId, _StrVal);
    }
}
