/*
 * Moves a UI object to follow the pointer while it is dragged, logging the start, each step and
 * the end with the weight of the HanoiDisk on the same object, which must be present.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableObj : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    //Definicion de objeto draggable

 
    public void OnBeginDrag(PointerEventData eventData)
    {
        print("Begin Drag " + this.gameObject.GetComponent<HanoiDisk>().getPeso());
    }

    public void OnDrag(PointerEventData eventData)
    {
        print("Draggin' " + this.gameObject.GetComponent<HanoiDisk>().getPeso());
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        print("End Drag " + this.gameObject.GetComponent<HanoiDisk>().getPeso());
    }


}
