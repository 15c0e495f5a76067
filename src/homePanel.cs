/*
 * Drives the home screen: Start requests an interstitial ad, finds most buttons by path under
 * root, sends every button click to Click, and starts the more-games config download, the remote
 * config fetch and the delayed main music. Click compares the pressed transform with each button
 * field in turn and opens the matching panel or action. The static instance and isOpen let other
 * code reach this panel and the fetched flag, and cofigInfo parses that fetched config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class homePanel : MonoBehaviour
{
    public static homePanel instance;
    public Transform start_btn;
	public Transform removeAd_btn;
    public Transform reBuy_btn;
    public Transform MoreGame_btn;
    public Transform dianZan_btn;
    public Transform root;
    public Transform voice_btn;
    public Transform about_btn;
    public Transform shop_Btn;
    public Transform jieshao_btn;
    public Transform addGold_btn;
    public Transform DS_btn;
    public Transform reData_btn;
    public Transform feaceBook_btn;
    public Transform wb_btn;
    public Transform shareBtn;
    public Text text1;
    public Text text2;
    public Text goldText;
    public static bool isOpen;
    void Start()
    {
        // ad_SQL and PanelManager are only fetched and the results discarded; allTips1 is written
        // as 1 on every start.
        instance = this;
        ad_script.GetInstance().RequestInter();
        ad_SQL.GetInstance();
        PanelManager.GetInstance();
        PlayerPrefs.SetInt("allTips1", 1);
        // These lookups replace any inspector values, while start_btn, removeAd_btn, reBuy_btn,
        // MoreGame_btn, dianZan_btn, root and text1 come only from the inspector and must be
        // assigned there.
        voice_btn = transform.Find("root/voice_btn");
        shop_Btn = transform.Find("root/Store_btn");
        jieshao_btn = transform.Find("root/about_btn");
        addGold_btn = transform.Find("root/Gold/add");
        goldText = transform.Find("root/Gold/Text").GetComponent<Text>();
        about_btn = transform.Find("root/about_btn");
        DS_btn = transform.Find("root/sport_btn");
        reData_btn = transform.Find("root/reData_btn");
        feaceBook_btn = transform.Find("root/feaceBook_btn");
        shareBtn = transform.Find("root/share_btn");
        wb_btn = transform.Find("root/wb_btn");
        DS_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo((int)otherInfo.otherType.DS);
        // 注册按钮事件
        EventInterface.AddOnEvent(reData_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        // Every button is registered with the same handler name, and Click tells them apart by
        // comparing the pressed object's transform.
        EventInterface.AddOnEvent(start_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(removeAd_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(reBuy_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(MoreGame_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(dianZan_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(voice_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(shop_Btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(jieshao_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(addGold_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(about_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(DS_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(feaceBook_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(wb_btn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        EventInterface.AddOnEvent(shareBtn.gameObject, gameObject, "Click", NewEventInterface.event_type.onClick);
        MoreGameManager.GetInstance().DownLoadConfig(callbc);

        StartCoroutine(UploadConfig());
        PurchaseManager.GetInstance();
        // If the store has already finished initialising, its buttons are enabled at once.
        if (GameManager.storeInitOk)
        {
            storeIsInitOk();
        }
        // Chinese system languages keep text1 as it was set up; any other language gets the
        // English restore label.
        switch (Application.systemLanguage.ToString())
        {
            case "Chinese":
            case "ChineseSimplified":
            case "ChineseTraditional":
                break;
            default:
                text1.text = "Restore purchase";
                break;
        }
        StartCoroutine(playMainMusic());
        upDataGold();
    }
    public void upDataGold()
    {
        goldText.text = GameManager.GetInstance().getGoldCount() + "";
    }
    void initInventory() 
    {
        string str = GameInfoDataManager.GetInstance().GetAllDontDestoryInventory();
        print(str);
        // The stored inventory is a comma-separated list of names; empty entries are skipped and
        // each other name is added to the UI inventory.
        string[] arr = str.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i]!=string.Empty)
            {
                uiManager.instance.initAddItem(arr[i]);
            }
        }
    }
    IEnumerator playMainMusic() 
    {
        yield return new WaitForSeconds(1);
        audioManager.GetInstance().PlayMainMuisc("music/mainMusic");
    }
    // 显示按钮
    public void show()
    {
		// show and hied only toggle root, so every button under root appears or disappears
		// together.
		root.gameObject.SetActive (true);

    }
    // 隐藏按钮
    public void hied()
    {
		root.gameObject.SetActive (false);
	}

    public void storeIsInitOk()
    {
        removeAd_btn.gameObject.SetActive(true);
        // The remove-ads button is shown on every platform, and the restore button on every
        // platform except iPhone.
        if (Application.platform!=RuntimePlatform.IPhonePlayer)
        {
             reBuy_btn.gameObject.SetActive(true);
        }
    }
    IEnumerator UploadConfig()
    {
        // After a 0.1 s delay, requests this game's config using GameManager.GameID.
        yield return new WaitForSeconds(0.1f);
        WWW www = new WWW("http://config.example/getgameinfo.php?gameid=" + GameManager.GameID);
        yield return www;
        // A failed request clears isOpen; a successful one sets it only when both state and
        // comment are 1, and otherwise the static keeps its earlier value.
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isOpen = false;
        }
        else
        {
            print(www.text);
            cofigInfo config = cofigInfo.CreateFromJSON(www.text);
            print(config.state);
            print(config.comment);
            if (config.state == 1 && config.comment == 1)
            {
                isOpen = true;
            }
        }
    }
    void callbc(bool isOk)
    {
        // The more-games panel is loaded under this panel only when the download reports success.
        if (isOk)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel", transform);
        }
    }
    void OnDestroy()
    {
    }
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform btn = go.transform;
        // Buttons are matched by reference in this order and the first match wins; the shop and
        // add-gold buttons both open the shop panel.
        if (btn == start_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/seleLevel",  GameObject.Find("Canvas_ui/Root").transform);

        }
        else if (btn == removeAd_btn)
        {
			GameManager.GetInstance().showStore ();
        }
        else if (btn == MoreGame_btn)
        {
            GameManager.GetInstance().moGame();
        }
        else if (btn == dianZan_btn)
        {
            GameManager.GetInstance().goToPJ();
        }
        else if (btn == reBuy_btn)
        {
            PurchaseManager.GetInstance().Restore();
        }
        else if (btn == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (btn == about_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/aboutPanel", transform);
        }
        else if (btn == shop_Btn || btn == addGold_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/shopPanel", transform);
        }
        else if (btn == jieshao_btn)
        {
            PlayerPrefs.DeleteAll();
        }
        else if (btn == DS_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/DSPanel", transform);
        }
        else if (btn == reData_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/reData", transform);
        }
        else if (btn == feaceBook_btn)
        {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }
        else if (btn == wb_btn)
        {
            GameManager.GetInstance().goToWB();
        }
        else if (btn == shareBtn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/sharePanel", transform);
        }
    }
}

/// <summary>
/// Target for JsonUtility: JSON fields named state and comment fill these ints, and a field missing
/// from the reply stays 0, so such a reply never sets isOpen.
/// </summary>
public class cofigInfo
{
    /// <summary>
    /// 状态，0为关闭，1为打开
    /// </summary>
    public int state;
    /// <summary>
    /// 是否评论，0为否，1为是
    /// </summary>
    public int comment;
    public static cofigInfo CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<cofigInfo>(jsonString);
    }
}
