/// <summary>
/// TaskMsgData.tasktype: 0 每日任务 (the small banner), 1 鱼干成就, 2 猫币成就.
/// </summary>
public enum TaskType
{
    TASK = 0,
    YAchieve = 1,
    MAchieve = 2,
}
