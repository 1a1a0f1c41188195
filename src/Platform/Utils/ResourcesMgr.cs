/*
 * Serves game tables and sprites through one lazily created instance. Each source is loaded on
 * first request and cached in a field for later calls. Sprites come either from prefabs under
 * Resources/ResPrefab, whose ResPathPrefab component lists them and which become name-keyed
 * dictionaries, or from whole Resources/Icon folders searched by name. Most table getters first
 * read a JSON file from a versioned folder under persistentDataPath. When that read yields null,
 * they fall back to an asset under Resources/TableData and wrap its DataList. Lookups then scan
 * the cached list by key, index it by position, or, for furniture, use an id map built once.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Platform.Utils
{
    /// <summary>
    /// 资源管理类（包括表格，sprite等）
    /// </summary>
    public class ResourcesMgr
    {
        /// <summary>
        /// Set on the first read of Instance; nothing else in this class assigns it.
        /// </summary>
        private static ResourcesMgr m_instance;   //单例
        /// <summary>
        /// Filled by GetIcon with every sprite in one Resources/Icon folder, the first time that
        /// icon type is asked for.
        /// </summary>
        private Sprite[] CoinIconArray;
        private Sprite[] PrizeIConArray;
        private Sprite[] InteractionIConArray;
        /// <summary>
        /// Every table field stays null until its getter first runs, then keeps the loaded table
        /// for all later calls.
        /// </summary>
        private GuideTable guideTable;   //功能引导表
        private FunctionalModuleTable functionalModuleTable;   //功能模块表
        private CatNameTable catNameTable;        //猫的命名表
        private UpgradeTable upgradeTable;       //升级互动表
        private LevelTable levelTable;                    //人的等级表
        private CatTalkTable catTalkTable;               //猫的对话表
        private WasterCleanTable wasterCleanTable;       //垃圾清理表
        private FurnitureTable furnitureTable;          //家具表
        /// <summary>
        /// Furniture rows keyed by furnitureid, built once by GetFurnitureMessage; null until that
        /// first call.
        /// </summary>
        private Dictionary<int, FurnitureMessage> GetFurnitureMessagedDic;   //家具id为key的存储字典
        private FurnitureThemeTable furnitureThemeTable;  //主题家具与对应table的json文件对应表

        /// <summary>
        /// Name-keyed sprite caches, each filled from one ResPrefab prefab the first time its
        /// getter runs.
        /// </summary>
        private Dictionary<string, Sprite> catHeadIconDic;
        private Dictionary<string, Sprite> catFeatureIconDic;
        private Dictionary<string, Sprite> coinGiftTitleDic;
        private Dictionary<string, Sprite> catPictureDic;
        private Dictionary<string, Sprite> themeSpriteDic;
        private Dictionary<string, Sprite> functionSpriteDic;
        private Dictionary<string, Sprite> furnitureSpriteDic;

        //下面为从猫表分得出来的表
        private TouchCatTable touchCatTable;               //摸猫
        private DailyTaskTable dailyTaskTable;               //每日任务表
        private GetResTable getResTable;               //获取资源表
        //单例
        public static ResourcesMgr Instance
        {
            // The first read creates the instance; every later read returns that same object.
            get
            {
                //懒汉模式
                if (m_instance == null)
                {
                    m_instance = new ResourcesMgr();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Init()
        {

        }
        //解析资源prefab,拿到里面挂的脚本

        private Sprite[] GetResPrefabSprites(string resPathPrefabName)
        {
            // Parents the copy under a scene object named TextureManage, creating it when Find
            // returns null. Each call instantiates a fresh copy of ResPrefab/<name>, but the
            // getters below cache the resulting dictionary, so a group's prefab is normally
            // instantiated once.
            Transform texturePool = GameObject.Find("TextureManage") == null ? new GameObject("TextureManage").transform : GameObject.Find("TextureManage").transform;
            GameObject tempPrefab = GameObject.Instantiate(Resources.Load<GameObject>("ResPrefab/" + resPathPrefabName), texturePool);
            ResPathPrefab resTexturePrefabScript = tempPrefab.GetComponent<ResPathPrefab>();
            Sprite[] sprites = resTexturePrefabScript.SpriteRes;
            // An empty SpriteRes array comes back as null rather than as a zero-length array.
            if (sprites.Length > 0)
            {
                return sprites;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Maps each sprite of the named prefab by its name. When names repeat, the later sprite
        /// replaces the earlier one, so for sprites named a, b, a the key a holds the third.
        /// </summary>
        private Dictionary<string, Sprite> GetSpriteDic(string prefabName)
        {
            Sprite[] resSprites = GetResPrefabSprites(prefabName);
            Dictionary<string, Sprite> tempDic = new Dictionary<string, Sprite>();
            for (int i = 0; i < resSprites.Length; i++)
            {
                if (tempDic.ContainsKey(resSprites[i].name))
                {
                    tempDic[resSprites[i].name] = resSprites[i];
                }
                else
                {
                    tempDic.Add(resSprites[i].name, resSprites[i]);
                }
            }
            return tempDic;
        }
        /// <summary>
        /// Same name-keyed build for an array the caller already holds; a repeated name again keeps
        /// the last sprite.
        /// </summary>
        private Dictionary<string, Sprite> GetSpriteDic(Sprite[] sprites)
        {
            Dictionary<string, Sprite> tempDic = new Dictionary<string, Sprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                if (tempDic.ContainsKey(sprites[i].name))
                {
                    tempDic[sprites[i].name] = sprites[i];
                }
                else
                {
                    tempDic.Add(sprites[i].name, sprites[i]);
                }
            }
            return tempDic;
        }

        /*****  prefab数据******/
        //猫的头像信息
        public Sprite GetCatHeadIcon(string iconName)//猫的头像信息
        {
            // Builds the head-icon map on the first call only and reuses it afterwards; a name
            // missing from the prefab gives null rather than an exception.
            if (catHeadIconDic == null)
            {
                catHeadIconDic = GetSpriteDic("CatHeadIcon");
            }
            if (catHeadIconDic == null)
            {
                return null;
            }
            if (catHeadIconDic.ContainsKey(iconName))
            {
                return catHeadIconDic[iconName];
            }
            return null;
        }
        //猫的特性信息
        public Sprite GetCatFeatureIcon(string featureId)
        {
            // Same build-once-then-look-up pattern over the FeatureIcon prefab; unknown ids give
            // null.
            if (catFeatureIconDic == null)
            {
                catFeatureIconDic = GetSpriteDic("FeatureIcon");
            }
            if (catFeatureIconDic.ContainsKey(featureId))
            {
                return catFeatureIconDic[featureId];
            }
            return null;
        }
        public Sprite GetCoinGiftTitle(string titleName)
        {//红包弹出框标题
            // Built once from the PopMsgTitle prefab; titles are matched by exact sprite name.
            if (coinGiftTitleDic == null)
            {
                coinGiftTitleDic = GetSpriteDic("PopMsgTitle");
            }
            if (coinGiftTitleDic.ContainsKey(titleName))
            {
                return coinGiftTitleDic[titleName];
            }
            return null;
        }
        //猫的头像
        public Sprite GetCatPicture(string catId)
        {
            // Built once from the CatPicture prefab, keyed by the sprite name passed as catId.
            if (catPictureDic == null)
            {
                catPictureDic = GetSpriteDic("CatPicture");
            }
            if (catPictureDic.ContainsKey(catId))
            {
                return catPictureDic[catId];
            }
            return null;
        }

        //主题图
        public Sprite GetThemeSprite(string themeId)
        {
            // Built once from the ThemeIcon prefab; an unknown theme id gives null.
            if (themeSpriteDic == null)
            {
                themeSpriteDic = GetSpriteDic("ThemeIcon");
            }
            if (themeSpriteDic.ContainsKey(themeId))
            {
                return themeSpriteDic[themeId];
            }
            return null;
        }
        //功能图
        public Sprite GetFunctionSprite(string functionId)
        {
            // Built once from the FunctionIcon prefab; an unknown function id gives null.
            if (functionSpriteDic == null)
            {
                functionSpriteDic = GetSpriteDic("FunctionIcon");
            }
            if (functionSpriteDic.ContainsKey(functionId))
            {
                return functionSpriteDic[functionId];
            }
            return null;
        }
        //家具资源
        public Sprite GetFurnitureSprite(string furnitureId)
        {
            // Built once from the FurnitureSprites prefab, keyed by the sprite name given as
            // furnitureId.
            if (furnitureSpriteDic == null)
            {
                furnitureSpriteDic = GetSpriteDic("FurnitureSprites");
            }
            if (furnitureSpriteDic.ContainsKey(furnitureId))
            {
                return furnitureSpriteDic[furnitureId];
            }
            return null;
        }
        /*******  prefab数据 end********/

        //类型为：1（金币奖励icon），2（奖励），3（交互）
        public Sprite GetIcon(string iconName, int type)//金币icon
        {
            // tempArray starts empty, so a type other than 1 to 3 falls through the switch, the
            // search finds nothing, and the result is null. Types 1 to 3 each load their whole
            // folder once and keep the array.
            Sprite sprite = null;
            Sprite[] tempArray = new Sprite[] { };
            switch (type)
            {
                case 1:// 金币奖励icon
                    if (CoinIconArray == null)
                    {
                        CoinIconArray = Resources.LoadAll<Sprite>("Icon/RewardIcon");
                    }
                    tempArray = CoinIconArray;
                    break;
                case 2://奖励的icon
                    if (PrizeIConArray == null)
                    {
                        PrizeIConArray = Resources.LoadAll<Sprite>("Icon/PrizeIcon");
                    }
                    tempArray = PrizeIConArray;
                    break;
                case 3://交互的icon
                    if (InteractionIConArray == null)
                    {
                        InteractionIConArray = Resources.LoadAll<Sprite>("Icon/InteractionIcon");
                    }
                    tempArray = InteractionIConArray;
                    break;
                default:
                    break;
            }
            if (tempArray == null) return null;
            // A linear search that stops at the first match, so unlike the prefab dictionaries, a
            // repeated name yields the earliest sprite.
            for (int i = 0; i < tempArray.Length; i++)
            {
                if (tempArray[i].name == iconName)
                {
                    sprite = tempArray[i];
                    break;
                }
            }
            return sprite;
        }

        /// <summary>
        /// 获取json的资源 (只在ios端用)
        /// </summary>
        /// <returns></returns>
        private T GetJsonData<T>(string jsonName)
        {
            // A missing file gives default(T), which is null for the table classes, and that null
            // is what sends each getter to its bundled fallback.
            if (!File.Exists(GetFilePath(jsonName)))
            {
                return default(T);
            }
            StreamReader sr = new StreamReader(GetFilePath(jsonName));
            if (sr == null)
            {
                return default(T);
            }
            // Reads the whole file as text; an empty file is treated the same as a missing one.
            string content = sr.ReadToEnd();
            sr.Close();
            if (content.Length > 0)
            {
                // Lets LitJson fill string fields from JSON numbers, so a numeric 120 lands as
                // "120" in a string field. The level table's fitexp is one such field, and
                // GetCurrentPlayerLevelProgress parses it back with int.Parse. Both importers are
                // registered again on every non-empty read.
                LitJson.JsonMapper.RegisterImporter<int, string>(valStr => { return valStr.ToString(); });
                LitJson.JsonMapper.RegisterImporter<long, string>(valStr => { return valStr.ToString(); });
                return LitJson.JsonMapper.ToObject<T>(content);
            }
            else
            {
                return default(T);
            }
        }
        //json文件的拼接
        private string GetFilePath(string jsonName)
        {
            // Files sit in JsonData/gamejson_<GlobalData.severVersion> under persistentDataPath,
            // so changing severVersion reads another folder. For version 3 the guide table
            // resolves to .../JsonData/gamejson_3/G-功能引导表.json.
            return Path.Combine(Application.persistentDataPath + "/JsonData/gamejson_" + GlobalData.severVersion + "/", jsonName);
        }

        //根据当前步数获取引导文本
        public GuideMessage GetGuideMessage(int guideStep)
        {
            // Loads the guide table on the first call, from the downloaded JSON or, when that read
            // yields null, from the bundled GuideTableSc asset.
            if (guideTable == null)
            {
                guideTable = GetJsonData<GuideTable>("G-功能引导表.json");
            }
            if (guideTable == null)
            {
                GuideTableSc textMsg = Resources.Load<GuideTableSc>("TableData/GuideTableSc");
                guideTable = new GuideTable { DataList = textMsg.DataList };
            }

            // guideStep indexes the list directly from 0, and any step at or past Count returns
            // null; in a ten-row table, step 10 gives null.
            if (guideStep > guideTable.DataList.Count - 1)
            {
                return null;
            }
            else
            {
                return guideTable.DataList[guideStep];
            }
        }
        //根据等级获取其下的功能表
        public FunctionalModuleMessage GetFunctionalModuleByGrade(string level)
        {
            // Shares functionalModuleTable with the other three functional-module getters, so
            // whichever runs first loads it for all of them.
            if (functionalModuleTable == null)
            {
                functionalModuleTable = GetJsonData<FunctionalModuleTable>("G-功能模块表.json");
            }
            if (functionalModuleTable == null)
            {
                FunctionalModuleTableSc textMsg = Resources.Load<FunctionalModuleTableSc>("TableData/FunctionalModuleTableSc");
                functionalModuleTable = new FunctionalModuleTable { DataList = textMsg.DataList };
            }

            foreach (var item in functionalModuleTable.DataList)
            {
                // Compares as text, so level must match the printed unlock level exactly, for
                // example "5" but not "05".
                if (item.unlocklevel.ToString() == level)
                {
                    // The first row in table order with a matching level is returned; later rows
                    // with the same level are never reached.
                    return item;
                }
            }

            return null;
        }

        //根据等级获取小于等于该等级的功能表
        public List<FunctionalModuleMessage> GetUnlockFunctionalListByGrade(int level)
        {
            if (functionalModuleTable == null)
            {
                functionalModuleTable = GetJsonData<FunctionalModuleTable>("G-功能模块表.json");
            }
            if (functionalModuleTable == null)
            {
                FunctionalModuleTableSc textMsg = Resources.Load<FunctionalModuleTableSc>("TableData/FunctionalModuleTableSc");
                functionalModuleTable = new FunctionalModuleTable { DataList = textMsg.DataList };
            }

            // A new list is built on each call, so callers can change it without touching the
            // cached table.
            var list = new List<FunctionalModuleMessage>();
            foreach (var item in functionalModuleTable.DataList)
            {
                // Includes every module whose unlock level is at or below level, in table order.
                if (item.unlocklevel <= level)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Finds a module by its id compared as text and returns that module's unlock level; an id
        /// with no row gives 0.
        /// </summary>
        public int GetUnlockGradeByFunctionID(string id)
        {
            if (functionalModuleTable == null)
            {
                functionalModuleTable = GetJsonData<FunctionalModuleTable>("G-功能模块表.json");
            }
            if (functionalModuleTable == null)
            {
                FunctionalModuleTableSc textMsg = Resources.Load<FunctionalModuleTableSc>("TableData/FunctionalModuleTableSc");
                functionalModuleTable = new FunctionalModuleTable { DataList = textMsg.DataList };
            }

            foreach (var item in functionalModuleTable.DataList)
            {
                if (item.moduleid.ToString() == id)
                {
                    return item.unlocklevel;
                }
            }

            return 0;
        }

        //获取功能引导表的全部数据 
        public List<FunctionalModuleMessage> GetFunctionalModuleMessages()
        {
            // Returns the cached DataList itself, so any change a caller makes is seen by every
            // later lookup.
            if (functionalModuleTable == null)
            {
                functionalModuleTable = GetJsonData<FunctionalModuleTable>("G-功能模块表.json");
            }
            if (functionalModuleTable == null)
            {
                FunctionalModuleTableSc textMsg = Resources.Load<FunctionalModuleTableSc>("TableData/FunctionalModuleTableSc");
                functionalModuleTable = new FunctionalModuleTable { DataList = textMsg.DataList };
            }
            if (functionalModuleTable != null)
            {
                return functionalModuleTable.DataList;
            }
            else
            {
                return null;
            }
        }

        //根据等级猫咪的名字信息
        public CatNameMessage GetCatNameByGrade(string level)
        {
            // Loads the cat naming table once; GetCatNameMessage uses the same cached table.
            if (catNameTable == null)
            {
                catNameTable = GetJsonData<CatNameTable>("M-猫咪命名表.json");
            }
            if (catNameTable == null)
            {
                CatNameTableSc textMsg = Resources.Load<CatNameTableSc>("TableData/CatNameTableSc");
                catNameTable = new CatNameTable { DataList = textMsg.DataList };
            }
            foreach (var item in catNameTable.DataList)
            {
                // Compares as text, as in GetFunctionalModuleByGrade: level "3" matches unlock
                // level 3 but "03" does not, and the first match wins.
                if (item.unlocklevel.ToString() == level)
                {
                    return item;
                }
            }

            return null;
        }
        //猫咪命名表
        public CatNameMessage GetCatNameMessage(int catId)
        {
            if (catNameTable == null)
            {
                catNameTable = GetJsonData<CatNameTable>("M-猫咪命名表.json");
            }
            if (catNameTable == null)
            {
                CatNameTableSc textMsg = Resources.Load<CatNameTableSc>("TableData/CatNameTableSc");
                catNameTable = new CatNameTable { DataList = textMsg.DataList };
            }
            for (int i = 0; i < catNameTable.DataList.Count; i++)
            {
                // The first row with the given catid is returned; an unknown id gives null.
                if (catNameTable.DataList[i].catid == catId)
                {
                    return catNameTable.DataList[i];
                }
            }
            return null;
        }

        //升级互动表
        public UpgradeMessage GetUpgradeMessage(int catId, int catLevel)
        {
            if (upgradeTable == null)
            {
                upgradeTable = GetJsonData<UpgradeTable>("S-升级互动表.json");
            }
            if (upgradeTable == null)
            {
                UpgradeTableSc textMsg = Resources.Load<UpgradeTableSc>("TableData/UpgradeTableSc");
                upgradeTable = new UpgradeTable { DataList = textMsg.DataList };
            }
            for (int i = 0; i < upgradeTable.DataList.Count; i++)
            {
                // A row must match both keys, so for cat 2 at level 5 only the row with catid 2
                // and catlevel 5 is returned, otherwise null.
                if (upgradeTable.DataList[i].catid == catId && upgradeTable.DataList[i].catlevel == catLevel)
                {
                    return upgradeTable.DataList[i];
                }
            }
            return null;
        }

        //根据总体验值获取当前体验经验条的进度
        public float GetCurrentPlayerLevelProgress(int totalExp)
        {
            // Loads the player level table once; GetCurrentPlayerLevelProgressString uses the same
            // cached table.
            if (levelTable == null)
            {
                levelTable = GetJsonData<LevelTable>("R-人物等级表.json");
            }
            if (levelTable == null)
            {
                LevelTableSc textMsg = Resources.Load<LevelTableSc>("TableData/LevelTableSc");
                levelTable = new LevelTable { DataList = textMsg.DataList };
            }
            // Treats each row's fitexp as an ascending total-exp threshold and stops at the first
            // one above totalExp, which is the level in progress. fitexp is parsed with int.Parse
            // at every step, so non-numeric text throws.
            for (int i = 0; i < levelTable.DataList.Count; i++)
            {
                if (totalExp < int.Parse(levelTable.DataList[i].fitexp))
                {
                    if (i == 0)
                    {
                        // The first level has no lower bound: with a first threshold of 100, a
                        // totalExp of 40 gives 0.4.
                        return (totalExp * 1f) / int.Parse(levelTable.DataList[i].fitexp);
                    }
                    else
                    {
                        // Later levels measure from the previous threshold: with thresholds 100
                        // and 250, a totalExp of 180 gives (180-100)/(250-100), about 0.533.
                        return ((totalExp - int.Parse(levelTable.DataList[i - 1].fitexp)) * 1f / (int.Parse(levelTable.DataList[i].fitexp) - int.Parse(levelTable.DataList[i - 1].fitexp)));
                    }
                }
            }
            // A totalExp at or past the last threshold matches no row and reports 0 progress.
            return 0;
        }
        //根据总体验值获取当前体验经验条的进度文案
        public string GetCurrentPlayerLevelProgressString(int totalExp)
        {
            if (levelTable == null)
            {
                levelTable = GetJsonData<LevelTable>("R-人物等级表.json");
            }
            if (levelTable == null)
            {
                LevelTableSc textMsg = Resources.Load<LevelTableSc>("TableData/LevelTableSc");
                levelTable = new LevelTable { DataList = textMsg.DataList };
            }
            for (int i = 0; i < levelTable.DataList.Count; i++)
            {
                if (totalExp < int.Parse(levelTable.DataList[i].fitexp))
                {
                    if (i == 0)
                    {
                        // Same span logic as GetCurrentPlayerLevelProgress, but as text: a
                        // totalExp of 40 under a first threshold of 100 gives "40/100".
                        return totalExp + "/" + int.Parse(levelTable.DataList[i].fitexp);
                    }
                    else
                    {
                        // With thresholds 100 and 250, a totalExp of 180 gives "80/150".
                        return (totalExp - int.Parse(levelTable.DataList[i - 1].fitexp)) + "/" + (int.Parse(levelTable.DataList[i].fitexp) - int.Parse(levelTable.DataList[i - 1].fitexp));
                    }
                }
            }
            // Past the last threshold the label is an empty string.
            return "";
        }
        //猫咪对话表
        public CatTalkMessage GetCatTalkMessage(int talkId)
        {
            if (catTalkTable == null)
            {
                catTalkTable = GetJsonData<CatTalkTable>("M-猫咪对话表.json");
            }
            if (catTalkTable == null)
            {
                CatTalkTableSc textMsg = Resources.Load<CatTalkTableSc>("TableData/CatTalkTableSc");
                catTalkTable = new CatTalkTable { DataList = textMsg.DataList };
            }
            // talkId is a 0-based list position, not an id that gets searched for; a value outside
            // 0 to Count-1 throws.
            return catTalkTable.DataList[talkId];
        }
        //垃圾清理表
        public WasterCleanMessage GetWasterCleanMessage(int level)
        {
            if (wasterCleanTable == null)
            {
                wasterCleanTable = GetJsonData<WasterCleanTable>("L-垃圾清理表.json");
            }
            if (wasterCleanTable == null)
            {
                WasterCleanTableSc textMsg = Resources.Load<WasterCleanTableSc>("TableData/WasterCleanTableSc");
                wasterCleanTable = new WasterCleanTable { DataList = textMsg.DataList };
            }
            // Levels start at 1, so level 1 reads row 0; level 0 or a level past the end of the
            // table throws.
            return wasterCleanTable.DataList[level - 1];
        }


        //家具表
        public List<FurnitureMessage> GetFurnitureMessages()
        {
            if (furnitureTable == null)
            {
                furnitureTable = GetJsonData<FurnitureTable>("J-家具表.json");
            }
            if (furnitureTable == null)
            {
                FurnitureTableSc textMsg = Resources.Load<FurnitureTableSc>("TableData/FurnitureTableSc");
                furnitureTable = new FurnitureTable { DataList = textMsg.DataList };
            }
            // Returns the cached list itself rather than a copy; GetFurnitureMessage indexes the
            // same rows.
            return furnitureTable.DataList;
        }

        //家具表  ---具体
        public FurnitureMessage GetFurnitureMessage(int furnitureId)
        {
            // Shares furnitureTable with GetFurnitureMessages, so either call can be the one that
            // loads it.
            if (furnitureTable == null)
            {
                furnitureTable = GetJsonData<FurnitureTable>("J-家具表.json");
            }
            if (furnitureTable == null)
            {

                FurnitureTableSc textMsg = Resources.Load<FurnitureTableSc>("TableData/FurnitureTableSc");
                furnitureTable = new FurnitureTable { DataList = textMsg.DataList };
            }
            if (furnitureTable != null)
            {
                // Once the map exists, lookups go straight to it; an unknown id gives null.
                if (GetFurnitureMessagedDic != null)
                {
                    //如果字典中存在该家具ID 直接拿
                    if (!GetFurnitureMessagedDic.ContainsKey(furnitureId)) return null;
                    return GetFurnitureMessagedDic[furnitureId];
                }
                //如果字典中不存在,循环家私表得数据进行储存
                GetFurnitureMessagedDic = new Dictionary<int, FurnitureMessage>();
                // Runs only on the first call and indexes every row by furnitureid; a later row
                // replaces an earlier one with the same id.
                for (int i = 0; i < furnitureTable.DataList.Count; i++)
                {
                    FurnitureMessage furnitureMessage = furnitureTable.DataList[i];
                    if (!GetFurnitureMessagedDic.ContainsKey(furnitureMessage.furnitureid))
                    {
                        GetFurnitureMessagedDic.Add(furnitureMessage.furnitureid, furnitureMessage);
                    }
                    else
                    {
                        GetFurnitureMessagedDic[furnitureMessage.furnitureid] = furnitureMessage;
                    }
                }
                // Answers the first request from the freshly built map, the same way later calls
                // do above.
                if (!GetFurnitureMessagedDic.ContainsKey(furnitureId)) return null;
                return GetFurnitureMessagedDic[furnitureId];
            }
            return null;
        }


        //摸猫表 根据猫的等级获取对应信息
        public TouchCatMessage GetTouchCatMessage(int catLevel)
        {
            if (touchCatTable == null)
            {
                touchCatTable = GetJsonData<TouchCatTable>("F-抚摸表.json");
            }
            if (touchCatTable == null)
            {
                TouchCatTableSc textMsg = Resources.Load<TouchCatTableSc>("TableData/TouchCatTableSc");
                touchCatTable = new TouchCatTable { DataList = textMsg.DataList };
            }
            // catLevel 1 reads row 0; a level below 1 or past the end of the table throws.
            return touchCatTable.DataList[catLevel - 1];
        }

        //每日任务表
        public DailyTaskMessage GetDailyTaskTable(int taskId)
        {
            if (dailyTaskTable == null)
            {
                dailyTaskTable = GetJsonData<DailyTaskTable>("M-每日任务表.json");
            }
            if (dailyTaskTable == null)
            {
                DailyTaskTableSc textMsg = Resources.Load<DailyTaskTableSc>("TableData/DailyTaskTableSc");
                dailyTaskTable = new DailyTaskTable { DataList = textMsg.DataList };
            }
            // taskId is a 0-based list position, so it must lie between 0 and Count-1.
            return dailyTaskTable.DataList[taskId];
        }

        //资源类型 获取资源表 GetResTable
        public GetResMessage GetResTableDataByNum(int resourceNum)
        {
            if (getResTable == null)
            {
                getResTable = GetJsonData<GetResTable>("M-目标条件表.json");
            }
            if (getResTable == null)
            {
                GetResTableSc textMsg = Resources.Load<GetResTableSc>("TableData/GetResTableSc");
                getResTable = new GetResTable { DataList = textMsg.DataList };
            }
            // Returns the first row whose resource equals resourceNum, or null when none does.
            for (int i = 0; i < getResTable.DataList.Count; i++)
            {
                if (getResTable.DataList[i].resource == resourceNum)
                {
                    return getResTable.DataList[i];
                }
            }
            return null;
        }

        //主题家具表 ---具体
        public List<ThemeData> GetFurnitureThemeTable(int ThemeId)
        {
            // This table has no JSON path; it comes only from the bundled FurnitureThemeTableSc
            // asset.
            if (furnitureThemeTable == null)
            {
                FurnitureThemeTableSc textMsg = Resources.Load<FurnitureThemeTableSc>("TableData/FurnitureThemeTableSc");
                furnitureThemeTable = new FurnitureThemeTable { DataList = textMsg.DataList };
            }
            // Gives the data list of the first theme with a matching ThemeId, or null when none
            // matches.
            for (int i = 0; i < furnitureThemeTable.DataList.Count; i++)
            {
                if (furnitureThemeTable.DataList[i].ThemeId == ThemeId)
                {
                    return furnitureThemeTable.DataList[i].data;
                }
            }
            return null;
        }
    }
}
