/*
 * On start, loads the scene named by _NextSceneName, and does nothing when it is empty.
 */
using UnityEngine;
public class GarvevikFramework : SingletonBase<GarvevikFramework>
{

    public string _NextSceneName;


    protected override void StartRun()
    {
        if (!string.IsNullOrEmpty(_NextSceneName))
        {
            Application.LoadLevel(_NextSceneName);
        }
    }
}
