/*
 * Forwards UI events on this object to the menu manager. Pointer entry plays the hover sound,
 * while select and submit play the press sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// メニューのサウンド操作クラス
/// </summary>
public class MenuSound : MonoBehaviour, IPointerEnterHandler, IMoveHandler, ISelectHandler, ISubmitHandler, ICancelHandler {
    public void OnPointerEnter(PointerEventData eventData)
    {
        GameManagers.menu.ButtonOnMouse();
        Debug.Log( "OnPointerEnter : " + eventData );
    }

    /// <summary>
    /// Move events are only logged, and cancel does nothing.
    /// </summary>
    public void OnMove(AxisEventData eventData)
    {
        Debug.Log( "OnMove : " + eventData );
        Debug.Log( "OnMove : " + eventData );
    }
    public void OnSelect(BaseEventData eventData)
    {
        Debug.Log( "OnSelect : " + eventData );
        GameManagers.menu.ButtonPushMouse();
    }

    public void OnSubmit(BaseEventData eventData)
    {
        Debug.Log( "OnSubmit : " + eventData );
        GameManagers.menu.ButtonPushMouse();
    }

    public void OnCancel(BaseEventData eventData)
    {

    }
}
