/*
 * Turns the press phases that InputManager reports for input slots 0 to 2 into tap, short tap and
 * long tap flags. Each flag lasts a single frame, and GetStat exposes the results.
 */
using UnityEngine;

/// <summary>
/// タップ管理
/// </summary>
public class TapManager : SingletonBase<TapManager>
{
	public float _ShotTapTime = 0.2f;			// ショートタップと判定する時間
	public float _LongTapTime = 0.5f;			// ロングタップと判定し始める時間
	public float _CancelDist = 0.5f;			// cm

	private TapStat[] _TapStatArr = new TapStat[3];

	/// <summary>
	/// 情報取得
	/// </summary>
	public static TapStat GetStat(int aId)
	{
		// Valid ids are 0 to 2, and the entries stay null until AwakeRun creates them.
		return instance._TapStatArr[aId];
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void AwakeRun()
	{
		base.AwakeRun();

		_TapStatArr[0] = new TapStat();
		_TapStatArr[1] = new TapStat();
		_TapStatArr[2] = new TapStat();
	}

	/// <summary>
	/// 更新
	/// </summary>
	protected override void UpdateRun()
	{
		for(int i = 0; i < 3; i++)
		{
			_TapStatArr[i]._TapF = false;
			_TapStatArr[i]._ShortTapF = false;
			_TapStatArr[i]._LongTapF = false;

			if(InputManager.GetStat(i)._PhaseCur == InputStat.Phase.down)
			{
				_TapStatArr[i]._TapF = true;
				_TapStatArr[i]._CurTime = 0.0f;
			    DebugManager.Log("tap",i.ToString());
			}
			else if(InputManager.GetStat(i)._PhaseCur == InputStat.Phase.on)
			{
				_TapStatArr[i]._CurTime += Time.deltaTime;
				// Checking the previous frame's time makes a long tap fire once, on the frame the
				// hold crosses the threshold: with a threshold of 0.5, 0.48 then 0.51 sets it, but
				// 0.51 then 0.53 does not.
				if(_TapStatArr[i]._CurTime >= _LongTapTime && _TapStatArr[i]._LastTime < _LongTapTime)
				{
					_TapStatArr[i]._LongTapF = true;
					DebugManager.Log("long tap",i.ToString());
				}
			}
			else if(InputManager.GetStat(i)._PhaseCur == InputStat.Phase.up)
			{
				// A release counts as short only if the held time, which starts at 0 on the down
				// frame, is at most _ShotTapTime.
				if(_TapStatArr[i]._CurTime <= _ShotTapTime)
				{
					_TapStatArr[i]._ShortTapF = true;
					DebugManager.Log("short tap",i.ToString());
				}
			}

			_TapStatArr[i]._LastTime = _TapStatArr[i]._CurTime;

		}
	}
}
