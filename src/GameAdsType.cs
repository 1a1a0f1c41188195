/// <summary>
/// 广告类型 passed to AndroidSdkInterface.watchAds; SDKManage.watchAdsBack only credits type 4.
/// </summary>
public static class GameAdsType
{
    public const int AD_ASSIST = 4;
}
