/*
 * Builds the treasure and story grids from the SQLite file at Start, and marks rows read when
 * tiles are tapped. Start unlocks tiles, flags the unread ones as new and tells both popup
 * CollectionDisplay components how many slots they page through. The tiles' createGUI calls reach
 * those popups through the display and story fields.
 */
using UnityEngine;

public class CollectionSelected : MonoBehaviour {
	public int archievement;
	public int clearStage;
	public GameObject display;
	public GameObject story;
	public GameObject[] stories;

	// Use this for initialization
	void Start () {
		SQLiteDB db = new SQLiteDB();
		string filename = Application.persistentDataPath + "/database.db";
		
		db.Open(filename);
		db.Key("YOUR_DATABASE_KEY");
		
		archievement=0;
		clearStage=0;
		
		// archievement sums all three arcs per row and gates the treasures, while clearStage sums
		// only arc1 and gates the stories.
		string query="select arc1,arc2,arc3 from archievement";
		SQLiteQuery qr=new SQLiteQuery(db,query);
		while(qr.Step()){
			archievement+=qr.GetInteger("arc1");
			archievement+=qr.GetInteger("arc2");
			archievement+=qr.GetInteger("arc3");
			clearStage+=qr.GetInteger("arc1");
		}
		qr.Release();
		
		query="select border from collection where itemid < 30";
		qr=new SQLiteQuery(db,query);
		int i=0;
		while(qr.Step()){
			// Counts treasure rows from the start until the first border above the achievement
			// total. It relies on the borders rising in row order.
			if(archievement<qr.GetInteger("border")){
				break;
			}
			i++;
		}
		qr.Release();
		
		// Only treasure rows are counted, so the count unlocks Item1 and up.
		for(int j=1;j<=i;j++){
			string makename="Item"+j;
			GameObject.Find(makename).GetComponent<CollectionControl>().setActive();
			query="select read from collection where itemid = "+j;
			qr=new SQLiteQuery(db,query);
			while(qr.Step()){
				if(qr.GetInteger("read")==0){
					GameObject.Find(makename).GetComponent<CollectionControl>().isNew=true;
				}
			}
			qr.Release();
		}
		
		// Kept in a field because GameObject.Find cannot find the popup after the SetActive(false)
		// below. CollectionControl.createGUI reads it from here.
		display=GameObject.Find("TreasurePopup");
		Debug.Log("asdf");
		display.GetComponent<CollectionDisplay>().available=i;
		display.SetActive(false);
		
		// index counts only unlocked stories, so it sets both the read row and the popup's slot
		// count. With num 1, 2, 5 and clearStage 3, the first two unlock, rows 1001 and 1002 are
		// checked, and available becomes 2.
		int index=0;
		foreach(GameObject obj in stories){
			if(obj.GetComponent<StoryControl>().num<=clearStage){
				obj.GetComponent<StoryControl>().setActive();
				query="select read from collection where itemid = "+(1001+index);
				qr=new SQLiteQuery(db,query);
				while(qr.Step()){
					if(qr.GetInteger("read")==0){
						obj.GetComponent<StoryControl>().isNew=true;
					}
				}
				qr.Release();
				index++;
			}
		}
		
		story=GameObject.Find("StoryPopup");
		story.GetComponent<CollectionDisplay>().available=index;
		story.SetActive(false);
		
		db.Close();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000f)) {
					GameObject hitObj = hit.collider.gameObject;
					CollectionControl cc=hitObj.GetComponent(typeof(CollectionControl)) as CollectionControl;
					// createGUI opens the popup only for an unlocked tile, but setRead writes the
					// row for any tapped tile.
					if(cc!=null){
						cc.createGUI();
						cc.isNew=false;
						this.setRead(cc.num);
					}
					StoryControl sc=hitObj.GetComponent(typeof(StoryControl)) as StoryControl;
					if(sc!=null){
						sc.createGUI();
						sc.isNew=false;
						// Story rows start at itemid 1001, so index 0 marks 1001.
						this.setRead(sc.index+1001);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Opens and closes its own connection on each call and updates one row by itemid.
	/// </summary>
	private void setRead(int i){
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
}
