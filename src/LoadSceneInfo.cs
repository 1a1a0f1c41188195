/*
 * Holds a scene id together with its load type and Unity LoadSceneMode, all set by the
 * constructor.
 */
using UnityEngine.SceneManagement;
public class LoadSceneInfo
{
    public LoadSceneMode mode;

    public ESceneID sceneID;

    public LoadSceneType loadType;

    public LoadSceneInfo(ESceneID sceneID, LoadSceneType type, LoadSceneMode mode)
    {
        this.sceneID = sceneID;
        this.loadType = type;
        this.mode = mode;
    }
}
