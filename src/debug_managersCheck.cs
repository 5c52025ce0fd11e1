/*
 * At startup, logs a warning for each GameManagers entry that is missing. It checks menu, Value,
 * BoardList, BoardPhotonMng, PlayerList and CardMng.
 */
using UnityEngine;

public class debug_managersCheck : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Debug.Log("マネージャチェック - begin");


        // Each check uses Unity's object truth test, so a destroyed object counts as missing just
        // as null does.
        if (!GameManagers.menu)
        {
            Debug.LogWarning("マネージャチェック menu が存在しません。");
        }

        if (!GameManagers.Value)
        {
            Debug.LogWarning("マネージャチェック Value が存在しません。");
        }

        if (!GameManagers.BoardList)
        {
            Debug.LogWarning("マネージャチェック BoardList が存在しません。");
        }

        if (!GameManagers.BoardPhotonMng)
        {
            Debug.LogWarning("マネージャチェック BoardPhotonMng が存在しません。");
        }

        if (!GameManagers.PlayerList)
        {
            Debug.LogWarning("マネージャチェック PlayerList が存在しません。");
        }

        if (!GameManagers.CardMng)
        {
            Debug.LogWarning("マネージャチェック CardMng が存在しません。");
        }



        Debug.Log("マネージャチェック - end");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
