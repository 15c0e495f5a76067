/*
 * On every enable, loads the Prefabs/public prefab named by planelName under Canvas_ui/Root.
 */
using UnityEngine;

public class G7_showPanel : MonoBehaviour
{
    public string planelName;
    private void OnEnable()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/" + planelName, GameObject.Find("Canvas_ui/Root").transform);
    }
    void Update()
    {
        
    }
}
