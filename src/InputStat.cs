/// <summary>
/// 入力状態
/// </summary>
public class InputStat
{
	public enum Phase
	{
		none,
		down,
		on,
		up,
	}

	public Phase _PhaseCur = Phase.none;
}
