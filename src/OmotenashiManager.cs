/*
 * Runs the Omotenashi ad SDK: it reports a conversion and sessions once a user id exists, and
 * shows or hides one banner-style ad and one popup. In the editor, `UpdateEdit` keeps the Android
 * manifest and the iOS plist in step with the inspector's app id. It does this by splicing a
 * template block between marker lines, or inserting it before the closing `</application>` tag.
 * Rewrites happen when the id changes or when forced, and files are written only when their text
 * differs.
 */
using UnityEngine;
using System.IO;

public class OmotenashiManager : SingletonBase< OmotenashiManager > {
	public bool             _ForceUpdateManifestAndPlist;
	public OmotenashiManager.AdType _AdType = OmotenashiManager.AdType.BANNER;
	public OmotenashiManager.AdPos  _AdPos  = OmotenashiManager.AdPos.BOTTOM;
	
	/// <summary>
	/// Marker texts copied from `gThisEdit` each `UpdateEdit`. `UpdateManifest` needs these to be
	/// set first.
	/// </summary>
	static          string           gStrOmotenashiManifestBegin;
	static          string           gStrOmotenashiManifestEnd;
	public static   int              gAppId;
	/// <summary>
	/// Starts at 0, so the default id of 15 triggers one rewrite on the first editor update.
	/// </summary>
	public static   int              gAppIdLast;
	public          int              _AppId                        = 15;
	public          string           _StrOmotenashiManifestBegin   = "OMOTENASHI_SDK_APP_ID";
	public          string           _StrOmotenashiManifestEnd     = "OMOTENASHI_SDK_APP_OPTIONS";
	public static   OmotenashiManager gThisEdit;
	
	bool             _OmoteInit                    = false;
	public bool             _DebugButton                  = false;
	
	
	/// <summary>
	/// Handles for the two ads on screen; null means none is shown, and this blocks a second ad of
	/// the same kind.
	/// </summary>
	AdViewPromise   _AdViewPromise   = null;
	AdViewPromise   _AdViewPopUp = null;
	
	public enum AdType {
		POPUP,
		BANNER,
		ICON,
	}
	
	public enum AdPos {
		BOTTOM_LEFT,
		BOTTOM_RIGHT,
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM,
		TOP,
	}
	
	void Start () {
		bool isDebug = false;
		if(Debug.isDebugBuild)
		{
			isDebug = true;
		}
		// Debug mode follows the build type.
		OmotePlugin.setDebugMode(isDebug);
	}

	//================================================================================
	//	GUI
	//================================================================================
	/// -------------------------------------------------
	/** GUI動作。
    */ 
	protected override void OnGUIRun()
	{
		if(!Debug.isDebugBuild)
		{
			_DebugButton = false;
		}
		if( !_DebugButton)
		{
			return;
		}
		if( _AdViewPromise == null )
		{
			DebugManager.Button( "ShowAd" , ()=> ShowAd( 0 ) );
		}
		else
		{
			DebugManager.Button( "HideAd" , ()=> HideAd() );
		}
	}
	
	void OmoteInit()
	{
		// Waits until a user id exists; `UpdateRun` calls this every frame until it succeeds, then
		// the conversion and first session are sent once.
		if(!string.IsNullOrEmpty(UserIdManager.user_id))
		{
			OmotePlugin.SendConversion(UserIdManager.user_id);
			OmotePlugin.SendSession();
			_OmoteInit = true;
		}
	}
	
	protected override void OnApplicationPauseRun(bool aStat)
	{
		// `aStat` is false on resume, so each return to the app reports a new session.
		if(!aStat)
		{
			OmotePlugin.SendSession();
		}
	}
	
	protected override void UpdateRun() {
		if(!_OmoteInit)
		{
			OmoteInit();
		}
	}
	
	//----------------------------------------------
	//	エディタ操作関連
	//----------------------------------------------
	static string src_path_manifest
	{
		get {	
			return "/Assets/GarvevikFramework/OmotenashiManifest.txt";
		}
	}
	
	static string dst_path_manifest {
		get {	
			return "/Assets/Plugins/Android/AndroidManifest.xml";
		}
	}
	
	static string path_plist {
		get {	
			return "/Assets/Plugins/iOS/AppOmotenashi.plist";	
		}
	}

	/// <summary>
	/// Forces every line containing the Dalvik forwarding key to a fixed meta-data element set to
	/// true. It appends "\n" after every line, including the last.
	/// </summary>
	static string GetUpdatedDalvikLine( string aStrSrc )
	{
		DebugManager.Log( );
		string[] dst_text = aStrSrc.Split( new char[]{ '\n' } );
		string dst_output = string.Empty;
		for (int var = 0 ; var < dst_text.Length ; var++) 
		{
			if ( dst_text[ var ].Contains( "unityplayer.ForwardNativeEventsToDalvik" ) )
			{
				DebugManager.Log( "unityplayer.ForwardNativeEventsToDalvik" );
				dst_text[ var ] = "<meta-data android:name=\"unityplayer.ForwardNativeEventsToDalvik\" android:value=\"true\" />";
			}
			dst_output += dst_text[ var ];
			dst_output += "\n";
		}
		return dst_output;
	}


	static void UpdateManifest() {
		string[] dst_text;
		string t = File.ReadAllText( Directory.GetCurrentDirectory() + src_path_manifest );
		// Every "####" in the template becomes the app id.
		t = t.Replace( "####", gAppId.ToString() );
		string src_text = File.ReadAllText( Directory.GetCurrentDirectory() + dst_path_manifest );
		string dst_output = string.Empty;
		
		dst_text        = src_text.Split( new char[]{ '\n' } );

		bool isInsideOmotenashi = false;
		bool isFindOmotenashiBegin = false;
		bool isFindOmotenashiEnd = false;
		// Drops everything from the begin marker line through the end marker line and puts the
		// template where the end marker was. For example, lines a, BEGIN, x, END, b become a,
		// template, b.
		for ( int var = 0 ; var < dst_text.Length ; var++ ) {
			if ( dst_text[ var ].Contains( gStrOmotenashiManifestBegin ) ) {
				isInsideOmotenashi     = true;
				isFindOmotenashiBegin  = true;
			}
			if( !isInsideOmotenashi ) {
				dst_output             += dst_text[ var ];
				if ( var != dst_text.Length - 1 ) {
					dst_output         += "\n";
				}
			}  
			if ( dst_text[ var ].Contains( gStrOmotenashiManifestEnd ) ) {
				isInsideOmotenashi     = false;
				isFindOmotenashiEnd    = true;
				dst_output            += t;
				if ( var != dst_text.Length - 1 ) {
					dst_output        += "\n";
				}
			}   
		}

		// The rewritten block is found again on later runs only if the template carries both
		// markers.
		if( isFindOmotenashiBegin && isFindOmotenashiEnd )
		{	
			if( src_text != dst_output )
			{
				// The Dalvik line is fixed only when the file is about to be written.
				dst_output             = GetUpdatedDalvikLine( dst_output );

				File.WriteAllText( Directory.GetCurrentDirectory() + dst_path_manifest, dst_output, new System.Text.UTF8Encoding( true ) );
				DebugManager.Log( "UpdateManifest success" );
			}
		}
		else
		{
			dst_text        = dst_output.Split( new char[]{ '\n' } );
			
			int maxVar = -1;
			// With no marker block, the template goes before the last line containing
			// `</application>`.
			for ( int var = 0 ; var < dst_text.Length ; var++ ) {
				if( dst_text[ var ].Contains( "</application>" ) )
				{
					maxVar = var;
				}
			}
			
			// Nothing is written when that tag is missing or sits on the first line.
			if( maxVar > 0 )
			{
				dst_output = string.Empty;
				for ( int var = 0 ; var < dst_text.Length ; var ++ ) {
					dst_output  += dst_text[ var ];
					if ( var != dst_text.Length - 1 ) {
						dst_output        += "\n";
					}
					if ( var == maxVar - 1 ) {	
						dst_output += t;
						if ( var != dst_text.Length - 1 ) {
							dst_output        += "\n";
						}
					}
				}
				if( src_text != dst_output )
				{
					dst_output = GetUpdatedDalvikLine( dst_output );

					File.WriteAllText( Directory.GetCurrentDirectory() + dst_path_manifest, dst_output, new System.Text.UTF8Encoding( true ) );
					DebugManager.Log( "UpdateManifest success" );
				}
			}
		}
	}
	
	static void UpdatePlist() {
		string[] dst_text;
		string   src_text;
		string   dst_output;
		
		src_text = File.ReadAllText( Directory.GetCurrentDirectory() + path_plist );
		dst_text = src_text.Split( new char[]{ '\n' } );
		int maxVar = -1;
		for ( int var = 0 ; var < dst_text.Length ; var++ ) {
			
			// `maxVar` works as a flag here: 1 means the previous line contained "APP_ID", so this
			// line holds the value.
			if( maxVar == 1 )
			{
				// Takes the text between the first '>' and the next '<'. For example,
				// "<string>15</string>" yields "15", which is replaced by the app id. The line
				// must contain a '>' or indexing throws.
				string[] at = dst_text[ var ].Split( new char[]{ '>' } );
				at = at[ 1 ].Split( new char[]{ '<' } );
				// `Replace` changes every occurrence of the old value on that line, not just the
				// element content.
				dst_text[ var ] = dst_text[ var ].Replace( at[ 0 ], gAppId.ToString() );
				maxVar = 0;
			}
			if( dst_text[ var ].Contains( "APP_ID" ) )
			{
				maxVar = 1;
			}
		}
		
		dst_output = string.Empty;
		for ( int var = 0 ; var < dst_text.Length ; var ++ ) {
			dst_output += dst_text[ var ];
			if ( var != dst_text.Length - 1 ) {
				dst_output += "\n";
			}
		}
		if( src_text != dst_output )
		{
			File.WriteAllText( Directory.GetCurrentDirectory() + path_plist, dst_output, new System.Text.UTF8Encoding( true ) );
			DebugManager.Log( "UpdatePlist success" );
		}
	}
	
	//================================================================================
	//	UpdateEdit
	//================================================================================
	/// -------------------------------------------------
	/** エディタ時の動作。
    */ 
	protected override void UpdateEdit() 
	{
		base.UpdateEdit();
		// Every instance takes its settings from the first one registered.
		if( gThisEdit == null )
		{
			gThisEdit = this;
		}
		gAppId = gThisEdit._AppId;
		gStrOmotenashiManifestBegin = gThisEdit._StrOmotenashiManifestBegin;
		gStrOmotenashiManifestEnd = gThisEdit._StrOmotenashiManifestEnd;
		if( gAppIdLast != gAppId )
		{
			_ForceUpdateManifestAndPlist = true;
		}
		
		// Updates the manifest and plist together, so both carry the same id.
		if( _ForceUpdateManifestAndPlist )
		{
			UpdateManifest();
			UpdatePlist();
			_ForceUpdateManifestAndPlist = false;
		}

		gAppIdLast     = gAppId;
	}

	//================================================================================
	//	外部Call用
	//================================================================================
	public void ShowAd( int id = 0 ) 
	{
		if( _AdViewPromise == null )
		{
			// The enum names are passed as strings to the plugin.
			string strAdType = _AdType.ToString();
			string strAdPos  = _AdPos.ToString();
			DebugManager.Log( strAdType , strAdPos );
			_AdViewPromise = OmotePlugin.ShowAd( strAdType , strAdPos , id , 1 );
		}		
                     
	}

	public void ShowPopUp( int id = 0 ) {
		if( _AdViewPopUp == null )
		{
			// The popup uses its own handle, so it can be shown alongside the banner.
			_AdViewPopUp = OmotePlugin.ShowAd( "POPUP" , string.Empty , id , 1 );
		}
	}
	
	public void HideAd() 
	{
		Debug.Log( "Hide Ad" );
		// Removes both ads and clears their handles, so `ShowAd` and `ShowPopUp` can open new
		// ones.
		if( _AdViewPromise != null )
		{
			_AdViewPromise.remove();
			_AdViewPromise = null;
		}
		if( _AdViewPopUp != null )
		{
			_AdViewPopUp.remove();
			_AdViewPopUp = null;
		}
	}

}
