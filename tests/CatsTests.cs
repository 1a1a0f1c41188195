using System.Linq;
using Xunit;

// The cat jobs run from the host example: seed players cats1 (two active cats, 小白 dirty, 煤球 in state 2, two locked;
// 9000 fish, 3000 coins), cats2 (one cat at level 10, 咖啡 locked) and cats3 (level 1, an exp grant short of level 2)
// earn no idle income until a cat changes.
public class CatsTests
{
    const string PressStart = "wait 3;press LoginView/startGameBtn;wait 3";
    const string Slots = "CatView/background/Scroll View/Viewport/Content/catMsgItem";
    const string OpenXiaobai = PressStart + ";press HallView/catviewBtn;wait 2;press " + Slots + "2;wait 1";
    const string Person = ";press HallView/TopBg/HeadButton;wait 2;show HallView/TopBg/FishItem";

    static string Play(string commands, string user)
    {
        return Host.Play(commands, "--data", Game.NewFolder(), "--user", user);
    }

    // The numbers a shown line ends with, in the order the screen shows them.
    static int[] Values(string screen, string line)
    {
        return screen.Split('\n').Where(l => l.Trim().StartsWith(line)).Select(l => int.Parse(l.Split(": ")[1])).ToArray();
    }

    [Fact]
    public void J18_CatListShowsTheServersCatsAndASlotOpensItsDetails()
    {
        string screen = Play(OpenXiaobai + ";show CatView;show CatDetailView", "cats1");
        Assert.Contains("catMsgItem1/NameText: 橘子", screen);
        Assert.Contains("catMsgItem2/catLevelBg/Text: 等级：2", screen);
        Assert.Contains("catMsgItem3/NameText: 煤球", screen);
        Assert.Contains("catMsgItem4/NameText: 人物等级9解锁", screen);
        Assert.Contains("background/TopView/nameText: 小白", screen);
        Assert.Contains("background/TopView/cleanBg/Text: 清洁度：40%", screen);
        Assert.Contains("levelUpTips/tipText: 1080", screen);
        Assert.DoesNotContain("renameView", screen);
    }

    [Fact]
    public void J19_LevelUpByTheDetailButtonAndByHoldingTheHallsButtonTakesTheFish()
    {
        // 小白 2 -> 3 costs 1080; the cat list's top bar shows the server's total.
        string button = Play(OpenXiaobai + ";press CatDetailView/background/smallBackground/levelUpButton;wait 1;show CatDetailView;show CatView", "cats1");
        Assert.Contains("background/TopView/levelText: 等级：3", button);
        Assert.Contains("levelUpTips/tipText: 1940", button);
        Assert.Contains("background/TopView/FishItem/Text: 7920", button);
        // Held past a second: 橘子, the cheapest, 1 -> 2 on press and 2 -> 3 a second later (100 + 180), with the list
        // opened and closed before, the detail never.
        string held = Play(PressStart + ";press HallView/catviewBtn;wait 2;press CatView/background/TopView/BackButton;"
            + "hold HallView/UpgradeBtn 1.5;wait 1;show HallView/UpgradeBtn;press HallView/catviewBtn;wait 2;show CatView", "cats1");
        Assert.Contains("FishIcon/Text: 320", held);
        Assert.Contains("catMsgItem1/catLevelBg/Text: 等级：3", held);
        Assert.Contains("background/TopView/FishItem/Text: 8720", held);
    }

    [Fact]
    public void J20_RenameRefusesAnEmptyOrUnchangedNameThenRenamesForACoinCost()
    {
        const string rename = "CatDetailView/renameView/background/";
        string screen = Play(OpenXiaobai + ";press CatDetailView/background/TopView/renameButton;type " + rename + "NameInputField;"
            + "press " + rename + "BuyButton;wait 0.5;show TipView;type " + rename + "NameInputField 小白;press " + rename + "BuyButton;"
            + "wait 0.5;show TipView;type " + rename + "NameInputField 雪球;press " + rename + "BuyButton;wait 1;show", "cats1");
        string[] tips = screen.Split("[TipView");
        Assert.Contains("panel/Message/Text: 姓名不能为空", tips[1]);
        Assert.Contains("panel/Message/Text: 猫咪已经是该名字啦", tips[2]);
        Assert.Contains("panel/Message/Text: 改名成功", tips[3]);
        Assert.Contains("background/TopView/nameText: 雪球", screen);
        Assert.Contains("catMsgItem2/NameText: 雪球", screen);
        Assert.DoesNotContain("renameView", screen);
        Assert.Contains("TopBg/CatItem/Text: 2000", screen);
    }

    // The touch button tried every 25 s: the petting window opens 60-180 s after the hall loads and lasts 30 s.
    static readonly string Petting = string.Concat(Enumerable.Repeat(";skip 25;press CatModelManager/CatModelItem_10001/Canvas/Btns/touchBtn", 9));

    // Logged out while the cat talks (9-10 s after the hall loads), then in again: the new hall's cat talks within 16 s.
    static readonly string Relogin = ";skip 4.3;press HallView/TopBg/HeadButton;wait 2;press PersonMessageView/background/BottomView/quitGameButton;"
        + "wait 1;press DialogView/background/sureBtn;wait 3;" + PressStart + string.Concat(Enumerable.Repeat(";skip 2;show CatModelManager/CatModelItem_10001/Canvas", 8));

    [Fact]
    public void J16_PettingInItsWindowFliesTheTablesFishIn()
    {
        string screen = Play(PressStart + Relogin + Petting + ";wait 4;show HallView/TopBg/FishItem" + Person, "cats2");
        Assert.Contains("TalkBg/Text: ", screen);
        int[] fish = Values(screen, "Text:");
        // 500 a petting at level 10, one or two windows; the server holds the same.
        Assert.True(fish[0] > 1000 && (fish[0] - 1000) % 500 == 0, screen);
        Assert.Equal(fish[0], fish[1]);
    }

    [Fact]
    public void J21_ACatUnlockedByTheLevelIsActivatedAndCountsForTheNextUpgrade()
    {
        // The debug panel sets cats2 to level 9, which unlocks 咖啡 (10004): 9000 for its next level, below 橘子's 19840.
        const string edit = "HallView/UserDataEditPanel/background/";
        string screen = Play(PressStart + ";show HallView/UpgradeBtn;press HallView/userEditButton;wait 1;type " + edit + "level/InputField 9;"
            + "type " + edit + "experience/InputField 3600;type " + edit + "yugan/InputField 1000;press " + edit + "commitBtn;wait 2;"
            + "show HallView;show CatModelManager;press HallView/catviewBtn;wait 2;show CatView", "cats2");
        Assert.Contains("FishIcon/Text: 1.98万", screen.Split("[HallView")[0]);
        Assert.Contains("TopBg/LevelText: 9", screen);
        Assert.Contains("UpgradeBtn/FishIcon/Text: 9000", screen);
        Assert.Contains("CatModelItem(Clone) <CatModelItem>", screen);
        Assert.Contains("catMsgItem2/NameText: 咖啡", screen);
        // Level 12 unlocks 奶糖 (10005) besides 咖啡 for cats1: two more cats in the hall.
        screen = Play(PressStart + ";press HallView/userEditButton;wait 1;type " + edit + "level/InputField 12;press " + edit + "commitBtn;wait 2;"
            + "show CatModelManager;press HallView/catviewBtn;wait 2;show CatView", "cats1");
        Assert.Contains("CatModelItem(Clone)#3 <CatModelItem>", screen);
        Assert.Contains("catMsgItem5/NameText: 奶糖", screen);
    }

    [Fact]
    public void J23_Level2RevealsTheTaskButtonAndThePackageWhoseHeadGuideLeadsToTheProfile()
    {
        // cats3 is at level 1, an exp grant short of level 2; closing the level-up popup unlocks the task button.
        string screen = Play(PressStart + ";show HallView" + Petting + ";wait 3;press UpgradeView/background/Button;wait 3;show HallView;"
            + "press HallView/packageView/background/Button;wait 4;show GuideHeadView;press GuideHeadView;press GuideHeadView;wait 4;"
            + "press GuideHeadView/step2/headBtn;wait 2;show", "cats3");
        string[] shots = screen.Split("[HallView");
        Assert.DoesNotContain("taskButton", shots[1]);
        Assert.Contains("taskButton/redPoint [dot]", shots[2]);
        Assert.Contains("packageView/background/Button [button]", shots[2]);
        Assert.Contains("step1/desBg/des: ", shots[2]);
        Assert.Contains("[PersonMessageView]", shots[3]);
        Assert.Contains("background/TopView/LevelText: 2", shots[3]);
    }

    [Fact]
    public void J17_BathingFillsTheSliderCleansTheCatAndTakesTheFish()
    {
        // The hand rubs to and fro between the cat's two areas: 20 a second while both were touched within a second.
        string rub = string.Concat(Enumerable.Repeat(" 350 600 550 600", 5));
        string screen = Play(OpenXiaobai + ";press CatDetailView/background/smallBackground/cleanButton;wait 1;show InteractiveView;"
            + "press InteractiveView/background/SureBtn;drag InteractiveView/handArea" + rub + ";show InteractiveView;"
            + "drag InteractiveView/handArea" + rub + rub + rub + ";wait 3;show CatDetailView;show CatView" + Person, "cats1");
        Assert.Contains("background/SureBtn/Number: 240", screen);
        Assert.Contains("background/Slider [slider] 0.2", screen);
        Assert.Contains("background/TopView/cleanBg/Text: 清洁度：100%", screen);
        Assert.Contains("background/TopView/FishItem/Text: 8760", screen);
        Assert.Equal(8760, Values(screen, "Text:").Last());
    }

    [Fact]
    public void J24_LoginRedDotsAndTheCatDotOfACatInState2()
    {
        // The first time back is pressed at once, before the cat list's reply.
        string screen = Play(PressStart + ";press HallView/catviewBtn;press CatView/background/TopView/BackButton;show HallView;press HallView/catviewBtn;"
            + "wait 2;press CatView/background/TopView/BackButton;show HallView", "cats1");
        Assert.DoesNotContain("[Unity Exception]", screen);
        string[] shots = screen.Split("[HallView");
        Assert.Contains("mailButton/redPoint [dot]", shots[1]);
        Assert.Contains("luckButton/redPoint [dot]", shots[1]);
        Assert.Contains("catviewBtn/redPoint [dot]", shots[1]);
        Assert.Contains("catviewBtn/redPoint [dot]", shots[2]);
    }
}
