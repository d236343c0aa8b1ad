/*
 * Completes an achievement at start, using the name in androidArchievementName.
 */
using UnityEngine;

public class Unlock : MonoBehaviour {

    public string androidArchievementName;
    public string iosArchievementName;
    // Use this for initialization
    void Start()
    {
        // Enum.Parse is case-sensitive and throws if the string matches no AchievmentEnum member.
        AchievmentEnum va = (AchievmentEnum)System.Enum.Parse(typeof(AchievmentEnum), androidArchievementName);
        GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Complete(va);
    }
}
