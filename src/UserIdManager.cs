/*
 * Exposes the user id stored on the singleton instance through a static property; it is empty
 * until assigned.
 */
using UnityEngine;
/// <summary>
/// ユーザーID管理
/// </summary>
public class UserIdManager:SingletonBase<UserIdManager>
{
    public string _StrUserId = string.Empty;
    
    //ユーザーID
    public static string user_id
    {
        get
        {
            return SingletonBase<UserIdManager>.instance._StrUserId;
        }

    }
}
