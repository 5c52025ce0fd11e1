/*
 * Moves the chat window when its header is dragged, and switches it between a minimized and a full
 * size. OnBeginDrag stores the pointer position in dragWindow.start. Each OnDrag applies 1.3 times
 * the motion since that position to ChatWindowRect, clamps the result, then stores the new
 * position, so every step uses only the motion since the previous event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; // IDragHandlerを使うときに必要

public class ChatHeader : MonoBehaviour , IBeginDragHandler, IDragHandler {
    //Drag type
    public struct stDRAG{
        //最小化状態
        public bool isMinimais;

        //ウィンドウ
        public Vector2 start{get; set;}
        public Vector2 end{get; set;}
        public Vector2 range{get; set;}

        //退避
        public Vector2 memoryOffset{get; set;}
        /// <summary>
        /// These are filled only when minimizing and read back when restoring, so they hold the
        /// pre-minimize layout only while isMinimais is true.
        /// </summary>
        public Vector2 memorySize{get; set;}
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

       //移動
        ChatWindowRect.offsetMin +=  dragWindow.range*1.3f;
        // Moving offsetMin by d and then growing sizeDelta by d shifts both edges by the same
        // amount, so the window slides without resizing; a (10,5) pointer step gives d = (13,
        // 6.5).
        ChatWindowRect.sizeDelta += dragWindow.range*1.3f;

        //移動制限。左、下はマイナス不可
        Vector2 offset = ChatWindowRect.offsetMin;
        // The left and bottom edges may not go below zero offset from their anchors.
        if(offset.y  <= 0.0f)offset.y = 0.0f;
        if(offset.x <= 0.0f)offset.x = 0.0f;
        ChatWindowRect.offsetMin = offset;

        //制限
        offset = ChatWindowRect.anchoredPosition;
        if(offset.y <= 0.0f)offset.y = 0.0f;
        ChatWindowRect.anchoredPosition = offset;

        Debug.Log("dragpos : " + offset);

        //変化中値取得
        dragWindow.start = eventData.position;

        Debug.Log("OnDrag: " + dragWindow.range);
    }

    public void PushMinimais(){
        if(dragWindow.isMinimais == true){
            ChatWindowRect.offsetMax = dragWindow.memoryOffset;
            ChatWindowRect.sizeDelta = dragWindow.memorySize;
        }else{
            dragWindow.memoryOffset = ChatWindowRect.offsetMax;
            dragWindow.memorySize   = ChatWindowRect.sizeDelta;

            // sizeDelta is written after offsetMax, so the minimized size ends at 40 by 20 even
            // though that write can move offsetMax again around the pivot.
            Vector2 offsetMax = new Vector2(0.0f, 0.0f);
            Vector2 memorySize = new Vector2(40.0f, 20.0f);
            ChatWindowRect.offsetMax = offsetMax;
            ChatWindowRect.sizeDelta = memorySize;
        }
        dragWindow.isMinimais = !dragWindow.isMinimais;
    }
}
