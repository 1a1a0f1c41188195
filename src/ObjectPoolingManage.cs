/*
 * A lazily created singleton pool of GameObjects keyed by name. Init registers a fixed set of
 * names, each with a Resources path. GetObj hands out an idle instance, or creates a new one under
 * root. RecyclingGameObject deactivates an object and files it back under its own name, which is
 * why new instances are renamed to match their prefab. A reused object comes back still inactive
 * and under its previous parent, because root only applies to new instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolingManage 
{
    static ObjectPoolingManage _instance;
    public static ObjectPoolingManage instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new ObjectPoolingManage();
            }
            return _instance;
        }
    }
    Dictionary<string, PoolItem> keyValuePairs = new Dictionary<string, PoolItem>();
    object syncRoot = new object();
    private ObjectPoolingManage()
    {
        Init();
    }
    /// <summary>
    /// For a name that was never registered, it logs a message and returns null.
    /// </summary>
    public GameObject GetObj(string name,Transform root)
    {
        lock (syncRoot)
        {
            if (keyValuePairs.ContainsKey(name))
            {
                return keyValuePairs[name].GetGame(root);
            }
        }
        Debug.Log(name + ":没有注册对象池");
        return null;
    }
    /// <summary>
    /// Defers the recycle through Utils.Timer, passing time; the callback calls the immediate
    /// overload below.
    /// </summary>
    public void RecyclingGameObject(GameObject game,float time)
    {
        Utils.Timer.Instance.AddTimer(0, 1, time, () =>
        {
            RecyclingGameObject(game);
        });
    }
    /// <summary>
    /// Matching is by game.name, so an object whose name matches no pool is only deactivated and
    /// logged. Recycling the same object twice adds it to the list twice.
    /// </summary>
    public void RecyclingGameObject(GameObject game)
    {
        game.SetActive(false);
        if (keyValuePairs.ContainsKey(game.name))
        {
            keyValuePairs[game.name].list.Add(game);

        }
        else
        {
            Debug.Log(game.name+":没有注册对象池");

        }
    }
    /// <summary>
    /// A name that is already registered is ignored, so the first path given for a name wins.
    /// </summary>
    void RegisteredGameObject(string name, string path)
    {
        if (keyValuePairs.ContainsKey(name))
        {
            return;
        }
        PoolItem poolItem = new PoolItem(path);
        keyValuePairs.Add(name, poolItem);
    }
    void Init()
    {
        RegisteredGameObject("WasteOne", "Prefab/ObjPrefab/WasteOne");
        RegisteredGameObject("WasteTwo", "Prefab/ObjPrefab/WasteTwo");
        RegisteredGameObject("WasteThree", "Prefab/ObjPrefab/WasteThree");

        RegisteredGameObject("giftEffect", "Prefab/ObjPrefab/giftEffect");

        RegisteredGameObject("clickEffect", "Prefab/ObjPrefab/clickEffect");

        RegisteredGameObject("Clean", "Prefab/ObjPrefab/Clean");
    }
}

/// <summary>
/// Idle instances for one prefab, plus the Resources path used to create more.
/// </summary>
public class PoolItem
{
    public List<GameObject> list = new List<GameObject>();
    string path { get; set; }
    public PoolItem(string path)
    {
        this.path = path;
    }
    public GameObject GetGame(Transform root)
    {
        GameObject game = null;
        // Reuses the first idle instance and takes it out of the list.
        if (list.Count>0)
        {
            game = list[0];
            list.Remove(game);
        }
        else
        {
            // Loads the prefab each time a new instance is needed. Setting the name to the
            // prefab's name drops the "(Clone)" suffix, so RecyclingGameObject can find this pool
            // again.
            GameObject prefab = Resources.Load<GameObject>(path);
            game = GameObject.Instantiate<GameObject>(prefab, root);
            game.name = prefab.name;
        }
        return game;
    }
}
