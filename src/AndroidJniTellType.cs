/// <summary>
/// 广告类型 (cast to int for watchAds); SDKManage.watchAdsBack only credits type 4.
/// </summary>
public enum AndroidJniTellType
{
    DoubleRedDialog = 4,
}
