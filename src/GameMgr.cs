/*
 * Acts as the persistent game hub. Awake registers this object as the static instance, keeps key
 * scene objects alive across loads, creates the message handler tables and loads cached
 * PlayerPrefs values into GlobalData. Start caps the frame rate, notifies the facade, picks the
 * canvas match mode and starts a version check; if the server's config version differs from the
 * cached one, a zip is downloaded and saved, and only then is the new version stored. Each frame,
 * Update sends the queued outgoing messages, dispatches the received ones to handlers registered
 * by message number, then ticks the timer and the UI manager. Static helpers extract zip archives
 * and skip entries that would resolve outside the target folder.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LitJson;
using Platform.Net;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections;

public class GameMgr : MonoBehaviour
{
    [HideInInspector]
    public Sprite LoginTitle;

    /// <summary>
    /// Drained once per frame by ReciveMsgHandler, so handlers always run inside Update on Unity's
    /// main thread.
    /// </summary>
    public ConcurrentLinkedQueue<ReciveMsgVO> ReciveMsgPool = new ConcurrentLinkedQueue<ReciveMsgVO>();
    /// <summary>
    /// Drained once per frame by SendMsgHandler, which writes each entry to NetMgr's socket.
    /// </summary>
    public ConcurrentLinkedQueue<SendMsgVO> SendMsgPool = new ConcurrentLinkedQueue<SendMsgVO>();
    /// <summary>
    /// Set in GameMgrInit during Awake; it is null for any code that reads it before then.
    /// </summary>
    private static GameMgr instance;
    public static GameMgr Instance { get { return instance; } }
    public delegate void MsgHandlerFun(byte[] bytes);
    public delegate void MsgWithIndexHandlerFun(byte[] bytes);
    /// <summary>
    /// Plain handlers per server-to-client message number. Both tables are created in GameMgrInit,
    /// so registering a handler before Awake runs would throw.
    /// </summary>
    private Dictionary<MsgNoS2C, List<MsgHandlerFun>> msgHandleDic;
    /// <summary>
    /// Second handler table, dispatched after the first for the same message; each call here is
    /// wrapped so one failing handler does not stop the others.
    /// </summary>
    private Dictionary<MsgNoS2C, List<MsgWithIndexHandlerFun>> msgWithIndexHandleDic;
    private GUIStyle style;
    /// <summary>
    /// Holds the version returned by GetSeverVersion; it is written to PlayerPrefs and GlobalData
    /// only after Wait_GetRes saves the new zip.
    /// </summary>
    private string configVersion = "";
    private string assetVersion = "";
    private GameMgr() { }
    public bool isShowConsoleLog = true;
    void Awake()
    {
        style = new GUIStyle();
        style.fontSize = 30;
        style.normal.textColor = Color.white;
        // Runs first so that instance, the handler tables and the cached GlobalData values exist
        // before the timer and any Start code use them.
        GameMgrInit();
        Utils.Timer.Instance.Init();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        Application.targetFrameRate = 30;
        ApplicationFacade.Instance.SendNotification(NotificationConstant.COMM_GAMEMGR_INIT);
        // Needs a scene object named "Canvas" that has a CanvasScaler.
        SetScreeSize();
        // The version check runs in the background, so Start returns before the check or any
        // download finishes.
        StartCoroutine(GetSeverVersion());
    }


    /// <summary>
    /// Creates the persistent Assets folder if needed and removes any previously extracted
    /// StreamingAssets folder before it starts the zip download.
    /// </summary>
    IEnumerator DownLoadAssets()
    {
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/Assets"))
        {
            Debug.LogError("创建文件夹" + Application.persistentDataPath + "/Assets");
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/Assets");
        }
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "Assets", "StreamingAssets");
        if (System.IO.Directory.Exists(filePath))
        {
            DeleteDirectory(filePath);
            yield return new WaitForSeconds(1f);
        }

        string Zipurl = "http://203.0.113.20:8080/DownLoad/File.zip";
        StartCoroutine(GetResZip(@"StreamingAssets", Zipurl));
    }

    /// <summary>
    /// Requests the config version with a 3 s timeout. A network or HTTP error is only logged and
    /// nothing is downloaded. Any difference from the cached version triggers a download, not just
    /// a newer one: cached "5" with server "4" still downloads.
    /// </summary>
    IEnumerator GetSeverVersion()
    {
        string url = "http://" + CustomData.WebServer + "/user/update/gameConfigs";
        UnityWebRequest webRequest = UnityWebRequest.Get(url);
        webRequest.timeout = 3;
        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            JsonData jsonData = JsonMapper.ToObject(webRequest.downloadHandler.text);
            if (jsonData["code"].ToString() == "200")
            {
                string fileName = jsonData["data"]["fileName"].ToString();
                configVersion = jsonData["data"]["version"].ToString();
                if (configVersion != GlobalData.severVersion)
                {

                    yield return new WaitForEndOfFrame();
                    string Zipurl = "http://" + CustomData.WebServer + "/user/downLoadZipFile/gameConfigs?type=0";
                    StartCoroutine(Wait_GetRes("JsonData", Zipurl));
                }


            }
        }

    }

    /// <summary>
    /// Downloads with a 5 s timeout and hands the bytes to ZipUtility.SaveZip under the "Assets"
    /// key; on error it logs and stops without saving.
    /// </summary>
    IEnumerator GetResZip(string ZipID, string url)
    {

        Uri uri = new Uri(url);
        UnityWebRequest uwr = UnityWebRequest.Get(uri);
        uwr.timeout = 5;
        yield return uwr.SendWebRequest();
        if (uwr.isHttpError || uwr.isNetworkError)
        {
            Debug.LogError(uwr.isNetworkError);
            yield break;
        }

        while (!uwr.isDone)
        {
            yield return 0;
        }
        if (uwr.isDone)
        {
            byte[] Assets = uwr.downloadHandler.data;
            ZipUtility.SaveZip("Assets", Assets, null);
        }
    }

    /// <summary>
    /// Extracts every entry under strDirectory and writes each file in 2048-byte chunks. An empty
    /// target makes it return at once. An existing file is replaced only when overWrite is true.
    /// </summary>
    public static void UnZip(string zipedFile, string strDirectory, string password = "", bool overWrite = true)
    {
        if (strDirectory == string.Empty)
        {

            return;
        }
        if (!strDirectory.EndsWith("/"))
            strDirectory += "/";
        using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipedFile)))
        {
            ZipEntry theEntry;
            while ((theEntry = zipStream.GetNextEntry()) != null)
            {
                string directoryName = "";
                string pathToZip = "";
                pathToZip = theEntry.Name;

                // Example: entry "cfg/a.json" with strDirectory "out" gives "out/" + "cfg/" +
                // "a.json" = "out/cfg/a.json".
                if (pathToZip != "")
                    directoryName = Path.GetDirectoryName(pathToZip) + "/";

                string fileName = Path.GetFileName(pathToZip);

                // Entries such as "../x" resolve outside the target and are skipped without error.
                if (!IsInsideDirectory(strDirectory, strDirectory + directoryName + fileName))
                    continue;

                // A directory-only entry has an empty fileName, so for it only the folder is
                // created.
                Directory.CreateDirectory(strDirectory + directoryName);

                if (fileName != "")
                {
                    if ((File.Exists(strDirectory + directoryName + fileName) && overWrite) || (!File.Exists(strDirectory + directoryName + fileName)))
                    {
                        using (FileStream streamWriter = File.Create(strDirectory + directoryName + fileName))
                        {

                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, not of the whole
                                // archive, which ends the copy for this file.
                                size = zipStream.Read(data, 0, data.Length);
                                if (size > 0)
                                {

                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            streamWriter.Close();
                        }
                    }
                }
            }
            zipStream.Close();
        }
    }

    /// <summary>
    /// Extracts relative to the process's current working directory, using each entry name as its
    /// path. A missing archive prints a message and returns.
    /// </summary>
    public static void UnZipFile(string zipFilePath)
    {
        if (!File.Exists(zipFilePath))
        {
            Console.WriteLine("Cannot find file '{0}'", zipFilePath);
            return; // Ensure the source file exists.
        }
        using (ZipInputStream input = new ZipInputStream(File.OpenRead(zipFilePath)))
        {
            ZipEntry theEntry;
            while ((theEntry = input.GetNextEntry()) != null)
            {
                Console.WriteLine(theEntry.Name);
                if (!IsInsideDirectory(Directory.GetCurrentDirectory(), theEntry.Name))
                    continue;
                string folder = Path.GetDirectoryName(theEntry.Name);
                string filename = Path.GetFileName(theEntry.Name);
                // Top-level entries have an empty folder, so no directory is created for them.
                if (folder.Length > 0)
                    Directory.CreateDirectory(folder);
                if (filename != string.Empty)
                {
                    using (FileStream streamWriter = File.Create(theEntry.Name))
                    {
                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = input.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and trims trailing separators. The path passes if it
    /// equals the base or starts with the base plus a separator, so base "/data/out" rejects
    /// "/data/out2/x". The comparison is ordinal and so case-sensitive. If path is already
    /// absolute, Path.Combine returns it unchanged.
    /// </summary>
    private static bool IsInsideDirectory(string baseDirectory, string path)
    {
        string basePath = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, path)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        return fullPath == basePath || fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.Ordinal);
    }

    /// <summary>
    /// Downloads the config zip and saves it under ZipID. If SaveZip returns false, the version is
    /// not updated, so the next launch downloads again.
    /// </summary>
    IEnumerator Wait_GetRes(string ZipID, string url)
    {

        Uri uri = new Uri(url);
        UnityWebRequest uwr = UnityWebRequest.Get(uri);
        uwr.timeout = 5;
        yield return uwr.SendWebRequest();
        if (uwr.isHttpError || uwr.isNetworkError)
        {
            Debug.LogError(uwr.isNetworkError);
            yield break;
        }

        while (!uwr.isDone)
        {
            yield return 0;
        }
        if (uwr.isDone)
        {
            byte[] gamejson = uwr.downloadHandler.data;

            if (!ZipUtility.SaveZip(ZipID, gamejson, null))
            {
                yield break;
            }

            // Uses the old GlobalData.severVersion, so this must run before the assignment below.
            // Example: old version "12" removes JsonData/gamejson_12.
            string filePath = System.IO.Path.Combine(Application.persistentDataPath, "JsonData/gamejson_" + GlobalData.severVersion);
            if (System.IO.Directory.Exists(filePath))
            {
                DeleteDirectory(filePath);
            }

            //更新版本号
            PlayerPrefs.SetString(PrefsKey.VERSION, configVersion);
            GlobalData.severVersion = configVersion;
        }
    }
    /// <summary>
    /// Deletes child folders depth-first, then the folder itself. After an IOException or
    /// UnauthorizedAccessException it tries once more, and a second failure goes up to the caller.
    /// </summary>
    private void DeleteDirectory(string path)//删除所有文件和文件夹
    {
        foreach (string directory in Directory.GetDirectories(path))
        {
            DeleteDirectory(directory);
        }
        try
        {
            Directory.Delete(path, true);
        }
        catch (IOException)
        {
            Directory.Delete(path, true);
        }
        catch (UnauthorizedAccessException)
        {
            Directory.Delete(path, true);
        }
    }
    /// <summary>
    /// Runs only in debug builds. It draws the version label at the bottom left and a button that
    /// toggles the child object "ConsoleLog"; a missing child makes Find return null and throw.
    /// </summary>
    private void OnGUI()
    {
        if (GlobalData.isDebug)
        {
            GUI.Label(new Rect(20, Screen.height - 50, 200, 50), GlobalData.VERSIONS, style);
            transform.Find("ConsoleLog").gameObject.SetActive(isShowConsoleLog);
            if (GUI.Button(new Rect(0, 125, 100, 50), "日 志"))
            {
                isShowConsoleLog = !isShowConsoleLog;
                transform.Find("ConsoleLog").gameObject.SetActive(isShowConsoleLog);
            }
        }
    }
    private void Update()
    {
        // Outgoing messages are sent before incoming ones are dispatched, so a message a handler
        // queues this frame goes out on the next frame.
        SendMsgHandler();  //发送队列数据
        ReciveMsgHandler();  //接受队列数据
        Utils.Timer.Instance.DoUpdate();
        UIManager.Instance.Update();
    }

    private void FixedUpdate()
    {
        Utils.Timer.Instance.DoFixUpdate();

        UIManager.Instance.FixedUpdate();
    }

    void OnDestroy()
    {
        // Removes the mediator that GameMgrInit registered and calls NetMgr's OnDisable.
        ApplicationFacade.Instance.RemoveMediator(Mediators.GAMEMGR_MEDIATOR);
        NetMgr.Instance.OnDisable();
    }

    public void RegisterUIView()
    {

    }


    /// <summary>
    /// 游戏管理类初始化
    /// </summary>
    private void GameMgrInit()
    {
        instance = this;
        // Throws if the scene has no object named "AudioSystem".
        GameObject go = GameObject.Find("AudioSystem").gameObject;
        // The manager, main camera, UI root and audio object survive scene loads together.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(Camera.main);
        DontDestroyOnLoad(UIManager.Instance.UiRoot);
        DontDestroyOnLoad(go);

        msgHandleDic = new Dictionary<MsgNoS2C, List<MsgHandlerFun>>();
        msgWithIndexHandleDic = new Dictionary<MsgNoS2C, List<MsgWithIndexHandlerFun>>();
        ApplicationFacade.Instance.RegisterMediator(new GameMgrMediator(Mediators.GAMEMGR_MEDIATOR, this));
        // Must run during Awake because the version check started in Start compares against the
        // GlobalData.severVersion loaded here.
        InitPrefsKey();
    }

    /// <summary>
    /// 发送消息队列处理
    /// </summary>
    private void SendMsgHandler()
    {
        while (!SendMsgPool.IsEmpty)
        {
            SendMsgVO sendMsgVO = null;
            SendMsgPool.TryDequeue(out sendMsgVO);
            if (sendMsgVO != null)
            {
                // A message already dequeued is dropped when there is no connected socket; the
                // messages still queued wait for the next frame.
                if (NetMgr.Instance.ConnentSocket == null) return;
                if (!NetMgr.Instance.ConnentSocket.IsConnected) return;
                NetMgr.Instance.ConnentSocket.SendBuff<object>(sendMsgVO.channel, sendMsgVO.tbuff, sendMsgVO.type, sendMsgVO.offCheckTimeOut);

            }
        }
    }

    /// <summary>
    /// 接受消息队列处理
    /// </summary>
    private void ReciveMsgHandler()
    {
        // Handlers run in registration order. An exception from a plain handler leaves this
        // method, so the rest of that message's handlers are skipped and the remaining messages
        // wait for the next frame.
        while (!ReciveMsgPool.IsEmpty)
        {
            ReciveMsgVO reciveMsgVO = null;
            ReciveMsgPool.TryDequeue(out reciveMsgVO);
            if (reciveMsgVO != null)
            {
                MsgNoS2C msgNo = (MsgNoS2C)reciveMsgVO.channel;
                if (msgHandleDic.ContainsKey(msgNo))
                {
                    // The count is read again on each pass, so a handler added to this list during
                    // dispatch is also called in the same pass.
                    for (int i = 0; i < msgHandleDic[msgNo].Count; i++)
                    {
                        msgHandleDic[msgNo][i](reciveMsgVO.bytes);
                    }

                }
                if (msgWithIndexHandleDic.ContainsKey(msgNo))
                {
                    for (int i = 0; i < msgWithIndexHandleDic[msgNo].Count; i++)
                    {
                        try
                        {
                            msgWithIndexHandleDic[msgNo][i](reciveMsgVO.bytes);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// 添加消息响应方法
    /// </summary>
    /// <param name="msgNo">消息编号</param>
    /// <param name="msgHandler">响应方法</param>
    public void AddMsgHandler(MsgNoS2C msgNo, MsgHandlerFun msgHandler)
    {
        if (!msgHandleDic.ContainsKey(msgNo))
        {
            msgHandleDic.Add(msgNo, new List<MsgHandlerFun>());
        }
        msgHandleDic[msgNo].Add(msgHandler);
    }

    /// <summary>
    /// 添加消息响应方法 带index
    /// </summary>
    /// <param name="msgNo">消息编号</param>
    /// <param name="msgHandler">响应方法</param>
    public void AddMsgWithIndex(MsgNoS2C msgNo, MsgWithIndexHandlerFun msgHandler)
    {
        if (!msgWithIndexHandleDic.ContainsKey(msgNo))
        {
            msgWithIndexHandleDic.Add(msgNo, new List<MsgWithIndexHandlerFun>());
        }
        msgWithIndexHandleDic[msgNo].Add(msgHandler);
    }

    /// <summary>
    /// 移除消息响应
    /// </summary>
    /// <param name="msgNo">消息编号</param>
    /// <param name="msgHandler">响应方法</param>
    public void RemoveMsgHandler(MsgNoS2C msgNo, MsgHandlerFun msgHandler)
    {
        if (!msgHandleDic.ContainsKey(msgNo)) return;
        for (int i = 0; i < msgHandleDic[msgNo].Count; i++)
        {
            if (msgHandleDic[msgNo][i] == msgHandler)
            {
                msgHandleDic[msgNo].Remove(msgHandler);
                return;
            }
        }
    }

    /// <summary>
    /// Clears only the plain handler table.
    /// </summary>
    public void RemoveAllMsgHandler()
    {
        msgHandleDic.Clear();
    }

    /// <summary>
    /// Copies cached values into GlobalData. The two volumes default to 0.5 and are written back
    /// when absent; the other keys keep GlobalData's own defaults.
    /// </summary>
    private void InitPrefsKey()
    {
        //用户帐号缓存
        if (PlayerPrefs.HasKey(PrefsKey.USERNAME))
        {
            GlobalData.UserName = PlayerPrefs.GetString(PrefsKey.USERNAME);
        }
        //用户Mac缓存
        if (PlayerPrefs.HasKey(PrefsKey.USERMAC))
        {
            GlobalData.UserMac = PlayerPrefs.GetString(PrefsKey.USERMAC);
        }
        //音效缓存
        if (PlayerPrefs.HasKey(PrefsKey.SOUNDSET))
        {
            GlobalData.AudioVolume = PlayerPrefs.GetFloat(PrefsKey.SOUNDSET);
        }
        else
        {
            GlobalData.AudioVolume = 0.5f;
            PlayerPrefs.SetFloat(PrefsKey.SOUNDSET, GlobalData.AudioVolume);
        }
        //音量缓存
        if (PlayerPrefs.HasKey(PrefsKey.MUSICSET))
        {
            GlobalData.BGMVolume = PlayerPrefs.GetFloat(PrefsKey.MUSICSET);
        }
        else
        {
            GlobalData.BGMVolume = 0.5f;
            PlayerPrefs.SetFloat(PrefsKey.MUSICSET, GlobalData.BGMVolume);
        }
        //配置文件版本号缓存
        if (PlayerPrefs.HasKey(PrefsKey.VERSION))
        {
            GlobalData.severVersion = PlayerPrefs.GetString(PrefsKey.VERSION);
        }
        //更新资源版本号缓存
        if(PlayerPrefs.HasKey(PrefsKey.ASSETVERSION))
        {
            GlobalData.AssetVersion = PlayerPrefs.GetString(PrefsKey.ASSETVERSION);
        }
    }

    #region 弹窗


    /// <summary>
    /// Fills a DialogMsgVO and shows the dialog view. An empty confirmBtnStr leaves the label at
    /// DialogMsgVO's default, and the cancel callback is attached only for DialogType.CONFIRM.
    /// </summary>
    public void ShowMsgDialogView(DialogType type, string title, string content, UnityAction confirmCallBack = null, UnityAction cancelCallback = null, string confirmBtnStr = "", bool isShowCloseBtn = true)
    {
        DialogMsgVO dialogMsgVO = new DialogMsgVO();
        dialogMsgVO.title = title;
        dialogMsgVO.dialogType = type;
        dialogMsgVO.content = content;
        dialogMsgVO.confirmCallBack = confirmCallBack;
        if (confirmBtnStr != "")
        {
            dialogMsgVO.confirmBtnStr = confirmBtnStr == "" ? "确定" : confirmBtnStr;
        }
        if (type == DialogType.CONFIRM)
        {
            dialogMsgVO.cancelCallBack = cancelCallback;
        }
        DialogView view = UIManager.Instance.ShowUI(UIViewID.DIALOG_VIEW) as DialogView;
        view.data = dialogMsgVO;
        view.CloseBtn.gameObject.SetActive(isShowCloseBtn);
    }

    public void ShowDoubleRewardView(DoubleRewardMsgVO doubleRewardMsgVO)
    {
        DoubleRewardView view = UIManager.Instance.ShowUI(UIViewID.DOUBLEREWARD_VIEW) as DoubleRewardView;
        view.data = doubleRewardMsgVO;
    }
    #endregion
    /// <summary>
    /// Compares width/height against 750/1334 ≈ 0.5622. At 1080x2340 (0.4615, narrower) the canvas
    /// matches width (0). At 1080x1920 (0.5625) it matches height (1).
    /// </summary>
    private void SetScreeSize()
    {
        float HLimit = (float)750 / (float)1334;//按照屏幕1334的高度适配
        float Hrealy;
        Hrealy = (float)Screen.height;

        float Wrealy;
        Wrealy = (float)Screen.width;


        float Calulate_HLimit = HLimit;
        float Calulate_Hrealy = Wrealy / Hrealy;
        float CanvasScaleMatch = 0;
        if (Calulate_Hrealy < Calulate_HLimit)
        {
            CanvasScaleMatch = Calulate_HLimit / Calulate_Hrealy;
        }

        CanvasScaler CameraScaler = GameObject.Find("Canvas").transform.GetComponent<CanvasScaler>();
        if (CanvasScaleMatch == 0)
        {
            CameraScaler.matchWidthOrHeight = 1;
        }
        else
        {
            CameraScaler.matchWidthOrHeight = 0;
        }

    }

    void OnApplicationPause(bool pause)
    {
    }

    void OnApplicationFocus(bool focus)
    {
    }

}
