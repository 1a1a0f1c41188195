/*
 * Builds the login screen by finding the start button, title images, a loading bar and a debug
 * panel in the prefab. On the first show a cat sprite is tweened to x = 615 over two seconds,
 * while a repeating timer sets the bar's fill from the cat's progress. When the tween ends, the
 * bar is filled, the timer is cancelled and the start button appears; later shows skip straight to
 * that state. The debug panel mirrors user name, password, server and port through PlayerPrefs and
 * toggles SDK login and the default server. It can also fetch a game config version and download a
 * new data zip when the version differs.
 */
using DG.Tweening;
using Platform.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Utils;

public class LoginView : UIView
{
    LoginMgrMediator mediator;
    GameObject loadingObj;
    Image loadingFillImage;
    Transform loadingcatAniTs;
    int loadingId;
    float startX;
    float offsetX;
    /// <summary>
    /// Local x where the loading cat stops; the bar's fill is the cat's distance from startX
    /// divided by offsetX.
    /// </summary>
    const float endPos_x = 615f;
    public override ESceneID UISceneID { get => ESceneID.SCENE_LOGIN; set => base.UISceneID = value; }

    Button startGameBtn;
    public Button StartGameBtn { get => startGameBtn; set => startGameBtn = value; }

    GameObject notComitTitleObj;
    Image loginTitleImage;
    public Image LoginTitleImage { get => loginTitleImage; set => loginTitleImage = value; }
    /// <summary>
    /// Server config version read by GetSeverVersion; it is written to prefs and GlobalData only
    /// after a download succeeds.
    /// </summary>
    private string version = "";
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Login/LoginView");
        //增加进度条特效
        loadingObj = viewRoot.transform.Find("loadingMask").gameObject;
        loadingFillImage = viewRoot.transform.Find("loadingMask/loading/jdt").GetComponent<Image>();
        loadingcatAniTs = viewRoot.transform.Find("loadingMask/loading/cat_run");
        StartGameBtn = viewRoot.transform.Find("startGameBtn").GetComponent<Button>();

        notComitTitleObj = viewRoot.transform.Find("LoginBg/Background/NotCommitTitle").gameObject;
        LoginTitleImage = viewRoot.transform.Find("LoginBg/Background/Image").GetComponent<Image>();
        InitSdkView();
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Login/LoginView");
    }

    public override void OnShow()
    {
        base.OnShow();
        AndroidSdkInterface.getLogoImg();
        // isFirstEnterGame reads false until the first show flips it, so later shows take the else
        // branch and skip the animation.
        if (!GlobalData.isFirstEnterGame)
        {
            GlobalData.isFirstEnterGame = !GlobalData.isFirstEnterGame;
            startX = loadingcatAniTs.localPosition.x;
            offsetX = endPos_x - startX;
            loadingcatAniTs.DOLocalMoveX(endPos_x, 2f).OnComplete(() =>
            {
                loadingFillImage.fillAmount = 1;
                ShowBeginBtn();
            });
            // A timer created with 0.01 drives ShowFillImageAni; its id is kept so ShowBeginBtn
            // can cancel it.
            loadingId = Utils.Timer.Instance.AddTimer(.01f, 0, 0, ShowFillImageAni);
            Utils.Timer.Instance.SetFixTimer(loadingId);
            if (GlobalData.isPakage)
            {
                AndroidSdkInterface.gameLoaded();
            }
        }
        else
        {
            StartGameBtn.gameObject.SetActive(true);
            loadingObj.SetActive(false);
            debugObj.SetActive(GlobalData.isDebug);
        }
        // The SDK toggle is synced to isPakage on every show, and its listener writes changes
        // back.
        sdkloginToggle.isOn = GlobalData.isPakage;
        notComitTitleObj.SetActive(false);
    }
    void ShowFillImageAni()
    {
        // Worked example: with startX = 15, offsetX is 600, so a cat at x = 315 gives a fill of
        // 0.5.
        if (loadingFillImage.fillAmount <= 1)
        {
            float curX = loadingcatAniTs.localPosition.x;
            loadingFillImage.fillAmount = (curX - startX) / offsetX;
        }
    }
    /// <summary>
    /// Called when the cat tween completes; it also stops the fill timer so the bar is not
    /// overwritten after being set to 1.
    /// </summary>
    void ShowBeginBtn()
    {
        StartGameBtn.gameObject.SetActive(true);
        loadingObj.SetActive(false);
        Utils.Timer.Instance.CancelTimer(loadingId);
        debugObj.SetActive(GlobalData.isDebug);
    }
    #region 登录界面debug数据
    public InputField userName;
    public InputField passWord;
    public InputField ip;
    public InputField port;
    GameObject debugObj;
    Button closeButton;
    Button watchAdsButton;
    Toggle sdkloginToggle;
    Toggle defaultLoginPortToggle;
    InputField channelInputField;
    Toggle openTestToggle;
    /// <summary>
    /// Looks up the debug controls, fills them from PlayerPrefs and seeds missing keys from
    /// GlobalData, so the first run stores the defaults.
    /// </summary>
    void InitSdkView()
    {
        debugObj = viewRoot.transform.Find("Debuglogin").gameObject;
        userName = viewRoot.transform.Find("Debuglogin/userName").GetComponent<InputField>();
        passWord = viewRoot.transform.Find("Debuglogin/passWord").GetComponent<InputField>();
        ip = viewRoot.transform.Find("Debuglogin/ip").GetComponent<InputField>();
        port = viewRoot.transform.Find("Debuglogin/port").GetComponent<InputField>();
        closeButton = viewRoot.transform.Find("Debuglogin/closeButton").GetComponent<Button>();
        watchAdsButton = viewRoot.transform.Find("Debuglogin/watchAdsButton").GetComponent<Button>();
        sdkloginToggle = viewRoot.transform.Find("Debuglogin/SdkToggle").GetComponent<Toggle>();
        defaultLoginPortToggle = viewRoot.transform.Find("Debuglogin/DefaultIPToggle").GetComponent<Toggle>();
        channelInputField = viewRoot.transform.Find("Debuglogin/ChannelInputField").GetComponent<InputField>();
        openTestToggle = viewRoot.transform.Find("Debuglogin/OpenTestToggle").GetComponent<Toggle>();
        if (PlayerPrefs.HasKey("userName"))
        {
            userName.text = PlayerPrefs.GetString("userName");
        }
        else
        {
            userName.text = GlobalData.UserName;
            PlayerPrefs.SetString("userName", GlobalData.UserName);
        }
        if (PlayerPrefs.HasKey("passWord"))
        {
            passWord.text = PlayerPrefs.GetString("passWord");
        }
        if (PlayerPrefs.HasKey("ip"))
        {
            ip.text = PlayerPrefs.GetString("ip");
        }
        else
        {
            ip.text = GlobalData.LoginServer;
            PlayerPrefs.SetString("ip", GlobalData.LoginServer);
        }

        if (PlayerPrefs.HasKey("port"))
        {
            // The port is stored as an int, so it is converted to text for the field.
            port.text = PlayerPrefs.GetInt("port").ToString();
        }
        else
        {
            port.text = GlobalData.LoginPort.ToString();
            PlayerPrefs.SetInt("port", GlobalData.LoginPort);
        }
        ButtonAddListening(closeButton, () => { debugObj.SetActive(false); });
        ButtonAddListening(watchAdsButton, () =>
        {
            string onestep = viewRoot.transform.Find("Debuglogin/AdsInputField").GetComponent<InputField>().text;
            AndroidSdkInterface.watchAds( AdsUseId.GetCatHouse,GameAdsType.AD_ASSIST);
        });
        // Set to false before the listener is added, so this reset leaves isPakage untouched;
        // OnShow syncs the toggle later.
        sdkloginToggle.isOn = false;
        sdkloginToggle.onValueChanged.AddListener(isOn =>
        {
            GlobalData.isPakage = isOn;
        });
        // The default-server toggle and the ip field track each other: turning the toggle on
        // writes the default server, and typing exactly that server turns the toggle on.
        if (ip.text == CustomData.DefaultLoginServer)
        {
            defaultLoginPortToggle.isOn = true;
        }
        else
        {
            defaultLoginPortToggle.isOn = false;
        }
        defaultLoginPortToggle.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                CustomData.LoginServer = CustomData.DefaultLoginServer;
                ip.text = CustomData.LoginServer;
            }
            else
            {
                // Turning the toggle off clears the ip field; when no text is typed,
                // LoginServerConnent does not override the server.
                ip.text = "";
            }
        });
        ip.onValueChanged.AddListener(str =>
        {
            if (str != CustomData.DefaultLoginServer)
            {
                defaultLoginPortToggle.isOn = false;
            }
            else
            {
                defaultLoginPortToggle.isOn = true;
            }
        });
        // The channel field starts at 10000 and is sent as the channel query for the version check
        // and download.
        channelInputField.text = "10000";
        openTestToggle.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                // Only switching the test toggle on starts the version check; switching it off
                // does nothing.
                GameMgr.Instance.StartCoroutine(GetSeverVersion());
            }
        });
    }

    IEnumerator GetSeverVersion()
    {

        // The start button stays disabled until the check or download finishes; each branch below
        // that ends normally enables it again.
        startGameBtn.interactable=false;
        string channelStr = channelInputField.text;
        string url = "http://" + CustomData.WebServer + "/user/update/gameConfigs?channel=" + channelStr;
        UnityWebRequest webRequest = UnityWebRequest.Get(url);
        webRequest.timeout = 3;
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
            startGameBtn.interactable = true;
        }
        else
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(webRequest.downloadHandler.text);
            if (jd["code"].ToString() == "200")
            {
                string fileName = jd["data"]["fileName"].ToString();
                version = jd["data"]["version"].ToString();
                Debug.LogError("服务器版本为：  " + version + "  本地版本为：  " + GlobalData.severVersion);
                // Any difference from the local version, newer or older, starts a download.
                if (version != GlobalData.severVersion)
                {
                    string downLoadRul = "http://" + CustomData.WebServer + "/user/downLoadZipFile/gameConfigs?channel=" + channelStr;
                    GameMgr.Instance.StartCoroutine(Wait_LoadDown("JsonData", downLoadRul));
                }
                else
                {
               
                    startGameBtn.interactable = true;
                }
            }
            else
            {
                startGameBtn.interactable = true;
            }
        }
    }

    /// <summary>
    /// Deletes subfolders depth-first before deleting the folder itself; Directory.Delete with true
    /// also removes the files inside.
    /// </summary>
    void DeleteDirectory(string path)
    {
        foreach (string d in System.IO.Directory.GetDirectories(path))
        {
            DeleteDirectory(d);
        }
        try
        {
            System.IO.Directory.Delete(path, true);
        }
        catch (System.IO.IOException)
        {
            System.IO.Directory.Delete(path, true);
        }
        catch (System.UnauthorizedAccessException)
        {
            System.IO.Directory.Delete(path, true);
        }
    }

    private IEnumerator Wait_LoadDown(string ZipID, string url)
    {
        System.Uri uri = new System.Uri(url);

        UnityWebRequest uwr = UnityWebRequest.Get(uri);
        // Five-second timeout; the loop logs progress and yields each frame until the request is
        // done.
        uwr.timeout = 5;

        uwr.SendWebRequest();
        while (!uwr.isDone)
        {
            Debug.Log(uwr.downloadProgress);
            yield return 0;
        }
        if (uwr.isHttpError || uwr.isNetworkError)
        {
            Debug.LogError(uwr.isNetworkError);
            startGameBtn.interactable = true;
            yield break;
        }
        if (uwr.isDone)
        {
            // Saves the zip under the id JsonData, then removes the folder for the old version;
            // dPath must be built before severVersion is overwritten so that the old folder is the
            // one deleted.
            ZipUtility.SaveZip(ZipID, uwr.downloadHandler.data, null);
            var dPath = Application.persistentDataPath + "/JsonData/gamejson_" + GlobalData.severVersion;
            if (System.IO.Directory.Exists(dPath))
            {
                Debug.LogError("删除文件夹：" + dPath);
                DeleteDirectory(dPath);
            }
            PlayerPrefs.SetString(PrefsKey.VERSION, version);
            GlobalData.severVersion = version;
            startGameBtn.interactable = true;
        }
    }
    #endregion
}
