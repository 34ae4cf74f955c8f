/*
 * Bundles the five UGUI pointer handlers (enter, down, click, up, exit) into one interface, so a
 * class implements all of them together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface SUGUIEventSystemsInterface : IPointerEnterHandler, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler, IPointerExitHandler
{
    void OnPointerEnter(PointerEventData eventData);

    void OnPointerDown(PointerEventData eventData);

    void OnPointerClick(PointerEventData eventData);

    void OnPointerUp(PointerEventData eventData);

    void OnPointerExit(PointerEventData eventData);
}
