using Xunit;

// The new-user guide, the level-up popup, the lottery and the part-time jobs, run from the host example.
public class GuideTests
{
    const string Enter = "wait 6;press LoginView/startGameBtn;wait 5;";
    const string Lottery = "press HallView/TopBg/RightButtons/Buttons/luckButton;wait 2;";
    const string Draw = "press ActivitiesPlayView/GameObject/gashaponMachine/gashaponButton;wait 5;";

    [Fact]
    public void J30_ANewUserGoesThroughTheGuideToLevel2AndGetsItsFish()
    {
        // A tap while a line is typing shows it whole; the next tap (or StopTextBtn) moves on.
        string typed = "press GuideView;press GuideView/StopTextBtn;wait 0.5;";
        string screen = Host.Play(Enter + typed + "press GuideView/Step1/Button;wait 0.5;" + typed
            + "press GuideView/Step3/Button;press GuideView/Step3/Button;wait 1;show CatView;" + typed
            + "press GuideView/Step5/Button;press GuideView/Step5/Button;wait 0.5;" + typed
            + "press GuideView/Step7/Button;wait 5;show", "--data", Game.NewFolder(), "--user", "guide1");
        string[] shots = screen.Split("[HallView]");
        Assert.Contains("catMsgItem1/NameText: 橘子", shots[0]);
        Assert.DoesNotContain("[GuideView]", shots[1]);
        Assert.Contains("TopBg/LevelText: 2", screen);
        Assert.Contains("background/content/upgradeTips/num: 2", screen);
        Assert.Contains("background/content/lockTips/func: 解锁新功能", screen);
        // the guide's 10000 fish, once, beside a few of idle income
        Assert.Contains("TopBg/FishItem/Text: 1万", screen);
    }

    [Fact]
    public void J40_LotteryDrawsFreeThenByAdAndDoublesByAd()
    {
        // lottery1 has one free draw left; its prizes come fish (800), then coins (40).
        string screen = Host.Play(Enter + Lottery + "show;" + Draw + "show;press DoubleRewardView/dialogs/closeBtn;wait 3;"
            + Draw + "press DoubleRewardView/dialogs/layout/center/sureBtn;wait 2;show;press DoubleRewardView/dialogs/layout/center/sureBtn;wait 4;show",
            "--data", Game.NewFolder(), "--user", "lottery1");
        string[] shots = screen.Split("[HallView]");
        Assert.Contains("CurrentFreeNumberText: 1/10次", shots[1]);
        Assert.Contains("CurrentFreeNumberText: 0/10次", shots[2]);
        Assert.Contains("grid/item(Clone)/num: 800", shots[2]);
        Assert.Contains("grid/item(Clone)/num: 40", shots[3]);
        Assert.Contains("sureBtn/Text: 马上领取", shots[3]);
        Assert.Contains("TopBg/FishItem/Text: 1800", shots[4]);
        Assert.Contains("TopBg/CatItem/Text: 180", shots[4]);
        // no free draw left: the doubling's push keeps the dot out
        Assert.DoesNotContain("luckButton/redPoint [dot]", shots[4]);
    }

    [Fact]
    public void LotteryFreeDrawsComeBackWhenThePeriodEnds()
    {
        Server.GameServer server = new Server.GameServer { LotteryPeriod = 8 };
        server.Start();
        string screen = Host.Play(Enter + Lottery + Draw + "show;wait 6;show", "--data", Game.NewFolder(), "--user", "lottery1",
            "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        server.Stop();
        string[] shots = screen.Split("[ActivitiesPlayView]");
        Assert.Contains("CurrentFreeNumberText: 9/10次", shots[1]);
        Assert.Contains("CurrentFreeNumberText: 10/10次", shots[2]);
    }

    [Fact]
    public void J41_ALevelUpShowsItsCatAndItsShareAddsTheWages()
    {
        // guide2 is 10 exp short of level 5, which brings the cat 小白; the first draw gives 80 exp.
        string screen = Host.Play(Enter + Lottery + Draw + "press DoubleRewardView/dialogs/closeBtn;wait 1;show;"
            + "press UpgradeView/background/shareBtn;wait 2;press ShareDetailView/sharePanel/share/qshare;wait 3;"
            + "press DoubleRewardView/dialogs/layout/center/sureBtn;wait 4;show", "--data", Game.NewFolder(), "--user", "guide2");
        string[] shots = screen.Split("[HallView]");
        Assert.Contains("TopBg/LevelText: 5", shots[1]);
        Assert.Contains("background/content/upgradeTips/num: 5", shots[1]);
        Assert.Contains("background/content/lockTips/cat: 解锁新猫咪(小白)", shots[1]);
        Assert.Contains("background/des/num: 50", shots[1]);
        Assert.Contains("TopBg/CatItem/Text: 150", shots[2]);
    }

    [Fact]
    public void J42_PartTimeJobsStartByAutoAndHandPickCancelCollectAndRefresh()
    {
        // parttime1's cats: 橘子 (feature 1) and 小白 (feature 2); its jobs need feature 1 (咖啡店帮工, 500 fish, 10 min)
        // and features 2 and 1 (花店送货); it has one refresh left.
        string list = "PartTimeView/partTimeList/ScrollView/Viewport/Content/";
        string pickOrange = "press " + list + "item(Clone)/bg;wait 2;press " + list + "selectItem/item01/add;wait 1;"
            + "press PartTimeView/selectCatList/bg/ScrollView/Viewport/Content/item(Clone)/icon;press PartTimeView/selectCatList/bg/sureBtn;"
            + "press " + list + "selectItem/sendBtn;wait 2;";
        string screen = Host.Play(Enter + "press HallView/WorkBtn;wait 3;"
            + "press " + list + "item(Clone)#2/bg;wait 2;press " + list + "selectItem/selectBtn;wait 2;press " + list + "selectItem/sendBtn;wait 2;show;"
            + pickOrange + "show;press " + list + "item(Clone)#2/resetBtn;press DialogView/background/sureBtn;wait 2;show;"
            + pickOrange + "skip 660;wait 1;press PartTimeView/partTimeList/closeBtn;press HallView/TopBg/HeadButton;wait 2;show HallView/WorkBtn;"
            + "press PersonMessageView/background/BackButton;press HallView/WorkBtn;wait 3;press " + list + "item(Clone)/bg;wait 2;show;"
            + "press DoubleRewardView/dialogs/layout/center/sureBtn;"
            + "press PartTimeView/partTimeList/topBar/refreshBtn;press DialogView/background/sureBtn;wait 3;show;press PartTimeView/partTimeList/topBar/refreshBtn",
            "--data", Game.NewFolder(), "--user", "parttime1");
        string[] shots = screen.Split("[HallView]");
        Assert.Contains("派遣成功", shots[1]);
        Assert.Contains("item(Clone)#2/state: <color=#f6ff00>剩余 30分钟</color>", shots[1]);
        // 橘子 is away on 花店送货
        Assert.Contains("不满足打工要求，无法进行打工", shots[2]);
        Assert.Contains("撤销成功", shots[3]);
        // the profile's push lights WorkBtn's dot while the finished job waits
        Assert.Matches("\\[WorkBtn\\].*\n  redPoint \\[dot\\]", shots[3]);
        Assert.Contains("grid/item(Clone)/num: 500", shots[4]);
        Assert.Contains("TopBg/FishItem/Text: 2500", shots[4]);
        Assert.Contains("item(Clone)/content: 书店整理", shots[5]);
        Assert.Contains("topBar/refreshTimer: 0/3", shots[5]);
        Assert.Contains("not pressable: press PartTimeView/partTimeList/topBar/refreshBtn", shots[5]);
    }

    [Fact]
    public void J43_ThePartTimeGuideOpensTheFirstJobsCats()
    {
        // parttime2 has one cat, so one job: the guide's row is the only row.
        string guide = "press GuidePartTimeView;wait 4;";
        string screen = Host.Play(Enter + "press HallView/WorkBtn;wait 4;" + guide + guide + "press GuidePartTimeView/step3/btn;wait 3;show",
            "--data", Game.NewFolder(), "--user", "parttime2");
        Assert.Contains("Content/item(Clone)/content: 咖啡店帮工", screen);
        Assert.Contains("Content/item(Clone)/requestItem01/num: <color=#06435D>0/1</color>", screen);
        Assert.Contains("Content/selectItem/selectBtn [button]", screen);
        Assert.Contains("step4/desBg/des: 打工完成后", screen);
    }
}
