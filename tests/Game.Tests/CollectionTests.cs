/*
 * Tests the two collection screens by filling the archievement and collection tables, building the
 * scene objects by hand and tapping them through World. Collection builds the CollectionMother
 * scene with a four-column grid of 16 treasure and 9 story entries, the popups, tabs and
 * navigation buttons, and steps once so the scene sets itself up before any assert. Each test then
 * compares opened entries, New marks, popup pages, the current layer and the read column against
 * what the stars and clears written just before should give.
 */
using UnityEngine;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// Treasure rows are read by item number and story rows by 1000 plus the story number, as the
	/// taps below show (Story2 marks 1002).
	/// </summary>
	static int Read(int aItemId) { return World.Int("select read from collection where itemid = " + aItemId, "read"); }

	static void Tap(string aName) { World.TapOn(GameObject.Find(aName)); }

	/// <summary>
	/// Each entry gets a child named New, whose active state is what the tests read as the New
	/// mark.
	/// </summary>
	static GameObject Entry(string aName, float aX, float aY, GameObject aParent)
	{
		GameObject go = World.Button(aName, aX, aY, aParent);
		go.AddComponent<IsButton>();
		new GameObject("New").transform.parent = go.transform;
		return go;
	}

	/// <summary>The Collection scene: treasures and stories with their New marks, the popups and the buttons.</summary>
	static CollectionMother Collection()
	{
		CollectionMother mother = null;
		Host.Build(() =>
		{
			mother = World.Camera().AddComponent<CollectionMother>();
			mother.gameObject.AddComponent<CollectionBackControl>();
			mother.treMat = World.Materials("tre", 16);
			mother.stoMat = World.Materials("sto", 9);
			mother.trePopMat = World.Materials("trePop", 16);
			// The story popup list has 12 materials for nine stories, the 0 to 11 page range
			// checked in the second test.
			mother.stoPopMat = World.Materials("stoPop", 12);
			mother.stoHeadMat = World.Materials("head", 9);
			GameObject tr = new GameObject("TreasureBack"), st = new GameObject("StoryBack");
			// Entry i sits in column (i - 1) % 4 and row (i - 1) / 4, so x runs -3, -1, 1, 3 and y
			// runs 4, 2, 0, -2; Item6 lands at (-1, 2).
			for (int i = 1; i <= 16; i++) Entry("Item" + i, -3 + (i - 1) % 4 * 2, 4 - (i - 1) / 4 * 2, tr);
			for (int i = 1; i <= 9; i++) Entry("Story" + i, -3 + (i - 1) % 4 * 2, 4 - (i - 1) / 4 * 2, st);
			World.Button("TreasurePopup", 0, -6).transform.localScale = new Vector3(1, 1, 1);
			StageScene.Child(World.Button("StoryPopup", 0, -6), "Story");
			StageScene.Child(null, "title00");
			StageScene.Digits(new GameObject("Counter"), "Next");
			foreach (string name in new[] { "NextButton", "BackButton", "Change", "Title" }) Entry(name, 0, 0, null);
			// The four buttons get distinct positions so a tap on one cannot land on another.
			GameObject.Find("NextButton").transform.position = new Vector3(3, -4, -1);
			GameObject.Find("BackButton").transform.position = new Vector3(-3, -4, -1);
			GameObject.Find("Change").transform.position = new Vector3(3, -3, -1);
			GameObject.Find("Title").transform.position = new Vector3(-3, -3, -1);
		});
		Host.Step();
		return mother;
	}

	// Job 15: treasures and stories open by stars and clears, New marks, popups that page and mark read, tabs, back (held, one step).
	[Fact]
	public void CollectionOpensPagesAndMarksRead()
	{
		World.Reset();
		World.Sql("update archievement set arc1 = 1 where stageid <= 4");
		World.Sql("update archievement set arc2 = 1, arc3 = 1 where stageid <= 2");
		World.Sql("update collection set read = 1 where itemid = 1");
		CollectionMother mother = Collection();
		// With four first clears and two stages holding all three stars, two treasures and two
		// stories are expected to open and the Counter to show 4.
		Assert.Equal(2, mother.arcs);
		Assert.Equal(2, mother.story);
		Assert.Equal(4, StageScene.Digit("Counter", "Next"));
		// Materials are zero-based, so Item2 shows tre1; item 1 is already read and shows no New
		// mark, and closed Item3 shows none either.
		Assert.Equal("tre1", GameObject.Find("Item2").renderer.material.name);
		Assert.False(GameObject.Find("Item3").collider.enabled);
		Assert.False(GameObject.Find("Item1").transform.FindChild("New").gameObject.activeSelf);
		Assert.True(GameObject.Find("Item2").transform.FindChild("New").gameObject.activeSelf);
		Assert.False(GameObject.Find("Item3").transform.FindChild("New").gameObject.activeSelf);

		// Opening Item2 goes to layer 3, shows page 1 and writes read = 1 at once, before any
		// further step.
		Tap("Item2");
		Assert.Equal(3, mother.layer);
		Assert.Equal("trePop1", mother.trpop.renderer.material.name);
		Assert.Equal(1, Read(2));
		Host.Step();
		// With two treasures open, Next from page 1 wraps to page 0 and Back returns to page 1.
		Tap("NextButton");
		Assert.Equal("trePop0", mother.trpop.renderer.material.name);
		Tap("BackButton");
		Assert.Equal("trePop1", mother.trpop.renderer.material.name);
		Tap("TreasurePopup");
		Assert.Equal(1, mother.layer);
		// Closing the popup returns to layer 1 and hides the mark of the entry just read.
		Assert.False(GameObject.Find("Item2").transform.FindChild("New").gameObject.activeSelf);

		Tap("Change");
		Assert.Equal(2, mother.layer);
		Tap("Story2");
		Assert.Equal(4, mother.layer);
		Assert.Equal(1, Read(1002));
		Assert.Equal("head1", GameObject.Find("title00").renderer.material.name);
		// Escape held for three steps must move back one layer only, from the story popup to the
		// story tab, without loading any level.
		for (int i = 0; i < 3; i++) { Host.Key(KeyCode.Escape); Host.Step(); }
		Assert.Equal(2, mother.layer);
		Assert.Empty(Host.levels);
		Tap("Story1");
		Tap("NextButton");
		Assert.Equal("stoPop1", mother.stpop.transform.FindChild("Story").renderer.material.name);
		Tap("StoryPopup");
		Tap("Title");
		Assert.Equal("StageSelect", Application.loadedLevelName);
	}

	// Story paging: with all nine stories the pages run 0 to 11; index 8 shows head 7, index 9 is story 9.
	[Fact]
	public void StoryPagesMapToStoriesAndHeads()
	{
		World.Reset();
		World.Sql("update archievement set arc1 = 1, arc2 = 1, arc3 = 1");
		CollectionMother mother = Collection();
		Assert.Equal(12, mother.story);
		Tap("Change");
		Tap("Story9");
		// Story9 is expected to show head8 and mark 1009 read; two Back taps then reach stoPop7
		// and mark 1008.
		Assert.Equal("head8", GameObject.Find("title00").renderer.material.name);
		Assert.Equal(1, Read(1009));
		Tap("BackButton");
		Tap("BackButton");
		Assert.Equal("stoPop7", mother.stpop.transform.FindChild("Story").renderer.material.name);
		Assert.Equal(1, Read(1008));
		Tap("NextButton");
		Assert.Equal("head7", GameObject.Find("title00").renderer.material.name);
		// From index 8 the next four taps pass 9, 10 and 11 and wrap to page 0, which marks story
		// 1 read.
		Tap("NextButton");
		Tap("NextButton");
		Tap("NextButton");
		Tap("NextButton");
		Assert.Equal("stoPop0", mother.stpop.transform.FindChild("Story").renderer.material.name);
		Assert.Equal(1, Read(1001));

		World.Reset();
		World.Sql("update archievement set arc1 = 1 where stageid <= 24");
		World.Sql("update archievement set arc1 = 1 where stageid = 1933");
		mother = Collection();
		// With only first clears on these stages the story range has nine pages, so the Next after
		// head7 wraps straight to stoPop0.
		Assert.Equal(9, mother.story);
		Tap("Change");
		Tap("Story8");
		Tap("NextButton");
		Assert.Equal("head7", GameObject.Find("title00").renderer.material.name);
		Tap("NextButton");
		Assert.Equal("stoPop0", mother.stpop.transform.FindChild("Story").renderer.material.name);
	}

	// Job 15, the second screen: CollectionSelected opens what the stars and clears reach; the popups page and mark read.
	[Fact]
	public void SecondCollectionScreenOpensPagesAndMarksRead()
	{
		World.Reset();
		World.Sql("update archievement set arc1 = 1 where stageid <= 4");
		World.Sql("update archievement set arc2 = 1, arc3 = 1 where stageid <= 2");
		World.Sql("update collection set read = 1 where itemid = 1");
		CollectionSelected selected = null;
		Host.Build(() =>
		{
			World.Camera();
			selected = new GameObject("Back").AddComponent<CollectionSelected>();
			for (int i = 1; i <= 3; i++)
			{
				CollectionControl item = World.Button("Item" + i, -3 + i * 2, 3).AddComponent<CollectionControl>();
				item.num = i;
				item.item = new Material("item" + i);
			}
			selected.stories = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				StoryControl story = World.Button("Story" + (i + 1), -3 + i * 2, 1).AddComponent<StoryControl>();
				// Stories get num 0, 4 and 8 and index 0 to 2; with these stars Story3 is expected
				// to stay closed.
				story.num = i * 4;
				story.index = i;
				selected.stories[i] = story.gameObject;
			}
			CollectionDisplay treasures = World.Button("TreasurePopup", 0, -2).AddComponent<CollectionDisplay>();
			treasures.list = World.Materials("trePop", 16);
			CollectionDisplay stories = World.Button("StoryPopup", 0, -2).AddComponent<CollectionDisplay>();
			stories.list = World.Materials("stoPop", 9);
			stories.isStory = true;
			World.Button("next", 3, -4).AddComponent<CollectionMove>().movement = true;
			World.Button("storyBack", -3, -4).AddComponent<StoryMove>();
		});
		Host.Step();
		Assert.True(GameObject.Find("Item2").GetComponent<CollectionControl>().act);
		Assert.False(GameObject.Find("Item3").GetComponent<CollectionControl>().act);
		Assert.False(GameObject.Find("Item1").GetComponent<CollectionControl>().isNew);
		Assert.True(GameObject.Find("Item2").GetComponent<CollectionControl>().isNew);
		Assert.False(GameObject.Find("Story3").GetComponent<StoryControl>().act);

		Tap("Item2");
		Assert.Equal(1, Read(2));
		Host.Step();
		Assert.Equal("trePop1", GameObject.Find("TreasurePopup").renderer.material.name);
		Tap("next");
		Host.Step();
		Assert.Equal("trePop0", GameObject.Find("TreasurePopup").renderer.material.name);
		Tap("TreasurePopup");
		// Tapping the open treasure popup is expected to remove it, so looking up its name finds
		// no object.
		Assert.False(GameObject.Find("TreasurePopup"));

		Tap("Story2");
		Assert.Equal(1, Read(1002));
		Tap("storyBack");
		// The story back button is expected to turn the story popup from Story2's page back to
		// page 0 and mark story 1 read.
		Assert.Equal(0, selected.story.GetComponent<CollectionDisplay>().select);
		Assert.Equal(1, Read(1001));
	}
}
