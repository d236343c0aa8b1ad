// Stand-in for the ad service's plug-in (an ad service, not rebuilt): shows nothing; it records and
// prints what is sent, shown and removed.
using System.Collections.Generic;
using UnityEngine;

public class AdViewPromise
{
	public string ad;
	public void remove() { OmotePlugin.Record("remove " + ad); }
}

public static class OmotePlugin
{
	public static List<string> log = new List<string>();

	public static void setDebugMode(bool aDebug) { Record("debug " + aDebug); }
	public static void SendConversion(string aUserId) { Record("conversion " + aUserId); }
	public static void SendSession() { Record("session"); }

	public static AdViewPromise ShowAd(string aType, string aPos, int aId, int aCount)
	{
		AdViewPromise promise = new AdViewPromise { ad = aType + " " + aPos + " " + aId };
		Record("show " + promise.ad);
		return promise;
	}

	internal static void Record(string aText)
	{
		log.Add(aText);
		Debug.Log("ad: " + aText);
	}
}
