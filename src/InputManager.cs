using UnityEngine;

/// <summary>
/// 入力管理
/// </summary>
public class InputManager : SingletonBase<InputManager>
{
	private InputStat[] _InputStatArr = new InputStat[3];

	/// <summary>
	/// 情報取得
	/// </summary>
	public static InputStat GetStat(int aId)
	{
		return instance._InputStatArr[aId];
	}

	protected override void AwakeRun()
	{
		base.AwakeRun();

		for(int i = 0; i < _InputStatArr.Length; i++)
		{
			_InputStatArr[i] = new InputStat();
		}
	}

	protected override void UpdateRun()
	{
		for(int i = 0; i < _InputStatArr.Length; i++)
		{
			_InputStatArr[i]._PhaseCur = InputStat.Phase.none;
			if(i >= Input.touchCount)
			{
				continue;
			}
			switch(Input.GetTouch(i).phase)
			{
				case TouchPhase.Began:
					_InputStatArr[i]._PhaseCur = InputStat.Phase.down;
					break;
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					_InputStatArr[i]._PhaseCur = InputStat.Phase.on;
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					_InputStatArr[i]._PhaseCur = InputStat.Phase.up;
					break;
			}
		}
	}
}
