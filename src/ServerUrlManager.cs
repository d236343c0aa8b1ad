/*
 * Picks a server base address by build type and derives the status check, sign-up and terms page
 * addresses from it. All members are static and read inspector fields from the singleton instance.
 * Debug builds, which include running in the editor, use the development address and
 * _DevProjectName. Other builds use the staging or product address and _ProjectName. The instance
 * must exist before any member is read.
 */
using UnityEngine;
using System;

/// <summary>
/// サーバーURLマネージャー
/// </summary>
public class ServerUrlManager:SingletonBase<ServerUrlManager>
{
    //ステージング使用有無
    public bool			staging;
    /// <summary>
    /// Each of the three addresses contains the word that the derived properties replace with a
    /// project name.
    /// </summary>
    public string		_UrlStaging						= "http://stg.example.gameserver.EXAMPLE/";
    public string		_UrlProduct						= "https://example.gameportal.EXAMPLE/";
    public string		_UrlDevelopment					= "http://dev01.example.gameserver.EXAMPLE/";

    public string       _ProjectName                    = string.Empty;
    public string       _DevProjectName                 = string.Empty;

    //ベース
    public static string baseUrl
    {
        get
        {
            // A debug build returns the development address before the staging flag is read, so
            // staging only takes effect in non-debug builds.
            if (Debug.isDebugBuild)     return SingletonBase<ServerUrlManager>.instance._UrlDevelopment;
            if (SingletonBase<ServerUrlManager>.instance.staging) return SingletonBase<ServerUrlManager>.instance._UrlStaging;

            return SingletonBase<ServerUrlManager>.instance._UrlProduct;
        }

    }

    //メンテナンスページ
    public static string UserCheckUrlHeader
    {
        get
        {
            if (Debug.isDebugBuild)
            {
                // Replace swaps every case-sensitive occurrence of that word, and the same name is
                // then appended as the first path segment. For a project named abc, the result
                // ends in abc/tool/status_check, with abc also standing where the word was.
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._DevProjectName) + SingletonBase<ServerUrlManager>.instance._DevProjectName + "/tool/status_check";
            }
            else
            {
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._ProjectName) + SingletonBase<ServerUrlManager>.instance._ProjectName + "/tool/status_check";
            }
        }
    }
    //サインアップ用URL
    public static string SignUpUrl
    {
        get
        {
            if (Debug.isDebugBuild)
            {
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._DevProjectName) + SingletonBase<ServerUrlManager>.instance._DevProjectName + "/tool/signup";
            }
            else
            {
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._ProjectName) + SingletonBase<ServerUrlManager>.instance._ProjectName + "/tool/signup";
            }
        }
    }

    //規約ページURL
    public static string KiyakuUrl
    {
        get
        {
            if (Debug.isDebugBuild)
            {
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._DevProjectName) + SingletonBase<ServerUrlManager>.instance._DevProjectName + "/kiyaku";
            }
            else
            {
                return ServerUrlManager.baseUrl.Replace("example", SingletonBase<ServerUrlManager>.instance._ProjectName) + SingletonBase<ServerUrlManager>.instance._ProjectName + "/kiyaku";
            }
        }
    }


    //ユーザー状態確認URL
    public static string UserCheckUrl( string id )
    {



        if(Debug.isDebugBuild)
        {
            // The query adds the project name as api, BundleVersion.version, the id exactly as
            // passed, and a fixed resource=1.
            return ServerUrlManager.baseUrl.Replace("example",SingletonBase<ServerUrlManager>.instance._DevProjectName) + SingletonBase<ServerUrlManager>.instance._DevProjectName + "/tool/status_check?api=" + SingletonBase<ServerUrlManager>.instance._DevProjectName + "&version=" + BundleVersion.version + "&usrId=" + id + "&resource=1";
        }
        else
        {
            return ServerUrlManager.baseUrl.Replace("example",SingletonBase<ServerUrlManager>.instance._ProjectName) + SingletonBase<ServerUrlManager>.instance._ProjectName + "/tool/status_check?api=" + SingletonBase<ServerUrlManager>.instance._ProjectName + "&version=" + BundleVersion.version + "&usrId=" + id + "&resource=1";
        }
    }
}
