// Stand-in for the ad service (interstitials and banner): it only logs what the game asks of it.
using UnityEngine;

public class ad_script : MonoBehaviour
{
    // Stays null until GetInstance first creates the object.
    public static ad_script instance;

    public static ad_script GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("ad_script");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ad_script>();
        }
        return instance;
    }

    public void RequestInter()
    {
        Debug.Log("ad_script.RequestInter");
    }

    public void hiedBanner()
    {
        Debug.Log("ad_script.hiedBanner");
    }
}

public class ad_SQL
{
    private static ad_SQL instance;

    public static ad_SQL GetInstance()
    {
        if (instance == null)
        {
            instance = new ad_SQL();
        }
        return instance;
    }
}
