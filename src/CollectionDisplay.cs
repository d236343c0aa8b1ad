/*
 * A popup that shows one material from list, pages through the first available entries and hides
 * itself when tapped. Each page step marks the new slot read in the collection table and clears
 * the matching tile's isNew, as a story or a treasure depending on isStory.
 */
using UnityEngine;

public class CollectionDisplay : MonoBehaviour {
	public Material[] list;
	public int available;
	public int select;
	public bool isStory;
	
	// Update is called once per frame
	void Update () {
		renderer.material=list[select];
		
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit=new RaycastHit();
				if(Physics.Raycast(ray,out hit,1000)){
					GameObject hitObj=hit.collider.gameObject;
					if(hitObj==this.gameObject){
						this.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	public void next(){
		// The index wraps around, so available must be above zero. With available 4, next moves
		// select 3 to 0 and back moves 0 to 3.
		select=(select+1)%available;
		this.setRead(select);
		if(isStory){
			GameObject.Find(makeStr(select+1)).GetComponent<StoryControl>().isNew=false;
		}else{
			GameObject.Find(makeStr(select+1)).GetComponent<CollectionControl>().isNew=false;
		}
	}
	
	public void back(){
		select=(available+select-1)%available;
		setRead(select);
		if(isStory){
			GameObject.Find(makeStr(select+1)).GetComponent<StoryControl>().isNew=false;
		}else{
			GameObject.Find(makeStr(select+1)).GetComponent<CollectionControl>().isNew=false;
		}
	}
	
	private void setRead(int i){
		// Slots map to itemids: story slot 0 becomes 1001 and treasure slot 0 becomes 1.
		if(isStory){
			i+=1001;
		}else{
			i++;
		}
		SQLiteDB db = new SQLiteDB();
		string filename = Application.persistentDataPath + "/database.db";
		db.Open(filename);
		db.Key("YOUR_DATABASE_KEY");
		
		string query = "update collection set read = 1 where itemid = " + i;
		SQLiteQuery qr = new SQLiteQuery(db, query);
		
		qr.Step();
		qr.Release();
		
		db.Close();
	}
	
	private string makeStr(int i){
		if(isStory){
			return "Story"+i;
		}else{
			return "Item"+i;
		}
	}
}
