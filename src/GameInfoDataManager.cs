using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// HomeuiManager's inventory store, in PlayerPrefs. Keys:
/// "g" + cur_level + "_inventory_" + name: count in the level's inventory;
/// "keepInventory_" + name: count in the inventory kept across loads;
/// "keepInventory": the kept names joined by ",".
/// </summary>
public class GameInfoDataManager : MonoBehaviour
{
    private static GameInfoDataManager Instance;

    public static GameInfoDataManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("GameInfoDataManager");
            Instance = g.AddComponent(typeof(GameInfoDataManager)) as GameInfoDataManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    string levelKey(string name)
    {
        return "g" + GameManager.cur_level + "_inventory_" + name;
    }

    public void saveInventory(string name, int count)
    {
        PlayerPrefs.SetInt(levelKey(name), PlayerPrefs.GetInt(levelKey(name), 0) + count);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Takes count of the item from the level's inventory; false when it is not there.
    /// </summary>
    public bool useInventory(string name, int count)
    {
        int have = PlayerPrefs.GetInt(levelKey(name), 0);
        if (have <= 0)
        {
            return false;
        }
        if (have - count > 0)
        {
            PlayerPrefs.SetInt(levelKey(name), have - count);
        }
        else
        {
            PlayerPrefs.DeleteKey(levelKey(name));
        }
        PlayerPrefs.Save();
        return true;
    }

    public void saveDontDestoryInventory(string name, int count)
    {
        List<string> names = getKeepNames();
        if (!names.Contains(name))
        {
            names.Add(name);
            PlayerPrefs.SetString("keepInventory", string.Join(",", names.ToArray()));
        }
        PlayerPrefs.SetInt("keepInventory_" + name, PlayerPrefs.GetInt("keepInventory_" + name, 0) + count);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Removes the item from the kept inventory; false when it is not there.
    /// </summary>
    public bool useDontDestoryInventory(string name)
    {
        List<string> names = getKeepNames();
        if (!names.Remove(name))
        {
            return false;
        }
        PlayerPrefs.SetString("keepInventory", string.Join(",", names.ToArray()));
        PlayerPrefs.DeleteKey("keepInventory_" + name);
        PlayerPrefs.Save();
        return true;
    }

    public string GetAllDontDestoryInventory()
    {
        return PlayerPrefs.GetString("keepInventory", string.Empty);
    }

    List<string> getKeepNames()
    {
        List<string> names = new List<string>();
        foreach (string n in GetAllDontDestoryInventory().Split(','))
        {
            if (n != string.Empty)
            {
                names.Add(n);
            }
        }
        return names;
    }
}
