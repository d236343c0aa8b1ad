/// <summary>
/// タップ状態
/// </summary>
public class TapStat
{
	public bool _TapF;
	public bool _ShortTapF;
	public bool _LongTapF;
	public float _CurTime;
	public float _LastTime;
}
