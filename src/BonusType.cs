/// <summary>
/// 奖励动画类型 (CoinAnimatView.SetView type): 1 鱼干.
/// </summary>
public static class BonusType
{
    public const int YUGAN = 1;
}
