/*
 * Drives TapManager with host-simulated touches on the framework scene, checking on which frames
 * the tap, short-tap and long-tap flags appear.
 */
using UnityEngine;
using Xunit;

public class TapTests
{
	// Job 21: InputManager feeds TapManager on the framework's objects.
	[Fact]
	public void ShortTapAndLongTapFlagsComeOnOneFrameEach()
	{
		World.Reset(false);
		Host.Build(() => Scenes.Framework("http://127.0.0.1:1/"));
		Host.Step();

		Host.Touch(TouchPhase.Began, 10, 10);
		Host.Step(0.05f);
		Assert.True(TapManager.GetStat(0)._TapF);
		Host.Touch(TouchPhase.Ended, 10, 10);
		Host.Step(0.05f);
		Assert.True(TapManager.GetStat(0)._ShortTapF);
		Assert.False(TapManager.GetStat(0)._TapF);

		Host.Touch(TouchPhase.Began, 10, 10);
		Host.Step(0.05f);
		int longFrames = 0;
		for (int i = 0; i < 8; i++)
		{
			Host.Touch(TouchPhase.Stationary, 10, 10);
			Host.Step(0.1f);
			if (TapManager.GetStat(0)._LongTapF) longFrames++;
		}
		// The eight Stationary frames of 0.1 s hold the touch 0.8 s longer, and the long-tap flag
		// must be seen on one of them only, not on every held frame.
		Assert.Equal(1, longFrames);
		Host.Touch(TouchPhase.Ended, 10, 10);
		Host.Step(0.1f);
		Assert.False(TapManager.GetStat(0)._ShortTapF);
	}
}
