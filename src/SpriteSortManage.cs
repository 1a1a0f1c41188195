/*
 * A lazily created singleton that groups SpriteItems by key and sets their depth by height.
 * SpriteSort acts only on every 31st call. It skips 30 calls, then sorts and resets the counter.
 * Key 1 items get negative z values and key 2 items get positive ones; all other keys are ignored.
 */
using System.Collections.Generic;

public class SpriteSortManage
{
    static SpriteSortManage _instance;
    public static SpriteSortManage instance
    {
        get
        {
            if (_instance==null)
            {
                _instance = new SpriteSortManage();
            }
            return _instance;
        }
    }
    Dictionary<int, List<SpriteItem>> keyValuePairs = new Dictionary<int, List<SpriteItem>>();
    /// <summary>
    /// Calls left to skip. It counts 30 down to 0, then the next call sorts and sets it back to 30.
    /// </summary>
    int count = 30;
    public void SpriteSort()
    {
        if(count>0)
        {
            count--;
            return;
        }
        count = 30;
        // The keys are copied into a list first, so the loop does not enumerate the dictionary
        // directly.
        List<int> keyArry = new List<int>(keyValuePairs.Keys);
        for (int i = 0; i < keyArry.Count; i++)
        {
            List<SpriteItem> value = keyValuePairs[keyArry[i]];
            switch (keyArry[i])
            {
                case 1:
                    Sort_wall(value);
                    break;
                case 2:
                    Sort_floor(value);
                    break;
                default:
                    break;
            }
        }
    }
    public void RegisteredSprite(int key,SpriteItem spriteItem)
    {
        // Registering the same item twice under one key is ignored. A new key gets a fresh list.
        if (keyValuePairs.ContainsKey(key))
        {
            if(keyValuePairs[key].Contains(spriteItem))
            {
                return;
            }
            keyValuePairs[key].Add(spriteItem);
        }
        else
        {
            List<SpriteItem> temp = new List<SpriteItem>();
            temp.Add(spriteItem);
            keyValuePairs.Add(key,temp);
        }
    }
    public void RemoveSprite(int key, SpriteItem spriteItem)
    {
        // Removal leaves a key's list in place even when it becomes empty. Unknown keys are
        // ignored.
        if (keyValuePairs.ContainsKey(key))
        {
            keyValuePairs[key].Remove(spriteItem);
        }
    }
    /// <summary>
    /// Sorts by world y, lowest first. For example, items at y 0, 1 and 2 get z values of -0.001,
    /// -0.002 and -0.003, so higher items get more negative z.
    /// </summary>
    void Sort_wall(List<SpriteItem> arry)
    {
        arry.Sort(delegate (SpriteItem x, SpriteItem y) {
            return x.Item.position.y.CompareTo(y.Item.position.y);
        });
        for (int i = 0,length= arry.Count; i <length; i++)
        {
            arry[i].SetLoc_z(-(0.001f + 0.001f * i));
        }
    }
    /// <summary>
    /// Sorts by world y, lowest first. For example, items at y 0, 1 and 2 get z values of 0.001,
    /// 0.002 and 0.003.
    /// </summary>
    void Sort_floor(List<SpriteItem> arry)
    {
        arry.Sort(delegate (SpriteItem x, SpriteItem y) {
            return x.Item.position.y.CompareTo(y.Item.position.y);
        });
        for (int i = 0, length = arry.Count; i < length; i++)
        {
            arry[i].SetLoc_z(0.001f + 0.001f * i);
        }
    }
}
