using UnityEngine;

/// <summary>
/// お問い合わせ管理
/// </summary>
public class OtoiawaseManager : SingletonBase<OtoiawaseManager>
{
	public string _StrOtoiawaseUrl = string.Empty;

	/// <summary>
	/// お問い合わせページを開く
	/// </summary>
	public void OpenOtoiawase()
	{
		Application.OpenURL(_StrOtoiawaseUrl);
	}
}
