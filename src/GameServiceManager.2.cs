/*
 * Queues leaderboard scores and achievement changes for Google Play Games, sends them only while
 * signed in, and tracks each result through the `SendGameService` entries. Callers go through
 * `LogOn`, `Reveal`, `Progress`, `Complete` and `SendScore`, which reuse or create queue entries;
 * `UpdateRun` ticks every entry and turns sign-in events into the stored callbacks on the main
 * loop. Plugin callbacks find the entry by id and mark it success or fail. With `_Retry` set,
 * unsent entries other than progress are encrypted to a file on quit and read back on start. In
 * the editor, `UpdateEdit` writes the configured app id into the Android resource file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class GameServiceManager : SingletonBase< GameServiceManager >
{
	public                        string       _GooglePlayServiceAppId;
	public                        bool         _ForceUpdateBFSGPSId;

	/// <summary>
	/// Editor copy of `_GooglePlayServiceAppId`, taken from `gThisEdit` on every `UpdateEdit`.
	/// </summary>
	public static                 string       gStrGPSAppId;
	/// <summary>
	/// Value of `gStrGPSAppId` from the previous `UpdateEdit`; it starts null, so the first
	/// non-empty id always triggers a rewrite.
	/// </summary>
	public static                 string       gStrGPSAppIdLast;
	/// <summary>
	/// First instance that ran `UpdateEdit`; later instances read their settings from it.
	/// </summary>
	public static                 GameServiceManager gThisEdit;

	public                        float        _RetryInter                = 60.0f;
	public                        bool         _Retry                     = false;
	public                        bool         _RetryOnStart              = false;

	public                        bool         _LogOnDebugButton      = false;
	public                        bool         _AchievmentDebugButton = false;
	public                        bool         _LeaderBoardDebugButton = false;

	// ﾊﾟﾌﾞﾘｯｸﾌﾟﾛﾊﾟﾃｨ
	public bool is_signed_in
	{
		// In the editor there is no plugin, so the inspector flag `_IsSignedInForEditorDeb` stands
		// in for the sign-in state.
		get
		{
			if(Application.isEditor)
			{
				return _IsSignedInForEditorDeb;
			}
			return GoogleGamesBinding.GetIsSignedIn();
		}
	}

	/// <summary>
	/// Pending sends. Entries add and remove themselves through `AddSendGameService` and
	/// `RemoveSendGameService`.
	/// </summary>
	List< SendGameService > _SendGameServiceList   = new List< SendGameService >( );
	long                    _DebugScore            = 0;

	public                  bool                    _IsSignedInForEditorDeb= false;
	                        /// <summary>
	                        /// Sign-in progress. Plugin events set it and `UpdateRun` consumes
	                        /// `success` and `fail`, then resets it to `none`.
	                        /// </summary>
	                        AccessStat              _AccessStat            = AccessStat.none;

	/// <summary>
	/// One-shot sign-in callbacks. `UpdateRun` clears each one after invoking it, so a callback
	/// fires at most once per `LogOn`.
	/// </summary>
	static public System.Action                     gActOnLogOnDone        = null;
	static public System.Action                     gActOnLogOnFail        = null;

	
	//╔═══════════════════════════╗
	//║       保存・読み込み       ║
	//╚═══════════════════════════╝
	static void WriteRetryDat()
	{
		// Each kept entry becomes one line "type&index&value". For example, a score at index 2 of
		// the leaderboard list with value 1500 gives "N&2&1500", where N is the integer of its
		// `Type`.
		string strText = string.Empty;
		for( int i = 0 ; i < GameServiceManager.instance._SendGameServiceList.Count ; i++ )
		{
			// Progress entries are never saved, so they are not restored after a restart.
			if( GameServiceManager.instance._SendGameServiceList[ i ]._Type == SendGameService.Type.progress )
			{
				continue;
			}
			int listNumber = GameServiceIdManager.GetListNumber( GameServiceManager.instance._SendGameServiceList[ i ]._StrId );
				strText += ( int )GameServiceManager.instance._SendGameServiceList[ i ]._Type    + "&" +
						   listNumber                                                            + "&" +
						   GameServiceManager.instance._SendGameServiceList[ i ]._StrVal;
			strText += "\n";
		}
		strText = EncryptManager.Encrypt(strText);
		// The whole file is replaced each time and carries a UTF-8 byte order mark.
		File.WriteAllText( Application.persistentDataPath + "/rt", strText, new System.Text.UTF8Encoding( true ) );
	}

	static void ReadRetryDat()
	{
		if( !File.Exists( Application.persistentDataPath + "/rt" ) )
		{
			return;
		}
		string strText = File.ReadAllText( Application.persistentDataPath + "/rt" );
		// The text must be in the format `WriteRetryDat` produced. `int.Parse` throws on any line
		// that does not start with two integers.
		strText = EncryptManager.Decrypt(strText);
		string[]               strTextList   = strText.Split( new char[]{ '\n' });

		for( int i = 0 ; i < strTextList.Length ; i++ )
		{
			if( string.IsNullOrEmpty( strTextList[ i ] ) )
			{
				continue;
			}
			string[]                strVals   = strTextList[ i ].Split( new char[]{ '&' });
			SendGameService.Type    type      = ( SendGameService.Type ) int.Parse( strVals[ 0 ] );
			int                     listNumber = int.Parse             ( strVals[ 1 ] );
			string                  strVal    = strVals               [ 2 ];
			GameServiceInfo         gaveService;
			// The saved index means a leaderboard position for scores and an achievement position
			// for every other type, which matches how `GetListNumber` indexed it when saving.
			if( type == SendGameService.Type.score )
			{
				gaveService   = GameServiceIdManager.instance._AndroidLeaderBoardInfoList[ listNumber ];
			}
			else
			{
				gaveService   = GameServiceIdManager.instance._AndroidAchievmentInfoList[ listNumber ];
			}
			// The new entry registers itself in the queue (see the SendGameService constructor).
			new SendGameService( gaveService._Name,
								 type,
								 gaveService._Id,
								 strVal );
		}
	}
	//╔═══════════════════════════╗
	//║    SendGameService操作     ║
	//╚═══════════════════════════╝
	static public void AddSendGameService( SendGameService aSendGameService )
	{
		GameServiceManager.instance._SendGameServiceList.Add( aSendGameService );
	}

	static public void RemoveSendGameService( SendGameService aSendGameService )
	{
		GameServiceManager.instance._SendGameServiceList.Remove( aSendGameService );
	}
	//╔═══════════════════════════╗
	//║           初期化           ║
	//╚═══════════════════════════╝
	protected override void StartRun()
	{
		// Plugin callbacks only set state fields; the work they lead to runs later in `UpdateRun`.
		GoogleGamesManager.OnSignInSucceeded += OnSignInSucceeded;
		GoogleGamesManager.OnSignInFailed    += OnSignInFailed;
		GoogleGamesManager.OnScoreSubmitted      += OnScoreSubmitted;
		GoogleGamesManager.OnAchievementUpdated  += OnAchievementUpdated;
		// Saved retries load only when both `_Retry` and `_RetryOnStart` are set.
		if( _Retry && _RetryOnStart )
		{
			ReadRetryDat();
		}
	}

	//╔═══════════════════════════╗
	//║           終端            ║
	//╚═══════════════════════════╝
	protected override void OnApplicationQuitRun()
	{
		if(_Retry)
		{
			WriteRetryDat();
		}
	}


	static string path
	{
		get
		{
			return "/Assets/Plugins/Android/res/values/ids.xml";
		}
	}
	//╔═══════════════════════════╗
	//║          Id更新            ║
	//╚═══════════════════════════╝
	static void UpdateBFSGPSId()
	{
		// Paths are relative to the working directory, which in the editor is the project root.
		string text    = File.ReadAllText( Directory.GetCurrentDirectory() + path );
		string[] lines = text.Split( new char[]{ '\n' } );
		string outStr  = string.Empty;
		for( int i = 0 ; i < lines.Length ; i++ )
		{
			// Any line containing the key is replaced whole by a fresh element, so its indentation
			// and anything else on that line are dropped.
			if( lines[ i ].Contains( "app_id_games" ) )
			{
				outStr += "<string name=\"app_id_games\">"   + gStrGPSAppId.ToString() + "</string>";
			}
			else
			{
				outStr += lines[ i ];
			}
			// Joins the lines back with "\n" without adding a trailing newline, so unchanged files
			// compare equal below.
			if( i != lines.Length - 1 )
			{
				outStr += "\n";
			}
		}
		// Writes only when the content changed, so repeated editor updates leave the file
		// untouched.
		if( text != outStr )
		{
			File.WriteAllText( Directory.GetCurrentDirectory() + path, outStr, new System.Text.UTF8Encoding( true ) );
			DebugManager.Log( "UpdateGPSId success" );
		}
	}
	//╔═══════════════════════════╗
	//║        エディタ更新        ║
	//╚═══════════════════════════╝
	protected override void UpdateEdit()
	{
		base.UpdateEdit();
		if( gThisEdit == null )
		{
			gThisEdit = this;
		}
		gStrGPSAppId = gThisEdit._GooglePlayServiceAppId;
		// An empty id never triggers a rewrite. `_ForceUpdateBFSGPSId` set in the inspector forces
		// one anyway.
		if( gStrGPSAppIdLast != gStrGPSAppId && !string.IsNullOrEmpty( gStrGPSAppId ) )
		{
			_ForceUpdateBFSGPSId = true;
		}

		if( _ForceUpdateBFSGPSId )
		{
			UpdateBFSGPSId();
			_ForceUpdateBFSGPSId = false;
		}
		gStrGPSAppIdLast     = gStrGPSAppId;
	}

	//╔═══════════════════════════╗
	//║           更新             ║
	//╚═══════════════════════════╝
	protected override void UpdateRun()
	{
		// Lets each queued entry advance its own send and retry state. The loop reads `Count`
		// again on every pass.
		for( int i = 0 ; i < _SendGameServiceList.Count ; i++ )
		{
			_SendGameServiceList[ i ].Update();
		}

		// Sign-in events may arrive outside the main loop's order, so their callbacks run here,
		// during the frame update.
		switch( _AccessStat )
		{
		case AccessStat.none:
			break;
		case AccessStat.accsessing:
			break;
		case AccessStat.success:
			DebugManager.Log( "logon success" );
			if ( gActOnLogOnDone != null )
			{
				gActOnLogOnDone.Invoke();
				gActOnLogOnDone = null;
			}

			_AccessStat = AccessStat.none;
			break;
		case AccessStat.fail:
			DebugManager.Log( "logon fail" );
			if ( gActOnLogOnFail != null )
			{
				gActOnLogOnFail.Invoke();
				gActOnLogOnFail = null;
			}
			_AccessStat = AccessStat.none;
			break;
		}
	}

	//╔═══════════════════════════╗
	//║       デバックボタン       ║
	//╚═══════════════════════════╝
	void LogOnDebugButton()
	{
		// Outside debug builds the flag is forced off, so these buttons never appear in release
		// builds.
		if(!Debug.isDebugBuild)
		{
			_LogOnDebugButton = false;
		}
		if( !_LogOnDebugButton)
		{
			return;
		}
		if( !is_signed_in )
		{
			DebugManager.Button("LogOn"      , () => LogOn() );
		}
		else
		{
			DebugManager.Button("Achievment" , () => ShowAchievements()  );
			DebugManager.Button("LeaderBoard", () => ShowLeaderBoards() );
		}
	}

	void AchievmentDebugButton()
	{
		if(!Debug.isDebugBuild)
		{
			_AchievmentDebugButton = false;
		}
		if( !_AchievmentDebugButton )
		{
			return;
		}
		if( !is_signed_in )
		{
			return;
		}
		GameServiceIdManager GSIManager = GameServiceIdManager.instance;
		// Adds Reveal, Complete and Progress buttons for the first 29 entries of the achievement
		// list.
		for ( int aci = 0 ; aci < 29 ; aci++ )
		{
			DebugManager.Button( "Reveal "   + GSIManager._AndroidAchievmentInfoList[ aci ]._Name , () => Reveal  ( ( AchievmentEnum ) aci )  );
			DebugManager.Button( "Complete " + GSIManager._AndroidAchievmentInfoList[ aci ]._Name , () => Complete( ( AchievmentEnum ) aci )  );
			DebugManager.Button( "Progress " + GSIManager._AndroidAchievmentInfoList[ aci ]._Name , () => Progress( ( AchievmentEnum )aci , 1.0 , 100.0 )  );
		}
	}

	void LeaderBoarddebugButton()
	{
		if( !Debug.isDebugBuild )
		{
			_LeaderBoardDebugButton = false;
		}
		if( !_LeaderBoardDebugButton )
		{
			return;
		}
		if( !is_signed_in )
		{
			return;
		}
		GameServiceIdManager GSIManager = GameServiceIdManager.instance;
		// These buttons only change `_DebugScore`; the SendScore buttons below submit its current
		// value.
		DebugManager.Button( "+1"  , () => { _DebugScore++;  }  );
		DebugManager.Button( "-1"  , () => { _DebugScore--;  }  );
		DebugManager.Button( "+10" , () => { _DebugScore+=10;}  );
		DebugManager.Button( "-10" , () => { _DebugScore-=10;}  );
		DebugManager.Button( "+100", () => { _DebugScore+=100;}  );
		DebugManager.Button( "-100", () => { _DebugScore-=100;}  );
		DebugManager.Button( "+1000",() => { _DebugScore+=1000;}  );
		DebugManager.Button( "-1000",() => { _DebugScore-=1000;}  );
		DebugManager.Label( "Score", _DebugScore.ToString() );
		for ( int i = 0 ; i < 25 ; i++ )
		{
			DebugManager.Button( "SendScore " + GSIManager._AndroidLeaderBoardInfoList[ i ]._Name , () => SendScore( ( LeaderBoardEnum ) i , _DebugScore )  );
		}
	}

	//╔═══════════════════════════╗
	//║            GUI            ║
	//╚═══════════════════════════╝
	protected override void OnGUIRun()
	{
		LogOnDebugButton();
		AchievmentDebugButton();
		LeaderBoarddebugButton();
	}

	//╔═══════════════════════════╗
	//║          件数探査          ║
	//╚═══════════════════════════╝
	SendGameService FindSendGameService( string aStrName, SendGameService.Type aType, string aStrVal )
	{
		GameServiceManager instance = GameServiceManager.instance;
		for( int i = 0 ; i < instance._SendGameServiceList.Count ; i++ )
		{
			// An entry matches only when name, type and value string are all equal, so the same
			// achievement with a different value gets its own entry.
			if( instance._SendGameServiceList[ i ]._StrName == aStrName &&
				instance._SendGameServiceList[ i ]._Type    == aType    &&
				instance._SendGameServiceList[ i ]._StrVal  == aStrVal   )
			{
				return instance._SendGameServiceList[ i ];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first queued entry with this id that waits for an answer, so an answer does not
	/// settle an entry that already failed and waits to retry; with none waiting, the first entry
	/// with this id.
	/// </summary>
	public SendGameService FindSendGameServiceById( string aStrId )
	{
		GameServiceManager instance = GameServiceManager.instance;
		for( int i = 0 ; i < instance._SendGameServiceList.Count ; i++ )
		{
			if( instance._SendGameServiceList[ i ]._StrId == aStrId && instance._SendGameServiceList[ i ]._AccessStat == AccessStat.accsessing )
			{
				return instance._SendGameServiceList[ i ];
			}
		}
		// `List.Find` returns null when no entry has this id.
		return instance._SendGameServiceList.Find( s => s._StrId == aStrId );
	}
	//╔═══════════════════════════╗
	//║       外部 Call 関数       ║
	//╚═══════════════════════════╝
	public void LogOn( System.Action aActOnDone = null , System.Action aActOnFail = null )
	{
		DebugManager.Log();
		gActOnLogOnDone = aActOnDone;
		gActOnLogOnFail = aActOnFail;

		// In the editor the callbacks are stored but no sign-in starts.
		if( !Application.isEditor )
		{
			if( !GameServiceManager.instance.is_signed_in )
			{
				_AccessStat = AccessStat.accsessing;
				// The result arrives through `OnSignInSucceeded` or `OnSignInFailed`, which set
				// `_AccessStat`.
				GoogleGamesBinding.DoSignIn();
			}
			else
			{
				// When already signed in, the done callback runs at once and stays stored.
				if( gActOnLogOnDone != null )
				{
					gActOnLogOnDone.Invoke();
				}
			}
		}
	}

	public void ShowAchievements()
	{
		if( !Application.isEditor )
		{
			DebugManager.Log();
			// Opens the achievement UI as the sign-in done callback, after signing in if needed.
			LogOn( GoogleGamesBinding.DoShowAllAchievements );
		}
	}

	public void ShowLeaderBoards()
	{
		if( !Application.isEditor )
		{
			LogOn(GoogleGamesBinding.DoShowAllLeaderboards );
			DebugManager.Log();
		}
	}

	public void Reveal( AchievmentEnum aAchievmentEnum )
	{
		// The achievement is looked up by the enum's name, so each `AchievmentEnum` name must be a
		// key of `_AchievmentInfoDic`.
		Send( aAchievmentEnum.ToString(), SendGameService.Type.reveal, 0 );
	}

	public void Progress( AchievmentEnum aAchievmentEnum , double aProgress , double aMaxVal )
	{
		// Only the whole part of `aProgress` is sent; for example 2.7 becomes 2.
		Send( aAchievmentEnum.ToString(), SendGameService.Type.progress, ( int )aProgress );
	}

	public void Complete( AchievmentEnum aAchievmentEnum )
	{
		Send( aAchievmentEnum.ToString(), SendGameService.Type.complete, 0 );
	}

	public void SendScore( LeaderBoardEnum aLeaderBoardEnum , long aScore)
	{
		// The score value selects the `long` overload.
		Send( aLeaderBoardEnum.ToString(), SendGameService.Type.score  , aScore);
	}

	void Send( string aStrName, SendGameService.Type aType, int aVal )
	{
		DebugManager.Log( aVal );
		// While signed out the call is dropped and nothing is queued.
		if( !GameServiceManager.instance.is_signed_in )
		{
			return;
		}
		DebugManager.Log( aStrName, aType, aVal );

		// A matching entry is sent again with `Access()`. Otherwise a new entry is built; per the
		// note in `ReadRetryDat`, its constructor queues it.
		SendGameService sendGameService = FindSendGameService( aStrName, aType, aVal.ToString() );
		if( sendGameService == null )
		{
			GameServiceIdManager GSIManager = GameServiceIdManager.instance;
			if( aType == SendGameService.Type.score )
			{
				// The dictionary indexer throws when the name is not registered.
				sendGameService = new SendGameService( aStrName, aType, GSIManager._LeaderBoardInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
			else
			{
				sendGameService = new SendGameService( aStrName, aType, GSIManager._AchievmentInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
		}
		else
		{
			sendGameService.Access();
		}
	}

	void Send( string aStrName, SendGameService.Type aType, double  aVal )
	{
		DebugManager.Log( aVal );
		if( !GameServiceManager.instance.is_signed_in )
		{
			return;
		}
		DebugManager.Log( aStrName, aType, aVal );

		// Same flow as the `int` overload; the value key is the `double`'s `ToString()` text.
		SendGameService sendGameService = FindSendGameService( aStrName, aType, aVal.ToString() );
		if( sendGameService == null )
		{
			GameServiceIdManager GSIManager = GameServiceIdManager.instance;
			if( aType == SendGameService.Type.score )
			{
				sendGameService = new SendGameService( aStrName, aType, GSIManager._LeaderBoardInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
			else
			{
				sendGameService = new SendGameService( aStrName, aType, GSIManager._AchievmentInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
		}
		else
		{
			sendGameService.Access();
		}
	}

	void Send( string aStrName, SendGameService.Type aType, long  aVal )
	{
		DebugManager.Log( aVal );
		if( !GameServiceManager.instance.is_signed_in )
		{
			return;
		}
		DebugManager.Log( aStrName, aType, aVal );

		// Same flow as the `int` overload, with the `long` value's text as the key.
		SendGameService sendGameService = FindSendGameService( aStrName, aType, aVal.ToString() );
		if( sendGameService == null )
		{
			GameServiceIdManager GSIManager = GameServiceIdManager.instance;
			if( aType == SendGameService.Type.score )
			{
				sendGameService = new SendGameService( aStrName, aType, GSIManager._LeaderBoardInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
			else
			{
				sendGameService = new SendGameService( aStrName, aType, GSIManager._AchievmentInfoDic[ aStrName ]._Id, aVal.ToString() );
			}
		}
		else
		{
			sendGameService.Access();
		}
	}
	//╔═══════════════════════════╗
	//║     ゲームサービス Call    ║
	//╚═══════════════════════════╝
	void OnSignInSucceeded()
	{
		// Runs from a plugin event, so only a flag is set here.
		_AccessStat = AccessStat.success;
	}

	void OnSignInFailed()
	{
		_AccessStat = AccessStat.fail;
	}

	void OnAchievementUpdated( int aStatusCode, string aId )
	{
		SendGameService sendGameService = FindSendGameServiceById( aId );
		// A result with no matching queued entry makes sendGameService null and throws here. A
		// non-zero status code marks a failure, which the entry's Update retries.
		DebugManager.Log( sendGameService._StrName );
		sendGameService._AccessStat = aStatusCode == 0 ? AccessStat.success : AccessStat.fail;
	}

	void OnScoreSubmitted( int aStatusCode, GoogleSubmitScoreResult aSubmitScoreResult )
	{
		// Scores are matched by the leaderboard id in the result. A status code of 0 means
		// success, and the same null-entry case as above applies.
		SendGameService sendGameService = FindSendGameServiceById( aSubmitScoreResult.GetLeaderboardId() );
		DebugManager.Log( sendGameService._StrName );
		sendGameService._AccessStat = aStatusCode == 0 ? AccessStat.success : AccessStat.fail;
	}
}
