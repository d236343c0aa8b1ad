/*
 * Sets this object's rotation or scale once at start, based on the name of the scene that is
 * currently loaded.
 */
using UnityEngine;

public class LodingRotate : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        // Matches scenes whose names start with "Stage" but not "StageS", or start with "Tutor"
        // and are exactly nine characters long. For example, "Tutorial" has eight characters, so
        // it fails this test.
        if (
            (Application.loadedLevelName.Substring(0, 5) == "Stage" && Application.loadedLevelName.Substring(0, 6) != "StageS")
                || (Application.loadedLevelName.Substring(0, 5) == "Tutor" && Application.loadedLevelName.Length == 9))
        {
            // stagesでない場合のみ(stage実行中)
            transform.eulerAngles = new Vector3(22, 225, 0);
        }
        if (Application.loadedLevelName == "Ranking")
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        // These scenes get a reduced scale. "Tutorial" reaches this branch instead of the rotation
        // above.
        if (Application.loadedLevelName == "StageSelect" || Application.loadedLevelName == "Title" || Application.loadedLevelName == "Collection" || Application.loadedLevelName == "Tutorial")
        {
            transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
    }
}
