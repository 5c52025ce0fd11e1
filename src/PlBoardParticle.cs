using UnityEngine;

public class PlBoardParticle : MonoBehaviour
{
    // Use this for initialization
    void Start () {
        // Sorting order 2 draws the particles above renderers in the same sorting layer that have
        // a lower order.
        particleSystem.renderer.sortingOrder = 2;
    }
    
    // Update is called once per frame
    void Update () {
    }
}
