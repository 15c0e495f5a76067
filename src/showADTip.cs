using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class showADTip : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The PlayerPrefs flag shows the tip only once per device, until prefs are cleared.
		if(PlayerPrefs.GetInt("showADTip",0)==0)
		{
			PanelManager.GetInstance().LoadOther("Prefabs/public/adTip",GameObject.Find("Canvas_ui/Root").transform);
			PlayerPrefs.SetInt("showADTip",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
