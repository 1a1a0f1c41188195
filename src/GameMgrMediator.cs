using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine.SceneManagement;

/// <summary>
/// GameMgr's mediator: loads the scene a MEDI_GAMEMGR_LOADSCENE LoadSceneInfo names and drops the
/// views of the scene it replaces.
/// </summary>
public class GameMgrMediator : Mediator
{
    // Scene names by ESceneID.
    private static readonly string[] sceneNames = { SceneName.START, SceneName.LOGIN, SceneName.HALL };

    public GameMgrMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string> { NotificationConstant.MEDI_GAMEMGR_LOADSCENE };
    }

    public override void HandleNotification(INotification notification)
    {
        LoadSceneInfo info = (LoadSceneInfo)notification.Body;
        if (info.mode == LoadSceneMode.Single)
        {
            // Additive loads keep the current scene and its views.
            UIManager.Instance.RemoveSceneUI();
        }
        string sceneName = sceneNames[(int)info.sceneID];
        if (info.loadType == LoadSceneType.ASYNC)
        {
            SceneManager.LoadSceneAsync(sceneName, info.mode);
        }
        else
        {
            SceneManager.LoadScene(sceneName, info.mode);
        }
    }
}
