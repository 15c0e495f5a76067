/*
 * Drives a home-screen UI overlay. Awake looks up child transforms by path and routes each button
 * to Click, which plays a click sound and then acts on whichever transform was pressed. Rows in a
 * scrolling item list under itemRoot are added one at a time by initAddItem, or rebuilt all at
 * once by intItemList from gameSceneManager.instance.itemList, and deleItem removes them;
 * itemCount sets the content height and whether scrolling is on. GetItem stores a picked-up item,
 * animates a copy toward the panel and then passes the name to gameSceneManager. Selecting a row
 * highlights it and, through hasEvent, opens a panel chosen by item name and current level, after
 * closing the other open panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class HomeuiManager : MonoBehaviour
{
    /// <summary>
    /// Row count kept by initAddItem and deleItem. It sets the list height and also places the
    /// flying item in onOver1. initItemRoot and intItemList leave it unchanged.
    /// </summary>
    public int itemCount;
    Transform btn_help;
    Transform btn_home;
    Transform btn_dianzan;

    Transform btn_moreGame;
    Transform Gold;
    Transform itemRoot;
    Transform itemRootShow;
    Transform Magnifier;
    Transform itemClone;
    Transform addGoldRoot;
    Transform setting_btn;
    Transform root;
    Transform vedio_btn;
    Transform removeAD_btn;

    Transform root2;
    Transform voice_btn;
    Transform shouHui_btn;
    Transform huiquBtn;
    public Transform beibao;
    public Transform openBeibao;
    ArrayList DontDestoryInventoryItems=new ArrayList();
    bool isShowSetting;
    float showTime;
    /// <summary>
    /// Static handle assigned in Awake; if several copies awake, the last one wins.
    /// </summary>
    public static HomeuiManager instance;
    void Awake()
    {
        instance = this;
        isShowSetting = true;
        itemCount = 0;
        showTime = 0;
        // Transform.Find returns null for a path that is absent, so a renamed child breaks the
        // lookups and the AddOnEvent calls that depend on it.
        root = transform.Find("mask/root");
        root2 = transform.Find("mask/root2");
        setting_btn = transform.Find("Button_setting");
        btn_help = transform.Find("Button_help");
        btn_home = transform.Find("mask/root/Button_home");
        btn_dianzan = transform.Find("mask/root/Button_dianzan");
        btn_moreGame = transform.Find("mask/root2/more_game");
        Gold = transform.Find("mask/root/Button_Gold");
        itemRoot = transform.Find("itemRoot/root/Viewport/root");
        itemRootShow = transform.Find("itemRoot");
        huiquBtn = itemRootShow.Find("huiqu");
        itemClone = transform.Find("item");
        // Same path as Gold, so both fields hold the same transform; only addGoldRoot is wired to
        // Click.
        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");

        voice_btn= transform.Find("mask/root2/Button_voice");

        shouHui_btn = transform.Find("mask/root/shouqi");
        // Every button, including the public beibao and openBeibao set outside Awake, goes to the
        // single Click handler, which tells them apart by reference.
        NewEventInterface.AddOnEvent(shouHui_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_help, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_home, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_dianzan, Click, "onClick");
        NewEventInterface.AddOnEvent(btn_moreGame, Click, "onClick");
        NewEventInterface.AddOnEvent(addGoldRoot, Click, "onClick");
        NewEventInterface.AddOnEvent(setting_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(vedio_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");

        NewEventInterface.AddOnEvent(voice_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(beibao, Click, "onClick");
        NewEventInterface.AddOnEvent(openBeibao, Click, "onClick");
        NewEventInterface.AddOnEvent(huiquBtn, Click, "onClick");
    }

    /// <summary>
    /// Slides root out to x = -550 and root2 to y = 338. The settings button reappears only in
    /// showBtn, which runs when root's tween is killed; DOTween also kills a tween when it
    /// finishes.
    /// </summary>
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(338, 0.5f);
    }

    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles the item panel based on its active state. If it is shown, it slides to x = 655,
    /// hides huiquBtn at once, and is deactivated in heid1 after the tween. If it is hidden, it is
    /// activated first so it can animate, beibao is swapped for openBeibao, and it slides to x =
    /// 524, after which show1 reveals huiquBtn.
    /// </summary>
    void showInventory()
    {
        if (itemRootShow.gameObject.activeSelf)
        {
            itemRootShow.DOLocalMoveX(655, 0.5f).OnKill(heid1);
            huiquBtn.gameObject.SetActive(false);
        }
        else
        {
            itemRootShow.gameObject.SetActive(true);
            beibao.gameObject.SetActive(false);
            openBeibao.gameObject.SetActive(true);
            itemRootShow.DOLocalMoveX(524, 0.5f).OnKill(show1);
        }
    }

    /// <summary>
    /// Completion step of closing: puts beibao and openBeibao back into the closed-panel state.
    /// </summary>
    void heid1()
    {
        itemRootShow.gameObject.SetActive(false);
        beibao.gameObject.SetActive(true);
        openBeibao.gameObject.SetActive(false);
    }

    void show1()
    {
        huiquBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Compares the pressed transform by reference against the fields from Awake, in order. A
    /// transform that matches none still plays the sound and does nothing else.
    /// </summary>
    public void Click(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // With no ad_script instance, the home button does nothing at all, not even the scene
            // load.
            if (ad_script.instance == null)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            GameManager.cur_level = 122;
            Application.LoadLevelAsync("loading");
        }
        else if (tr == btn_dianzan)
        {
            showTime = 0;
            GameManager.GetInstance().goToPJ();
        }
        else if (tr == btn_moreGame)
        {
            GameManager.GetInstance().moGame();
        }
        else if (tr == removeAD_btn)
        {
            GameManager.BuyAD();
        }
        else if (tr == beibao|| tr == huiquBtn|| tr == openBeibao)
        {
            showInventory();
        }
        else if (tr == addGoldRoot)
        {
            showTime = 0;
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == voice_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/voicePanel", transform);
        }
        else if (tr == setting_btn)
        {
            // Reverse of hideSetting: hides the settings button and slides root to x = -35 and
            // root2 to y = 71.
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-35, 0.5f);
            root2.DOLocalMoveY(71, 0.5f);
            isShowSetting = true;
            showTime = 0;
        }
        else if (tr == vedio_btn)
        {
            // Loads the same panel as the gold button, under this transform.
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);

        }
        else if (tr == shouHui_btn)
        {
            hideSetting();

        }
    }

    /// <summary>
    /// Appends the name to the scene's item list, clones the row template itemClone under itemRoot
    /// and gives the clone that name, which deleItem's itemRoot.Find and selectItem's tr.name rely
    /// on. The icon path is item + cur_level + / + name; for example, level 4 with L4_zhen gives
    /// item4/L4_zhen. A missing sprite falls back to default.
    /// </summary>
    public void initAddItem(string itemName)
    {
        gameSceneManager.instance.itemList.Add(itemName);
        Transform item = Instantiate(itemClone);
        item.SetParent(itemRoot, false);
        item.gameObject.SetActive(true);
        string path = "item" + GameManager.cur_level + "/";
        Sprite sp = Resources.Load(path + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        itemCount++;
        item.name = itemName;
        GameObject obj = item.Find("daoju").gameObject;
        obj.GetComponent<Image>().sprite = sp;
        // Rows use the ButtononClick event name, unlike the onClick buttons, and all of them go to
        // selectItem.
        NewEventInterface.AddOnEvent(item, selectItem, "ButtononClick");
        obj.SetActive(true);
        // Scrolling turns on only at five rows or more; four rows stay fixed. childCount already
        // includes the row just added.
        if (itemRoot.childCount < 5)
        {
            // itemRoot sits at itemRoot/root/Viewport/root, so two parents up is the object that
            // holds the ScrollRect.
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }

        // Content height is 94 per row plus 10; for example, 3 rows give 3 * 94 + 10 = 292.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (itemCount * 94) + 10);

    }

    public void addItem(string itemName)
    {
        initAddItem(itemName);

    }

    /// <summary>
    /// itemCount drops first. useDontDestoryInventory is tried only when useInventory returns
    /// false, which covers both stores GetItem can save to. The row is found by name, so the name
    /// must match one set by initAddItem or intItemList.
    /// </summary>
    public void deleItem(string itemName)
    {
        itemCount--;
        if (!GameInfoDataManager.GetInstance().useInventory(itemName, 10000))
        {
            if (!GameInfoDataManager.GetInstance().useDontDestoryInventory(itemName))
            {
                print("存储数据里没有找到该道具！！！");
            }
        }
        DestroyObject(itemRoot.Find(itemName).gameObject);
        // Destroy is deferred to the end of the frame, so the rows are counted by itemCount.
        if (itemCount < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
            // With scrolling off, the content snaps back to y = 0 so a list that was scrolled does
            // not stay offset.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0, 0);
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        // Height uses the count after the decrement; 5 rows minus one gives 4 * 94 + 10 = 386.
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (itemCount * 94) + 10);
    }

    public void updataItemList()
    {
        intItemList();
    }

    /// <summary>
    /// Clears every row and creates item_count blank rows from the template, which intItemList then
    /// names and fills.
    /// </summary>
    public void initItemRoot(int item_count)
    {
        // Runs backward so that unparenting a child does not shift the indices still to visit.
        // Unparenting before Destroy empties itemRoot right away, so the new rows start at index 0
        // for intItemList's GetChild(i).
        for (int i = itemRoot.childCount - 1; i >= 0; i--)
        {
            Transform child = itemRoot.GetChild(i);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
        // Uses the requested count with the same five-row threshold as initAddItem.
        if (item_count < 5)
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = false;
        }
        else
        {
            itemRoot.parent.parent.gameObject.GetComponent<ScrollRect>().enabled = true;
        }
        for (int i = 0; i < item_count; i++)
        {
            Transform item = Instantiate(itemClone);
            item.SetParent(itemRoot, false);
            item.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (item_count * 94) + 10);
    }

    /// <summary>
    /// Clears the Image_jihuo highlight on every row; this is the same loop selectItem runs before
    /// it highlights one.
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        int count = itemRoot.childCount;
        for (int i = 0; i < count; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the rows from the scene's item list. As in initAddItem, a missing sprite gets the
    /// default icon.
    /// </summary>
    void intItemList()
    {
        List<string> itemList = gameSceneManager.instance.itemList;
        initItemRoot(itemList.Count);
        for (int i = 0; i < itemList.Count; i++)
        {
            string path = "item" + GameManager.cur_level + "/";
            Sprite sp = Resources.Load(path + itemList[i], typeof(Sprite)) as Sprite;
            if (sp == null)
            {
                print(itemList[i]);
                print("没有找到资源");
                sp = Resources.Load("default", typeof(Sprite)) as Sprite;
            }
            // Row i takes list entry i's name, so row order follows list order and deleItem and
            // selectItem can find rows by name.
            itemRoot.GetChild(i).name = itemList[i];
            GameObject obj = itemRoot.GetChild(i).Find("daoju").gameObject;
            obj.GetComponent<Image>().sprite = sp;
            // Blank rows from initItemRoot get the same selectItem handler as rows from
            // initAddItem.
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Clears every highlight, then highlights the pressed row. A row named exactly item is treated
    /// as empty: its highlight is removed again and the scene gets null. Any other row is passed to
    /// onSelectItem, and its name to hasEvent.
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int count = itemRoot.childCount;
        for (int i = 0; i < count; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);
        }
        if (tr != null)
        {
            tr.Find("Image_jihuo").gameObject.SetActive(true);
            if (tr.name == "item")
            {
                tr.Find("Image_jihuo").gameObject.SetActive(false);
                gameSceneManager.instance.onSelectItem(null);
                return;
            }
        }
        gameSceneManager.instance.onSelectItem(tr.gameObject);
        hasEvent(tr.name);
    }

    /// <summary>
    /// Saves the name with 10000 to the store picked by dontDestoryItemByLoad. It then clones the
    /// given object in place, moves the copy under this UI while keeping its world position, and
    /// tweens it to local origin while scaling it to 2. The object passed in is left as is; only
    /// the clone animates.
    /// </summary>
    public void GetItem(Transform item, string itemName,bool dontDestoryItemByLoad=false)
    {
        if(dontDestoryItemByLoad)
        {
            GameInfoDataManager.GetInstance().saveDontDestoryInventory(itemName, 10000);
        }else
        {
            GameInfoDataManager.GetInstance().saveInventory(itemName, 10000);
        }
        
        GameObject newItem = Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = newItem.transform;
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        // The lambda captures the clone, since item was reassigned above. onOver1 runs when the
        // scale tween finishes or is killed.
        item.DOScale(2, 0.5f).OnKill(() => { onOver1(item, itemName); });
    }

    /// <summary>
    /// Second stage: shrinks the clone to 0 and moves it to beibao's x. With the panel open, y is
    /// 100 - (itemCount - 1) * 100, so counts 1, 2 and 3 give 100, 0 and -100; from 4 up, y is
    /// fixed at -163. With the panel closed, the clone flies to beibao's own position.
    /// </summary>
    void onOver1(Transform item, string itemName)
    {
        item.DOScale(0, 0.5f).OnKill(() => { onOver2(item, itemName); });
        if (itemRootShow.gameObject.activeSelf)
        {
            if (itemCount < 4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - ((itemCount - 1) * 100), 0), 0.5f);
            }
            else
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, -163, 0), 0.5f);
            }
        }
        else
        {
            item.DOLocalMove(beibao.transform.localPosition, 0.5f);
        }
    }

    /// <summary>
    /// Final stage after the shrink. gameSceneManager hears about the item only here, after both
    /// 0.5 s tweens, for about one second in all.
    /// </summary>
    void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }

    /// <summary>
    /// Panel for any item whose name contains zhi, loaded through PanelManager rather than
    /// showPanel.
    /// </summary>
    public GameObject zhiOBJ;

    /// <summary>
    /// Slots for panels opened per level. A slot is reused across levels; for example, showOBJ1
    /// holds Event_lazhu on level 1 and Event_tieSui on level 5.
    /// </summary>
    public GameObject showOBJ1;
    public GameObject showOBJ2;
    public GameObject showOBJ3;
    public GameObject showOBJ4;
    public GameObject showOBJ5;
    public GameObject showOBJ6;
    public GameObject showOBJ7;
    public GameObject showOBJ8;
    public GameObject showOBJ9;
    public GameObject showOBJ10;

    /// <summary>
    /// Runs two checks in sequence: any name containing zhi opens the zhi panel on every level, and
    /// the level switch may then open a level panel as well. Level 3 and every level not listed
    /// have no handler.
    /// </summary>
    void hasEvent(string name)
    {
        if (name.Contains("zhi"))
        {
            closePanel(zhiOBJ);
            // A panel is loaded again only when its slot is empty or the panel is inactive. An
            // already visible one is reused and just sent show.
            if (zhiOBJ == null || !zhiOBJ.gameObject.activeSelf)
            {
                zhiOBJ = PanelManager.GetInstance().Load(string.Empty, "Event_zhi") as GameObject;
            }
            zhiOBJ.SendMessage("show");
        }
        switch (GameManager.cur_level)
        {
            case 1:
                doScene1Event(name);
                break;
            case 2:
                doScene2Event(name);
                break;
            case 4:
                doScene4Event(name);
                break;
            case 5:
                doScene5Event(name);
                break;
            case 6:
                doScene6Event(name);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For each tracked panel that exists, is active and is not selfobj, calls lastPanel(false,
    /// false) once; two such panels open means two calls. Unity's bool conversion treats a
    /// destroyed panel as absent.
    /// </summary>
    void closePanel( GameObject selfobj)
    {
        if (zhiOBJ&& zhiOBJ.gameObject.activeSelf&&selfobj!= zhiOBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ1&&showOBJ1.gameObject.activeSelf&&  selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false,false);
        }
        if (showOBJ2 &&showOBJ2.gameObject.activeSelf&& selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ3 &&showOBJ3.gameObject.activeSelf&& selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ4 &&showOBJ4.gameObject.activeSelf&& selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ5 &&showOBJ5.gameObject.activeSelf&& selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ6 &&showOBJ6.gameObject.activeSelf&& selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ7 &&showOBJ7.gameObject.activeSelf&& selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ8 &&showOBJ8.gameObject.activeSelf&& selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ9 &&showOBJ9.gameObject.activeSelf&& selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ10&&showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
    }

    /// <summary>
    /// Exact name matches map to fixed panel names, and closePanel runs first so only the chosen
    /// panel stays open. Unlike level 5, no show message is sent.
    /// </summary>
    void doScene1Event(string name)
    {
        if (name == "L1_lazhu")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                  showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
               
            }
        }
        else if (name == "L1_baise")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                 showOBJ2 = gameSceneManager.instance.showPanel("Event_baise");
            }
        }
    }

    /// <summary>
    /// Three items use three separate slots, showOBJ1 to showOBJ3.
    /// </summary>
    void doScene4Event(string name)
    {
        if (name == "L4_lazhu")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                  showOBJ1 = gameSceneManager.instance.showPanel("Event_lazhu");
            }
        }
        else if (name == "L4_kongKFH")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                 showOBJ2 = gameSceneManager.instance.showPanel("Event_kongKFH");
            }


        }
        else if (name == "L4_zhen")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || !showOBJ3.gameObject.activeSelf)
            {
                 showOBJ3 = gameSceneManager.instance.showPanel("Event_zhen");
            }


        }

    }

    /// <summary>
    /// Here the row name and the panel name differ: L2_fangka opens Event_shoubiao.
    /// </summary>
    void doScene2Event(string name)
    {
        if (name == "L2_fangka")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                 showOBJ1 = gameSceneManager.instance.showPanel("Event_shoubiao");
            }

        }
        else if (name == "L2_xiangji")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                 showOBJ2 = gameSceneManager.instance.showPanel("Event_xiangji");
            }

        }


    }

    /// <summary>
    /// Matches with Contains, so any name that includes L5_suiTie qualifies, and it sends show even
    /// when the panel was already open.
    /// </summary>
    void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                  showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui");
            }
            showOBJ1.SendMessage("show");
        }
    }

    /// <summary>
    /// Same pattern as level 1, with one slot per item name.
    /// </summary>
    void doScene6Event(string name)
    {
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || !showOBJ1.gameObject.activeSelf)
            {
                  showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi");
            }

        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || !showOBJ2.gameObject.activeSelf)
            {
                 showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma");
            }


        }

    }
}
