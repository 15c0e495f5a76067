using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instantiates panels from Resources. Panels opened with Load are kept, oldest first, in
/// panelList: GetPanel finds them by name and gameSceneManager uses the list as its close-up stack.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private static PanelManager Instance;
    public List<GameObject> panelList = new List<GameObject>();

    public static PanelManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("PanelManager");
            Instance = g.AddComponent(typeof(PanelManager)) as PanelManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Instantiates the prefab at path under parent, named like the prefab (no "(Clone)").
    /// Returns the GameObject, or null when there is no such prefab.
    /// </summary>
    public object LoadOther(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("没有找到预设: " + path);
            return null;
        }
        GameObject go = Instantiate(prefab, parent, false);
        go.name = prefab.name;
        return go;
    }

    /// <summary>
    /// Opens "Prefabs/" + folder + name under Canvas_ui/Root as an open panel named name.
    /// The bool is kept for the callers; panels open the same way either way.
    /// </summary>
    public object Load(string folder, string name, bool isShow = true)
    {
        panelList.RemoveAll(p => p == null);
        GameObject go = LoadOther("Prefabs/" + folder + name, GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        if (go != null)
        {
            go.name = name;
            panelList.Add(go);
        }
        return go;
    }

    /// <summary>
    /// The newest panel of that name opened by Load and not destroyed, or null.
    /// </summary>
    public Transform GetPanel(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        for (int i = panelList.Count - 1; i >= 0; i--)
        {
            if (panelList[i] != null && panelList[i].name == name)
            {
                return panelList[i].transform;
            }
        }
        return null;
    }
}
