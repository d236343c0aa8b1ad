// Replacement for iTween's MoveTo and MoveBy: moves the object to or by the given x and z over
// "time" seconds of game time, keeping y. Every ease type moves linearly here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }

	Vector3 _From, _To;
	float _Time, _Elapsed;

	public static Hashtable Hash(params object[] aArgs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < aArgs.Length; i += 2) table[aArgs[i]] = aArgs[i + 1];
		return table;
	}

	public static void MoveTo(GameObject aTarget, Hashtable aArgs) { Move(aTarget, aArgs, false); }

	public static void MoveBy(GameObject aTarget, Hashtable aArgs) { Move(aTarget, aArgs, true); }

	static void Move(GameObject aTarget, Hashtable aArgs, bool aBy)
	{
		iTween tween = aTarget.AddComponent<iTween>();
		Vector3 from = aTarget.transform.position, to = from;
		if (aArgs.ContainsKey("x")) to.x = Convert.ToSingle(aArgs["x"]) + (aBy ? from.x : 0);
		if (aArgs.ContainsKey("z")) to.z = Convert.ToSingle(aArgs["z"]) + (aBy ? from.z : 0);
		tween._From = from;
		tween._To = to;
		tween._Time = aArgs.ContainsKey("time") ? Convert.ToSingle(aArgs["time"]) : 1f;
	}

	void Update()
	{
		_Elapsed += Time.deltaTime;
		float p = _Time <= 0 ? 1 : Mathf.Min(_Elapsed / _Time, 1);
		Vector3 pos = transform.position;
		pos.x = _From.x + (_To.x - _From.x) * p;
		pos.z = _From.z + (_To.z - _From.z) * p;
		transform.position = pos;
		if (p >= 1) Destroy(this);
	}
}
