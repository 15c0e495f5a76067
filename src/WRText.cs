using UnityEngine;

/// <summary>
/// Achievements: achievement i is done when level i+1 is passed ("isPassOver_" + level is 1, as
/// GameManager.SetIsPassOver_7 saves for level 7).
/// </summary>
public class WRText : MonoBehaviour
{
    public static WRText instance;

    void Awake()
    {
        instance = this;
    }

    public bool GetInfo(int i)
    {
        return PlayerPrefs.GetInt("isPassOver_" + (i + 1), 0) == 1;
    }
}
