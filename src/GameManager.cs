using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's lasting manager, created on first use as the object "GameManager" (PurchaseManager
/// finds it by that name and sends it messages). It also carries GameTIshi and WRText, so the tip
/// sheet is read and achievements can be asked for wherever the game runs.
/// Saved keys: "gold" (the gold count), "isPassOver_" + level (1 when that level is passed).
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// 0 home, 1..7 levels, 122 on the way home through "loading".
    /// </summary>
    public static int cur_level;
    public static string GameID = "lost";
    public static string MoreGameURL = "http://config.example/moregame/";
    public static string updataURL = "http://config.example/updata";
    // 评价页面和微博页面
    public static string PJURL = "http://config.example/review";
    public static string WBURL = "http://config.example/weibo";
    public static bool isDbug;
    public static bool storeInitOk;
    /// <summary>
    /// The mini-game whose pass is being bought, and its puzzle.
    /// </summary>
    public static int xiaoGame;
    public static Transform xiaoGameTR;

    private static GameManager Instance;
    private GameObject waitingOBJ;

    public static GameManager GetInstance()
    {
        if (Instance == null)
        {
            GameObject g = new GameObject("GameManager");
            Instance = g.AddComponent(typeof(GameManager)) as GameManager;
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<GameTIshi>();
        gameObject.AddComponent<WRText>();
    }

    public int getGoldCount()
    {
        return PlayerPrefs.GetInt("gold", 0);
    }

    /// <summary>
    /// Adds n to the saved gold and refreshes the home gold text when the home panel is open.
    /// </summary>
    public void setGoldCount(int n)
    {
        PlayerPrefs.SetInt("gold", getGoldCount() + n);
        PlayerPrefs.Save();
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }
    }

    /// <summary>
    /// Opens the waiting panel; it closes itself after the given seconds.
    /// </summary>
    public void showWaiting(float seconds)
    {
        closeWaiting();
        waitingOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/waiting", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        timerManager.GetInstance().addTimer(seconds, waitingOver, waitingOBJ);
    }

    void waitingOver(int id, object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null)
        {
            Destroy(go);
        }
    }

    public void closeWaiting()
    {
        if (waitingOBJ != null)
        {
            Destroy(waitingOBJ);
            waitingOBJ = null;
        }
    }

    public void showMessage(string title, string text)
    {
        GameObject go = PanelManager.GetInstance().LoadOther("Prefabs/public/messagePanel", GameObject.Find("Canvas_ui/Root").transform) as GameObject;
        go.transform.Find("root/message1").GetComponent<Text>().text = title;
        go.transform.Find("root/message").GetComponent<Text>().text = text;
    }

    public void showTip(int id)
    {
        if (ShowText.instance != null)
        {
            ShowText.instance.showText(GameTIshi.getInfo(id));
        }
    }

    /// <summary>
    /// 去广告
    /// </summary>
    public void showStore()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/adTip", GameObject.Find("Canvas_ui/Root").transform);
    }

    public static void BuyAD()
    {
        GetInstance().showWaiting(30);
        PurchaseManager.GetInstance().Buyproduct(PurchaseManager.ADS);
    }

    /// <summary>
    /// Shows the hints when all tips or this level's tips are owned, else buys this level's tips.
    /// </summary>
    public void reqHelp()
    {
        if (PlayerPrefs.GetInt("allTip", 0) == 1 || PlayerPrefs.GetInt("allTips" + cur_level, 0) == 1)
        {
            Buyhelp();
        }
        else
        {
            showWaiting(30);
            PurchaseManager.GetInstance().Buyproduct(PurchaseManager.GetProductName(cur_level));
        }
    }

    public void Buyhelp()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
    }

    public void RestoreAds()
    {
        ad_script.GetInstance().hiedBanner();
    }

    /// <summary>
    /// Level 7 bought: enters it through the loading scene.
    /// </summary>
    public void BuylevelUnlock()
    {
        cur_level = 7;
        Application.LoadLevelAsync("loading");
    }

    public void Failed()
    {
        closeWaiting();
        showMessage("Failed", "Purchase failed");
    }

    public void moGame()
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/moreGamePanel", GameObject.Find("Canvas_ui/Root").transform);
    }

    public void goToPJ()
    {
        Application.OpenURL(PJURL);
    }

    public void goToWB()
    {
        Application.OpenURL(WBURL);
    }

    public int GetCurScene()
    {
        if (gameSceneManager.instance == null)
        {
            return 0;
        }
        return gameSceneManager.instance.curScene;
    }

    public void SetIsPassOver_7()
    {
        PlayerPrefs.SetInt("isPassOver_7", 1);
        PlayerPrefs.Save();
    }
}
