/*
 * Runs the share screen. It turns the view into a share card with the player's name, id, level and
 * a QR code, captures the rendered screen to a texture and passes that texture to the Android
 * share calls. A button press or a USE_SHARE_DETAIL_VIEW notification starts the SaveTexture
 * coroutine on GameMgr. The coroutine fills the card, waits for the frame to finish, reads the
 * pixels, shares them, runs the stored callback and closes the view. OnShow resets the panels and
 * destroys the previous capture, so at most one result texture is held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class ShareDetailMediator : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
{
    private HallProxy _proxy_hall;
    private Texture2D tex_share_result;
    /// <summary>
    /// Reused for every QR code; its 256x256 size sets the resolution of the encoded image.
    /// </summary>
    private Texture2D tex_code = new Texture2D(256, 256);
    /// <summary>
    /// Set from the notification body, run once after a share and cleared on close.
    /// </summary>
    private Action actionCallBack;

    public ShareDetailMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public ShareDetailView _view
    {
        get
        {
            return (ShareDetailView) ViewComponent;
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("USE_SHARE_DETAIL_VIEW");
        return list;
    }

    public override void OnRegister()
    {
        base.OnRegister();
        _proxy_hall = ApplicationFacade.Instance.RetrieveProxy(Proxys.HALL_PROXY) as HallProxy;
        _view.ButtonAddListening(_view.btnBack, OnCloseBtnClick);
        _view.ButtonAddListening(_view.btn_ShareQ, OnQBtnClick);
        _view.ButtonAddListening(_view.btn_ShareW, OnWBtnClick);
    }

    /// <summary>
    /// Only shareType 1 or 2 starts a share immediately; any other value just stores the callback
    /// for a later button press.
    /// </summary>
    public override void HandleNotification(INotification dataReceive)
    {
        var noteName = dataReceive.Name;
        switch (noteName)
        {
            case "USE_SHARE_DETAIL_VIEW":
                ShareDetailViewData shareData = (ShareDetailViewData)dataReceive.Body;
                actionCallBack = shareData.actionCallBack;
                
                if (shareData.shareType == 1)
                    OnQBtnClick();
                else if (shareData.shareType == 2)
                    OnWBtnClick();

                break;
        }
    }

    public void OnShow()
    {
        UIManager.Instance.SetRawImageHeadIcon(_view.rawImage_IconHead, GlobalData.UserName,
            GlobalData.ImageUrl);
        Reset();
    }


    private void ShareToW()
    {
        AndroidSdkInterface.shareToWechat(tex_share_result);
    }

    private void OnQBtnClick()
    {
        // StartCoroutine needs a MonoBehaviour host, so the coroutine runs on GameMgr.Instance.
        GameMgr.Instance.StartCoroutine(SaveTexture(ShareToQ));
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.SHAREDETAIL_VIEW);
        // Clearing it here stops a callback from one notification firing on a later share started
        // by a button.
        actionCallBack = null;
    }

    private void OnWBtnClick()
    {
        GameMgr.Instance.StartCoroutine(SaveTexture(ShareToW));
    }

    private void ShareToQ()
    {
        AndroidSdkInterface.shareToQQ(tex_share_result);
    }

    private void Reset()
    {
        _view.go_share_panel.SetActive(false);
        _view.transSelectSharePanel.gameObject.SetActive(true);
        if (tex_share_result != null)
            UnityEngine.Object.Destroy(tex_share_result);
        tex_share_result = null;
    }

    /// <summary>
    /// The select panel is hidden and the card is shown before the wait, so the capture contains
    /// the card instead of the share buttons.
    /// </summary>
    private IEnumerator SaveTexture(Action OnCompleteFunc)
    {
        _view.transSelectSharePanel.gameObject.SetActive(false);
        _view.go_share_panel.SetActive(true);

        InitPlayerInfo();
        CreateQrTexture();

        // ReadPixels must run after rendering has finished, so the read waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        ReadScreenPixels();
        OnCompleteFunc();

        if (actionCallBack != null)
        {
            actionCallBack();
        }

        // Closing also clears actionCallBack, so each notification's callback runs at most once.
        OnCloseBtnClick();
    }

    private void GetResultToBg()
    {
    }

    private void InitPlayerInfo()
    {
        // An empty nickname or user id falls back to placeholder text on the card.
        _view.text_name_share.text = (GlobalData.nickName == "") ? "昵称" : GlobalData.nickName;
        _view.text_id_share.text = (GlobalData.UserName == "") ? "000000" : GlobalData.UserName;
        _view.text_grade_share.text = GlobalData.playerLevel.ToString();
    }

    private void CreateQrTexture()
    {
        // When GlobalData.appAddress is null no code is drawn, and the sprite keeps whatever it
        // showed before.
        if (GlobalData.appAddress != null)
        {
            Color32[] codes = Encode(GlobalData.shareCodeAddress, tex_code.width, tex_code.height);
            tex_code.SetPixels32(codes);
            tex_code.Apply();
            // The sprite crops 25 pixels from each edge of the 256x256 texture, which leaves the
            // central 206x206 area.
            _view.rawImage_IconRaw.sprite =
                Sprite.Create(tex_code, new Rect(25, 25, tex_code.width - 50, tex_code.height - 50), Vector2.zero);
        }
    }

    private void ReadScreenPixels()
    {
        var rect = new Rect(0, 0, Screen.width, Screen.height);
        // RGB24 without mipmaps, sized to the full screen; the last share's texture is destroyed.
        if (tex_share_result != null)
            UnityEngine.Object.Destroy(tex_share_result);
        tex_share_result = new Texture2D((int) rect.width, (int) rect.height, TextureFormat.RGB24, false);
        tex_share_result.ReadPixels(rect, 0, 0);
        tex_share_result.Apply();
    }

    /// <summary>
    /// ZXing's BarcodeWriter returns one Color32 per pixel, _width by _height, which matches the
    /// size SetPixels32 expects.
    /// </summary>
    static Color32[] Encode(string codeStr, int _width, int _height)
    {
        var writer = new BarcodeWriter();
        writer.Format = BarcodeFormat.QR_CODE;
        writer.Options = new QrCodeEncodingOptions
        {
            Height = _height,
            Width = _width
        };
        return writer.Write(codeStr);
    }
}
