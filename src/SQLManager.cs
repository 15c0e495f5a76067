using UnityEngine;

/// <summary>
/// The game's saved state, in PlayerPrefs. Keys:
/// "item_" + name: count of the item (AddItem adds, UseItem takes one);
/// "g" + level + "_" + name + "_get": 1 when the item was taken in that level;
/// "g" + level + "_s" + scene + "_" + name + "_put": 1 when the item was put in that scene;
/// "g" + level + "_s" + scene + "_" + name + "_canGet": the items listed for that slot, e.g.
/// "g6_s4_g6_s4_1_canGet_putop_1_canGet" = "g6_gem1,null";
/// "g" + level + "_s" + scene + "_open_" + name: 1 when that scene button may open, 0 when not.
/// </summary>
public class SQLManager : MonoBehaviour
{
    private static SQLManager Instance;

    public static SQLManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("SQLManager");
            Instance = g.AddComponent(typeof(SQLManager)) as SQLManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Adds count to the item's saved count. The type is not kept.
    /// </summary>
    public void AddItem(string name, int count, int type)
    {
        PlayerPrefs.SetInt("item_" + name, PlayerPrefs.GetInt("item_" + name, 0) + count);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Takes one of the item; false when there is none.
    /// </summary>
    public bool UseItem(string name)
    {
        int count = PlayerPrefs.GetInt("item_" + name, 0);
        if (count <= 0)
        {
            return false;
        }
        PlayerPrefs.SetInt("item_" + name, count - 1);
        PlayerPrefs.Save();
        return true;
    }

    public void ChangeGetItemState(string name, int level, bool state)
    {
        PlayerPrefs.SetInt("g" + level + "_" + name + "_get", state ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool GetGetItemState(string name, int level)
    {
        return PlayerPrefs.GetInt("g" + level + "_" + name + "_get", 0) == 1;
    }

    public void ChangePutItemState(string name, int level, int scene, bool state)
    {
        PlayerPrefs.SetInt("g" + level + "_s" + scene + "_" + name + "_put", state ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool GetPutItemState(string name, int level, int scene)
    {
        return PlayerPrefs.GetInt("g" + level + "_s" + scene + "_" + name + "_put", 0) == 1;
    }

    public void ChangePutItemState_canGet(string name, int level, int scene, string items)
    {
        PlayerPrefs.SetString("g" + level + "_s" + scene + "_" + name + "_canGet", items);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The scene button name may open.
    /// </summary>
    public void addCanOpenName(string name, int scene, int level)
    {
        PlayerPrefs.SetInt("g" + level + "_s" + scene + "_open_" + name, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The scene button name may not open.
    /// </summary>
    public void addDontCanOpenName(string name, int scene, int level)
    {
        PlayerPrefs.SetInt("g" + level + "_s" + scene + "_open_" + name, 0);
        PlayerPrefs.Save();
    }
}
