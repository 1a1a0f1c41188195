// Host example: Unity's part and no more. It builds what the Start, Login and Hall scenes hold, starts the
// game server stand-in (unless --server names a running one), runs the player loop and reads typed commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Program
{
    const float FrameTime = 1f / 30f;
    static readonly BlockingCollection<string> input = new BlockingCollection<string>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double waitUntil;
    static double played, skipped;     // game seconds run, and seconds skipped
    static Server.GameServer server;

    public static int Main(string[] args)
    {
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
            CatchUp();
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
        camera.orthographic = false;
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
                GameObject template = UnityEngine.Object.Instantiate(furniture, model);
                template.name = "FurnitureControl_" + message.furnitureid;
                if (message.type == 4)
                {
                    // A wall piece keeps others off its wall cells: FloorItem's wall check looks for obstacleGrid on the layer Grid.
                    GameObject obstacle = template.transform.Find("Root/PanelControl/obstacleRoot/obstacleGrid").gameObject;
                    obstacle.tag = "obstacleGrid";
                    obstacle.layer = grid;
                }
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
        // The sprite sheets ResourcesMgr looks sprites up in by id: one blank sprite per id of the tables.
        Func<List<CatNameMessage>> cats = () => Resources.Load<CatNameTableSc>("TableData/CatNameTableSc").DataList;
        Func<List<FurnitureMessage>> furniture = Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessages;
        SpriteSheet("CatHeadIcon", () => cats().Select(cat => cat.catid));
        SpriteSheet("CatPicture", () => cats().Select(cat => cat.catid));
        SpriteSheet("FeatureIcon", () => cats().Select(cat => cat.featureid).Distinct());
        SpriteSheet("FunctionIcon", () => Platform.Utils.ResourcesMgr.Instance.GetFunctionalModuleMessages().Select(module => module.moduleid));
        SpriteSheet("ThemeIcon", () => furniture().Where(piece => piece.type == 1).Select(piece => piece.furnitureid));
        SpriteSheet("FurnitureSprites", () => furniture().Select(piece => piece.furnitureid));
        SpriteSheet("PopMsgTitle", () => Enumerable.Range(80001, 5));
        RegisterFriendsPrefabs();
        RegisterProfilePrefabs();
        RegisterMailPrefabs();
        RegisterFurniturePrefabs();
        RegisterCatsPrefabs();
        RegisterGuidePrefabs();
        RegisterLotteryPrefabs();
        RegisterPartTimePrefabs();
        RegisterHallPrefabs();
    }

    static void SpriteSheet(string name, Func<IEnumerable<int>> ids)
    {
        Resources.PrefabBuilders["ResPrefab/" + name] = prefab => prefab.AddComponent<ResPathPrefab>().SpriteRes =
            ids().Select(id => Resources.Load<Sprite>("ResPrefab/" + name + "/" + id)).ToArray();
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

    // Typed commands stand in for the touch screen; paths start at a view (a child of the Canvas) or a scene object,
    // may hold spaces, and pick the N-th of same-named siblings with name#N.
    static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                waitUntil = clock.Elapsed.TotalSeconds + Number(words[1]);
                return true;
            case "skip":
                Run(Number(words[1]), false);
                return true;
            case "wheel":
                // The mouse wheel turned for one frame.
                Input.mouseScrollWheel = (float)Number(words[1]);
                Frame();
                Input.mouseScrollWheel = 0;
                return true;
            case "show":
                if (words.Length == 1)
                {
                    Console.Write(ShowScreen());
                    return true;
                }
                break;
        }
        // The path is the longest run of words after the command that names an object; the words left are its arguments.
        Transform target = null;
        int end = words.Length;
        while (end > 1 && (target = Lookup(string.Join(" ", words, 1, end - 1))) == null)
        {
            end--;
        }
        string[] rest = words[end..];
        if (target == null)
        {
            Console.WriteLine("not found: " + line);
            return true;
        }
        switch (words[0])
        {
            case "show":
                Vector3 place = target.position;
                StringBuilder screen = new StringBuilder("[" + target.name + "] at " + Place(place.x, place.y, place.z) + Environment.NewLine);
                Describe(target, "", screen, true);
                Console.Write(screen);
                break;
            case "press":
                Button button = Existing<Button>(target);
                if (button == null || !button.Press())
                {
                    Console.WriteLine("not pressable: " + line);
                }
                break;
            case "type":
                Existing<InputField>(target).text = string.Join(" ", rest);
                break;
            case "toggle":
                Existing<Toggle>(target).isOn = rest.Length > 0 && rest[0] == "on";
                break;
            case "slider":
                Existing<Slider>(target).value = (float)Number(rest[0]);
                break;
            case "choose":
                Existing<Dropdown>(target).value = int.Parse(rest[0]);
                break;
            case "hold":
                // Pointer down, the game runs, pointer up.
                PointerEventData pointer = new PointerEventData();
                foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(pointer);
                }
                Run(Number(rest[0]), true);
                foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
                {
                    handler.OnPointerUp(pointer);
                }
                break;
            case "drag":
                Drag(target, rest);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    static double Number(string word)
    {
        return double.Parse(word, CultureInfo.InvariantCulture);
    }

    // Game time follows the clock (plus what was skipped), as Unity's does: the frames that are due run.
    static void CatchUp()
    {
        while (played < clock.Elapsed.TotalSeconds + skipped)
        {
            Frame();
        }
    }

    static void Frame()
    {
        PlayerLoop.Tick(FrameTime);
        played += FrameTime;
    }

    // Runs the game for that long: in real time (the server answers in between), or at once, a second at a time,
    // the in-process server's clock moving with it.
    static void Run(double seconds, bool realTime)
    {
        if (realTime)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            while (clock.Elapsed.TotalSeconds < end)
            {
                CatchUp();
                Thread.Sleep((int)(FrameTime * 1000));
            }
            return;
        }
        for (double left = seconds; left > 0; left--)
        {
            skipped += Math.Min(1, left);
            server?.Skip(Math.Min(1, left));
            CatchUp();
            Thread.Sleep(2);
        }
    }

    // Begin drag, then the pointer goes through each world point (X Y pairs) in turn, a few frames each, then end drag.
    // Input.mousePosition is the screen point: under the Canvas screen and world are one, in a scene the Camera maps them
    // as it stands when the drag begins, as a finger's place on the screen does not move with the camera.
    static void Drag(Transform target, string[] points)
    {
        Camera camera = null;
        Transform root = target;
        while (root.parent != null && root != UIManager.Instance.UiRoot.transform)
        {
            root = root.parent;
        }
        EventSystem.current.pointerOnUI = root == UIManager.Instance.UiRoot.transform;
        if (!EventSystem.current.pointerOnUI)
        {
            GameObject sceneCamera = GameObject.Find("Camera");
            camera = sceneCamera != null ? sceneCamera.GetComponent<Camera>() : Camera.main;
        }
        EventTrigger trigger = Existing<EventTrigger>(target);
        PointerEventData pointer = new PointerEventData();
        List<Vector3> screen = new List<Vector3> { target.position };
        for (int p = 0; p + 1 < points.Length; p += 2)
        {
            screen.Add(new Vector3((float)Number(points[p]), (float)Number(points[p + 1]), target.position.z));
        }
        if (camera != null)
        {
            screen = screen.ConvertAll(camera.WorldToScreenPoint);
        }
        // The left button is pressed on a frame of its own at the first point, held through the drag and let go at the end.
        Input.mousePosition = screen[0];
        Input.mouseHeld = Input.mouseDown = true;
        Frame();
        Input.mouseDown = false;
        Thread.Sleep((int)(FrameTime * 1000));
        foreach (IBeginDragHandler handler in target.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(pointer);
        }
        Fire(trigger, EventTriggerType.BeginDrag, pointer);
        for (int p = 1; p < screen.Count; p++)
        {
            for (int step = 1; step <= 6; step++)
            {
                Input.mousePosition = Vector3.Lerp(screen[p - 1], screen[p], step / 6f);
                foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
                {
                    handler.OnDrag(pointer);
                }
                Fire(trigger, EventTriggerType.Drag, pointer);
                Frame();
                Thread.Sleep((int)(FrameTime * 1000));
            }
        }
        foreach (IEndDragHandler handler in target.GetComponents<IEndDragHandler>())
        {
            handler.OnEndDrag(pointer);
        }
        Fire(trigger, EventTriggerType.EndDrag, pointer);
        Input.mouseHeld = Input.mouseDown = false;
    }

    // A place as show prints it: its coordinates to two decimals.
    static string Place(params float[] coordinates)
    {
        return string.Join(",", coordinates.Select(c => c.ToString("0.##", CultureInfo.InvariantCulture)));
    }

    static void Fire(EventTrigger trigger, EventTriggerType type, BaseEventData data)
    {
        if (trigger != null)
        {
            foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
            {
                if (entry.eventID == type)
                {
                    entry.callback.Invoke(data);
                }
            }
        }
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

    // The child of that name ("(Clone)" aside); name#N is the N-th of them.
    static Transform Child(Transform parent, string name)
    {
        int wanted = 1;
        int mark = name.LastIndexOf('#');
        if (mark > 0 && int.TryParse(name.Substring(mark + 1), out wanted))
        {
            name = name.Substring(0, mark);
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if ((child.name == name || child.name == name + "(Clone)") && --wanted == 0)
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

    // With behaviours, the objects that carry the game's own behaviours, or else a sprite, are listed with their place (scene objects).
    static void Describe(Transform node, string path, StringBuilder screen, bool behaviours = false)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            int count;
            seen[child.name] = count = (seen.TryGetValue(child.name, out count) ? count : 0) + 1;
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string childPath = path + child.name + (count > 1 ? "#" + count : "");
            Text text = Existing<Text>(child);
            Button button = Existing<Button>(child);
            InputField field = Existing<InputField>(child);
            Toggle toggle = Existing<Toggle>(child);
            Slider slider = Existing<Slider>(child);
            Image image = Existing<Image>(child);
            Dropdown dropdown = Existing<Dropdown>(child);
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
            if (dropdown != null)
            {
                screen.AppendLine("  " + childPath + " [dropdown] " + dropdown.value);
            }
            if (child.name == "redPoint")
            {
                screen.AppendLine("  " + childPath + " [dot]");
            }
            if (behaviours)
            {
                List<string> own = new List<string>();
                foreach (MonoBehaviour behaviour in child.GetComponents<MonoBehaviour>())
                {
                    if (behaviour.GetType().Namespace == null)
                    {
                        own.Add(behaviour.GetType().Name);
                    }
                }
                if (own.Count == 0 && Existing<SpriteRenderer>(child) != null)
                {
                    own.Add("SpriteRenderer");
                }
                if (own.Count > 0)
                {
                    Vector3 at = child.position;
                    screen.AppendLine("  " + childPath + " <" + string.Join(",", own) + "> at " + Place(at.x, at.y));
                }
            }
            Describe(child, childPath + "/", screen, behaviours);
        }
    }
}
