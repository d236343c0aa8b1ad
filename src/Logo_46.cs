/*
 * Runs a splash sprite through a fixed sequence of states, one step per frame in Update. The
 * sprite starts black, brightens to white at m_fadeSpeed per second, holds for m_waitMax seconds,
 * darkens back to black, then loads m_strNextScene. A finished touch during fade-in or hold skips
 * straight to fade-out.
 */
using UnityEngine;

public class BundleIdentifier{
	public static string identifier = "jp.co.dortedor.princess";
}

public class BundleVersion{
	public static string version = "1.0.1";
}

/// <summary>
/// スプラッシュロゴクラス
/// </summary>
public class Logo : MonoBehaviour {
	/// <summary>
	/// ロゴ演出状態番号
	/// </summary>
	public enum eSeq : int
	{
		init = 0,
		fade_in,
		stay,
		fade_out,
		load_next_scene,
	}
	
	#region インスタンス変数.
	/// <summary>
	/// スプライトレンダラー
	/// </summary>
	private SpriteRenderer	m_spRend;
	
	/// <summary>
	///  フェードの速度
	/// </summary>
	public	float	m_fadeSpeed;
	
	/// <summary>
	///  状態遷移番号
	/// </summary>
	public eSeq m_eSeq;
	
	/// <summary>
	///  待機時間
	/// </summary>
	public	float	m_waitMax;
	
	/// <summary>
	///  カウンター
	/// </summary>
	private float	m_curTime;
	
	/// <summary>
	///  次のシーン名
	/// </summary>
	public string m_strNextScene;
	#endregion	// インスタンス変数.
	
	private void Awake()
	{
		
		m_spRend	= gameObject.GetComponent<SpriteRenderer>();
		m_spRend.color	= Color.black;
		
		// 解像度の高さが1024より大きい場合はスケールを調整
		float	sc	= 1024.0f / (float)Screen.height;
		if ( sc > 1.0f ){
			sc = 1.0f;
		}
		int	screenWidth		= (int)(Screen.width * sc);
		int	screenHeight	= (int)(Screen.height * sc);
	}
	
	private void Update()
	{
		// The fades and the hold count Time.deltaTime, which scales with timeScale, so a paused
		// timeScale would freeze the sequence.
		Time.timeScale	= 1.0f;
		
		Color	col = m_spRend.color;
		
		if ( m_eSeq != eSeq.init && Input.touchCount > 0 ){
			if ( Input.GetTouch(0).phase == TouchPhase.Ended ){
				if ( m_eSeq == eSeq.fade_in ||
					m_eSeq == eSeq.stay ){
					m_eSeq	= eSeq.fade_out;
					// Fade-out starts from full white so a skip always fades the whole way down.
					col = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				}
			}
		}
		
		switch ( m_eSeq )
		{
		case eSeq.init :
			m_eSeq	= eSeq.fade_in;
			break;
			
		case eSeq.fade_in :
			col	+= Color.white * m_fadeSpeed * Time.deltaTime;
			// Only red decides when to leave the state; with m_fadeSpeed 1, red goes from 0 to 1
			// in about one second.
			if ( col.r > 1.0f ){
				col.r = 1.0f;
				m_eSeq	= eSeq.stay;
			}
			if ( col.g > 1.0f ){
				col.g = 1.0f;
			}
			if ( col.b > 1.0f ){
				col.b = 1.0f;
			}
			if ( col.a > 1.0f ){
				col.a = 1.0f;
			}
			break;
			
		case eSeq.stay :
			m_curTime += Time.deltaTime;
			if ( m_curTime > m_waitMax ){
				m_eSeq	= eSeq.fade_out;
			}
			break;
			
		case eSeq.fade_out :
			col	-= Color.white * m_fadeSpeed * Time.deltaTime;
			// Red reaching 0 switches the state, and the next frame loads the scene.
			if ( col.r < 0.0f ){
				col.r = 0.0f;
				m_eSeq	= eSeq.load_next_scene;
			}
			if ( col.g < 0.0f ){
				col.g = 0.0f;
			}
			if ( col.b < 0.0f ){
				col.b = 0.0f;
			}
			if ( col.a < 0.0f ){
				col.a = 0.0f;
			}
			
			break;
			
		case eSeq.load_next_scene :
			
			if (Application.loadedLevelName.Equals ("garvevik_logo") &&
				GameObject.Find ("GameServiceManager")) {
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().LogOn (null, null);
			}
			
			Application.LoadLevel( m_strNextScene );
			break;
		}
		
		m_spRend.color	= col;
	}
}
