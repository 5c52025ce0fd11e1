using UnityEngine;
using UnityEngine.EventSystems; // IDragHandlerを使うときに必要

/// <summary>
/// Dragging this footer resizes the chat window: horizontal movement moves the right edge, vertical
/// movement moves the bottom edge.
/// </summary>
public class ChatFooter : MonoBehaviour , IBeginDragHandler, IDragHandler {
    //Drag type
    public struct stDRAG{

        //ウィンドウ
        public Vector2 start{get; set;}
        public Vector2 end{get; set;}
        public Vector2 range{get; set;}
    }
    //Drag挙動
    public RectTransform ChatWindowRect; //drag対象
    public stDRAG dragWindow;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// ドラックイベントを取得
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        //現在位置を取得
        dragWindow.start = eventData.position;

        Debug.Log("OnDrag: " + dragWindow.range);
    }

    /// <summary>
    /// ドラック処理
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public  void OnDrag(PointerEventData eventData)
    {
        //現在位置を取得
        dragWindow.end = eventData.position;

        //変化値取得
        dragWindow.range = dragWindow.end - dragWindow.start;

       //移動（横）
        Vector2 offset = ChatWindowRect.offsetMax;
        // Movement is scaled by 1.3, so a 10 pixel drag changes the edge by 13 units.
        offset.x += dragWindow.range.x*1.3f;
        ChatWindowRect.offsetMax = offset;

        //移動(縦)
        offset = ChatWindowRect.offsetMin;
        offset.y += dragWindow.range.y*1.3f;
        ChatWindowRect.offsetMin = offset;

        //変化中値取得
        dragWindow.start = eventData.position;

        Debug.Log("OnDrag: " + dragWindow.range);
    }
	
}
