using UnityEngine;

public class ShowIDVersion : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		string id = string.Copy (SingletonBase<UserIdManager>.instance._StrUserId);

		// An empty id shows only the version.
		if (id.Equals (string.Empty)) {
			GetComponent<GUIText>().text ="\nVersion: " + BundleVersion.version;
		} else {
			// Ids are padded to nine digits and grouped in threes: 12345 becomes "000 012 345".
			id = id.PadLeft (9, '0');
			id = id.Insert (6, " ");
			id = id.Insert (3, " ");
			GetComponent<GUIText>().text ="ID: " + id + "\nVersion: " + BundleVersion.version;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
