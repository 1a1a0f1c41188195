/*
 * Ties the login scene to PureMVC: Awake registers a LoginMgrMediator for this object and starts
 * the music, and OnDestroy removes that mediator.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.Networking;
using Utils;

/// <summary>
/// 登录场景脚本
/// </summary>
public class LoginMgr : MonoBehaviour
{
    void Awake()
    {
        ApplicationFacade.Instance.RegisterMediator(new LoginMgrMediator(Mediators.LOGIN_MGR_MEDIATOR, this));
        AudioSystem.Instance.PlayBgm("MusicRes/bgm");
    }

    void OnDestroy()
    {
        ApplicationFacade.Instance.RemoveMediator(Mediators.LOGIN_MGR_MEDIATOR);
    }
}
