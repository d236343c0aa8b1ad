/*
 * Tests the stage select scene over a seeded database. Build creates nine grid buttons, the
 * section list "UI" with four sections and the "Confirm" panel. The first six buttons carry
 * SetStage numbers 1 to 6. The tests tap these objects or call StageSelectMother directly. They
 * then check what is unlocked, shown and loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	/// <summary>What the StageSelect scene holds: stage buttons, the section list (UI) and the confirm panel.</summary>
	static StageSelectMother Build()
	{
		StageSelectMother mother = null;
		Host.Build(() =>
		{
			mother = World.Camera().AddComponent<StageSelectMother>();
			mother.gameObject.AddComponent<StageSelectBackControl>();
			new GameObject("Stamp");
			new GameObject("golist");
			string[] names = { "ステージ1", "ステージ2", "ステージ3", "ステージ4", "ステージ5", "ステージ6", "ボタン_タイトルへ", "コレクション 1", "ランキング 1" };
			for (int i = 0; i < names.Length; i++)
			{
				// Three buttons per row: i%3 picks the column and i/3 the row, so i = 4 sits at x
				// 0, y 1.
				GameObject button = World.Button(names[i], -2 + (i % 3) * 2, 3 - (i / 3) * 2);
				// The title, collection and ranking buttons get no SetStage.
				if (i >= 6) continue;
				SetStage stage = button.AddComponent<SetStage>();
				stage.num = i + 1;
				stage.mat = World.Materials("stage", 2);
			}
			GameObject ui = new GameObject("UI");
			ui.transform.position = new Vector3(0, 0, -1);
			CreateStageData list = ui.AddComponent<CreateStageData>();
			list.header = World.Materials("header", 6);
			list.star = World.Materials("star", 2);
			StageScene.Child(ui, "TOP");
			for (int i = 0; i < 4; i++)
			{
				GameObject section = StageScene.Child(ui, "s" + (i + 1));
				StageScene.Stars(section);
				StageScene.Digits(StageScene.Child(section, "Time"), "1", "2", "3", "4");
				// Section buttons are numbered 1 to 4 and sit in a row under their section.
				World.Button("button", -3 + i * 2, -3, section).AddComponent<SetSection>().num = i + 1;
			}
			GameObject confirm = new GameObject("Confirm");
			confirm.transform.position = new Vector3(0, 0, -2);
			CreateConfirmData data = confirm.AddComponent<CreateConfirmData>();
			data.head = World.Materials("header", 6);
			data.section = World.Materials("section", 4);
			data.star = World.Materials("star", 2);
			data.mission = World.Materials("mission", 2);
			StageScene.Child(confirm, "StagePict");
			StageScene.Child(confirm, "SectionPict");
			StageScene.Child(confirm, "missionPict");
			StageScene.Stars(confirm);
			StageScene.Digits(StageScene.Child(confirm, "TargetTime"), "1", "2", "3", "4");
			StageScene.Digits(StageScene.Child(confirm, "Time"), "1", "2", "3", "4");
			World.Button("start", 0, -1, confirm).AddComponent<StageSelectConfirm>();
		});
		Host.Step();
		return mother;
	}

	// Job 8: cleared count, unlocks, the section list, the confirm panel, the load and the back key (held, it closes one panel).
	[Fact]
	public void StageSelectOpensSectionsAndLoadsTheStage()
	{
		World.Reset();
		// Rows with stageid 1 to 4 are marked cleared, so clearedStage reads 4.
		World.Sql("update archievement set arc1 = 1 where stageid <= 4");
		World.Sql("update archievement set arc2 = 1, arc3 = 1 where stageid = 2");
		World.Sql("insert into ranking values (2, 12.34)");
		StageSelectMother mother = Build();
		Assert.Equal(4, mother.clearedStage);
		// Stage 3 stays locked with four cleared rows: tapping it leaves the section list hidden
		// and its material at stage0.
		World.TapOn(GameObject.Find("ステージ3"));
		Assert.False(mother.ui.activeSelf);
		Assert.Equal("stage0", GameObject.Find("ステージ3").renderer.material.name);

		World.TapOn(GameObject.Find("ステージ2"));
		Assert.True(mother.ui.activeSelf);
		// With stage 2 open and none of its sections cleared, only s1 is present.
		Assert.True(GameObject.Find("s1"));
		Assert.False(GameObject.Find("s2"));
		Host.Step();
		// One frame after the list opens, the stage buttons no longer take taps.
		Assert.False(GameObject.Find("ステージ1").collider.enabled);

		World.TapOn(GameObject.Find("ステージ1"));
		// A tap on another stage button while the list is open leaves the chosen stage at 2.
		Assert.Equal(2, mother.stage);

		mother.setStage(1);
		mother.activateUI(true);
		// Stage 1's second section is stageid 2, seeded with arc2 and arc3 and a time of 12.34.
		// Its third star therefore shows star1.
		Assert.Equal("star1", GameObject.Find("s2").transform.FindChild("Star").FindChild("Star3").renderer.material.name);
		// The time 12.34 shows as the digits 1, 2, 3, 4 under s2.
		Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { 1, 2, 3, 4 }.Select(i => StageScene.Digit("UI", "s2", "Time", i.ToString())).ToArray());
		World.TapOn(GameObject.Find("s2").transform.FindChild("button").gameObject);
		Assert.True(mother.confirm.activeSelf);
		Assert.True(mother.stamp.activeSelf);
		Assert.Equal("mission1", GameObject.Find("missionPict").renderer.material.name);
		Assert.Equal(new[] { 2, 3, 5, 0 }, new[] { 1, 2, 3, 4 }.Select(i => StageScene.Digit("Confirm", "TargetTime", i.ToString())).ToArray());
		Host.Step();
		// One frame after the panel opens, the section buttons are blocked like the stage buttons.
		Assert.False(GameObject.Find("s2").transform.FindChild("button").collider.enabled);

		// Three Escape presses close only the confirm panel and load nothing.
		for (int i = 0; i < 3; i++) { Host.Key(KeyCode.Escape); Host.Step(); }
		Assert.False(mother.confirm.activeSelf);
		Assert.True(mother.ui.activeSelf);
		Assert.Empty(Host.levels);
		mother.activateConfirm(true);
		World.TapOn(GameObject.Find("start"));
		// Stage 1 section 2 is stageid 2, so the start button loads Stage2.
		Assert.Equal("Stage2", Application.loadedLevelName);
	}

	// moveScene: an uncleared first section opens its story scene; a cleared one, or any other, the stage.
	[Fact]
	public void MoveSceneChoosesStoryOrStage()
	{
		World.Reset();
		StageSelectMother mother = Build();
		// Stories for stages 1 to 6 in order; each loads only while its first section is
		// uncleared.
		string[] stories = { "Prison", "Armory", "Dinner", "Treasure", "Hall", "Lobby" };
		for (int stage = 1; stage <= 6; stage++)
		{
			mother.setStage(stage);
			mother.setSection(1);
			mother.moveScene();
			Host.Step();
			Assert.Equal(stories[stage - 1], Application.loadedLevelName);
		}
		mother.setStage(1);
		mother.setSection(2);
		mother.moveScene();
		Host.Step();
		Assert.Equal("Tutorial2", Application.loadedLevelName);
		// Stage 2 section 1 is stageid 5; once it is cleared, moveScene loads Stage5 instead of
		// Armory.
		World.Sql("update archievement set arc1 = 1 where stageid = 5");
		mother.setStage(2);
		mother.setSection(1);
		mother.moveScene();
		Host.Step();
		Assert.Equal("Stage5", Application.loadedLevelName);
	}
}
