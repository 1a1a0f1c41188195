// Host example: Unity's part and no more. It builds what the Start, Login and Hall scenes hold, starts the
// game server stand-in (unless --server names a running one), runs the player loop and reads typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
    const float FrameTime = 1f / 30f;
    static readonly BlockingCollection<string> input = new BlockingCollection<string>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double waitUntil;

    public static int Main(string[] args)
    {
        Server.GameServer server = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--debug": GlobalData.isDebug = true; break;
                case "--data": Application.persistentDataPath = args[++i]; break;
                case "--user": Stubs.Sdk.PhoneSdk.UserId = args[++i]; break;
                case "--server":
                    // host:tcpPort:httpPort of a server stand-in started on its own
                    string[] address = args[++i].Split(':');
                    CustomData.DefaultLoginServer = CustomData.LoginServer = address[0];
                    CustomData.LoginPort = int.Parse(address[1]);
                    CustomData.WebServer = address[0] + ":" + address[2];
                    break;
            }
        }
        if (Array.IndexOf(args, "--server") < 0)
        {
            server = new Server.GameServer();
            server.Start();
            CustomData.DefaultLoginServer = CustomData.LoginServer = "127.0.0.1";
            CustomData.LoginPort = server.TcpPort;
            CustomData.WebServer = "127.0.0.1:" + server.HttpPort;
        }
        Console.WriteLine("server " + CustomData.LoginServer + " tcp=" + CustomData.LoginPort + " http=" + CustomData.WebServer);
        Boot();
        new Thread(ReadInput) { IsBackground = true }.Start();
        bool running = true;
        while (running)
        {
            PlayerLoop.Tick(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
            string line;
            if (clock.Elapsed.TotalSeconds >= waitUntil && input.TryTake(out line))
            {
                try
                {
                    running = Execute(line);
                }
                catch (Exception e)
                {
                    // As in Unity, a failing handler is logged and the game goes on.
                    UnityEngine.Debug.LogException(e);
                }
            }
        }
        if (server != null)
        {
            server.Stop();
        }
        return 0;
    }

    // What Unity does on a phone: the SDK is there, and the first scene loads.
    public static void Boot()
    {
        Stubs.Sdk.PhoneSdk.Install();
        RegisterScenes();
        RegisterPrefabs();
        SceneManager.LoadScene(SceneName.START);
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            input.Add(line);
        }
        input.Add("quit");
    }

    // What the scenes hold: Start keeps its objects for the whole game, Login and Hall are loaded by GameMgrMediator.
    static void RegisterScenes()
    {
        SceneManager.SceneBuilders[SceneName.START] = () =>
        {
            new GameObject("AudioSystem").AddComponent<AudioSystem>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GameObject gameMgr = new GameObject("GameMgr");
            new GameObject("ConsoleLog").transform.SetParent(gameMgr.transform);
            gameMgr.AddComponent<SDKManage>();
            gameMgr.AddComponent<GameMgr>();
        };
        SceneManager.SceneBuilders[SceneName.LOGIN] = () => new GameObject("LoginMgr").AddComponent<LoginMgr>();
        SceneManager.SceneBuilders[SceneName.HALL] = BuildHall;
    }

    // The Hall scene. Objects first, behaviours last, because Awake runs as soon as a behaviour is added
    // (GridControl looks up hallScene/road, FurnitureMagage the Camera with its CameraMove).
    static void BuildHall()
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraMove>();
        int wall = LayerMask.NameToLayer("Wall");
        int grid = LayerMask.NameToLayer("Grid");

        // The room: free spots for cats, litter and the gift; walls the walking cats turn at; a car on its road.
        Transform hall = new GameObject("hallScene").transform;
        Transform road = Node(hall, "road", 0, 0);
        for (int i = 0; i < 20; i++)
        {
            Node(road, "point" + i, -4 + 2 * (i % 5), -3 + 1.5f * (i / 5)).gameObject.AddComponent<GridItem>();
        }
        Box(Node(hall, "wallLeft", -6.5f, -1), 1, 9, "Untagged", wall);
        Box(Node(hall, "wallRight", 6.5f, -1), 1, 9, "Untagged", wall);
        Box(Node(hall, "wallTop", 0, 3.5f), 14, 1, "Untagged", wall);
        Box(Node(hall, "wallBottom", 0, -5), 14, 1, "Untagged", wall);
        Transform car = Node(hall, "CarItem", 0, -6);
        Transform carRoad = Node(car, "Road", 0, 0);
        for (int i = 0; i < 6; i++)
        {
            Node(carRoad, "point" + i, -8 + 3.2f * i, 0);
        }
        Node(car, "Car", -8, 0).gameObject.AddComponent<SpriteRenderer>();
        Sprite[] carSprites = new Sprite[5];
        for (int i = 0; i < carSprites.Length; i++)
        {
            carSprites[i] = Resources.Load<Sprite>("Texture/Hall/car_" + i);
        }

        // Three maps (themes 21001-21003), each with the points a bought cat appears at.
        MapManager maps = new GameObject("MapManager").AddComponent<MapManager>();
        maps.MapList = new List<GameObject>();
        List<GameObject>[] catPoints = new List<GameObject>[3];
        for (int m = 0; m < 3; m++)
        {
            GameObject map = Node(hall, "map_" + (21001 + m), 0, 0).gameObject;
            catPoints[m] = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                catPoints[m].Add(Node(map.transform, "catPos" + i, -3 + 3 * i, -1).gameObject);
            }
            map.SetActive(m == 0);
            maps.MapList.Add(map);
        }

        // The decorating room: floor and wall grids, and one template per placeable furniture (clones of a placeholder).
        Transform room = new GameObject("FurnitureMagage").transform;
        Node(room, "center", 0, 0);
        string[] sides = { "Ground", "LeftWall", "RightWall" };
        string[] gridTypes = { "floor", "leftWall", "rightWall" };
        for (int s = 0; s < 3; s++)
        {
            Transform side = Node(room, sides[s], 0, 0);
            Node(side, "wallpaper", 0, 0).gameObject.AddComponent<SpriteRenderer>();
            Transform cells = Node(side, "Grid", 0, 0);
            for (int i = 0; i < 16; i++)
            {
                float x = s == 0 ? -1.5f + i % 4 : (s == 1 ? -5 : 2) + 0.5f * (i % 4);
                float y = s == 0 ? -3 + 0.5f * (i / 4) : 0.5f + 0.5f * (i / 4);
                Transform cell = Box(Node(Node(cells, "cell" + i, x, y), "item", 0, 0), 0.5f, 0.5f, gridTypes[s] + "Grid", grid);
                cell.gameObject.AddComponent<FloorItem>().gridType = gridTypes[s];
            }
        }
        Node(room, "Scene", 0, 0);
        Node(room, "Pool", 0, 0);
        Transform model = Node(room, "Model", 0, 0);
        model.gameObject.SetActive(false);
        GameObject furniture = Resources.Load<GameObject>("Prefab/Furniture/FurnitureControl");
        foreach (FurnitureMessage message in Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessages())
        {
            if (message.type >= 4)
            {
                UnityEngine.Object.Instantiate(furniture, model).name = "FurnitureControl_" + message.furnitureid;
            }
        }

        // The models the cat panels show, in catid order from 10001 (six cats in the cat table).
        Transform modelCamera = new GameObject("ModelCamera").transform;
        modelCamera.gameObject.AddComponent<Camera>();
        for (int id = 10001; id <= 10006; id++)
        {
            GameObject cat = Node(modelCamera, id.ToString(), 0, 0).gameObject;
            cat.AddComponent<Animator>();
            cat.SetActive(false);
        }

        // The coin particles of the package reward; HallMediator sets the target and shows them.
        GameObject particles = new GameObject("CatCoinParticle");
        particles.SetActive(false);
        ParMove parMove = particles.AddComponent<ParMove>();
        parMove._camera = camera;

        Transform gridControl = new GameObject("GridControl").transform;
        Node(gridControl, "grid", 0, 0).gameObject.AddComponent<PolygonCollider2D>();
        gridControl.gameObject.AddComponent<GridControl>();
        car.gameObject.AddComponent<CarItem>().carSpriteReaderArray = carSprites;
        room.gameObject.AddComponent<FurnitureMagage>();
        CatModelManager catManager = new GameObject("CatModelManager").AddComponent<CatModelManager>();
        catManager.catItemPrefab = Resources.Load<GameObject>("Prefab/Hall/CatModelItem");
        catManager.pos_1 = catPoints[0];
        catManager.pos_2 = catPoints[1];
        catManager.pos_3 = catPoints[2];
        // The scene's own cat 10001, hidden until the cat list shows it; its model is already in place.
        CatModelItem firstCat = UnityEngine.Object.Instantiate(catManager.catItemPrefab, catManager.transform).GetComponent<CatModelItem>();
        firstCat.name = "CatModelItem_10001";
        firstCat.CatModelAnimator = firstCat.transform.Find("10001").GetComponent<Animator>();
        firstCat.gameObject.SetActive(false);
        catManager.InitCatModelItem = firstCat;
        new GameObject("HallMgr").AddComponent<HallMgr>().parMove = parMove;
    }

    static Transform Node(Transform parent, string name, float x, float y)
    {
        Transform node = new GameObject(name).transform;
        node.SetParent(parent, false);
        node.localPosition = new Vector3(x, y, 0);
        return node;
    }

    static Transform Box(Transform node, float width, float height, string tag, int layer)
    {
        node.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        node.gameObject.tag = tag;
        node.gameObject.layer = layer;
        return node;
    }

    // What the prefabs hold beyond what their code looks up: the references set in the inspector.
    static void RegisterPrefabs()
    {
        Resources.PrefabBuilders["Prefab/Hall/CatModelItem"] = prefab =>
            prefab.AddComponent<CatModelItem>().shadownObj = prefab.transform.Find("shadow").gameObject;
        // A furniture template: one footprint cell (FurnitureGrid six levels below the root) and an obstacle that keeps cats off.
        Resources.PrefabBuilders["Prefab/Furniture/FurnitureControl"] = prefab =>
        {
            prefab.transform.Find("Root/PanelControl/GridRoot/Grid/cell0/grid").gameObject.AddComponent<FurnitureGrid>();
            GameObject obstacle = prefab.transform.Find("Root/PanelControl/obstacleRoot/obstacleGrid").gameObject;
            obstacle.AddComponent<BoxCollider2D>();
            obstacle.tag = "obstacle";
        };
        // Parts that a prefab keeps hidden until its code shows them.
        Resources.PrefabBuilders["Prefab/UI/Login/LoginView"] = prefab =>
            Hide(prefab.transform, "startGameBtn", "Debuglogin");
        Resources.PrefabBuilders["Prefab/UI/Hall/HallView"] = prefab =>
        {
            Transform view = prefab.transform;
            Hide(view, "Offlineaward", "packageView", "UserDataEditPanel", "TopBg/ComfortableNumBtn/DialogBg", "comfortableMaskButton");
            FunctionModuleManager functions = view.Find("UnlockFunction").gameObject.AddComponent<FunctionModuleManager>();
            functions.transTaskBtn = RedPointed(view, "TopBg/RightButtons/Buttons/taskButton");
            functions.transLuckyBtn = RedPointed(view, "TopBg/RightButtons/Buttons/luckButton");
            functions.transSignBtn = RedPointed(view, "TopBg/RightButtons/Buttons/SignButton");
            functions.transMailBtn = RedPointed(view, "TopBg/RightButtons/Buttons/mailButton");
            functions.transCatBtn = RedPointed(view, "catviewBtn");
            functions.transPersonBtn = RedPointed(view, "TopBg/HeadButton");
            functions.transWorkBtn = RedPointed(view, "WorkBtn");
        };
        RegisterCatsPrefabs();
    }

    static void Hide(Transform prefab, params string[] paths)
    {
        foreach (string path in paths)
        {
            prefab.Find(path).gameObject.SetActive(false);
        }
    }

    // A function button whose first child is its red dot.
    static Transform RedPointed(Transform view, string path)
    {
        Transform button = view.Find(path);
        button.Find("redPoint").gameObject.SetActive(false);
        return button;
    }

    // Typed commands stand in for the touch screen; paths start at a view (a child of the Canvas) or a scene object.
    static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        Transform target = words.Length > 1 ? Lookup(words[1]) : null;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                waitUntil = clock.Elapsed.TotalSeconds + double.Parse(words[1], CultureInfo.InvariantCulture);
                return true;
            case "show":
                Console.Write(ShowScreen());
                return true;
        }
        if (target == null)
        {
            Console.WriteLine("not found: " + line);
            return true;
        }
        switch (words[0])
        {
            case "press":
                Button button = Existing<Button>(target);
                if (button == null || !button.Press())
                {
                    Console.WriteLine("not pressable: " + words[1]);
                }
                break;
            case "type":
                Existing<InputField>(target).text = words.Length > 2 ? words[2] : "";
                break;
            case "toggle":
                Existing<Toggle>(target).isOn = words.Length > 2 && words[2] == "on";
                break;
            case "slider":
                Existing<Slider>(target).value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    // Finds an existing object by path without making placeholder children on the way.
    static Transform Lookup(string path)
    {
        string[] names = path.Split('/');
        Transform node = Child(UIManager.Instance.UiRoot.transform, names[0]);
        if (node == null)
        {
            GameObject root = GameObject.Find(names[0]);
            node = root == null ? null : root.transform;
        }
        for (int i = 1; i < names.Length && node != null; i++)
        {
            node = Child(node, names[i]);
        }
        return node;
    }

    // A component that is there, without adding one to a placeholder.
    static T Existing<T>(Transform node)
    {
        T[] found = node.GetComponents<T>();
        return found.Length > 0 ? found[0] : default(T);
    }

    static Transform Child(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name || child.name == name + "(Clone)")
            {
                return child;
            }
        }
        return null;
    }

    // The shown views, each with the texts, buttons and fields that are on screen.
    static string ShowScreen()
    {
        StringBuilder screen = new StringBuilder();
        Transform canvas = UIManager.Instance.UiRoot.transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            Transform view = canvas.GetChild(i);
            if (view.gameObject.activeSelf)
            {
                screen.AppendLine("[" + view.name.Replace("(Clone)", "") + "]");
                Describe(view, "", screen);
            }
        }
        return screen.ToString();
    }

    static void Describe(Transform node, string path, StringBuilder screen)
    {
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string childPath = path + child.name;
            Text text = Existing<Text>(child);
            Button button = Existing<Button>(child);
            InputField field = Existing<InputField>(child);
            Toggle toggle = Existing<Toggle>(child);
            Slider slider = Existing<Slider>(child);
            Image image = Existing<Image>(child);
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine("  " + childPath + ": " + text.text.Replace("\n", " "));
            }
            if (button != null)
            {
                screen.AppendLine("  " + childPath + " [button]");
            }
            if (field != null)
            {
                screen.AppendLine("  " + childPath + " [input] " + field.text);
            }
            if (toggle != null)
            {
                screen.AppendLine("  " + childPath + " [toggle] " + (toggle.isOn ? "on" : "off"));
            }
            if (image != null && image.fillAmount < 1)
            {
                screen.AppendLine("  " + childPath + " [bar] " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (slider != null)
            {
                screen.AppendLine("  " + childPath + " [slider] " + slider.value.ToString(CultureInfo.InvariantCulture));
            }
            Describe(child, childPath + "/", screen);
        }
    }
}
