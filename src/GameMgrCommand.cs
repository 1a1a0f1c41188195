/*
 * PureMVC command: on the game manager init notification it requests a synchronous, Single-mode
 * load of the login scene, and it ignores any other notification.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GameMgrCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        string name = notification.Name;

        if (name == NotificationConstant.COMM_GAMEMGR_INIT)
        {
            LoadSceneInfo info = new LoadSceneInfo(ESceneID.SCENE_LOGIN, LoadSceneType.SYNC, UnityEngine.SceneManagement.LoadSceneMode.Single);
            SendNotification(NotificationConstant.MEDI_GAMEMGR_LOADSCENE, info);
		}
    }
}
