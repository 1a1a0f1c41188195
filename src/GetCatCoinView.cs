/*
 * Builds the free-coin popup from its prefab, registers a GetCatCoinViewMeditor and keeps a
 * reference to it. Each OnShow asks that mediator to request the reward amount from the server.
 * SetWatchType picks the title sprite by reward type and shows either the double-reward tip or the
 * normal tip holding the coin count. It also hands the ad use id to the mediator for the watch
 * button.
 */
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class GetCatCoinView : UIView
{
    public Button watchButton;
    public Text catCoinNumber;
    public Button closeButton;
    public Image titleImage;
    public GameObject lookTip_1;
    public GameObject lookTip_2;


    private GetCatCoinViewMeditor mediator;
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/GetCatCoinView");
        watchButton = viewRoot.transform.Find("WatchButton").GetComponent<Button>();
        lookTip_1 = viewRoot.transform.Find("LockTips_1").gameObject;
        lookTip_2 = viewRoot.transform.Find("LockTips_2").gameObject;
        // The coin count sits inside the first tip, so it is visible only when SetWatchType shows
        // that tip.
        catCoinNumber = viewRoot.transform.Find("LockTips_1/CurrencyNumber").GetComponent<Text>();
        closeButton = viewRoot.transform.Find("closeButton").GetComponent<Button>();
        titleImage = viewRoot.transform.Find("Title").GetComponent<Image>();
        ApplicationFacade.Instance.RegisterMediator(
            new GetCatCoinViewMeditor(Mediators.GETCATCOIN_MEDIATOR, this));
        // OnShow and SetWatchType both call this reference, so they need OnInit to have run first.
        mediator = ApplicationFacade.Instance.RetrieveMediator(Mediators.GETCATCOIN_MEDIATOR) as GetCatCoinViewMeditor;
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/GetCatCoinView");
    }

    public override void OnShow()
    {
        base.OnShow();
        mediator.Show();
    }

    /// <summary>
    /// 设置广告的类型
    /// </summary>
    public void SetWatchType(AdsUseId adsUseId,GetFishType type = GetFishType.COIN_GIFT)
    {
        titleImage.overrideSprite = ResourcesMgr.Instance.GetCoinGiftTitle(((int)type).ToString());
        if (type == GetFishType.COIN_DOUBLE)
        {
            lookTip_1.SetActive(false);
            lookTip_2.SetActive(true);
        }
        else
        {
            lookTip_1.SetActive(true);
            lookTip_2.SetActive(false);
        }

        // The mediator passes this id with the ad request when the watch button is clicked.
        mediator.adsUseId = adsUseId;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator(Mediators.GETCATCOIN_MEDIATOR);

    }


}
