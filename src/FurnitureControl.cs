/*
 * Drives one piece of furniture in the room editor, from edit mode to a recorded placement.
 * Initialize builds the view, hooks up the buttons, gathers the FurnitureGrid footprint cells and
 * registers OnUpdate with the manager. Init then chooses the grid tag the piece must sit on.
 * Setting IsMove switches the edit visuals, and while it is true the cells are periodically
 * recolored; setting IsForward mirrors the piece. Confirm, cancel and PositionMatching all end in
 * Modify, which writes place, status and direction into the manager's record.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Platform.Net;

public class FurnitureControl : MonoBehaviour {
   public FurnitureMessage furnitureMessage = new FurnitureMessage();
   public FurnitureModelView view;
   public List<FurnitureGrid> GridArry = new List<FurnitureGrid>();
   protected bool _IsMove;
   protected bool _IsForward;
   /// <summary>
   /// Candidate layout cells for PositionMatching, taken from the manager's floor, left-wall or
   /// right-wall list.
   /// </summary>
   private List<FloorItem> GridLayoutArry;
   public int direction;
   /// <summary>
   /// Every assignment runs ForwardSet, even with an unchanged value, and that reads view, so
   /// Initialize must have run first.
   /// </summary>
   public bool IsForward 
   {
       get{
           return _IsForward;
       }
       set
       {
           _IsForward = value;
           ForwardSet();
       }
   }
   /// <summary>
   /// Every assignment runs StatusSet, which also sets or clears the manager's current model.
   /// </summary>
   public bool IsMove
    {
       get
       {
           return _IsMove;
       }
       set
       {
           _IsMove = value;
           StatusSet();
       }
   }
    public string gridType;
    /// <summary>
    /// One entry per footprint cell: the offset of the cell's parent from view.Root, refreshed by
    /// StartGridPosionReset.
    /// </summary>
    public Vector2[] startGridLocalPosion;
    public string[] tagArry;
    /// <summary>
    /// Throttle for OnUpdate: counting down from 10 makes the cells get rechecked on every eleventh
    /// call while moving.
    /// </summary>
    int timeCount = 10;
    /// <summary>
    /// Registered in the manager's updataArry by Initialize; it does nothing while the view object
    /// is inactive.
    /// </summary>
    private void OnUpdate()
    {
        if (!view.gameibject.activeSelf)
        {
            return;
        }
        if (_IsMove)
        {
            if (timeCount>0)
            {
                timeCount--;
                return;
            }
            // Trace: ten calls decrement the counter from 10 to 0 and return. The eleventh call
            // sees 0, resets the counter to 10 and runs GetStatus on each cell, which also
            // recolors that cell.
            timeCount = 10;
            for (int i = 0,c=GridArry.Count; i < c; i++)
            {
                GridArry[i].GetStatus();
            }
        }
    }
   public void Initialize(){
       view = new FurnitureModelView(this.gameObject);
       view.confirmBtn.onClick.AddListener(OnConfirmBtnClick);
       view.cancelBtn.onClick.AddListener(OnCancelBtnClick);
       view.rotatingBtn.onClick.AddListener(OnRotatingBtnClick);
       view.clickBtn.onClick.AddListener(OnBtnClick);
       view.UICanvas.worldCamera =FurnitureMagage.Instance.sceneCamera;
       // Each child of the grid root's first child holds a cell whose own first child carries the
       // FurnitureGrid; GridArry keeps that child order.
       for (int i = 0, c = view.GridRoot.GetChild(0).childCount; i < c; i++)
       {
           GridArry.Add(view.GridRoot.GetChild(0).GetChild(i).GetChild(0).GetComponent<FurnitureGrid>());
       }
       // Sized before StartGridPosionReset writes into it, with one slot per cell.
       startGridLocalPosion = new Vector2[GridArry.Count];
       StartGridPosionReset();
       FurnitureMagage.Instance.updataArry.Add(OnUpdate);
   }

   /// <summary>
   /// Chooses gridType, the tag that FurnitureGrid cells look for beneath them. Wall decorations
   /// hide the rotate button and take their wall side from _IsForward, which means the right wall
   /// when true.
   /// </summary>
   public void Init()
   {
       if (furnitureMessage.type == FurnitureType.bottom_walldecorate)
       {
           view.rotatingBtn.gameObject.SetActive(false);
       }
       else
       {
           view.rotatingBtn.gameObject.SetActive(true);
       }
       switch (furnitureMessage.type)
       {
           case FurnitureType.bottom_walldecorate:
               if (_IsForward)
               {
                   gridType = "rightWallGrid";
                   tagArry = new string[] { "rightWallGrid" };
               }
               else
               {
                   gridType = "leftWallGrid";
                   tagArry = new string[] { "leftWallGrid" };
               }
               break;
           case FurnitureType.bottom_floordecorate:
               gridType = "floorGrid";
               tagArry = new string[] { "floorGrid" };
               break;
           case FurnitureType.bottom_decorate:
               // Four comma-separated parts means a place written by PutDown while on a holder
               // (FurnitureId, id, x, y). For example, "7,2,0.5,1" gives furnitureGrid and "0.5,1"
               // gives floorGrid. place must be non-null here.
               if (furnitureMessage.place.Split(',').Length == 4)
               {
                   gridType = "furnitureGrid";
               }
               else
               {
                   gridType = "floorGrid";
               }
               tagArry = new string[] { "floorGrid", "furnitureGrid" };
               break;
       }
   }
    /// <summary>
   /// 是否物件放下去
   /// </summary>
   public bool IsPutDown()
   {
       // Stops at the first failing cell, so later cells keep their previous status and color; an
       // empty footprint counts as placed.
       for (int i = 0; i < GridArry.Count; i++)
       {
           if (!GridArry[i].GetStatus())
           {
               return false;
           }
      }
       return true;
   }
   /// <summary>
   /// A wall decoration faces right (IsForward true) when moveItem is right of the manager's
   /// center, and left otherwise. IsForward is assigned only on a change because each assignment
   /// re-mirrors the piece.
   /// </summary>
   public void RotatingSet()
   {
       if (furnitureMessage.type == FurnitureType.bottom_walldecorate)
       {
          if (view.moveItem.position.x > FurnitureMagage.Instance.center.position.x)
           {
               if (!IsForward)
               {
                   IsForward = true;
               }
           }
          else
          {
              if (IsForward)
              {
                  IsForward = false;
              }
          }
       }
   }
   /// <summary>
   /// 放下
   /// </summary>
   public void PutDown()
   {
       // Only bottom_decorate pieces update obstacle tags; other types do nothing here.
       if (furnitureMessage.type == FurnitureType.bottom_decorate)
       {
           string _tag ="";
           if (gridType=="furnitureGrid")
           {
               _tag = "obstacle_furniture";
               if (view.furnitureMove.currentPartsControl!=null)//使用摆件放下
               {
                   view.furnitureMove.currentPartsControl.AddModel(this);
                   // Records the placement relative to the holder; Init later reads these four
                   // parts to choose furnitureGrid.
                   furnitureMessage.place = view.furnitureMove.currentPartsControl.FurnitureId + "," + view.furnitureMove.currentPartsControl.id + "," + transform.localPosition.x + "," + transform.localPosition.y;
               }
           }
           else
           {
               _tag ="obstacle";
           }
           Transform obstacleGrid = view.obstacleRoot.transform.Find("obstacleGrid");
           // Only the root's tag is compared. When it differs, the root and every descendant are
           // retagged, because GetComponentsInChildren includes the root itself.
           if (!obstacleGrid.CompareTag(_tag)) {
               Transform[] transtorms = obstacleGrid.GetComponentsInChildren<Transform>();
               for (int i=0,c= transtorms.Length; i < c; i++)
               {
                   transtorms[i].tag = _tag;
               }
           }
       }
   }
   /// <summary>
   /// 结束摆放
   /// </summary>
   /// <param name="state">对物体的处理方式</param>
   public void Modify(int state)
   {
       //保存修改记录
       ArrangementFurnitureItemData tag = FurnitureMagage.Instance.GetFurnitureItemData(furnitureMessage.id);
       //保存修改数据
       if (state ==(int) FurnitureState.Sure) {   PutDown();}
       //家具坐标保存
       if (gridType != "furnitureGrid")
       {
           // Pieces on a furniture holder keep the four-part place set by PutDown. All others
           // store local "x,y", so local (1.5, -0.25) becomes "1.5,-0.25".
           furnitureMessage.place = transform.localPosition.x + "," + transform.localPosition.y;
       }
       // tag is the manager's record for this piece's id; it is filled in place, passed to
       // AddFurnitureModify and followed by ThemeReset.
       tag.place = furnitureMessage.place;
       tag.status = state;
       //方向
       if (IsForward)
       {
           // Direction is stored as 0 for forward and 1 for mirrored.
           tag.direction = 0;
       }
       else
       {
           tag.direction =1;
       }
       FurnitureMagage.Instance.AddFurnitureModify(tag);
       FurnitureMagage.Instance.ThemeReset();
   }
   /// <summary>
   /// 创建出去并卸载
   /// </summary>
   public void OnCancelBtnClick()
   {
       // Records the cancel first, then recycles the object, lowers the owned count by one, drops
       // the piece from the manager's model list and asks the furniture info view to refresh.
       Modify((int) FurnitureState.Cancel);//取消更改
       //回收实例
       FurnitureMagage.Instance.RecyclingFurnitureModel(gameObject);
       //修改拥有家具数值
       FurnitureMagage.Instance.SetFurnitureValue(furnitureMessage.furnitureid, -1);
       FurnitureMagage.Instance.RemoveFurnitureModel(furnitureMessage.furnitureid, this);
       ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREINFO");//更新上架剩余本数
       // When beuse is 1, the PartsControl found at that path, if present, recycles the items it
       // holds along with this piece.
       if (furnitureMessage.beuse == 1)
       {
           //回收摆件实例一起被回收了
           Transform partsTrans = transform.Find("Root/PanelControl/Parts");
           if (partsTrans != null)
           {
               partsTrans.GetComponent<PartsControl>().RecyclingFurniture();
           }

       }
       if (FurnitureMagage.Instance.CurrentFurnitureModel == this) {
           FurnitureMagage.Instance.CurrentFurnitureModel = null;
       }
   }
   /// <summary>
   /// 将物件放下
   /// </summary>
   private void OnConfirmBtnClick(){
       // IsMove is cleared before Modify, so StatusSet restores the resting visuals and frees the
       // current-model slot. A failed check leaves the piece in edit mode and shows a tip.
       if (IsPutDown())
       {
           IsMove = false;
           Modify((int)FurnitureState.Sure);
       }
       else
       {
           (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "摆放失败！";
       }

   }
   /// <summary>
   /// 旋转
   /// </summary>
   private void OnRotatingBtnClick()
   {
       // The button stays disabled for 0.5 s. RotatingState is invoked by its name, so the method
       // must keep that name.
       view.rotatingBtn.interactable = false;
       IsForward = !_IsForward;
       Invoke("RotatingState", 0.5f);
   }
   /// <summary>
   /// 响应单击
   /// </summary>
   private void OnBtnClick()
   {
       // Ignored unless the manager is in the furniture view and no other piece is moving.
       if (!FurnitureMagage.Instance.IsOnFurnitureView || FurnitureMagage.Instance.IsCurrentFurnitureMove)
       {
           return;
       }
       IsMove = true;
       //旋转
       if (view.confirmBtn.transform.position.x < view.UI.transform.position.x)
       {
           // Mirrors the UI horizontally when the confirm button lies left of the UI center; the y
           // scale is set to 0.01 and z to 1.
           view.UI.localScale = new Vector3(-view.UI.localScale.x, 0.01f, 1);
       }
       if (furnitureMessage.type == FurnitureType.bottom_decorate && view.furnitureMove.currentPartsControl!=null)
       {
           // Picking a piece up from a holder detaches it from that PartsControl.
           view.furnitureMove.currentPartsControl.RemoveModel(this);
       }
   }
    /// <summary>
    /// 设置当前方向
    /// </summary>
    private void ForwardSet()
    {
        if (furnitureMessage.type == FurnitureType.bottom_walldecorate)
        {
            ForwardSet_wall();
        }
        else
        {
            ForwardSet_floor();
        }
        // Mirroring moves the cells, so their offsets from Root are recorded again before the UI
        // check.
        StartGridPosionReset();
        if (view.confirmBtn.transform.position.x < view.UI.transform.position.x)
        {
            view.UI.localScale = new Vector3(-view.UI.localScale.x, 0.01f, 1);
        }
    }
    /// <summary>
    /// 旋转冷却
    /// </summary>
    private void RotatingState()
    {
        // The flip is undone when the piece no longer fits after it.
        if (!IsPutDown())
        {
            IsForward = !_IsForward;
        }
        view.rotatingBtn.interactable = true;
    }
    /// <summary>
    /// 设置方向（地板上的物件）
    /// </summary>
    private void ForwardSet_floor()
    {
        // Floor pieces mirror panelControl and panel by x scale only; gridType is left unchanged.
        if (_IsForward)
        {
            //正方向
            view.panelControl.localScale = new Vector3(1, 1, 1);
            view.panel.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            //反方向
            view.panelControl.localScale = new Vector3(-1, 1, 1);
            view.panel.transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    /// <summary>
    /// 设置方向（墙上的物件）
    /// </summary>
    private void ForwardSet_wall()
    {
        // Wall pieces mirror Root and panel, and also switch gridType and tagArry to the matching
        // wall side.
        if (_IsForward)
        {
            //正方向
            view.Root.localScale = new Vector3(1, 1, 1);
            view.panel.transform.localScale = new Vector3(1, 1, 1);
            gridType = "rightWallGrid";
            tagArry = new string[] { "rightWallGrid" };
        }
        else
        {
            //反方向
            view.Root.localScale = new Vector3(-1, 1, 1);
            view.panel.transform.localScale = new Vector3(-1, 1, 1);
            gridType = "leftWallGrid";
            tagArry = new string[] { "leftWallGrid" };
        }
    }
    /// <summary>
    /// 设置状态
    /// </summary>
    private void StatusSet()
    {
        // Edit mode shows the panel, move handle and grid. It lifts the icon by 0.3, makes it 92%
        // opaque, hides the obstacle root, raises the sorting orders to 13 and 11, and claims the
        // current-model slot. The other branch restores the view's stored values.
        if (_IsMove)
        {
            view.panel.SetActive(true);
              view.clickBtn.gameObject.SetActive(false);
            view.move.SetActive(true);
            view.Icon.localPosition = view.IconStartPosition + new Vector3(0, 0.3f);
            view.GridRoot.gameObject.SetActive(true);
            view.IconSpriteRenderer.color = new Color(1, 1, 1, 0.92f);
            view.obstacleRoot.SetActive(false);
            view.UICanvas.sortingOrder = 13;
            view.IconSpriteRenderer.sortingOrder = 11;
            FurnitureMagage.Instance.CurrentFurnitureModel = this;
            if (view.partsControl!=null)
            {
                view.partsControl.State(_IsMove);
            }
        }
        else
        {
            view.panel.SetActive(false);
            view.clickBtn.gameObject.SetActive(true);
            view.move.SetActive(false);
            view.Icon.localPosition = view.IconStartPosition;
            view.GridRoot.gameObject.SetActive(false);
            view.IconSpriteRenderer.color = new Color(1, 1, 1, 1);
            view.obstacleRoot.SetActive(true);
            view.UICanvas.sortingOrder = view.UICanvasOrder;
            view.IconSpriteRenderer.sortingOrder = view.IconSpriteRendererOrder;
            if (view.partsControl != null)
            {
                // With a parts holder present, the canvas sorts one order below its stored value.
                view.UICanvas.sortingOrder = view.UICanvasOrder-1;
                view.partsControl.State(_IsMove);
            }
            if (FurnitureMagage.Instance.CurrentFurnitureModel == this)
            {
                FurnitureMagage.Instance.CurrentFurnitureModel = null;
            }
        }
    }
    /// <summary>
    /// 起始网格位置重新记录
    /// </summary>
    private void StartGridPosionReset()
    {
        Vector2 centerPosition = view.Root.position;
        for (int i = 0,c=GridArry.Count; i < c; i++)
        {
            startGridLocalPosion[i] = (Vector2)GridArry[i].itemParent.position - centerPosition;
        }
    }
    /// <summary>
    /// 当前项网格
    /// </summary>
    private List<Transform> gridArry(){
       List<Transform> transformArry = new List<Transform>();
       for (int i = 0, c = GridArry.Count; i < c; i++)
       {
           transformArry.Add(GridArry[i].itemParent);
       }
       return transformArry;
   }
   List<FloorItem> gridSpaceArry = new List<FloorItem>();
   /// <summary>
   /// Selects the wall PositionMatching tries. It starts true and is set false after a failed
   /// left-wall search; nothing in this class sets it back.
   /// </summary>
   bool IsLeft = true;
    /// <summary>
    /// 自动定位摆放
    /// </summary>
    public void PositionMatching()
    {
        string gridName = "";
        if (furnitureMessage.type != FurnitureType.bottom_walldecorate)
        {
            GridLayoutArry = FurnitureMagage.Instance.FloorItemsArry;
            gridName = "floorGrid";
        }
        else
        {
            if (IsLeft)
            {
                GridLayoutArry = FurnitureMagage.Instance.leftWallArry;
                gridName = "leftWallGrid";
                // Assigning IsForward here runs ForwardSet, which switches gridType and mirrors
                // the piece to this wall before the cell offsets are measured.
                IsForward = false;
            }
            else
            {
                GridLayoutArry = FurnitureMagage.Instance.rightWallArry;
                gridName = "rightWallGrid";
                IsForward = true;
            }
        }

        gridSpaceArry.Clear();
        // GetStatus refreshes each layout cell's status as it filters, for every recognized
        // gridType.
        for (int i = 0, c = GridLayoutArry.Count; i < c; i++)
        {
            if (GridLayoutArry[i].GetStatus())
            {
                gridSpaceArry.Add(GridLayoutArry[i]);
            }
        }
        if (furnitureMessage.type == FurnitureType.bottom_floordecorate || furnitureMessage.type == FurnitureType.bottom_decorate) {
            // Floor and decorate pieces give up when under 30% of cells are free: 20 of 100 gives
            // 0.2, which returns without cancelling. An empty list gives 0/0 = NaN, which fails
            // this test and falls through to the no-space path.
            if (((float)gridSpaceArry.Count / GridLayoutArry.Count)<0.3f)
            {
                Debug.Log("空间不足");
                return;
            }
        }
        List<Transform> gridArry = this.gridArry();
        List<Vector3> GridVectorArry = new List<Vector3>();
        // Offsets are measured from cell 0, so index 0 is skipped; the anchor itself is already
        // known to be free.
        for (int i = 1; i < gridArry.Count; i++)
        {
            Vector3 cellOffset = gridArry[i].position - gridArry[0].position;
            GridVectorArry.Add(cellOffset);
        }
        Collider2D[] arry = new Collider2D[10];
        int count;
        FloorItem floorItem = null;
        bool cellFree = true;
        FloorItem model = null;
        bool anchorFits = true;
        for (int i = 0, c= gridSpaceArry.Count; i < c; i++)//实例1
        {
            anchorFits = true;
            for (int m = 0,n= GridVectorArry.Count; m < n; m++) {//其他实例
                // Probes a 0.2 box at the anchor plus the offset on the Grid layer, reading at
                // most 10 colliders. The cell is free only if exactly one hit has gridName and its
                // FloorItem status is not 1. No match, two matches, or a blocked match each reject
                // the anchor.
                count = Physics2D.OverlapBoxNonAlloc(gridSpaceArry[i].itemParent.position + GridVectorArry[m], new Vector2(0.2f, 0.2f), 0, arry, 1 << LayerMask.NameToLayer("Grid"));
                floorItem = null;
                cellFree = false;
                for (int j = 0; j < count; j++)
                {
                    if (arry[j].CompareTag(gridName))
                    {
                        cellFree = true;

                        if (floorItem != null)
                        {
                            cellFree = false;
                            Debug.Log("格子重叠");
                            break;
                        }
                        floorItem = arry[j].GetComponent<FloorItem>();

                        if (floorItem.status == 1)
                        {
                            cellFree = false;
                            break;
                        }

                    }
                }
                if (!cellFree) {
                    anchorFits = false;
                }
            }
            
            if (anchorFits)
            {
                model = gridSpaceArry[i];
                Debug.Log("找到空位");
                // Places view.transform at the anchor minus cell 0's offset from Root. With cell 0
                // at (2,1) and Root at (1.5,0.5) the offset is (0.5,0.5), so an anchor at (4,3)
                // gives (3.5,2.5).
                Vector3 offsetVector = gridArry[0].position - view.Root.position;
                view.transform.position = model.itemParent.position-offsetVector;
                // The piece is left in edit mode after its placement is recorded.
                IsMove = true;
                Modify((int)FurnitureState.Sure);
                return;
            }

        }
        //当前装饰物放置失败
        if (furnitureMessage.type == FurnitureType.bottom_walldecorate && IsLeft)
        {
            // A wall piece that found no spot on the left retries once on the right wall.
            IsLeft = false;
            PositionMatching();
            return;
        }
        // Any other failure shows a tip and removes the piece through OnCancelBtnClick.
        if (furnitureMessage.type != FurnitureType.bottom_walldecorate||(furnitureMessage.type == FurnitureType.bottom_walldecorate && !IsLeft))
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "没有空位！";
            OnCancelBtnClick();
        }
    }
    /// <summary>
    /// 摧毁时
    /// </summary>
    private void OnDestroy()
    {
        // Pairs with the registration in Initialize, so the manager stops calling OnUpdate.
        FurnitureMagage.Instance.updataArry.Remove(OnUpdate);
    }
}
