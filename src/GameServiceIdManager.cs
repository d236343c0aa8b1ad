using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class GameServiceIdManager : SingletonBase<GameServiceIdManager> {
	
	#region Inspector変数.
	
	// android
	public TextAsset	_AndroidAchievmentIdText;
	public TextAsset	_AndroidLeaderBoardIdText;
	
	// ios
	public TextAsset	_IOSAchievmentIdText;
	public TextAsset	_IOSLeaderBoardIdText;
	
	private string _StrAndroidAchievmentIdTextLast;
	private string _StrAndroidLeaderBoardIdTextLast;
	private string _StrIOSAchievmentIdTextLast;
	private string _StrIOSLeaderBoardIdTextLast;
	
	#endregion	// Inspector変数.
	
	#region インスタンス変数.
	
	public List<GameServiceInfo>	_AndroidAchievmentInfoList = new List<GameServiceInfo> ();
	public List<GameServiceInfo>	_AndroidLeaderBoardInfoList = new List<GameServiceInfo> ();
	
	public List<GameServiceInfo>	_IOSAchievmentInfoList = new List<GameServiceInfo> ();
	public List<GameServiceInfo>	_IOSLeaderBoardInfoList = new List<GameServiceInfo> ();
	
	public Dictionary<string, GameServiceInfo>	_AchievmentInfoDic = new Dictionary<string, GameServiceInfo>();
	public Dictionary<string, GameServiceInfo>	_LeaderBoardInfoDic = new Dictionary<string, GameServiceInfo>();
	
	public bool	_ForceUpdateEnum = false;
	
	#endregion	//インスタンス変数.

	protected override void AwakeRun () {
		base.AwakeRun ();
		
		for ( int n = 0; n < _AndroidAchievmentInfoList.Count; ++n ){
			AchievmentEnum aEnum = (AchievmentEnum)n;
			_AchievmentInfoDic.Add( aEnum.ToString(), _AndroidAchievmentInfoList[n] );
		}
		for ( int n = 0; n < _AndroidLeaderBoardInfoList.Count; ++n ){
			LeaderBoardEnum aEnum = (LeaderBoardEnum)n;
			_LeaderBoardInfoDic.Add( aEnum.ToString(), _AndroidLeaderBoardInfoList[n] );
		}
	}
	
	enum InfoType{
		android_achievment,
		android_leader_board,
		ios_achievment,
		ios_leader_board
	}
	
	protected override void UpdateEdit(){
		base.UpdateEdit ();
		
		SetInfoFromText( InfoType.android_achievment, ref _AndroidAchievmentInfoList, ref _StrAndroidAchievmentIdTextLast );
		SetInfoFromText( InfoType.android_leader_board, ref _AndroidLeaderBoardInfoList, ref _StrAndroidLeaderBoardIdTextLast );
		SetInfoFromText( InfoType.ios_achievment, ref _IOSAchievmentInfoList, ref _StrIOSAchievmentIdTextLast );
		SetInfoFromText( InfoType.ios_leader_board, ref _IOSLeaderBoardInfoList, ref _StrIOSLeaderBoardIdTextLast );
		
		_ForceUpdateEnum = false;
	}
	
	//C#スクリプト用初期化データパス.
	private static string path
	{
		get { return Directory.GetCurrentDirectory() + "/Assets/GarvevikFramework/Scripts/";}
	}
	
	private void SetInfoFromText( InfoType aInfoType, ref List<GameServiceInfo> aGameServiceInfoList, ref string aStrLast ){
		
		TextAsset	textAsset = null;
		string		strEnumName = string.Empty;
		string		strEnumPrefix = string.Empty;
		string		strDescription = string.Empty;
		switch( aInfoType ){
			case InfoType.android_achievment:
			textAsset		= _AndroidAchievmentIdText;
			strEnumName		= "AchievmentEnum";
			strEnumPrefix	= "ANDROID";
			strDescription	= "Android";
			break;
			
			case InfoType.android_leader_board:
			textAsset		= _AndroidLeaderBoardIdText;
			strEnumName		= "LeaderBoardEnum";
			strEnumPrefix	= "ANDROID";
			strDescription	= "Android";
			break;
			
			case InfoType.ios_achievment:
			textAsset		= _IOSAchievmentIdText;
			strEnumName		= "AchievmentEnum";
			strEnumPrefix	= "IPHONE";
			strDescription	= "IOS";
			break;
			
			case InfoType.ios_leader_board:
			textAsset		= _IOSLeaderBoardIdText;
			strEnumName		= "LeaderBoardEnum";
			strEnumPrefix	= "IPHONE";
			strDescription	= "IOS";
			break;
		}
		
		aGameServiceInfoList = new List<GameServiceInfo>();
		if( !textAsset ){
			return;
		}
		
		string[] aDiv;
		string strId	= string.Empty;
		string strUUID	= string.Empty;
		

		string strInfo = textAsset.text;
		
		List<string>	lStrId = new List<string>();
		
		strInfo = strInfo.Replace( "\r\n", "\n" );
		strInfo = strInfo.Replace( "\r",  "\n" );
	
		if ( !string.IsNullOrEmpty(strInfo) ){
			aDiv = strInfo.Split( new char[]{ '\n' }, StringSplitOptions.RemoveEmptyEntries );
			
			for ( int n = 0; n < aDiv.Length; n++ ) {
				
				if ( n % 2 == 0 ) {
					strId = aDiv[n];
					lStrId.Add( strId );
				}
				
				if ( n % 2 == 1 ) {
					strUUID = aDiv[n] ;
					
					aGameServiceInfoList.Add( new GameServiceInfo(strId, strUUID) );
				}
				
			}
		}
		
		if( aStrLast != textAsset.text || _ForceUpdateEnum ){
			
			// Enumの記述.
			EnumFunc.WriteEnum( path+strDescription+strEnumName+".cs", strEnumName, lStrId.ToArray() );
			
			string strText = File.ReadAllText( path+strDescription+strEnumName+".cs" );
			
			string outText = string.Empty;
			aDiv = strText.Split( '\n' );
			outText += "#if UNITY_" + strEnumPrefix + "\n";
			outText += strText + "\n";
			outText += "#endif" ;
			
			File.WriteAllText( path+strDescription+strEnumName+".cs", outText, new System.Text.UTF8Encoding(true) );
			
			DebugManager.Log( strDescription+strEnumName + " write success" );
			
			aStrLast = textAsset.text;
		}
	}
	
	/// <summary>
	/// 対応するIDからリストのナンバーを返す 
	/// </summary>
	public static int GetListNumber( string aStrId ){
		
		for ( int n = 0; n < SingletonBase<GameServiceIdManager>.instance._AndroidAchievmentInfoList.Count; ++n ){
			if ( SingletonBase<GameServiceIdManager>.instance._AndroidAchievmentInfoList[n]._Id == aStrId ){
				return n;
			}
		}
		
		for ( int n = 0; n < SingletonBase<GameServiceIdManager>.instance._AndroidLeaderBoardInfoList.Count; ++n ){
			if ( SingletonBase<GameServiceIdManager>.instance._AndroidLeaderBoardInfoList[n]._Id == aStrId ){
				return n;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// 対応するIDから情報を返す 
	/// </summary>
	public static GameServiceInfo GetGameServiceInfo( string aStrId ){
		
		for ( int n = 0; n < SingletonBase<GameServiceIdManager>.instance._AndroidAchievmentInfoList.Count; ++n ){
			if ( SingletonBase<GameServiceIdManager>.instance._AndroidAchievmentInfoList[n]._Id == aStrId ){
				return SingletonBase<GameServiceIdManager>.instance._AndroidAchievmentInfoList[n];
			}
		}
		
		for ( int n = 0; n < SingletonBase<GameServiceIdManager>.instance._AndroidLeaderBoardInfoList.Count; ++n ){
			if ( SingletonBase<GameServiceIdManager>.instance._AndroidLeaderBoardInfoList[n]._Id == aStrId ){
				return SingletonBase<GameServiceIdManager>.instance._AndroidLeaderBoardInfoList[n];
			}
		}
		
		return null;
	}
}
