/*
 * Turns off camera movement in FurnitureMagage while the attached scroll area is dragged, and
 * turns it back on when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public void OnBeginDrag(PointerEventData eventData)//开始拖动时
    {
        FurnitureMagage.Instance.IsCameraMove = false;
    }
    public void OnEndDrag(PointerEventData eventData)//结束拖动时
    {
        FurnitureMagage.Instance.IsCameraMove = true;
    }
}
