/*
 * Runs the collection screen. Start counts unlocked treasures and stories from the SQLite
 * achievement and collection tables, textures or disables the tiles and sets the New marks, and
 * Update then routes taps by the first letters of the tapped object's name. layer holds the
 * current view (1 treasure grid, 2 story grid, 3 treasure popup, 4 story popup) and
 * CollectionBackControl also sets it. collectionread and storyread mirror the read column so that
 * setNew can hide the marks every frame.
 */
using UnityEngine;

public class CollectionMother : MonoBehaviour {
	/// <summary>
	/// The number of unlocked treasures: rows among the first 16 whose border the achievement total
	/// reaches.
	/// </summary>
	public int 		arcs;
	/// <summary>
	/// The points still needed for the first treasure border not yet reached. It stays 0 when every
	/// border is reached.
	/// </summary>
	public int		next;
	public int		treasure;
	/// <summary>
	/// The number of unlocked stories. Start remaps it near its end, and it then serves as the tap
	/// limit and the paging size.
	/// </summary>
	public int		story;

	public int layer;
	/// <summary>
	/// The current popup slot, paged modulo arcs on layer 3 and modulo story on layer 4.
	/// </summary>
	private int index;
	public GameObject trpop;
	public GameObject stpop;
	public GameObject sthead;
	public GameObject tr;
	public GameObject st;
	public Material[] treMat;
	public Material[] stoMat;
	public Material[] trePopMat;
	public Material[] stoPopMat;
	public Material[] stoHeadMat;

	private string filename;
	private SQLiteDB database;
	/// <summary>
	/// true means the row was read back as unread (read = 0), so the tile's New mark may stay.
	/// </summary>
	private bool[] collectionread=new bool[16];
	private bool[] storyread=new bool[9];

	// Use this for initialization
	void Start () {
		database=new SQLiteDB();
		filename= Application.persistentDataPath+"/database.db";
		
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
		}

		arcs=0;
		next=0;
		treasure=0;
		story=0;

		layer=1;
		index=0;
		
		for(int j=0;j<16;j++){
			collectionread[j]=false;
		}
		for(int j=0;j<9;j++){
			storyread[j]=false;
		}
		
		database.Open(filename);
		database.Key("YOUR_DATABASE_KEY");
		
		string query="select arc1,arc2,arc3 from archievement";
		SQLiteQuery qr=new SQLiteQuery(database,query);
		// arc1 sums only the first arc and gates the stories, while all sums all three arcs and
		// gates the treasures. Rows 1,1,0 and 1,0,0 give arc1 2 and all 3.
		int arc1=0;
		int all=0;
		while(qr.Step()){
			arc1 +=qr.GetInteger("arc1");
			all +=qr.GetInteger("arc1");
			all +=qr.GetInteger("arc2");
			all +=qr.GetInteger("arc3");
		}
		qr.Release();
		
		query="select border,read from collection";
		qr=new SQLiteQuery(database,query);
		// Row order decides the kind: rows 0 to 15 are treasures, and later rows are stories
		// stored at storyread[i-16].
		int i=0;
		while(qr.Step()){
			if(i<16){
				if(all>=qr.GetInteger("border")){
					arcs++;
				}else{
					// arcs counts every reached row, but only the first unreached row sets next.
					// With all 10 and borders 5, 8, 12, 15, arcs becomes 2 and next becomes 2.
					if(next==0){
						next=qr.GetInteger("border")-all;
					}
				}
				if(qr.GetInteger("read")==0){
					collectionread[i]=true;
				}
			}else{
				if(arc1>=qr.GetInteger("border")){
					story++;
				}
				if(qr.GetInteger("read")==0){
					storyread[i-16]=true;
				}
			}
			i++;
		}
		qr.Release();
		
		//全ハード済み判定
		query="select arc1,arc2,arc3 from archievement where stageid = 24";
		qr=new SQLiteQuery(database,query);
		while(qr.Step()){
			if(qr.GetInteger("arc1")==1&&qr.GetInteger("arc2")==1&&qr.GetInteger("arc3")==1){
				story++;
			}
		}
		qr.Release();
		
		// Locked tiles lose their collider, so the raycast in Update cannot hit them.
		for(i=0;i<arcs;i++){
			GameObject.Find("Item"+(i+1)).renderer.material=treMat[i];
		}
		for(i=arcs;i<16;i++){
			GameObject.Find("Item"+(i+1)).collider.enabled=false;
		}
		for(i=0;i<story;i++){
			GameObject.Find("Story"+(i+1)).renderer.material=stoMat[i];
		}
		for(i=story;i<9;i++){
			GameObject.Find("Story"+(i+1)).collider.enabled=false;
		}
		
		// These are found before the deactivations below because GameObject.Find skips inactive
		// objects. The inspector values are replaced.
		tr = GameObject.Find ("TreasureBack");
		st = GameObject.Find ("StoryBack");
		
		trpop = GameObject.Find ("TreasurePopup");
		stpop = GameObject.Find ("StoryPopup");
		
		sthead=GameObject.Find("title00");
		
		for (i = 0; i < 16; i++) {
			if (!collectionread[i] || i >= arcs) {
				GameObject.Find ("Item" + (i + 1)).transform.FindChild ("New").gameObject.SetActive (false);
			}
		}
		for (i = 0; i < 9; i++) {
			if (!storyread[i] || i >= story) {
				GameObject.Find ("Story" + (i + 1)).transform.FindChild ("New").gameObject.SetActive (false);
			}
		}
		// This runs after the collider and New loops because they need the raw count. 8 becomes 9
		// and 9 becomes 12.
		if (story == 8) {
			story=9;
		}else if(story==9){
			story=12;
		}
		st.SetActive(false);
		trpop.SetActive(false);
		stpop.SetActive(false);
		GameObject.Find("Next").GetComponent<ShowNum>().setnum(next);
		
		database.Close();
	}

	/// <summary>
	/// Only hides marks, and only on the grid for the current layer. Update calls it every frame.
	/// </summary>
	public void setNew(){
		if (layer == 1) {
			for (int i = 0; i < 16; i++) {
				if (!collectionread[i]) {
					GameObject.Find ("Item" + (i + 1)).transform.FindChild ("New").gameObject.SetActive (false);
				}
			}
		} else if (layer == 2) {
			for (int i = 0; i < 9; i++) {
				if (!storyread[i]) {
					GameObject.Find ("Story" + (i + 1)).transform.FindChild ("New").gameObject.SetActive (false);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		setNew ();
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000f)) {
					GameObject hitObj = hit.collider.gameObject;
					// Any tap on an IsButton object opens the database and closes it after the
					// dispatch, even when no branch acts.
					if(hitObj.GetComponent<IsButton>()!=null){
						string name=hitObj.name;
						
						database.Open(filename);
						database.Key("YOUR_DATABASE_KEY");

						// Story7 parses to 7 and opens only while 7 is at most story.
						if(name.Substring(0,4).Equals("Stor")){
							if(int.Parse(name.Substring(5))<=story){
								layer=4;
								int i=int.Parse(name.Substring(5));
								// Story9 maps to slot 9, skipping slot 8. Story3 maps to slot 2
								// and marks itemid 1003 read.
								if(i==9){
									index=9;
								}else{
									index=i-1;
								}
								
								string query="update collection set read = 1 where itemid = "+(i+1000);
								SQLiteQuery qr=new SQLiteQuery(database,query);
								qr.Step();
								qr.Release();
								storyread[i-1]=false;
								st.SetActive(false);
								stpop.SetActive(true);
								stpop.transform.FindChild("Story").renderer.material=stoPopMat[index];
								// Slots 0 to 7 use their own header, slot 8 reuses header 7, and
								// slot 9 and above use header 8.
								if(index<8){
									sthead.renderer.material=stoHeadMat[index];
								}else if(index==8){
									sthead.renderer.material=stoHeadMat[7];
								}else{
									sthead.renderer.material=stoHeadMat[8];
								}
							}
						}else if(name.Substring(0,4).Equals("Item")){
							// Item12 opens only if arcs is at least 12. It then shows slot 11 and
							// marks itemid 12 read.
							if(int.Parse(name.Substring(4))<=arcs){
								layer=3;
								int i=int.Parse(name.Substring(4));
								index=i-1;
								
								string query="update collection set read = 1 where itemid = "+i;
								SQLiteQuery qr=new SQLiteQuery(database,query);
								qr.Step();
								qr.Release();
								collectionread[i-1]=false;
								tr.SetActive(false);
								trpop.SetActive(true);
								trpop.renderer.material=trePopMat[index];
							}
						}else if(name.Substring(0,4).Equals("Next")){
							if(layer==3){
								index=(index+1)%arcs;
								trpop.renderer.material=trePopMat[index];
								collectionread[index]=false;
								
								string query="update collection set read = 1 where itemid = "+(index+1);
								SQLiteQuery qr=new SQLiteQuery(database,query);
								qr.Step();
								qr.Release();
							}else if(layer==4){
								index=(index+1)%story;
								stpop.transform.FindChild("Story").renderer.material=stoPopMat[index];
								if(index<8){
									sthead.renderer.material=stoHeadMat[index];
								}else if(index==8){
									sthead.renderer.material=stoHeadMat[7];
								}else{
									sthead.renderer.material=stoHeadMat[8];
								}
								// Read marks depend on the slot: 0 to 6 mark itemid slot+1001,
								// slot 7 marks 1008, slot 9 marks 1009, and any other slot marks
								// nothing.
								if(index>6){
									if(index==7){
										storyread[7]=false;
										string query="update collection set read = 1 where itemid = 1008";
										SQLiteQuery qr=new SQLiteQuery(database,query);
										qr.Step();
										qr.Release();
									}else if(index==9){
										storyread[8]=false;
										string query="update collection set read = 1 where itemid = 1009";
										SQLiteQuery qr=new SQLiteQuery(database,query);
										qr.Step();
										qr.Release();
									}
								}else{
									storyread[index]=false;
									string query="update collection set read = 1 where itemid = "+(index+1001);
									SQLiteQuery qr=new SQLiteQuery(database,query);
									qr.Step();
									qr.Release();
								}
							}
						}else if(name.Substring(0,4).Equals("Back")){
							if(layer==3){
								// arcs is added before subtracting so that slot 0 wraps to arcs-1.
								// With arcs 5, slot 0 goes to 4.
								index=(index+arcs-1)%arcs;
								trpop.renderer.material=trePopMat[index];
								collectionread[index]=false;
								string query="update collection set read = 1 where itemid = "+(index+1);
								SQLiteQuery qr=new SQLiteQuery(database,query);
								qr.Step();
								qr.Release();
							}else if(layer==4){
								index=(index+story-1)%story;
								stpop.transform.FindChild("Story").renderer.material=stoPopMat[index];
								if(index<8){
									sthead.renderer.material=stoHeadMat[index];
								}else if(index==8){
									sthead.renderer.material=stoHeadMat[7];
								}else{
									sthead.renderer.material=stoHeadMat[8];
								}
								if(index>6){
									if(index==7){
										storyread[7]=false;
										string query="update collection set read = 1 where itemid = 1008";
										SQLiteQuery qr=new SQLiteQuery(database,query);
										qr.Step();
										qr.Release();
									}else if(index==9){
										storyread[8]=false;
										string query="update collection set read = 1 where itemid = 1009";
										SQLiteQuery qr=new SQLiteQuery(database,query);
										qr.Step();
										qr.Release();
									}
								}else{
									storyread[index]=false;
									string query="update collection set read = 1 where itemid = "+(index+1001);
									SQLiteQuery qr=new SQLiteQuery(database,query);
									qr.Step();
									qr.Release();
								}
							}
						}else if(name.Substring(0,4).Equals("Chan")){
							// Chan swaps the grids only on layer 1 or 2. Inside a popup it does
							// nothing.
							if(layer==1){
								layer=2;
								tr.SetActive(false);
								st.SetActive(true);
								setNew();
							}else if(layer==2){
								layer=1;
								tr.SetActive(true);
								st.SetActive(false);
								setNew();
							}
						}else if(name.Substring(0,4).Equals("Titl")){
							Instantiate((GameObject)Resources.Load("Loading"),new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
							Application.LoadLevel("StageSelect");
						}
						
						database.Close();
					}else if(hitObj.name.Equals("TreasurePopup")){
						layer=1;
						tr.SetActive(true);
						trpop.SetActive(false);
						setNew();
					}else if(hitObj.name.Equals("StoryPopup")){
						layer=2;
						st.SetActive(true);
						stpop.SetActive(false);
						setNew();
					}
				}
			}
		}
	}
}
