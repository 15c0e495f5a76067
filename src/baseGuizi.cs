using UnityEngine;

/// <summary>
/// Base of the puzzles and item slots. LevelInGame and sceneInGame say where it stands (the
/// SQLManager keys use them); CallObj is the scene object its messages go to (found by CallObjName
/// when set); 完成后要打开的OBJ is shown when it opens; checkTrans1/checkbool1 gate it on another
/// panel: it may open only while that panel's child checkbool1 is shown.
/// </summary>
public class baseGuizi : MonoBehaviour
{
    public int LevelInGame;
    public int sceneInGame;
    public string CallObjName = string.Empty;
    public GameObject CallObj;
    public GameObject 完成后要打开的OBJ;
    public string checkTrans1 = string.Empty;
    public string checkbool1 = string.Empty;

    public void GetOBJ()
    {
        if (!string.IsNullOrEmpty(CallObjName))
        {
            CallObj = GameObject.Find(CallObjName);
        }
    }

    /// <summary>
    /// True when panel exists and its child named flag is active.
    /// </summary>
    public bool getbool(Transform panel, string flag)
    {
        if (panel == null)
        {
            return false;
        }
        Transform child = panel.Find(flag);
        return child != null && child.gameObject.activeSelf;
    }

    /// <summary>
    /// True when no gate is set, else the gate's state.
    /// </summary>
    public bool GetCanOp()
    {
        if (string.IsNullOrEmpty(checkTrans1))
        {
            return true;
        }
        return getbool(PanelManager.GetInstance().GetPanel(checkTrans1), checkbool1);
    }

    public virtual void onOpen()
    {
        if (完成后要打开的OBJ != null)
        {
            完成后要打开的OBJ.SetActive(true);
        }
    }

    /// <summary>
    /// The timed step completes (playani, playani_awake).
    /// </summary>
    public void OtherCheck()
    {
        onOpen();
    }
}
