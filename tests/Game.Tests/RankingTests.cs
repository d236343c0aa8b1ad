using System.Linq;
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>The Ranking scene: the header, five rows of digits, the four section tabs and the page arrows.</summary>
	static GetRankingData Ranking(int aCleared)
	{
		World.Sql("update archievement set arc1 = 1 where stageid <= " + aCleared);
		GetRankingData data = null;
		Host.Build(() =>
		{
			World.Camera().AddComponent<RankingBackControl>();
			data = new GameObject("Back").AddComponent<GetRankingData>();
			data.mat = World.Materials("header", 6);
			StageScene.Child(null, "Header");
			foreach (string row in new[] { "1st", "2nd", "3rd", "4th", "5th" }) StageScene.Digits(new GameObject(row), "t1", "t2", "t3", "t4");
			for (int i = 1; i <= 4; i++)
			{
				SetStageTab tab = World.Button("Section" + i, -3 + (i - 1) * 2, 3).AddComponent<SetStageTab>();
				tab.gameObject.AddComponent<IsButton>();
				tab.stage = i - 1;
				tab.mat = World.Materials("tab", 3);
			}
			World.Button("next", 3, -4).AddComponent<RankingMove>().movement = true;
			World.Button("back", -3, -4).AddComponent<RankingMove>();
		});
		Host.Step();
		return data;
	}

	static int[] Row(string aRow)
	{
		return new[] { "t1", "t2", "t3", "t4" }.Select(t => StageScene.Digit(aRow, t)).ToArray();
	}

	// Job 16: the five best times of the section, unlocked tabs, a tab switch, paging and the back key.
	[Fact]
	public void RankingShowsTheBestTimesBySection()
	{
		World.Reset();
		foreach (string time in new[] { "25", "12.34", "10.5", "18", "15", "20" }) World.Sql("insert into ranking values (1, " + time + ")");
		World.Sql("insert into ranking values (5, 9.87)");
		GetRankingData data = Ranking(6);
		Assert.Equal(new[] { 1, 0, 5, 0 }, Row("1st"));
		Assert.Equal(new[] { 1, 2, 3, 4 }, Row("2nd"));
		Assert.Equal(new[] { 2, 0, 0, 0 }, Row("5th"));
		Assert.True(GameObject.Find("Section4").GetComponent<SetStageTab>().valid);
		Assert.Equal("tab0", GameObject.Find("Section1").renderer.material.name);

		World.TapOn(GameObject.Find("Section2"));
		Assert.Equal(2, data.section + 1);
		Assert.Equal(new[] { 0, 0, 0, 0 }, Row("1st"));
		World.TapOn(GameObject.Find("next"));
		Assert.Equal(1, data.stage);
		Assert.Equal(new[] { 0, 9, 8, 7 }, Row("1st"));
		Assert.True(GameObject.Find("Section3").GetComponent<IsButton>().invalid);
		World.TapOn(GameObject.Find("Section3"));
		Assert.Equal(0, data.section);
		World.TapOn(GameObject.Find("next"));
		Assert.Equal(0, data.stage);

		Host.Key(KeyCode.Escape);
		Host.Step();
		Assert.Equal("StageSelect", Application.loadedLevelName);
	}

	// The page count is one page for 1 to 4 cleared stages and two for 5 to 8; back from the first page wraps.
	[Fact]
	public void PageCountFollowsClearedStages()
	{
		World.Reset();
		GetRankingData data = Ranking(1);
		data.next();
		Assert.Equal(0, data.stage);
		World.Reset();
		data = Ranking(4);
		data.next();
		Assert.Equal(0, data.stage);
		World.Reset();
		data = Ranking(5);
		data.back();
		Assert.Equal(1, data.stage);
		data.next();
		Assert.Equal(0, data.stage);
	}
}
