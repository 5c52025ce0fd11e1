using UnityEngine;
using UnityEngine.UI;

public class textScore : MonoBehaviour {

  public enum enVALUE {
    none,
    score,
  }

  /// <summary>
  /// When true, Start draws the text once, provided drawObject is assigned.
  /// </summary>
  public bool isStart = false;
  /// <summary>
  /// When true, Update redraws every frame, again only if drawObject is assigned.
  /// </summary>
  public bool isUpdate = true;
  /// <summary>
  /// Selects what DrawText shows; none matches no switch case.
  /// </summary>
  public enVALUE value = enVALUE.none;
  public GameObject drawObject = null;

	void Start () {

    if ((isStart)&&(drawObject!=null)) {
      DrawText(value);
    }

	}

  void Update() {

    if ((isUpdate)&&(drawObject!=null)) {
      DrawText(value);
    }

  }

  void DrawText(enVALUE value) {
    switch (value) {
      case enVALUE.score:
        break;

    }
  }

}
