/*
 * Runs the client through Host.Play with no server argument and asserts on the screen text each
 * command string prints. Profile logs in and opens the profile from the head button. Bottom, Edit
 * and Row are path prefixes, and Logout is a whole logout sequence, all appended to it. Play
 * defaults to user abc123 and uses a new data folder unless one is given, so J6 can pass the same
 * folder to two runs and the second run starts from what the first saved. Results are read by
 * splitting the output on view markers, and Count counts how often a text occurs.
 */
using Xunit;

// The profile's jobs run from the host example: typed commands, and what the screen shows.
public class ProfileTests
{
    const string Profile = "wait 3;press LoginView/startGameBtn;wait 3;press HallView/TopBg/HeadButton;wait 2;";
    const string Bottom = "press PersonMessageView/background/BottomView/";
    const string Logout = Bottom + "quitGameButton;wait 1;press DialogView/background/sureBtn;wait 3;";
    const string Edit = "HallView/UserDataEditPanel/background/";
    const string Row = "press PersonMessageView/background/MiddleView/list/ScrollView/Viewport/Content/item(Clone)/item;wait 1;";

    static string Play(string commands, string user = "abc123", string data = null)
    {
        // A null data argument means a new folder from Game.NewFolder.
        return Host.Play(commands, "--data", data ?? Game.NewFolder(), "--user", user);
    }

    static int Count(string text, string part)
    {
        // Splitting "a-b-a" on "a" gives three pieces, so the count is two. Text without the part
        // gives one piece, so the count is zero.
        return text.Split(part).Length - 1;
    }

    [Fact]
    public void J5_LogOutReturnsToTheLoginScreenAndStartEntersAgain()
    {
        // The first hall's looping car goes with it; its tweens would otherwise run their callbacks on destroyed objects.
        // The new hall's car drives on.
        string screen = Play(Profile + Logout + "show;press LoginView/startGameBtn;wait 3;show;show hallScene/CarItem;skip 1;show hallScene/CarItem;skip 200");
        Assert.DoesNotContain("[Unity Exception]", screen);
        // [1..] drops the text before the first [CarItem]. From each shot, the rest of the Car
        // SpriteRenderer line is kept, so two different values show the car moved during skip 1.
        string[] car = System.Array.ConvertAll(screen.Split("[CarItem]")[1..], shot => shot.Split("Car <SpriteRenderer>")[1].Split('\n')[0]);
        Assert.NotEqual(car[0], car[1]);
        string[] shots = screen.Split("[LoginView]");
        // Two pieces mean [LoginView] was printed once, by the single show after logging out.
        Assert.Equal(2, shots.Length);
        // The login piece is cut where the re-entered hall's output begins.
        string login = shots[1].Split("[HallView]")[0];
        Assert.Contains("startGameBtn [button]", login);
        Assert.DoesNotContain("[PersonMessageView]", login);
        Assert.Contains("TopBg/LevelText: 8", shots[1]);
    }

    [Fact]
    public void J6_SettingsKeepBothVolumesAcrossStarts()
    {
        string data = Game.NewFolder();
        // Here shareButton opens SettingView, where both sliders are set before going back.
        Play(Profile + Bottom + "shareButton;wait 1;slider SettingView/background/musicSlider 0.2;"
            + "slider SettingView/background/voiceSlider 0.7;press SettingView/BackButton;wait 1", data: data);
        // The second run reuses the first run's data folder, so the sliders show the saved
        // volumes.
        string screen = Play(Profile + Bottom + "shareButton;wait 1;show", data: data);
        Assert.Contains("background/musicSlider [slider] 0.2", screen);
        Assert.Contains("background/voiceSlider [slider] 0.7", screen);
    }

    [Fact]
    public void J7_AboutOpensAndCloses()
    {
        string[] shots = Play(Profile + Bottom + "aboutAppButton;wait 1;show;press AboutAppView/background/UseragreementButton;wait 1;show;"
            + "press UseragreementView/BackButton;wait 1;show;press AboutAppView/background/BackButton;wait 1;show").Split("[HallView]");
        Assert.Contains("[AboutAppView]", shots[1]);
        Assert.Contains("[UseragreementView]", shots[2]);
        Assert.DoesNotContain("[UseragreementView]", shots[3]);
        Assert.Contains("[AboutAppView]", shots[3]);
        Assert.DoesNotContain("[AboutAppView]", shots[4]);
    }

    [Fact]
    public void J8_BindingShowsTheBoundWechatNameAndPhone()
    {
        // shots[1] is before any binding, and shots[2] is after both the WeChat and phone buttons
        // were pressed.
        string[] shots = Play(Profile + Bottom + "bindAccountButton;wait 1;show;press BindAccount/background/wBindBtn;wait 1;"
            + "press BindAccount/background/phoneBindBtn;wait 1;show").Split("[BindAccount]");
        Assert.Contains("background/wName/num: 未绑定", shots[1]);
        Assert.Contains("background/wName/num: 微信用户", shots[2]);
        Assert.Contains("background/phone/num: 13800000000", shots[2]);
        Assert.DoesNotContain("wBindBtn", shots[2]);
    }

    [Fact]
    public void J9_FeedbackRefusesAnEmptyTextAndThanksForAFilledOne()
    {
        const string form = "FeedBackView/background/";
        // The first commit sends empty text, and its dialog is dismissed. Then option 2 is chosen,
        // text is typed and the form is committed again.
        string[] shots = Play("wait 3;press LoginView/startGameBtn;wait 3;press HallView/TopBg/RightButtons/Buttons/feedbackButton;wait 1;"
            + "press " + form + "commitBtn;wait 1;show;press DialogView/background/sureBtn;"
            + "choose " + form + "QuestionType/Dropdown 2;type " + form + "InputBackground/InputField 猫咪太可爱了 希望多些家具;press " + form + "commitBtn;wait 2;show").Split("[DialogView]");
        Assert.Contains("反馈内容不能为空喔！", shots[1]);
        Assert.Contains("反馈成功", shots[2]);
    }

    [Fact]
    public void J31_DebugEditShowsItsTipOnceAlsoAfterReloginAndTheHallAndProfileShowTheValues()
    {
        // The edit sets level 5, experience 1200, fish 2000000 and coins 777, then commits.
        string edit = "press HallView/userEditButton;wait 1;type " + Edit + "level/InputField 5;type " + Edit + "experience/InputField 1200;"
            + "type " + Edit + "yugan/InputField 2000000;type " + Edit + "coin/InputField 777;press " + Edit + "commitBtn;wait 2;show;";
        // Empty fields are sent as 0: level 0 is refused.
        string[] shots = Play("wait 3;press LoginView/startGameBtn;wait 3;press HallView/userEditButton;wait 1;press " + Edit + "commitBtn;wait 2;show;"
            + "press HallView/TopBg/HeadButton;wait 2;" + Logout + "press LoginView/startGameBtn;wait 3;" + edit
            + "press HallView/TopBg/HeadButton;wait 2;show").Split("[HallView]");
        Assert.Contains("操作失败!", shots[1]);
        // After relogin the success tip appears exactly once.
        Assert.Equal(1, Count(shots[2], "Message(Clone)/Text: 操作成功!"));
        Assert.Contains("TopBg/LevelText: 5", shots[2]);
        // The hall shows 2000000 fish as 200万.
        Assert.Contains("TopBg/FishItem/Text: 200万", shots[2]);
        Assert.Contains("TopBg/CatItem/Text: 777", shots[2]);
        Assert.Contains("background/TopView/LevelText: 5", shots[3]);
        Assert.Contains("background/TopView/ExpSlider/expText: 200/500", shots[3]);
        Assert.Contains("background/MiddleView/CatMoney/catMoneyText: 777", shots[3]);
    }

    [Fact]
    public void J38_ProfileShowsThePlayerTheExchangeRowsWithTheirUnitAndTheRule()
    {
        string screen = Play(Profile + "show").Split("[PersonMessageView]")[1];
        Assert.Contains("background/TopView/IDText: abc123", screen);
        Assert.Contains("background/TopView/LevelText: 8", screen);
        // The experience bar's fill is 0.25 for this user.
        Assert.Contains("background/TopView/ExpSlider/FillImage [bar] 0.25", screen);
        Assert.Contains("background/MiddleView/CatMoney/catMoneyText: 200", screen);
        Assert.Contains("/item/resouceNum: 1元", screen);
        Assert.Contains("/item/catNum: 100万", screen);
        Assert.Contains("Ruledescription/Content: 每天可申请一次兑换", screen);
    }

    [Fact]
    public void J39_ExchangeTakesTheCoinsOnceADayAndIsRecorded()
    {
        // The first exchange is confirmed, the same row is tried again, and then the records view
        // is opened for user profile1.
        string[] shots = Play(Profile + Row + "press DialogView/background/sureBtn;wait 2;show;press DialogView/background/sureBtn;"
            + Row + "press DialogView/background/sureBtn;wait 2;show;press PersonMessageView/background/MiddleView/RechangeMessageButton;wait 2;show",
            "profile1").Split("[HallView]");
        // The hall and the profile both show the coin balance left after the exchange.
        Assert.Contains("TopBg/CatItem/Text: 15000", shots[1]);
        Assert.Contains("CatMoney/catMoneyText: 15000", shots[1]);
        Assert.Contains("申请成功", shots[1]);
        Assert.Contains("当天已申请过一次", shots[2]);
        // The refused second exchange leaves the balance at 15000.
        Assert.Contains("CatMoney/catMoneyText: 15000", shots[2]);
        string records = shots[3].Split("[PersonApplyView]")[1];
        // Both a 1 元 and a 5 元 application appear in the records.
        Assert.Contains("/title: 1 元", records);
        Assert.Contains("/title: 5 元", records);

        // User profile2 has too few coins, so the shortage message appears without a confirm
        // dialog.
        string poor = Play(Profile + Row + "show", "profile2");
        Assert.Contains("喵币不足", poor);
        Assert.DoesNotContain("[DialogView]", poor);
    }
}
