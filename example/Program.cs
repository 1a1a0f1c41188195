// Host example: Unity's part and no more. It builds what the Start, Login and Hall scenes hold, starts the
// game server stand-in (unless --server names a running one), runs the player loop and reads typed commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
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
                running = Execute(line);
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
        SceneManager.SceneBuilders[SceneName.HALL] = () =>
        {
            new GameObject("Camera").AddComponent<Camera>();
            new GameObject("hallScene");
            new GameObject("HallMgr").AddComponent<HallMgr>();
        };
    }

    // What the prefabs hold beyond what their code looks up: the references set in the inspector.
    static void RegisterPrefabs()
    {
        Resources.PrefabBuilders["Prefab/UI/Hall/HallView"] = prefab =>
        {
            Transform view = prefab.transform;
            FunctionModuleManager functions = view.Find("UnlockFunction").gameObject.AddComponent<FunctionModuleManager>();
            functions.transTaskBtn = RedPointed(view, "TopBg/RightButtons/Buttons/taskButton");
            functions.transLuckyBtn = RedPointed(view, "TopBg/RightButtons/Buttons/luckButton");
            functions.transSignBtn = RedPointed(view, "TopBg/RightButtons/Buttons/SignButton");
            functions.transMailBtn = RedPointed(view, "TopBg/RightButtons/Buttons/mailButton");
            functions.transCatBtn = RedPointed(view, "catviewBtn");
            functions.transPersonBtn = RedPointed(view, "TopBg/HeadButton");
            functions.transWorkBtn = RedPointed(view, "WorkBtn");
        };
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
            if (slider != null)
            {
                screen.AppendLine("  " + childPath + " [slider] " + slider.value.ToString(CultureInfo.InvariantCulture));
            }
            Describe(child, childPath + "/", screen);
        }
    }
}
