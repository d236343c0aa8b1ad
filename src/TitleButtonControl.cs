/*
 * Keeps the title screen's button colliders in step with the overlays present. An Option overlay
 * disables the main buttons and disables its own buttons while Inquiry exists. An ending overlay
 * also disables the main buttons, and a LicenseTable hides the IDVersion object.
 */
using UnityEngine;

public class TitleButtonControl : MonoBehaviour {
	GameObject id;
	string[] str = new string[]{"Start","twit","opt","rank","garvevik","dortedor"};
	string[] str2 = new string[]{"otoi","kiyaku","backoption","howto"};
	void Start () {
		Time.timeScale = 1f;
		// Cached here because GameObject.Find cannot find it again once it is deactivated.
		id = GameObject.Find("IDVersion");
	}
	
	void Update () {
		if(GameObject.Find("Option")!=null){
			if(GameObject.Find("Inquiry") != null){
				foreach(string s in str2){
					GameObject.Find(s).collider.enabled = false;
				}
			}else{
				foreach(string s in str2){
					GameObject.Find(s).collider.enabled = true;
				}
			}
			
			foreach(string s in str){
				GameObject.Find(s).collider.enabled = false;
			}
		}else{
			foreach(string s in str){
				GameObject.Find(s).collider.enabled = true;
			}
		}
		
		// Checked after the Option block so that it overrides the re-enabling done when no Option
		// is present.
		if(GameObject.Find("ending")!=null){
			foreach(string s in str){
				GameObject.Find(s).collider.enabled = false;
			}
		}

		if(GameObject.Find("LicenseTable")!=null){
			id.SetActive(false);
		}else{
			id.SetActive(true);
		}
	}
}
