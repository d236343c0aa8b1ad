/*
 * Raycasts from the main camera when a touch ends. Hitting objects named "dortedor" or "garvevik"
 * completes an achievement through GameServiceManager, and hitting this object opens URL. URL
 * comes from the inspector unless this object is named "kiyaku", in which case Start replaces it
 * with ServerUrlManager.KiyakuUrl.
 */
using UnityEngine;

public class OutsideURL : MonoBehaviour
{

	/// <summary>
	/// This is the address opened on tap. It is empty unless set in the inspector or by Start.
	/// </summary>
	public string URL = string.Empty;
    // Use this for initialization
    void Start ()
	{
        if (this.name == "kiyaku")
		{
		    URL = ServerUrlManager.KiyakuUrl;
		}
	}

	void Update ()
	{
        if(Input.touchCount > 0){
            if(Input.GetTouch(0).phase == TouchPhase.Ended){
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit = new RaycastHit();

                if(Physics.Raycast(ray,out  hit, 1000)){
                    GameObject obj = hit.collider.gameObject;

                    if (obj.name.Equals("dortedor"))
                    {
                        // The achievement is completed only when a GameServiceManager object
                        // exists in the scene.
                        if (GameObject.Find("GameServiceManager") != null)
                        {
                            GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Complete(AchievmentEnum.e_3_Dortedorprincess);
                        }
                    }

                    if (obj.name.Equals("garvevik"))
                    {
                        if (GameObject.Find("GameServiceManager") != null)
                        {
                            GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Complete(AchievmentEnum.e_4_Chogeprincess);
                        }
                    }

                    // Each OutsideURL instance runs this whole Update, so the name checks above
                    // fire once per instance. Only the instance that was hit opens its own URL.
                    if(obj == this.gameObject){
                        Application.OpenURL(URL);
                    }
                }
            }
		}
	}
}
