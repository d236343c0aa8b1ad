using UnityEngine;

/// <summary>
/// SNS連携
/// </summary>
public class SNSConnecterManager
{
	/// <summary>
	/// 投稿画面を開く
	/// </summary>
	public static void TwitterPost(string aStrText)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(aStrText));
	}
}
