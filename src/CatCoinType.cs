/// <summary>
/// 货币类型 (CoinItem.type): 1 鱼干, 2 猫币.
/// </summary>
public static class CatCoinType
{
    public const int YUGAN = 1;
    public const int CATBI = 2;
}
