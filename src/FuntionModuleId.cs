/// <summary>
/// 功能模块ID
/// </summary>
public class FuntionModuleId
{
    /// <summary>
    /// These are compile-time constants, so every caller built against them embeds the numbers and
    /// must be rebuilt if one changes.
    /// </summary>
    public const int dailyTask = 60001;
    public const int dailySign = 60002;
    public const int lottery = 60003;
    public const int catView = 60004;
    public const int luckCat = 60006;
    public const int work = 60007;
    public const int getRes = 60008;
    public const int arrangementFurniture = 60009;
    public const int accelerate = 60010;
    public const int mysteriousBox = 60011;
    public const int achievement = 60012;
    public const int touchCat = 60013;
    public const int cleanRubbish = 60014;
    public const int invitation = 60015;
    public const int friend = 60016;
}
