/*
 * Shows ad 5 after loading any level whose name contains Stage (except StageSelect) or Tutorial,
 * then stores the level name in nowScene.
 */
using UnityEngine;

public class BannerManager : SingletonBase<BannerManager>
{
	private string nowScene = string.Empty ;

	// Use this for initialization
	void Start ()
	{	
	}

	protected override void UpdateRun ()
	{
	}
	
	void OnLevelWasLoaded()
	{
		string lvname=Application.loadedLevelName;
		if(lvname.Contains("Stage")&&lvname!="StageSelect"){
			SingletonBase<OmotenashiManager>.instance.ShowAd(5);
			Debug.Log("Banner Show");
		}
		// This is a separate check, so a level name containing both Stage and Tutorial calls
		// ShowAd twice.
		if(lvname.Contains("Tutorial")){
			SingletonBase<OmotenashiManager>.instance.ShowAd(5);
		}
		nowScene=lvname;
		Debug.Log(nowScene);
	}
}
