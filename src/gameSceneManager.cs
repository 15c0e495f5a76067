using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's manager, on the level object: the inventory names, the selected inventory row, the
/// scene panels ("scene1", "scene2"... from Prefabs/level&lt;cur_level&gt;/, one shown at a time) and
/// the close-ups opened over them. Close-ups live in PanelManager's panelList (the HUDs also open
/// some there with PanelManager.Load); the scenes are marked in sceneList and are never closed by
/// lastPanel.
/// </summary>
public class gameSceneManager : MonoBehaviour
{
    public static gameSceneManager instance;
    public List<string> itemList = new List<string>();
    public int curScene;
    List<GameObject> sceneList = new List<GameObject>();
    GameObject selectOBJ;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (Resources.Load("Prefabs/level" + GameManager.cur_level + "/scene1") != null)
        {
            showPanel("scene1", true);
        }
    }

    public void onSelectItem(GameObject go)
    {
        selectOBJ = go;
    }

    public GameObject GetSelectOBJ()
    {
        return selectOBJ;
    }

    /// <summary>
    /// Adds the item to the inventory and to the HUD. HomeuiManager adds to itemList itself.
    /// </summary>
    public void getItem(string name)
    {
        if (HomeuiManager.instance != null)
        {
            HomeuiManager.instance.addItem(name);
        }
        else
        {
            itemList.Add(name);
            uiManager.instance.addItem(name);
        }
    }

    /// <summary>
    /// Picks up a scene item: it flies to the bag and then arrives through getItem(name).
    /// </summary>
    public void getItem(Transform item, string name, bool keep)
    {
        uiManager.instance.GetItem(item, name, keep);
    }

    /// <summary>
    /// Takes the item out of the inventory and clears the selection when it was that item.
    /// Every caller passes true.
    /// </summary>
    public void useItem(string name, bool isDele)
    {
        // 先判断选中的是否该道具，HUD 删除时会给行改名
        bool isSelect = selectOBJ != null && selectOBJ.name == name;
        itemList.Remove(name);
        if (HomeuiManager.instance != null)
        {
            HomeuiManager.instance.deleItem(name);
        }
        else
        {
            uiManager.instance.deleItem(name);
        }
        if (isSelect)
        {
            onSelectItem(null);
        }
    }

    /// <summary>
    /// isScene: hides the current scene and shows "sceneN", loading it the first time. Otherwise
    /// opens that close-up of the level (a hidden one of that name comes back) on top of the
    /// others. Returns the panel.
    /// </summary>
    public GameObject showPanel(string name, bool isScene = false)
    {
        PanelManager pm = PanelManager.GetInstance();
        Transform tr = pm.GetPanel(name);
        if (isScene)
        {
            Transform cur = pm.GetPanel("scene" + curScene);
            if (cur != null && cur != tr)
            {
                cur.gameObject.SetActive(false);
            }
            curScene = int.Parse(name.Substring("scene".Length));
        }
        GameObject go;
        if (tr != null)
        {
            go = tr.gameObject;
            go.SetActive(true);
            if (!isScene)
            {
                pm.panelList.Remove(go);
                pm.panelList.Add(go);
            }
        }
        else
        {
            go = pm.Load("level" + GameManager.cur_level + "/", name) as GameObject;
            if (isScene && go != null)
            {
                sceneList.Add(go);
            }
        }
        return go;
    }

    /// <summary>
    /// Hides the newest close-up that is still open. Every caller passes false, false.
    /// </summary>
    public void lastPanel(bool isAnim, bool isDestroy)
    {
        List<GameObject> panels = PanelManager.GetInstance().panelList;
        for (int i = panels.Count - 1; i >= 0; i--)
        {
            GameObject go = panels[i];
            if (go != null && !sceneList.Contains(go) && go.activeSelf)
            {
                go.SetActive(false);
                return;
            }
        }
    }
}
