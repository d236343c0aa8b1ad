// Stand-in for the game-services plug-in (a sign-in service, not rebuilt): no account, no network.
// DoSignIn signs in and each Do...Immediate records its call; the result comes through
// GoogleGamesManager's events on a later frame, never inside the call. A test may set failNextSignIn
// or nextStatusCode.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleSubmitScoreResult
{
	string _LeaderboardId;
	public GoogleSubmitScoreResult(string aLeaderboardId) { _LeaderboardId = aLeaderboardId; }
	public string GetLeaderboardId() { return _LeaderboardId; }
}

public static class GoogleGamesBinding
{
	public static bool signedIn, failNextSignIn;
	public static int nextStatusCode;
	public static List<string> calls = new List<string>();

	public static bool GetIsSignedIn() { return signedIn; }

	public static void DoSignIn()
	{
		bool fail = failNextSignIn;
		failNextSignIn = false;
		Record("signin", null, () =>
		{
			signedIn = !fail;
			if (fail) GoogleGamesManager.OnSignInFailed();
			else GoogleGamesManager.OnSignInSucceeded();
		});
	}

	public static void DoRevealAchievementImmediate(string aId) { Achievement("reveal", aId); }
	public static void DoUnlockAchievementImmediate(string aId) { Achievement("unlock", aId); }
	public static void DoIncrementAchievementImmediate(string aId, int aSteps) { Achievement("increment", aId); }

	public static void DoSubmitScoreImmediate(string aId, long aScore)
	{
		int status = TakeStatus();
		Record("score", aId + ":" + aScore, () => GoogleGamesManager.OnScoreSubmitted(status, new GoogleSubmitScoreResult(aId)));
	}

	public static void DoShowAllAchievements() { calls.Add("show achievements"); Debug.Log("show achievements"); }
	public static void DoShowAllLeaderboards() { calls.Add("show leaderboards"); Debug.Log("show leaderboards"); }

	static void Achievement(string aKind, string aId)
	{
		int status = TakeStatus();
		Record(aKind, aId, () => GoogleGamesManager.OnAchievementUpdated(status, aId));
	}

	static int TakeStatus()
	{
		int status = nextStatusCode;
		nextStatusCode = 0;
		return status;
	}

	static void Record(string aKind, string aArg, Action aResult)
	{
		calls.Add(aArg == null ? aKind : aKind + " " + aArg);
		GoogleGamesManager.Queue(aResult);
	}
}

/// <summary>Raises the service's results on a later frame, from an object it keeps across loads.</summary>
public class GoogleGamesManager : MonoBehaviour
{
	public static Action OnSignInSucceeded = delegate {};
	public static Action OnSignInFailed = delegate {};
	public static Action<int, GoogleSubmitScoreResult> OnScoreSubmitted = delegate {};
	public static Action<int, string> OnAchievementUpdated = delegate {};

	static GoogleGamesManager gInstance;
	List<KeyValuePair<int, Action>> _Pending = new List<KeyValuePair<int, Action>>();

	internal static void Queue(Action aResult)
	{
		if (!gInstance)
		{
			GameObject go = new GameObject("GoogleGamesManager");
			gInstance = go.AddComponent<GoogleGamesManager>();
			DontDestroyOnLoad(go);
		}
		gInstance._Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, aResult));
	}

	void Update()
	{
		foreach (KeyValuePair<int, Action> p in _Pending.FindAll(p => p.Key < Time.frameCount))
		{
			_Pending.Remove(p);
			p.Value();
		}
	}
}
