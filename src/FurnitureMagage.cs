/*
 * Manages a room-decoration scene: it loads the player's saved furniture layout from the hall
 * proxy, places or pools furniture models, applies wallpaper, floor and theme sets, and sends
 * layout changes to the server. Edits are not sent as they are made; AddFurnitureModify collects
 * them in FurnitureModifyArry, one entry per item id, and RefreshFurnitureData removes entries
 * that match the proxy data before submitting the rest. FurnitureValueDic keeps owned and in-use
 * counts for each furnitureid, and the theme, wallpaper and floor paths update it alongside the
 * change list. Models come from templates under "Model" that are named
 * "FurnitureControl_<furnitureid>". Recycled models go to a pool keyed by that same name.
 * UsedFurnitureDic records which models are in the scene.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Platform.Net;
using Platform.Utils;
using System.Linq;
using UnityEngine.UI;
using PureMVC.Interfaces;


/// <summary>
/// 装修布置
/// </summary>
public class FurnitureMagage : MonoBehaviour
{
	/// <summary>
	/// 当前改变列表
	/// </summary>
	public List<ArrangementFurnitureItemData> FurnitureModifyArry = new List<ArrangementFurnitureItemData>();
	/// <summary>
	/// 当前摆放的家具
	/// </summary>
	public Dictionary<int, List<FurnitureControl>> UsedFurnitureDic = new Dictionary<int, List<FurnitureControl>>();

	/// <summary>
	/// 地面格子
	/// </summary>
	public List<FloorItem> FloorItemsArry = new List<FloorItem>();
	/// <summary>
	/// Active wall grid cells, filled by Init and sorted by horizontal distance from center.
	/// </summary>
	public List<FloorItem> leftWallArry = new List<FloorItem>();
	public List<FloorItem> rightWallArry = new List<FloorItem>();

	/// <summary>
	/// Set in Awake, so it points to the most recently awakened instance.
	/// </summary>
	public static FurnitureMagage Instance;
	public Camera sceneCamera;
	public CameraMove cameraMove;

	public bool IsCameraMove = true;
	/// <summary>
	/// True while a model is selected for moving. DecorateSave and DecorateClear clear the
	/// selection.
	/// </summary>
	public bool IsCurrentFurnitureMove
	{
		get { return CurrentFurnitureModel!=null;}

	}
	
	public Transform center;
	public FurnitureControl CurrentFurnitureModel;
	public Transform FurnitureScene;
	public bool IsOnFurnitureView;

	//需要radio调整的背景
	private SpriteRenderer floor_wallpaper;
	private SpriteRenderer rightWall_wallpaper;
	private SpriteRenderer leftWall_wallpaper;

	//家具模型
	private List<GameObject> FurnitureModelArry = new List<GameObject>();
	private Transform Model;
	private Transform Pool;


	//让地板排序的回调
	public List<Action> updataArry = new List<Action>();

	/// <summary>
	/// Pool of inactive recycled models, keyed by GameObject name; GetFurnitureModel looks it up as
	/// "FurnitureControl_&lt;furnitureid&gt;".
	/// </summary>
	private Dictionary<string, List<GameObject>> poolList = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// When true, the first FurnitureReset applies theme 21001 instead of rebuilding the saved
	/// layout.
	/// </summary>
	private bool IsNovice = true;
	//家具统计
	private Dictionary<int, FurnitureInfo> FurnitureValueDic = new Dictionary<int, FurnitureInfo>();
	private HallProxy hallProxy;

	/// <summary>
	/// Assigned by Init before its first yield, so they are already set when Awake returns and
	/// Status can use them.
	/// </summary>
	GameObject floor_Layout;
	GameObject rightWall_Layout;
	GameObject leftWall_Layout;
	/// <summary>
	/// Every lookup uses a fixed child path, so the scene must contain Ground, LeftWall, RightWall,
	/// Scene, Model and Pool, plus a GameObject named "Camera".
	/// </summary>
	void Awake()
	{
		Instance = this;
		center = transform.Find("center");
		floor_wallpaper = transform.Find("Ground/wallpaper").GetComponent<SpriteRenderer>();
		rightWall_wallpaper = transform.Find("RightWall/wallpaper").GetComponent<SpriteRenderer>();
		leftWall_wallpaper = transform.Find("LeftWall/wallpaper").GetComponent<SpriteRenderer>();
		FurnitureScene = transform.Find("Scene");
		Model = transform.Find("Model");
		Pool = transform.Find("Pool");
		sceneCamera = GameObject.Find("Camera").GetComponent<Camera>();
		cameraMove = sceneCamera.GetComponent<CameraMove>();
		hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
		// Each child of Model is a template; GetFurnitureModel matches it by name and clones it.
		for (int i = 0; i < Model.childCount; i++)
		{
			FurnitureModelArry.Add(Model.GetChild(i).gameObject);
		}
		IsNovice = GlobalData.isShowGuideView;
		StartCoroutine(Init());
	}

	/// <summary>
	/// Runs the sprite sort first and then every registered callback, once per frame.
	/// </summary>
	void Update()
	{
		SpriteSortManage.instance.SpriteSort();
		// The count is read once, so a callback added during this loop first runs on the next
		// frame.
		for (int i = 0, length = updataArry.Count; i < length; i++)
		{
			updataArry[i]();
		}
	}


	/// <summary>
	/// 布置
	/// </summary>
	public void FurnitureReset()
	{
		// Does nothing until the proxy has layout data.
		if (hallProxy.ArrangementFurnitureDataDic == null) return;
		Debug.Log("家具布置");
		// The guide flag is consumed here, so only the first call applies the theme and later
		// calls rebuild the saved layout.
		if (IsNovice)
		{
			IsNovice = false;
			ThemeSet(21001);
		}
		else
		{
			StartCoroutine(IFurnitureReset());
		}
	}
	/// <summary>
	/// 保存
	/// </summary>
	public bool DecorateSave()
	{
		ArrangementRefreshFurnitureC2S msg = new ArrangementRefreshFurnitureC2S();
		msg.userid = GlobalData.UserName;
		// Drops the selection so the model stays where it was put.
		if (CurrentFurnitureModel != null)
		{
			CurrentFurnitureModel.IsMove = false;
			CurrentFurnitureModel = null;
		}
		// Submits the pending changes, then shows the success tip whether or not anything was
		// sent.
		RefreshFurnitureData();
		TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
		tipView.TipStr = "布置方案保存成功!";
		return true;
	}

	/// <summary>
	/// 清空
	/// </summary>
	public void DecorateClear()
	{
		// Unlike the decoration lists, wallpaper (key 2) and floor (key 3) are not queued here;
		// the two ReceiveFurniture calls below reset them through SetWallpaper and SetFloor.
		if (hallProxy.ArrangementFurnitureDataDic == null) return;
		List<ArrangementFurnitureItemData> list = new List<ArrangementFurnitureItemData>();
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[4]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[5]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[6]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[1]);

		FurnitureModifyArry.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			// Every placed item is queued as unplaced.
			if (list[i].status == 1)
			{
				ArrangementFurnitureItemData data = CopyAttribute(list[i]);
				data.status = 0;
				AddFurnitureModify(data);
			}
			// Subtracting 5 is clamped to 0 by SetFurnitureValue, so any in-use count of 5 or less
			// ends at zero.
			SetFurnitureValue(list[i].furnitureid, -5);
		}
		//背景和地板
		ReceiveFurniture(22001);
		ReceiveFurniture(22002);

		// Recycles every model and then submits at once. ThemeSet, by contrast, only queues its
		// changes.
		FurnitureModelClear();
		RefreshFurnitureData();
		CurrentFurnitureModel = null;
		TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
		tipView.TipStr = "已撤销所有家具!";
	}
	/// <summary>
	/// 获取家具相关信息
	/// </summary>
	public void RefreshFurnitureValue()
	{
		// Rebuilds the counts from scratch out of all six proxy lists.
		if (hallProxy.ArrangementFurnitureDataDic == null) return;
		FurnitureValueDic.Clear();
		List<ArrangementFurnitureItemData> list = GetFurnitureItemArry();
		for (int i = 0; i < list.Count; i++)
		{
			AddFurnitureValue(list[i].furnitureid, list[i].status);
		}
	}
	/// <summary>
	/// maxNumber counts the owned items of an id, and useNumber counts those with status 1.
	/// Example: three items of furnitureid 5, one of them in use, give max 3 and use 1.
	/// </summary>
	public void AddFurnitureValue(int key, int status)
	{
		if (FurnitureValueDic.ContainsKey(key))
		{
			FurnitureValueDic[key].maxNumber++;
			if (status == 1)
				FurnitureValueDic[key].useNumber++;
		}
		else
		{
			FurnitureInfo info = new FurnitureInfo();
			info.maxNumber = 1;
			if (status == 1)
				info.useNumber = 1;
			FurnitureValueDic.Add(key, info);
		}
	}

	/// <summary>
	/// 获取指定id购买的家具data
	/// </summary>
	public ArrangementFurnitureItemData GetFurnitureItemData(int id)
	{
		List<ArrangementFurnitureItemData> List = new List<ArrangementFurnitureItemData>();
		List.AddRange(hallProxy.ArrangementFurnitureDataDic[4]);
		List.AddRange(hallProxy.ArrangementFurnitureDataDic[5]);
		List.AddRange(hallProxy.ArrangementFurnitureDataDic[6]);
		ArrangementFurnitureItemData ItemData = List.Find(p =>
		{
			return p.id == id;
		});
		return CopyAttribute(ItemData);
	}


	/// <summary>
	/// 指定id的位置是否有家具,包括位置
	/// </summary>
	public bool IsHaveFurnitureModel(FurnitureMessage msg)
	{
		if (UsedFurnitureDic.ContainsKey(msg.furnitureid))
		{
			for (int i = 0, length = UsedFurnitureDic[msg.furnitureid].Count; i < length; i++)
			{
				if (msg.place == UsedFurnitureDic[msg.furnitureid][i].furnitureMessage.place)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 添加家具
	/// </summary>
	public void AddFurnitureModel(int id, FurnitureControl furniture)
	{
		if (UsedFurnitureDic.ContainsKey(id))
		{
			UsedFurnitureDic[id].Add(furniture);
		}
		else
		{
			List<FurnitureControl> list = new List<FurnitureControl>();
			list.Add(furniture);
			UsedFurnitureDic.Add(id, list);
		}
	}

	/// <summary>
	/// 移除家具
	/// </summary>
	public void RemoveFurnitureModel(int id, FurnitureControl furniture)
	{
		// A list with one entry loses its whole key, whichever model is passed in.
		if (UsedFurnitureDic.ContainsKey(id))
		{
			if (UsedFurnitureDic[id].Count == 1)
			{
				UsedFurnitureDic.Remove(id);
				return;
			}
			else if (UsedFurnitureDic[id].Count < 1)
			{
				Debug.Log("没有此家具");
				return;
			}
			UsedFurnitureDic[id].Remove(furniture);
		}
	}
	/// <summary>
	/// 点击家具列表，摆放家具
	/// </summary>
	public void FurnitureModelOperation(int id, int index = 0)
	{
		// Deselects the previous model before the new one is chosen.
		if (CurrentFurnitureModel != null)
		{
			CurrentFurnitureModel.IsMove = false;
		}
		// index must be less than the number of models of this id; the check covers only a missing
		// key or a null entry.
		if (!UsedFurnitureDic.ContainsKey(id) || UsedFurnitureDic[id][index] == null) return;

		CurrentFurnitureModel = UsedFurnitureDic[id][index];
		CurrentFurnitureModel.IsMove = true;

		// Centres the camera on the selected model.
		Vector3 pos = CurrentFurnitureModel.view.transform.position;
		cameraMove.SetCameraPos(pos);

	}


	/// <summary>
	/// 获取统计信息
	/// </summary>
	public FurnitureInfo GetFurnitureValue(int id)
	{
		// Logs an error and returns null when the id was never counted.
		if (FurnitureValueDic.ContainsKey(id))
		{
			return FurnitureValueDic[id];
		}
		Debug.LogError("统计错误:" + id);
		return null;
	}

	/// <summary>
	/// 设置统计信息,id,number
	/// </summary>
	public FurnitureInfo SetFurnitureValue(int id, int nummber)
	{
		// The result is clamped to 0..maxNumber. Example: max 3 and use 2; adding +5 gives 3, and
		// adding -5 gives 0.
		if (FurnitureValueDic.ContainsKey(id))
		{
			FurnitureValueDic[id].useNumber += nummber;
			if (FurnitureValueDic[id].useNumber > FurnitureValueDic[id].maxNumber)
			{
				FurnitureValueDic[id].useNumber = FurnitureValueDic[id].maxNumber;
			}
			if (FurnitureValueDic[id].useNumber < 0)
			{
				FurnitureValueDic[id].useNumber = 0;
			}
			return FurnitureValueDic[id];
		}
		else
		{
			Debug.LogError("统计错误:" + id);
		}
		return null;
	}

	/// <summary>
	/// 回收家具模型
	/// </summary>
	public void RecyclingFurnitureModel(GameObject game)
	{
		// The model is hidden and moved under Pool. Its name, not its furnitureid, is the pool
		// key.
		game.SetActive(false);
		game.transform.SetParent(Pool);
		if (poolList.ContainsKey(game.name))
		{
			poolList[game.name].Add(game);
		}
		else
		{
			List<GameObject> game_list = new List<GameObject>();
			game_list.Add(game);
			poolList.Add(game.name, game_list);
		}
	}





	/// <summary>
	/// 获取家具的状态
	/// </summary>
	public ArrangementFurnitureItemData GetFurnitureStatus(int id)
	{
		// Searches all six lists and returns a copy of the first item with this furnitureid, or
		// null.
		ArrangementFurnitureItemData itemData = GetFurnitureItemArry().Find(p =>
		{
			return p.furnitureid == id;
		});
		return CopyAttribute(itemData);
	}

	/// <summary>
	/// 获取一个未使用的家具物品
	/// </summary>
	public ArrangementFurnitureItemData GetFreeFurniture(int furnitureid)
	{

		// Its type chooses which proxy list to search when no pending entry is free.
		FurnitureMessage furnitureMsg = ResourcesMgr.Instance.GetFurnitureMessage(furnitureid);
		List<ArrangementFurnitureItemData> list = FurnitureModifyArry.FindAll(p =>
		{
			return p.furnitureid == furnitureid;
		});
		//修改中
		ArrangementFurnitureItemData data = null;
		// A pending entry with status 0 is preferred; when several match, the last one wins.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].status == 0)
				data = list[i];
		}
		//获取未修改的
		if (data == null)
		{
			// Otherwise it takes an item that is not yet in the change list and whose saved status
			// is 0; again, the last match wins.
			List<ArrangementFurnitureItemData> _list = hallProxy.ArrangementFurnitureDataDic[furnitureMsg.type].FindAll(p =>
			{
				return p.furnitureid == furnitureid;
			});
			for (int i = 0; i < _list.Count; i++)
			{
				if (list.Find(p =>
				{
					return p.id == _list[i].id;
				}) == null && _list[i].status == 0)
				{
					data = _list[i];
				}
			}
		}
		// Returns a copy, so the caller can change it and pass it to AddFurnitureModify without
		// touching the pending entry. Returns null when none is free.
		return CopyAttribute(data);
	}

	/// <summary>
	/// 按类型布置指定家具
	/// </summary>
	public void ReceiveFurniture(int furnitureid)
	{
		FurnitureMessage message = ResourcesMgr.Instance.GetFurnitureMessage(furnitureid);
		ArrangementFurnitureItemData itemData = null;
		// For decorations a free item must be found before the switch, because CreateFurniture
		// needs that item's id.
		if (message.type == FurnitureType.bottom_walldecorate || message.type == FurnitureType.bottom_floordecorate || message.type == FurnitureType.bottom_decorate)
		{
			itemData = GetFreeFurniture(furnitureid);
			// Every owned item of this id is in use, so there is none to place.
			if (itemData == null) return;
		}
		switch (message.type)
		{
			case FurnitureType.bottom_theme://套餐
				ThemeSet(furnitureid);
				break;
			case FurnitureType.bottom_wallpaper://墙纸
				{
					Sprite wallSprite = ResourcesMgr.Instance.GetFurnitureSprite(furnitureid.ToString());
					rightWall_wallpaper.sprite = wallSprite;
					leftWall_wallpaper.sprite = wallSprite;
					SetWallpaper(furnitureid);
					ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREINFO");
				}
				break;
			case FurnitureType.bottom_floor://地板
				{
					Sprite floorSprite = ResourcesMgr.Instance.GetFurnitureSprite(furnitureid.ToString());
					floor_wallpaper.sprite = floorSprite;
					SetFloor(furnitureid);
					ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREINFO");
				}
				break;
			case FurnitureType.bottom_walldecorate:
			case FurnitureType.bottom_floordecorate:
			case FurnitureType.bottom_decorate:
				// Builds the model from the free item's id. CreateFurniture does nothing while
				// another model is still being moved.
				CreateFurniture(furnitureid, itemData.id);
				break;
			default:
				break;
		}
	}





	/// <summary>
	/// 套餐
	/// </summary>
	public void ThemeSet(int id)
	{
		// Resets everything first: pending changes, models and counts. Every placed item is queued
		// as unplaced, and counts are rebuilt with useNumber 0.
		if (hallProxy.ArrangementFurnitureDataDic == null) return;
		List<ArrangementFurnitureItemData> list = GetFurnitureItemArry();
		FurnitureModifyArry.Clear();
		FurnitureModelClear();
		FurnitureValueDic.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].status == 1)
			{
				ArrangementFurnitureItemData data = CopyAttribute(list[i]);
				data.status = 0;
				AddFurnitureModify(data);
			}
			AddFurnitureValue(list[i].furnitureid, 0);
		}


		//没有的使用背包中的，如果背包也没有则无法布置
		List<ThemeData> themdeGood = ResourcesMgr.Instance.GetFurnitureThemeTable(id);
		// Each theme entry raises its id's use count by 1, clamped to maxNumber, whether or not a
		// free item turns out to exist.
		for (int i = 0; i < themdeGood.Count; i++)
		{
			SetFurnitureValue(themdeGood[i].furnitureId, 1);
			switch (themdeGood[i].type)
			{
				case 1://中间装修
					// Type 1 marks a free item in use without creating a model.
					ArrangementFurnitureItemData data1 = GetFreeFurniture(themdeGood[i].furnitureId);
					if (data1 == null) break;
					data1.status = 1;
					AddFurnitureModify(data1);
					break;
				case 2://墙纸
					ReceiveFurniture(themdeGood[i].furnitureId);
					break;
				case 3://地板
					ReceiveFurniture(themdeGood[i].furnitureId);
					break;
				case 4:
				case 5:
				case 6:
					// Types 4–6 create a model at the place and direction the theme sets.
					SetFurniture(themdeGood[i]);
					break;
				default:
					break;
			}
		}
		// One notification for the whole theme, after the per-entry ones from the wallpaper and
		// floor branches. Nothing reaches the server until DecorateSave.
		ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREINFO");
	}
	public void ThemeReset()
	{
		// Queues every theme item under key 1 that is in use as unused, lowers its count by 1 and
		// notifies for each one.
		for (int i = 0, length = hallProxy.ArrangementFurnitureDataDic[1].Count; i < length; i++)
		{
			ArrangementFurnitureItemData itemData = hallProxy.ArrangementFurnitureDataDic[1][i];
			if (itemData.status == 1)
			{
				ArrangementFurnitureItemData data = CopyAttribute(itemData);
				data.status = 0;
				SetFurnitureValue(data.furnitureid, -1);
				AddFurnitureModify(data);
				ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREINFO");
			}
		}
	}


	//设置墙纸
	public void SetWallpaper(int id)
	{
		//墙纸只有一个

		for (int i = 0; i < hallProxy.ArrangementFurnitureDataDic[2].Count; i++)
		{
			ArrangementFurnitureItemData data = hallProxy.ArrangementFurnitureDataDic[2][i];
			ArrangementFurnitureItemData newitemData = CopyAttribute(data);
			if (newitemData.furnitureid == id)
			{
				newitemData.status = 1;
			}
			else
			{
				newitemData.status = 0;
			}
			if (newitemData.status == 1)
			{
				SetFurnitureValue(newitemData.furnitureid, 1);
			}
			else
			{
				SetFurnitureValue(newitemData.furnitureid, -1);
			}
			AddFurnitureModify(newitemData);
		}
	}
	//设置地板
	public void SetFloor(int id)
	{
		// Works the same way as SetWallpaper, over the floor list at key 3.
		for (int i = 0; i < hallProxy.ArrangementFurnitureDataDic[3].Count; i++)
		{
			ArrangementFurnitureItemData data = hallProxy.ArrangementFurnitureDataDic[3][i];
			ArrangementFurnitureItemData newitemData = CopyAttribute(data);
			if (newitemData.furnitureid == id)
			{
				newitemData.status = 1;
			}
			else
			{
				newitemData.status = 0;
			}
			if (newitemData.status == 1)
			{
				SetFurnitureValue(newitemData.furnitureid, 1);
			}
			else
			{
				SetFurnitureValue(newitemData.furnitureid, -1);
			}
			AddFurnitureModify(newitemData);
		}
	}




	/// <summary>
	/// 布置家具
	/// </summary>
	public void SetFurniture(ThemeData data)
	{
		// Takes an unused owned item of this id; the theme's place and direction are copied onto
		// it.
		ArrangementFurnitureItemData data2 = GetFreeFurniture(data.furnitureId);
		// With no free item of this id the theme's piece is left out.
		if (data2 == null) return;
		// Assumes a template exists; GetFurnitureModel returns null otherwise.
		GameObject myFurniture = GetFurnitureModel(data.furnitureId, data2.id);
		myFurniture.SetActive(true);
		FurnitureControl mydata = myFurniture.GetComponent<FurnitureControl>();
		mydata.furnitureMessage.place = data.place;
		mydata.furnitureMessage.direction = data.direction;
		mydata.Init();
		// Direction 0 faces forward; any other value faces backward.
		if (data.direction == 0)
		{
			mydata.IsForward = true;
		}
		else
		{
			mydata.IsForward = false;
		}
		string[] list = data.place.Split(',');
		mydata.IsMove = false;
		// The place string is read as "x,y" in the scene's local space.
		myFurniture.transform.localPosition = new Vector3(float.Parse(list[0]), float.Parse(list[1]));
		data2.status = 1;
		data2.place = data.place;
		data2.direction = data.direction;
		AddFurnitureModify(data2);
	}

	/// <summary>
	/// 添加变化
	/// </summary>
	public void AddFurnitureModify(ArrangementFurnitureItemData itemData)
	{
		// Matching is by item id, so repeated edits to one item collapse into one entry holding
		// the latest direction, place and status.
		ArrangementFurnitureItemData data = FurnitureModifyArry.Find(p =>
		{
			return p.id == itemData.id;
		});
		if (data != null)
		{
			data.direction = itemData.direction;
			data.place = itemData.place;
			data.status = itemData.status;
			return;
		}
		// Stores a copy, so later changes to the caller's object do not reach the list.
		data = CopyAttribute(itemData);
		FurnitureModifyArry.Add(data);
	}
	/// <summary>
	/// Builds a new T and copies every public field of the same name from the input. Properties and
	/// non-public fields are not copied. Field values are copied as they are, so a reference field
	/// ends up shared by both objects. A null input gives null, as when no item is found.
	/// </summary>
	public T CopyAttribute<T>(T tIn)
	{
		if (tIn == null) return default(T);
		// T must have a public parameterless constructor.
		T tOut = Activator.CreateInstance<T>();
		Type tp = tIn.GetType();
		FieldInfo[] fis = tOut.GetType().GetFields();
		foreach (FieldInfo fi in fis)
		{
			FieldInfo fiIn = tp.GetField(fi.Name);
			if (fiIn != null)
				fi.SetValue(tOut, fiIn.GetValue(tIn));
		}

		return tOut;
	}
	/// <summary>
	/// 指定id的模型
	/// </summary>
	public GameObject GetFurnitureModel(int furnitureid, int id)
	{
		// The same name is used for the template and the pool key.
		string name = "FurnitureControl_" + furnitureid;
		if (poolList.ContainsKey(name))
		{
			if (poolList[name].Count > 0)
			{
				// Takes the first pooled model. It stays inactive, so the caller must activate it.
				GameObject pooledModel = poolList[name][0];
				poolList[name].Remove(pooledModel);
				pooledModel.transform.SetParent(FurnitureScene);
				pooledModel.GetComponent<FurnitureControl>().furnitureMessage.id = id;

				if (pooledModel == null)
				{
					Debug.Log("家具没有：" + name);
				}
				// Both the pooled path and the clone path register the model in UsedFurnitureDic.
				AddFurnitureModel(furnitureid, pooledModel.GetComponent<FurnitureControl>());

				return pooledModel;
			}
		}
		GameObject model = null;
		FurnitureMessage message = ResourcesMgr.Instance.GetFurnitureMessage(furnitureid);
		for (int i = 0; i < FurnitureModelArry.Count; i++)
		{
			if (FurnitureModelArry[i].name == name)
			{
				model = FurnitureModelArry[i];
				// The clone keeps the template's name so that RecyclingFurnitureModel pools it
				// under the right key.
				GameObject go = GameObject.Instantiate(model, FurnitureScene);
				go.name = model.name;
				FurnitureControl data = go.GetComponent<FurnitureControl>();
				// Initialize runs before the message fields are filled in from the resource
				// table's furniture message.
				data.Initialize();
				data.furnitureMessage.name = message.name;
				data.furnitureMessage.topicid = message.topicid;
				data.furnitureMessage.type = message.type;
				data.furnitureMessage.beuse = message.beuse;
				data.furnitureMessage.direction = message.direction;
				data.furnitureMessage.id = id;
				data.furnitureMessage.furnitureid = message.furnitureid;
				AddFurnitureModel(furnitureid, data);
				return go;
			}
		}
		Debug.Log("家具没有：" + name);

		// Returns null when there is no template by that name.
		return null;
	}

	/// <summary>
	/// 是否全部放下
	/// </summary>
	public bool IsFurnitureMove()
	{
		// Children without a FurnitureControl are skipped. The result is false as soon as any
		// model is still marked as moving.
		for (int i = 0; i < FurnitureScene.childCount; i++)
		{
			FurnitureControl furniture = FurnitureScene.GetChild(i).GetComponent<FurnitureControl>();
			if (furniture == null)
			{
				continue;
			}
			if (furniture.IsMove)
			{
				//当前有移动的家具没有放下
				return false;
			}
		}
		return true;
	}

	public void Status()
	{
		// Grids are shown only in the furniture view; Init hides them after setup.
		if (IsOnFurnitureView)
		{
			floor_Layout.gameObject.SetActive(true);
			leftWall_Layout.gameObject.SetActive(true);
			rightWall_Layout.gameObject.SetActive(true);
		}
		else
		{
			floor_Layout.gameObject.SetActive(false);
			leftWall_Layout.gameObject.SetActive(false);
			rightWall_Layout.gameObject.SetActive(false);
		}
	}

	#region 私有方法
	private void FurnitureModelClear()
	{
		// Recycling moves child 0 under Pool, so childCount shrinks and the loop ends. Every child
		// needs a FurnitureControl with a view.
		while (FurnitureScene.childCount > 0)
		{
			FurnitureControl furniture = FurnitureScene.GetChild(0).GetComponent<FurnitureControl>();
			if (furniture.view.partsControl != null)
			{
				// Attached parts are reset before their host model is recycled.
				furniture.view.partsControl.ResetPart();
			}
			RecyclingFurnitureModel(FurnitureScene.GetChild(0).gameObject);
		}
		UsedFurnitureDic.Clear();
	}

	/// <summary>
	/// 家具放置,背景和地板
	/// </summary>
	private void FurniturePlace(ArrangementFurnitureItemData itemData)
	{
		// Marks the item unplaced and queues it.
		itemData.status = 0;
		AddFurnitureModify(itemData);
	}
	/// <summary>
	/// 刷新家具信息
	/// </summary>
	private void RefreshFurnitureData()
	{
		//要提交的修改的数据需要筛选，变化的数据
		for (int i = 0; i < FurnitureModifyArry.Count; i++)
		{
			if (FurnitureModifyArry.Count < 1) return;
			ArrangementFurnitureItemData itemData = FurnitureModifyArry[i];
			// Looks up the saved item in the list keyed by the change's type.
			ArrangementFurnitureItemData oldData = hallProxy.ArrangementFurnitureDataDic[itemData.type].Find(p =>
			{
				return p.id == itemData.id;
			});
			if (itemData.status == oldData.status)
			{
				if (itemData.status == 0)
				{
					FurnitureModifyArry.Remove(itemData);
					i--;
				}
				else if (itemData.place == oldData.place && itemData.direction == oldData.direction)
				{
					FurnitureModifyArry.Remove(itemData);
					i--;
				}
			}
		}
		// Nothing is sent when every change matched the saved data.
		if (FurnitureModifyArry.Count < 1) return;
		ArrangementRefreshFurnitureC2S msg = new ArrangementRefreshFurnitureC2S();
		msg.userid = GlobalData.UserName;
		// The list is passed as the message's payload.
		msg.decorateds = FurnitureModifyArry;
		NetMgr.Instance.SendBuff(MsgNoC2S.C2S_FRESHARRAGEMENTFURNITUREINFO.GetHashCode(), msg, 0, false);
		// Asks for fresh layout data once the changes have been sent.
		GetFurnitureData();
	}

	/// <summary>
	/// 布置创建家具
	/// </summary>
	private void CreateFurniture(int furnitureid, int id)
	{
		if (!IsFurnitureMove()) return;
		GameObject furniture = GetFurnitureModel(furnitureid, id);
		if (furniture == null)
		{
			Debug.Log("没有家具预设：" + furnitureid);
			return;
		}
		FurnitureControl control = furniture.GetComponent<FurnitureControl>();
		// A new model faces forward, is shown, and then PositionMatching fits it to the grid.
		control.Init();
		control.furnitureMessage.id = id;
		control.IsForward = true;
		furniture.SetActive(true);
		control.PositionMatching();

	}
	private void GetFurnitureData()
	{
		GetArragementFurnitureDataC2S msg = new GetArragementFurnitureDataC2S();
		msg.userid = GlobalData.UserName;
		NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETARRAGEMENTFURNITUREDATA.GetHashCode(), msg, 0, false);
	}
	/// <summary>
	/// The list order is 4, 5, 6, 1, 2, 3. IFurnitureReset relies on this order when it looks up
	/// parent models.
	/// </summary>
	private List<ArrangementFurnitureItemData> GetFurnitureItemArry()
	{
		List<ArrangementFurnitureItemData> list = new List<ArrangementFurnitureItemData>();
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[4]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[5]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[6]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[1]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[2]);
		list.AddRange(hallProxy.ArrangementFurnitureDataDic[3]);
		return list;
	}




	/// <summary>
	/// 装修
	/// </summary>
	IEnumerator IFurnitureReset()
	{
		WaitForSeconds time = new WaitForSeconds(0.1f);
		//回收家具模型
		FurnitureModelClear();
		List<ArrangementFurnitureItemData> ItemList = GetFurnitureItemArry();

		UsedFurnitureDic.Clear();
		for (int i = 0, length = ItemList.Count; i < length; i++)
		{
			ArrangementFurnitureItemData itemData = ItemList[i];
			if (itemData.status == 1)
			{
				// Theme, wallpaper and floor items only change sprites; no model is created for
				// them. A missing sprite leaves the current one in place.
				if (itemData.type == FurnitureType.bottom_theme || itemData.type == FurnitureType.bottom_wallpaper || itemData.type == FurnitureType.bottom_floor)
				{
					if (itemData.type == FurnitureType.bottom_wallpaper)
					{
						Sprite sprite = ResourcesMgr.Instance.GetFurnitureSprite(itemData.furnitureid.ToString());
						if (sprite != null)
						{
							rightWall_wallpaper.sprite = sprite;
							leftWall_wallpaper.sprite = sprite;
						}
					}
					else if (itemData.type == FurnitureType.bottom_floor)
					{
						Sprite sprite = ResourcesMgr.Instance.GetFurnitureSprite(itemData.furnitureid.ToString());
						if (sprite != null)
						{
							floor_wallpaper.sprite = sprite;
						}
					}
				}
				else if (itemData.place == "0,0" || itemData.place == "")//没有摆放
				{
					FurniturePlace(itemData);
				}
				else
				{
					GameObject hitModel = GetFurnitureModel(itemData.furnitureid, itemData.id);
					if (hitModel == null)
					{
						Debug.Log("没有此家具model:" + itemData.furnitureid + "..type:" + itemData.type);
						continue;
					}
					hitModel.SetActive(true);
					FurnitureControl furnitureData = hitModel.GetComponent<FurnitureControl>();
					furnitureData.furnitureMessage.place = itemData.place;
					furnitureData.furnitureMessage.direction = itemData.direction;
					furnitureData.Init();
					string[] placeParts = itemData.place.Split(',');
					furnitureData.IsMove = false;
					// A four-part place reads "parentFurnitureId,parentId,x,y" and attaches the
					// item to a parent's parts. The parent must have been built earlier in this
					// loop, otherwise the lookup fails.
					if (placeParts.Length == 4)
					{
						int parentFurnitureId = int.Parse(placeParts[0]);
						int parentId = int.Parse(placeParts[1]);
						FurnitureControl parentControl = !UsedFurnitureDic.ContainsKey(parentFurnitureId) ? null : UsedFurnitureDic[parentFurnitureId].Find(p =>
						{
							return p.furnitureMessage.id == parentId;
						});
						if (parentControl == null)
						{
							Debug.Log("没有家具：" + parentFurnitureId + "  id:" + parentId);
							// Without its parent the item is left out of the room, as an item with no model is.
							RecyclingFurnitureModel(hitModel);
							RemoveFurnitureModel(itemData.furnitureid, furnitureData);
							continue;
						}
						furnitureData.view.furnitureMove.currentPartsControl = parentControl.view.partsControl;
						parentControl.view.partsControl.AddModel(furnitureData);
						// x and y are local to the parent after AddModel.
						hitModel.transform.localPosition = new Vector2(float.Parse(placeParts[2]), float.Parse(placeParts[3]));
						furnitureData.gridType = "furnitureGrid";
						furnitureData.PutDown();
						hitModel.transform.localScale = new Vector3(1, 1, 1);
					}
					else
					{
						// Two-part place: "x,y" in the scene's local space.
						hitModel.transform.localPosition = new Vector3(float.Parse(placeParts[0]), float.Parse(placeParts[1]));
					}

					// Direction 0 faces forward; any other value faces backward.
					if (itemData.direction == 0)
					{
						furnitureData.IsForward = true;
					}
					else
					{
						furnitureData.IsForward = false;
					}
				}
			}
		}
		// Waits 0.1 s only after all the work is done; the rebuild itself runs within one frame.
		yield return time;
	}

	IEnumerator Init()
	{
		//初始放置地板
		FloorItemsArry.Clear();
		leftWallArry.Clear();
		rightWallArry.Clear();

		floor_Layout = transform.Find("Ground/Grid").gameObject;
		leftWall_Layout = transform.Find("LeftWall/Grid").gameObject;
		rightWall_Layout = transform.Find("RightWall/Grid").gameObject;
		// Only active cells are collected. Each cell's FloorItem sits on its first child.
		for (int i = 0; i < floor_Layout.transform.childCount; i++)
		{
			if (floor_Layout.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				FloorItem floorItem = floor_Layout.transform.GetChild(i).GetChild(0).GetComponent<FloorItem>();
				FloorItemsArry.Add(floorItem);
			}
		}
		// Yields one frame between the floor pass and the wall pass.
		yield return null;
		for (int i = 0; i < leftWall_Layout.transform.childCount; i++)
		{
			if (leftWall_Layout.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				FloorItem floorItem = leftWall_Layout.transform.GetChild(i).GetChild(0).GetComponent<FloorItem>();
				leftWallArry.Add(floorItem);
			}
		}
		for (int i = 0; i < rightWall_Layout.transform.childCount; i++)
		{
			if (rightWall_Layout.transform.GetChild(i).gameObject.activeInHierarchy)
			{
				FloorItem floorItem = rightWall_Layout.transform.GetChild(i).GetChild(0).GetComponent<FloorItem>();
				rightWallArry.Add(floorItem);
			}
		}
		yield return null;

		// Cells nearest the center come first. Walls are sorted by horizontal distance only: with
		// center x = 0, cells at x = -2, 1 and 3 sort as 1, -2, 3. The floor is sorted by 2D
		// distance.
		float offset_x = center.position.x;
		Vector2 offset_point = center.position;
		leftWallArry.Sort((x, y) =>
		{
			float a = x.itemParent.position.x - offset_x;
			a = a > 0 ? a : -a;
			float b = y.itemParent.position.x - offset_x;
			b = b > 0 ? b : -b;
			return a.CompareTo(b);
		});
		rightWallArry.Sort((x, y) =>
		{
			float a = x.itemParent.position.x - offset_x;
			float b = y.itemParent.position.x - offset_x;
			a = a > 0 ? a : -a;
			b = b > 0 ? b : -b;
			return a.CompareTo(b);
		});
		FloorItemsArry.Sort((x, y) =>
		{
			float a = Vector2.Distance(x.itemParent.position, offset_point);
			float b = Vector2.Distance(y.itemParent.position, offset_point);
			return a.CompareTo(b);
		});
		// Grids start hidden; Status shows them again.
		floor_Layout.gameObject.SetActive(false);
		leftWall_Layout.gameObject.SetActive(false);
		rightWall_Layout.gameObject.SetActive(false);
	}



	#endregion
}
