/*
 * A lazily created singleton that renders the camera tagged UICamera into a screen-sized texture
 * and hands the result to a callback. Init must run first to find the camera, and StartSaveScreen
 * stores the callback and captures right away.
 */
using System;
using UnityEngine;


public class ScreenShotUIManager
{
    private static ScreenShotUIManager instance;
    private GameObject camObj = null;
    public bool needSaveScreen = false;
    private Action<Texture2D> saveCallBack;

    private ScreenShotUIManager()
    {
    }

    public void Init()
    {
        camObj = GameObject.FindGameObjectWithTag("UICamera");
    }

    /// <summary> 获取单例实例对象 </summary>
    public static ScreenShotUIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScreenShotUIManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 开始截屏
    /// </summary>
    public void StartSaveScreen(Action<Texture2D> callBack)
    {
        saveCallBack = callBack;
        needSaveScreen = true;
        SaveScreenTexture();
    }

    public void SaveScreenTexture()
    {
        Camera UICam = camObj.GetComponent<Camera>();
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 0);
        UICam.targetTexture = rt;
        UICam.Render();
        // ReadPixels copies from the active render texture, so the camera output must be made
        // active first.
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenShot.Apply();
        needSaveScreen = false;
        // The callback runs before the camera's target and the active render texture are reset.
        saveCallBack(screenShot);
        UICam.targetTexture = null;
        RenderTexture.active = null;
        UnityEngine.Object.Destroy(rt);
    }
}
