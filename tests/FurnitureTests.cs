using System;
using System.Collections.Generic;
using System.IO;
using Platform.Net;
using Xunit;

// Furniture jobs run from the host example: the room (J26), the shop (J27), the handbook (J28).
public class FurnitureTests
{
    const string Start = "wait 4;press LoginView/startGameBtn;wait 5";
    const string Shop = "GetFurnitureView/background/UiScrollControl/";

    [Fact]
    public void J26_PiecesArePlacedRotatedMovedAndSavedThenAThemeIsAppliedAndTheRoomCleared()
    {
        // furniture2 owns theme 21001 with its pieces, and a second wall piece (23005).
        const string View = "ArrangementFurnitureView/", Row = ";press " + View + "background/UIScrollControl/Viewport/Content/ArrangementFurnitureItem#";
        Func<int, string, string> piece = (id, part) => "FurnitureMagage/Scene/FurnitureControl_" + id + "/Root/PanelControl/UI/" + part;
        Func<int, string> confirm = id => ";wait 0.5;press " + piece(id, "panel/confirmBtn");
        Func<int, string> move = id => ";press " + piece(id, "Click") + ";wait 0.2;drag " + piece(id, "Move") + " 1.5 -3" + confirm(id);
        Server.GameServer server = new Server.GameServer();
        server.Start();
        string sort = ";press " + View + "background/sortBtn", choose = ";toggle " + View + "background/SortToggleGroup/Toggle";
        string[] shots = Host.Play(Start + ";press HallView/ArrangementBtn;wait 1;press " + View + "background/chooseBtns/type5" + sort + choose + "1 on;wait 0.5;show" + choose
            + "2 on;wait 0.5;show" + sort + ";wait 0.5;show;press " + View + "background/chooseBtns/type4" + Row + "1" + confirm(23001) + Row + "2" + confirm(23005)
            + ";press " + View + "background/chooseBtns/type5" + Row + "1;wait 0.5;press " + piece(23002, "panel/rotatingBtn") + ";wait 1" + confirm(23002) + Row + "2" + confirm(23003)
            + move(23002) + move(23003) + ";press " + View + "background/chooseBtns/type6" + Row + "1" + confirm(23004)
            + ";show FurnitureMagage/Scene;press " + View + "background/Layout/Item2/PreservationBtn;press " + View + "Tip/Save/saveBtn;wait 2;show"
            + ";press HallView/ArrangementBtn;wait 1;press " + View + "background/chooseBtns/type1" + Row + "1;wait 0.5;press " + View + "Tip/ThemeTip/confirmBtn;wait 1;press "
            + View + "background/chooseBtns/type5;wait 0.5;show" + Row + "2;wait 1;show Camera;press " + View + "background/Layout/Item2/cleanBtn;press " + View + "Tip/Clean/cleanBtn;wait 2;show",
            "--data", Game.NewFolder(), "--user", "furniture2", "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort).Split("[HallView]");
        server.Stop();
        Assert.Equal(7, shots.Length);
        // sorted by comfort (15 before 30), then by amount (1 before 2); the second sort press hides the toggles and sorts by id
        Assert.Matches("软垫猫窝\n.*\n.*\n.*\n.*猫爬架", shots[1]);
        Assert.Matches("猫爬架\n.*\n.*\n.*\n.*软垫猫窝", shots[2]);
        Assert.Contains("Toggle2 [toggle] on", shots[2]);
        Assert.DoesNotContain("Toggle1 [toggle] on", shots[2]);
        Assert.Matches("猫爬架\n.*\n.*\n.*\n.*软垫猫窝", shots[3]);
        Assert.DoesNotContain("SortToggleGroup", shots[3]);
        Assert.DoesNotContain("[Unity Exception]", shots[6]);
        shots = shots[3..];
        // each wall piece on its own cell; 猫爬架 moved to a free cell, 软垫猫窝 sent back from the cell it took
        Assert.Contains("FurnitureControl_23001 <FurnitureControl> at -3.5,0.5", shots[0]);
        Assert.Contains("FurnitureControl_23005 <FurnitureControl> at -3.5,1.5", shots[0]);
        Assert.Contains("FurnitureControl_23002 <FurnitureControl> at 1.5,-3", shots[0]);
        Assert.Contains("FurnitureControl_23003 <FurnitureControl> at 1.5,-1.5", shots[0]);
        // 毛线球 from the list goes to a free floor cell
        Assert.Contains("FurnitureControl_23004 <FurnitureControl> at -0.5,-1.5", shots[0]);
        Assert.Contains("布置方案保存成功!", shots[1]);
        Assert.Matches("猫爬架\n.*\n.*NumberText: 1/1\n.*\n.*软垫猫窝\n.*\n.*NumberText: 2/2", shots[2]);
        // the full 软垫猫窝's row selects the theme's second one, and the camera centres on it
        Assert.Contains("[Camera] at -0.2,-1.6,-30", shots[2]);
        Assert.Contains("已撤销所有家具!", shots[3]);
        // Cleared: nothing placed, what the save sent kept.
        List<ArrangementFurnitureItemData> room = server.Players["furniture2"].furniture;
        Assert.All(room.FindAll(f => f.type >= 4), f => Assert.Equal(0, f.status));
        ArrangementFurnitureItemData tower = room.Find(f => f.furnitureid == 23002);
        Assert.Equal("1.5,-3 1", tower.place + " " + tower.direction);
        Assert.Contains(room, f => f.furnitureid == 23003 && f.place == "1.5,-1.5");
        Assert.Contains(room, f => f.furnitureid == 23004 && f.place == "-0.5,-1.5");
    }

    [Fact]
    public void J27_BuyingTakesThePriceFromTheFundGrantsACompletedThemeAndRefusesWhatTheFundCannotPay()
    {
        // furniture1 has 50 in the fund, no theme, and all of theme 21002 but one 小花盆 (30); the full 毛线球 sorts last in the shop.
        const string Room = "ArrangementFurnitureView/background/";
        string buy = "press " + Shop + "Viewport/Content/FurnitureItemPrefab;wait 0.5;press GetFurnitureView/furnitureMsgView/background/getButton;wait 1;show";
        string[] shots = Host.Play(Start + ";press HallView/ArrangementBtn;wait 1;press " + Room + "chooseBtns/type6;wait 0.5;show;press " + Room + "getFurnitureBtn;wait 1;press "
            + Shop + "BottomBtnList/type6;wait 0.5;" + buy + ";" + buy + ";press GetFurnitureView/background/TopView/BackButton;press " + Room + "chooseBtns/type1;wait 0.5;show;press "
            + Room + "chooseBtns/type6;wait 0.5;show;press HallView/TopBg/HeadButton;wait 2;press PersonMessageView/background/BottomView/quitGameButton;wait 1;press "
            + "DialogView/background/sureBtn;wait 3;press LoginView/startGameBtn;wait 5;press HallView/GetFurnitureBtn;wait 1;press " + Shop + "BottomBtnList/type6;wait 0.5;show",
            "--data", Game.NewFolder(), "--user", "furniture1").Split("[HallView]");
        Assert.Equal(7, shots.Length);
        Assert.Matches("毛线球\n.*\n.*NumberText: 0/2\n.*\n.*小花盆\n.*\n.*NumberText: 0/1", shots[1]);
        Assert.Contains("购买成功", shots[2]);
        Assert.Contains("TopView/accelerateText/Text: 20", shots[2]);
        Assert.Matches("小花盆\n.*\n.*\n.*数量：2/2", shots[2]);
        // then 星星抱枕 (60) is first and more than the 20 left
        Assert.Contains("装修基金不足", shots[3]);
        Assert.Contains("TopView/accelerateText/Text: 20", shots[3]);
        Assert.Contains("TitleText: 田园风光", shots[4]);
        Assert.Matches("小花盆\n.*\n.*NumberText: 0/2", shots[5]);
        // the shop built again after logging in again shows the counts
        Assert.Matches("小花盆\n.*\n.*\n.*数量：2/2", shots[6]);
    }

    [Fact]
    public void J28_HandbookTabsListTheirFunctionsAndARowOpensItsView()
    {
        string[] shots = Host.Play(Start + ";press HallView/TopBg/RightButtons/Buttons/GuideButton;wait 1;press HandBook/panel/Buttons/type3;wait 0.5;show;"
            + "press HandBook/panel/ScrollView/Viewport/Content/HandBookItem#2/bg/Button;wait 1;show", "--data", Game.NewFolder()).Split("[HallView]");
        Assert.Equal(3, shots.Length);
        Assert.Contains("bg/Des: 使用家具币购买家具和主题套装。", shots[1]);
        Assert.Contains("bg/Des: 自由摆放家具，提升咖啡馆的舒适度。", shots[1]);
        Assert.DoesNotContain("每日任务", shots[1]);
        Assert.DoesNotContain("[HandBook]", shots[2]);
        Assert.Contains("[ArrangementFurnitureView]", shots[2]);
        // Tables downloaded at an earlier start: the first module is in no tab, a text holds an escaped line break.
        string version = new Server.GameServer().ConfigVersion, data = Game.NewFolder();
        string tables = Directory.CreateDirectory(Path.Combine(data, "JsonData", "gamejson_" + version)).FullName;
        File.WriteAllText(Path.Combine(data, "playerprefs.json"), "{\"VERSION\": \"" + version + "\"}");
        File.WriteAllText(Path.Combine(tables, "G-功能模块表.json"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "TableData",
            "FunctionalModuleTableSc.json")).Replace("\"type\":\"1\",\"content\":\"完成", "\"type\":\"\",\"content\":\"完成").Replace("舒适度。", "舒适度。\\\\n每周一次Bonus。"));
        string screen = Host.Play(Start + ";press HallView/TopBg/RightButtons/Buttons/GuideButton;wait 1;press HandBook/panel/Buttons/type3;wait 0.5;show HandBook", "--data", data);
        Assert.Contains("bg/Des: 自由摆放家具，提升咖啡馆的舒适度。 每周一次Bonus。", screen);
    }
}
