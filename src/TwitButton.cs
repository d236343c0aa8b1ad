/*
 * When a finished touch hits this object, posts a fixed message with the product page link and
 * hashtags through SNSConnecterManager, then completes an achievement.
 */
using UnityEngine;

public class TwitButton : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            // Acting only when touch 0 ends makes a tap fire once, on release, rather than on
            // every frame the finger is held down.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit = new RaycastHit();

                if (Physics.Raycast(ray, out  hit, 1000))
                {
                    GameObject obj = hit.collider.gameObject;

                    if (obj == this.gameObject)
                    {
                        SNSConnecterManager.TwitterPost("「勇者なんて待ってられないっ！おてんば姫を魔王の城から脱出させよう！！」 " + ProductManager.productPage + " #おてんば姫 #ちょゲつく");
                        GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Complete(AchievmentEnum.e_5_tweetprincess);
                    }
                }
            }
        }
    }
}
