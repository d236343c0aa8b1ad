using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
#if UNITY_EDITOR 
using UnityEditor;
#endif
using System.Reflection;

/// <summary>
/// デバッグ用クラス
/// (シングルトン)
/// </summary>
public class DebugManager : SingletonBase<DebugManager> {
	
	#region インスペクタ変数.
	
	public bool _Enable = true;
	
	/// <summary>フォントサイズ.</summary>
	public int _FontSize = 15;
	
	/// <summary>マージン.</summary>
	public int _Margin = 5;
	
	/// <summary>オフセットY.</summary>
	public int _OffsetY = 10;
	
	/// <summary>オフセットX.</summary>
	public int _OffsetX = 10;
	
	/// <summary>ボタンとボタンの間のスペース.</summary>
	public int _Between = 10;
	
	/// <summary>ボタンの幅.</summary>
	public int _Width = 150;
	
	/// <summary>ボタンのフォント色.</summary>
	public Color _FontColorNortmal = Color.white;
	
	/// <summary>ボタンのフォント色.</summary>
	public Color _FontColorActive = Color.green;
	
	/// <summary>ボタンの背景色.</summary>
	public Color _BGColor = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
	#endregion	// インスペクタ使用変数.
	
	#region インスタンス変数.
	/// ボタンの背景テクスチャ.
	private Texture2D _Tex2;
	#endregion	// インスタンス変数.
	
	#region static.
	/// <summary>ログ用リスト.</summary>
	public static List<string>	gStrDebList = null;
	
	/// <summary>制御カウンタ.</summary>
	static int gControlCnt = 0;
	
	/// <summary>制御対象ディクショナリ.</summary>
	public static Dictionary<string, int> gControlDic = null;
	
	#endregion // static.
	
	#region overrideメソッド.
	
	/// <summary>
	/// 初期化処理.
	/// </summary>
	protected override void AwakeRun () {
		base.AwakeRun ();
		
		if ( !UnityEngine.Debug.isDebugBuild ){
			_Enable = false;
		}
		
		_Tex2 = new Texture2D (1, 1);
		_Tex2.SetPixel (1, 1, _BGColor );
		_Tex2.Apply ();
		
		
		Log(
			SystemInfo.operatingSystem, SystemInfo.deviceName, SystemInfo.deviceModel, SystemInfo.deviceType
		);
		
		
	}
	#endregion	// overrideメソッド.
	
	#region メソッド.
	
	/// <summary>
	/// ログ出力
	/// </summary>
	/// <description>
	/// ※注：数字やnullも文字列加算できる。
	/// </description>
	public static void Log(params object[] aObjArr) {
		
		if ( SingletonBase<DebugManager>.instance && !SingletonBase<DebugManager>.instance._Enable ){
			return;
		}
		
		System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
		
		System.Diagnostics.StackFrame[] stackFrame = new System.Diagnostics.StackFrame[10];
		
		// メソッド宣言の呼び出し元を示す.
		string strCall = string.Empty;
		
		// フレーム数.
		strCall +=
			"deb:" +
			string.Format("{0, 6}",Time.frameCount) +
			" \t";
		
		// スタックトレース行を文字列配列に変換し、for文で配列から要素を格納（インデックスは１から格納→０だと自メソッドを示すため）
		for ( int i = 0; i < stackFrame.Length; ++i ){
			
			var index = i + 1;
			stackFrame[i]	= stackTrace.GetFrame( index );
			
			if ( stackFrame[i] != null ){
				// リフレクションの名前空間を使用してメソッドの名前を取得
				string strMethod = stackFrame[i].GetMethod().Name + "()";
				
				// リフレクションの名前空間を使用してクラス名を取得
				string strClass = stackFrame[i].GetMethod().ReflectedType.Name;
				
				strCall = strCall + strClass + "." + strMethod;
				
				strCall += " < ";
				
			}else{
				break;
			}
		}
		strCall += "\n";
		strCall +=
			"deb:" +
			string.Format("{0, 6}",Time.frameCount) +
			" \t";
		
		// 引数.
		string strObj = string.Empty;
		for( int ni = 0; ni < aObjArr.Length; ++ni ){
			
			if( aObjArr[ni] == null ){
				// nullはtrue等と同様に予約語のため変換せずに表示.
				strObj += "null";
				
			}else{
				StringBuilder	outPut = new StringBuilder();
				outPut.Append( aObjArr[ni].ToString() );
				outPut.Replace( "UnityEngine.",	string.Empty );
				outPut.Replace( "System.",		string.Empty );
				
				strObj += outPut;
			}
			
			if ( ni != aObjArr.Length-1 ){
				strObj += "  :  ";
			}
		}
		
		strCall += "\t";
		strCall += strObj;
		
		if( gStrDebList == null ){
			gStrDebList = new List<string>();
		}
		gStrDebList.Add(strCall);
		
		UnityEngine.Debug.Log( strCall );
		
	}
	
	
	/// <summary>
	/// GUI表示用
	/// </summary>
	public static void Button( string aStrLabel, Action aAction ){
		
		if ( gControlDic == null ){
			gControlDic = new Dictionary<string, int>();
		}
		
		if ( !gControlDic.ContainsKey(aStrLabel) ){
			gControlDic.Add( aStrLabel, gControlCnt++ );
		}
		
		GUIStyle	guiStyle = new GUIStyle();
		guiStyle.fontSize	= SingletonBase<DebugManager>.instance._FontSize;
		guiStyle.alignment	= TextAnchor.MiddleCenter;
		guiStyle.normal.textColor	= SingletonBase<DebugManager>.instance._FontColorNortmal;
		guiStyle.normal.background	= SingletonBase<DebugManager>.instance._Tex2;
		guiStyle.active.textColor	= SingletonBase<DebugManager>.instance._FontColorActive;
		guiStyle.active.background	= SingletonBase<DebugManager>.instance._Tex2;
		
		Rect	tRect = new Rect(
			SingletonBase<DebugManager>.instance._OffsetX,
			SingletonBase<DebugManager>.instance._OffsetY + ( gControlDic[aStrLabel] * ( guiStyle.fontSize + SingletonBase<DebugManager>.instance._Between + SingletonBase<DebugManager>.instance._Margin*2 ) ),
			SingletonBase<DebugManager>.instance._Width,
			guiStyle.fontSize + SingletonBase<DebugManager>.instance._Margin*2
		);
		
		if( GUI.Button( tRect, aStrLabel, guiStyle) ){
			aAction.Invoke();
		}
	}
	
	/// <summary>
	/// インフォ用
	/// </summary>
	public static void Label( string aStrKey, string strLabel ){
		
		if ( gControlDic == null ){
			gControlDic = new Dictionary<string, int>();
		}
		
		if ( !gControlDic.ContainsKey(aStrKey) ){
			gControlDic.Add( aStrKey, gControlCnt++ );
		}
		
		GUIStyle	guiStyle = new GUIStyle();
		guiStyle.fontSize	= SingletonBase<DebugManager>.instance._FontSize;
		guiStyle.alignment	= TextAnchor.MiddleCenter;
		guiStyle.normal.textColor	= SingletonBase<DebugManager>.instance._FontColorNortmal;
		guiStyle.normal.background	= SingletonBase<DebugManager>.instance._Tex2;
		guiStyle.active.textColor	= SingletonBase<DebugManager>.instance._FontColorActive;
		guiStyle.active.background	= SingletonBase<DebugManager>.instance._Tex2;
		
		Rect	tRect = new Rect(
			SingletonBase<DebugManager>.instance._OffsetX,
			SingletonBase<DebugManager>.instance._OffsetY + ( gControlDic[aStrKey] * ( guiStyle.fontSize + SingletonBase<DebugManager>.instance._Between + SingletonBase<DebugManager>.instance._Margin*2 ) ),
			SingletonBase<DebugManager>.instance._Width,
			guiStyle.fontSize + SingletonBase<DebugManager>.instance._Margin*2
		);
		
		if( GUI.Button( tRect, strLabel, guiStyle) ){
		}
	}
	
	/// <summary>
	/// デバッグ確認用の乗算十字を表示させる
	/// </summary>
	public static void DrawCross( Vector3 aV3WorldPos, float aSize, Color aColor, float aDuration = 0 ){
		
		Debug.DrawLine( aV3WorldPos + Vector3.up * aSize, aV3WorldPos - Vector3.up * aSize, aColor, aDuration );
		Debug.DrawLine( aV3WorldPos + Vector3.right * aSize, aV3WorldPos - Vector3.right * aSize, aColor, aDuration );
	}
	
	/// <summary>
	/// デバッグ確認用の矩形を表示させる
	/// </summary>
	public static void DrawWireCube( Vector3 aV3WorldPos, Vector3 aV3Size, Color aColor, float aDuration=0 ){
		DrawWireCubeSub( new Vector3( 1, 1, 1 ),	new Vector3( 1, 1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( 1, 1, -1 ),	new Vector3( -1, 1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, 1, -1 ),	new Vector3( -1, 1, 1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, 1, 1 ),	new Vector3( 1, 1, 1 ),		aV3WorldPos, aV3Size, aColor, aDuration	);
		
		DrawWireCubeSub( new Vector3( 1, -1, 1 ),	new Vector3( 1, -1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( 1, -1, -1 ),	new Vector3( -1, -1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, -1, -1 ),	new Vector3( -1, -1, 1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, -1, 1 ),	new Vector3( 1, -1, 1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		
		DrawWireCubeSub( new Vector3( 1, 1, 1 ),	new Vector3( 1, -1, 1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( 1, 1, -1 ),	new Vector3( 1, -1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, 1, -1 ),	new Vector3( -1, -1, -1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
		DrawWireCubeSub( new Vector3( -1, 1, 1 ),	new Vector3( -1, -1, 1 ),	aV3WorldPos, aV3Size, aColor, aDuration	);
	}
	
	/// <summary>
	/// 矩形ラインを表示させる際に使用（重複掛けになるが）
	/// </summary>
	private static void DrawWireCubeSub( Vector3 aV3A, Vector3 aV3B, Vector3 aV3WorldPos, Vector3 aV3Size, Color aColor, float aDuration ){
		
		Vector3 tV3A = aV3A / 2;
		Vector3 tV3B = aV3B / 2;
		
		tV3A.x *= aV3Size.x;
		tV3A.y *= aV3Size.y;
		tV3A.z *= aV3Size.z;
		
		tV3B.x *= aV3Size.x;
		tV3B.y *= aV3Size.y;
		tV3B.z *= aV3Size.z;
		
		
		Debug.DrawLine( aV3WorldPos + tV3A, aV3WorldPos + tV3B, aColor, aDuration );
	}
	#endregion	// メソッド.
	
}
