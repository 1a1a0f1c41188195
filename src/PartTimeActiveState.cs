/// <summary>
/// PartTimeData.state: 0 未开始, 1 打工中, 2 已完成 (wages to collect), 3 未完成.
/// </summary>
public enum PartTimeActiveState
{
    NotStart = 0,
    Doing = 1,
    Complete = 2,
    Failed = 3,
}
