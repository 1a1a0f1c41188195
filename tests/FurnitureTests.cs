using Xunit;

// Furniture jobs run from the host example: the room (J26), the shop (J27), the handbook (J28).
public class FurnitureTests
{
    const string Start = "wait 4;press LoginView/startGameBtn;wait 5";
    const string Shop = "GetFurnitureView/background/UiScrollControl/";

    [Fact]
    public void J27_BuyingTakesThePriceFromTheFundGrantsACompletedThemeAndRefusesWhatTheFundCannotPay()
    {
        // furniture1 has 50 in the fund and owns all of theme 21002 but one 小花盆 (30); the full 毛线球 sorts last.
        string buy = "press " + Shop + "Viewport/Content/FurnitureItemPrefab;wait 0.5;press GetFurnitureView/furnitureMsgView/background/getButton;wait 1;show";
        string[] shots = Host.Play(Start + ";press HallView/GetFurnitureBtn;wait 1;press " + Shop + "BottomBtnList/type6;wait 0.5;" + buy + ";" + buy
            + ";press GetFurnitureView/background/TopView/BackButton;press HallView/ArrangementBtn;wait 1;show;press ArrangementFurnitureView/background/chooseBtns/type6;wait 0.5;show",
            "--data", Game.NewFolder(), "--user", "furniture1").Split("[HallView]");
        Assert.Equal(5, shots.Length);
        Assert.Contains("购买成功", shots[1]);
        Assert.Contains("TopView/accelerateText/Text: 20", shots[1]);
        Assert.Matches("小花盆\n.*\n.*\n.*数量：2/2", shots[1]);
        // then 星星抱枕 (60) is first and more than the 20 left
        Assert.Contains("装修基金不足", shots[2]);
        Assert.Contains("TopView/accelerateText/Text: 20", shots[2]);
        Assert.Contains("TitleText: 田园风光", shots[3]);
        Assert.Contains("TitleText: 小花盆", shots[4]);
        Assert.Matches("小花盆\n.*\n.*NumberText: 0/2", shots[4]);
    }

    [Fact]
    public void J28_HandbookTabsListTheirFunctionsAndARowOpensItsView()
    {
        string[] shots = Host.Play(Start + ";press HallView/TopBg/RightButtons/Buttons/GuideButton;wait 1;press HandBook/panel/Buttons/type3;wait 0.5;show;"
            + "press HandBook/panel/ScrollView/Viewport/Content/HandBookItem/bg/Button;wait 1;show", "--data", Game.NewFolder()).Split("[HallView]");
        Assert.Equal(3, shots.Length);
        Assert.Contains("bg/Des: 使用家具币购买家具和主题套装。", shots[1]);
        Assert.Contains("bg/Des: 自由摆放家具，提升咖啡馆的舒适度。", shots[1]);
        Assert.DoesNotContain("每日任务", shots[1]);
        Assert.DoesNotContain("[HandBook]", shots[2]);
        Assert.Contains("[GetFurnitureView]", shots[2]);
    }
}
