/*
 * Builds the version string shown for the app from the bundle version, and in debug builds adds a
 * suffix that depends on _Staging.
 */
using UnityEngine;
public class AppVerManager : SingletonBase<AppVerManager>
{


    public bool _Staging;



    public string strVer
    {
        get
        {
            if(Debug.isDebugBuild)
            {
                // With a bundle version of "1.0", a debug build returns "1.0_s" here or "1.0_d"
                // below, while release builds ignore _Staging.
                if(_Staging)
                {
                    return BundleVersion.version + "_s";
                }
                else
                {
                    return BundleVersion.version + "_d";
                }
            }
            else
            {
                return BundleVersion.version;
            }
        }
    }
}
