/*
 * Runs an in-game UI layer: Awake looks up its buttons by path and routes every click through
 * Click, while Update slides the settings bars (root and root2) away with DOTween after a
 * countdown. It also keeps a scrollable list of item slots under itemRoot. Items arrive through
 * GetItem, which stores them in SQLManager and, when given a source Transform, animates a copy
 * into the inventory before handing the name to gameSceneManager. Items are placed with
 * initAddItem and removed with deleItem, which keep itemCount and itemListName in step with the
 * slot children. Selecting a slot highlights it, informs gameSceneManager and opens a per-level
 * event panel chosen by the item's name, with closePanel first closing any other tracked panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class uiManager : MonoBehaviour
{
    /// <summary>
    /// Most of these are found by path under this transform in Awake. beibao and openBeibao are not
    /// among them, so they have to be assigned in the Inspector before Awake registers them and
    /// showInventory toggles them.
    /// </summary>
    Transform btn_help, btn_home, btn_dianzan, btn_moreGame, Gold, itemRoot, itemRootShow, Magnifier, itemClone, addGoldRoot, setting_btn, root, vedio_btn, removeAD_btn, root2, voice_btn, shouHui_btn, huiquBtn, chenjiu_btn;
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened uiManager.
    /// </summary>
    public static uiManager instance;
    /// <summary>
    /// Counts items placed by initAddItem minus those removed by deleItem, and picks both the slot
    /// index and the list height. initItemRoot and intItemList rebuild the slots without changing
    /// it.
    /// </summary>
    public int itemCount;
    bool isShowSetting;
    float showTime;
    /// <summary>
    /// Cached event-panel instances. The level handlers reuse the same slot numbers from level to
    /// level, so showOBJ1 holds a different panel in each level. zhi1OBJ, showOBJ9, showOBJ10 and
    /// the commonOBJ fields are only read in this class, inside closePanel.
    /// </summary>
    public GameObject showOBJ1, showOBJ2, showOBJ3, showOBJ4, showOBJ5, showOBJ6, showOBJ7, showOBJ8, showOBJ9, showOBJ10, zhiOBJ, zhi1OBJ;
    public GameObject commonOBJ1, commonOBJ2, commonOBJ3, commonOBJ4;
    ArrayList DontDestoryInventoryItems = new ArrayList();
    public Transform beibao, openBeibao, lookBtn;
    /// <summary>
    /// Item names in the order they were added. Add does not check for duplicates, and Remove drops
    /// only the first match. deleItem redraws the slots from this list when there are six or fewer
    /// slot children.
    /// </summary>
    public ArrayList itemListName = new ArrayList();
    private void Awake()
    {
        instance = this;
        isShowSetting = true;
        itemCount = 0;
        // Starting at 8.5 with isShowSetting true means Update hides the settings bars about 1.5
        // seconds after the scene opens (10 - 8.5), instead of waiting a full 10 seconds.
        showTime = 8.5f;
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
        // huiquBtn is looked up under itemRootShow, so the itemRoot object must exist before this
        // line.
        huiquBtn = itemRootShow.Find("huiqu");
        chenjiu_btn = transform.Find("mask/root2/chenjiu");
        // Template for extra slots: initAddItem clones it once the first six slots are used, and
        // initItemRoot clones it for every slot.
        itemClone = transform.Find("item");
        lookBtn = transform.Find("look");

        addGoldRoot = transform.Find("mask/root/Button_Gold");
        vedio_btn = transform.Find("Button_vedio/Button");
        removeAD_btn = transform.Find("mask/root/Button_removeAD");
        voice_btn = transform.Find("mask/root2/Button_voice");
        shouHui_btn = transform.Find("mask/root/shouqi");
        // Every registered Transform shares Click, which tells them apart by comparing the sender
        // with these fields. A new button needs both a registration here and a branch in Click.
        NewEventInterface.AddOnEvent(lookBtn, Click, "onClick");
        NewEventInterface.AddOnEvent(chenjiu_btn, Click, "onClick");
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
        // The gold label is written once here from GameManager. Nothing else in this class
        // refreshes it.
        transform.Find("mask/root/Button_Gold/Text").GetComponent<Text>().text = "X" + GameManager.GetInstance().getGoldCount();
        // On level 0 the settings, help and video controls are hidden. Update also returns early
        // on level 0, so the auto-hide countdown never runs there.
        if (GameManager.cur_level == 0)
        {
            setting_btn.gameObject.SetActive(false);
            root.gameObject.SetActive(false);
            root2.gameObject.SetActive(false);
            btn_help.gameObject.SetActive(false);
            transform.Find("Button_vedio").gameObject.SetActive(false);
        }
        if (GameManager.cur_level == 1)
        {
            // GetInt returns the default 300 when the key is missing, so the "time" object is
            // shown only when a stored value other than 300 exists.
            if (PlayerPrefs.GetInt("g1_showDJS", 300) != 300)
            {
                transform.Find("time").gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Skips level 0 and 122 (the value btn_home sets before leaving). Otherwise it adds frame time
    /// while the bars are shown and hides them once 10 seconds have passed. Clicks on btn_dianzan,
    /// addGoldRoot and setting_btn reset showTime to 0 and so restart the full 10 seconds.
    /// </summary>
    private void Update()
    {

        if (GameManager.cur_level == 122 || GameManager.cur_level == 0)
        {
            return;
        }
        if (isShowSetting)
        {
            showTime += Time.deltaTime;
            if (showTime >= 10)
            {
                hideSetting();
            }
        }
    }
    /// <summary>
    /// Clearing isShowSetting first stops Update from calling this again on every following frame.
    /// Moves root to x -550 and root2 to y 388 over half a second.
    /// </summary>
    void hideSetting()
    {
        isShowSetting = false;
        showTime = 0;
        // showBtn runs from OnKill. DOTween fires that when the tween finishes (tweens auto-kill
        // by default) or is killed early, so setting_btn reappears only after root has moved away.
        root.DOLocalMoveX(-550, 0.5f).OnKill(showBtn);
        root2.DOLocalMoveY(388, 0.5f);
    }
    void showBtn()
    {
        setting_btn.gameObject.SetActive(true);
    }
    /// <summary>
    /// Toggles the inventory panel according to whether it is active. Closing slides it to x 655
    /// and hides huiquBtn at once, and heid1 deactivates the panel when the slide ends. Opening
    /// activates it, swaps beibao for openBeibao, slides it to x 524, and shows huiquBtn when that
    /// slide ends.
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
    /// End of the close slide: deactivates the panel and swaps openBeibao back to beibao.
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
    public void Click(Transform tr)
    {
        // The click sound plays before dispatch, so it plays even when a branch returns early,
        // such as btn_home with no ad_script instance.
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        if (tr == btn_help)
        {
            GameManager.GetInstance().reqHelp();
        }
        else if (tr == btn_home)
        {
            // When ad_script.instance is null, the home button does nothing beyond the click
            // sound.
            if (ad_script.instance == null)
            {
                return;
            }
            ad_script.GetInstance().hiedBanner();
            // Set before the async load so that Update stops the settings countdown while the
            // "loading" scene is coming in.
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
            GameManager.GetInstance().showStore();
        }
        else if (tr == beibao || tr == huiquBtn || tr == openBeibao)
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
            // Reverses hideSetting: hides the settings button, moves the bars back to x -43 and y
            // 49, and restarts the countdown from 0, so they hide again 10 seconds later.
            setting_btn.gameObject.SetActive(false);
            root.DOLocalMoveX(-43, 0.5f);
            root2.DOLocalMoveY(49, 0.5f);
            isShowSetting = true;
            showTime = 0;
        }
        else if (tr == vedio_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/ADPanel", transform);
        }
        else if (tr == shouHui_btn)
        {
            hideSetting();
        }
        else if (tr == lookBtn)
        {
            // Uses the name of the object gameSceneManager reports as selected to choose the look
            // panel.
            showLookItem(gameSceneManager.instance.GetSelectOBJ().name);
        }
        else if (tr == chenjiu_btn)
        {
            PanelManager.GetInstance().LoadOther("Prefabs/public/CJPanel", transform);
        }


    }
    /// <summary>
    /// Blanks every slot without destroying it: hides the icon and highlight, clears the Button's
    /// onClick listeners, and renames it "item", the name selectItem treats as an empty slot.
    /// deleItem calls this before redrawing, so slots left over after compaction show nothing.
    /// </summary>
    void deleImage()
    {
        for (int i = 0; i < itemRoot.childCount; i++)
        {
            Transform n = itemRoot.GetChild(i);
            n.Find("daoju").gameObject.SetActive(false);
            n.Find("Image_jihuo").gameObject.SetActive(false);
            n.GetComponent<Button>().onClick.RemoveAllListeners();
            n.name = "item";
        }
    }
    /// <summary>
    /// 初始化增加物品
    /// </summary>
    public void initAddItem(string itemName)
    {
        // itemCount is increased first, so it is the 1-based position of the new item. The first
        // six items fill existing children 0–5; for example, the fourth item goes into child 3.
        // The seventh and later items each get a fresh clone of itemClone added at the end.
        itemCount += 1;
        itemListName.Add(itemName);
        Transform item;
        if (itemCount <= 6)
        {
            item = itemRoot.GetChild(itemCount - 1);
        }
        else
        {
            item = GameObject.Instantiate(itemClone);
            item.SetParent(itemRoot, false);
            item.gameObject.SetActive(true);
        }
        // Icons are looked up per level. With cur_level 3 and "g3_yaoshui" the path is
        // "item3/g3_yaoshui"; if no sprite loads, the "default" sprite is used instead.
        string localPath = "item" + GameManager.cur_level + "/";
        Sprite sp = Resources.Load(localPath + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            MonoBehaviour.print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        // The slot takes the item's name. selectItem, deleItem and hasEvent all identify the item
        // by this name.
        item.name = itemName;
        GameObject obj = item.Find("daoju").gameObject;
        obj.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(item, selectItem, "ButtononClick");
        obj.SetActive(true);

        // Content height is 94 per row plus 10. With up to six slot children it stays at six rows
        // (94*6+10 = 574). Beyond that it follows itemCount, so 9 items give 94*9+10 = 856.
        int count = 0;
        if (itemRoot.childCount < 7)
        {
            count = 6;
        }
        else
        {
            count = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * count + 10);
    }

    /// <summary>
    /// 增加物品
    /// </summary>
    public void addItem(string itemName)
    {
        // Thin wrapper that places the item exactly as initAddItem does.
        initAddItem(itemName);
    }
    /// <summary>
    /// 删除物品
    /// </summary>
    public void deleItem(string itemName)
    {
        // Names not in itemListName are logged and ignored. After that, SQLManager.UseItem has to
        // return true; otherwise the slots, the list and itemCount all stay unchanged.
        if (!itemListName.Contains(itemName))
        {
            MonoBehaviour.print("没有该道具--" + itemName);
            return;
        }
        if (!SQLManager.GetInstance().UseItem(itemName))
        {
            return;
        }
        itemCount -= 1;
        itemListName.Remove(itemName);
        // With only the fixed slots present, the remaining names are redrawn from slot 0 so no gap
        // is left. For example, removing b from [a, b, c] puts a in slot 0 and c in slot 1, and
        // leaves slot 2 blank.
        if (itemRoot.childCount < 7)
        {
            deleImage();
            for (int i = 0; i < itemListName.Count; i++)
            {
                addItem1((string)itemListName[i], i);
            }
        }
        else
        {
            // With cloned slots present, the first child carrying the name is removed.
            // DestroyImmediate takes it out of the hierarchy at once, so the childCount check
            // below already sees the smaller count; a deferred Destroy would not.
            for (int i = 0; i < itemRoot.childCount; i++)
            {
                if (itemRoot.GetChild(i).name == itemName)
                {
                    GameObject.DestroyImmediate(itemRoot.GetChild(i).gameObject);
                    break;
                }
            }

        }
        int count = 0;
        if (itemRoot.childCount < 7)
        {
            count = 6;
            // When the list drops back to six rows, the content's y position is reset to 0 so the
            // list is not left scrolled past its new, shorter height.
            itemRoot.localPosition = new Vector3(itemRoot.localPosition.x, 0);
        }
        else
        {
            count = itemCount;
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * count + 10);
        // After any removal the look button is hidden, so it no longer points at an item that may
        // be gone.
        heidLookItem();
    }

    /// <summary>
    /// Places a name into the slot at a given index, used by deleItem's redraw in list order.
    /// Indexes 0–5 reuse the fixed children. Icon lookup, renaming and event registration match
    /// initAddItem, but itemCount is not changed here.
    /// </summary>
    void addItem1(string itemName, int index)
    {

        Transform item;
        if (index < 6)
        {
            item = itemRoot.GetChild(index);
        }
        else
        {
            if (itemRoot.GetChild(index) == null)
            {
                item = GameObject.Instantiate(itemClone);
                item.SetParent(itemRoot, false);
                item.gameObject.SetActive(true);
            }
            else
            {
                item = itemRoot.GetChild(index);
            }

        }
        string localPath = "item" + GameManager.cur_level + "/";
        Sprite sp = Resources.Load(localPath + itemName, typeof(Sprite)) as Sprite;
        if (sp == null)
        {
            MonoBehaviour.print("没有找到资源,已经加载默认图标，请检查！！！" + itemName);
            sp = Resources.Load("default", typeof(Sprite)) as Sprite;
        }
        item.name = itemName;
        GameObject obj = item.Find("daoju").gameObject;
        obj.GetComponent<Image>().sprite = sp;
        NewEventInterface.AddOnEvent(item, selectItem, "ButtononClick");
        obj.SetActive(true);
    }

    /// <summary>
    /// 更新背包
    /// </summary>
    public void updataItemList()
    {
        // Rebuilds the slots from gameSceneManager's list rather than from itemListName.
        intItemList();
    }
    /// <summary>
    /// 初始化背包
    /// </summary>
    public void initItemRoot(int item_count)
    {
        // Unparented before Destroy, so the new slots start at index 0.
        for (int i = itemRoot.childCount - 1; i >= 0; i--)
        {
            Transform child = itemRoot.GetChild(i);
            child.SetParent(null);
            Destroy(child.gameObject);
        }
        int count = 0;
        if (item_count < 7)
        {
            count = 6;
        }
        else
        {
            count = item_count;
        }
        for (int i = 0; i < item_count; i++)
        {
            Transform item = GameObject.Instantiate(itemClone);
            item.SetParent(itemRoot, false);
            item.gameObject.SetActive(true);
        }
        itemRoot.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 94 * count + 10);
    }
    /// <summary>
    /// 清除被选中状态
    /// </summary>
    public void clearSeleObj(GameObject go)
    {
        int rootCount = itemRoot.childCount;
        for (int i = 0; i < rootCount; i++)
        {
            itemRoot.GetChild(i).Find("Image_jihuo").gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// 初始化背包
    /// </summary>
    void intItemList()
    {
        // Slot i gets list[i] with that level's icon or the "default" fallback. Because
        // initItemRoot made exactly list.Count slots just before, GetChild(i) matches each entry.
        // itemCount and itemListName are left as they were.
        List<string> list = gameSceneManager.instance.itemList;
        initItemRoot(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            string localPath = "item" + GameManager.cur_level + "/";
            Sprite sp = Resources.Load(localPath + list[i], typeof(Sprite)) as Sprite;
            if (sp == null)
            {
                MonoBehaviour.print(list[i]);
                MonoBehaviour.print("没有找到资源");
                sp = Resources.Load("default", typeof(Sprite)) as Sprite;
            }

            itemRoot.GetChild(i).name = list[i];
            GameObject obj = itemRoot.GetChild(i).Find("daoju").gameObject;
            obj.GetComponent<Image>().sprite = sp;
            NewEventInterface.AddOnEvent(itemRoot.GetChild(i), selectItem, "ButtononClick");
            obj.SetActive(true);
        }
    }
    /// <summary>
    /// Clears every highlight and then highlights the clicked slot. A slot still named "item" is
    /// empty: its highlight is removed again and gameSceneManager is told that nothing is selected.
    /// Any other slot is passed on, opens its event panel through hasEvent, and shows its text.
    /// </summary>
    public void selectItem(Transform tr)
    {
        audioManager.GetInstance().PlaySoundEffect("music/lookItem");
        int rootCount = itemRoot.childCount;
        for (int i = 0; i < rootCount; i++)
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
        ShowText.instance.showText(tr.name);
    }
    /// <summary>
    /// Writes the item to SQLManager before anything else, so it is stored even when no animation
    /// follows. With no source Transform, the name goes straight to gameSceneManager.getItem.
    /// Otherwise a copy flies in and getItem runs only when that animation ends in onOver2.
    /// </summary>
    public void GetItem(Transform item, string itemName, bool dontDestoryItemByLoad = true)
    {
        SQLManager.GetInstance().AddItem(itemName, 1, 1);
        if (item == null)
        {
            gameSceneManager.instance.getItem(itemName);
            return;
        }
        // The copy is created at the source's position under the source's parent and then moved
        // under this transform with its world position kept, so it starts exactly where the scene
        // object is. The source itself is left alone.
        GameObject go = GameObject.Instantiate(item.gameObject, item.position, item.rotation, item.parent);
        item = go.transform;
        item.SetParent(transform, true);
        item.gameObject.SetActive(true);
        item.GetComponent<Image>().material = null;
        item.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
        // Moves to the local origin and grows to scale 2 over half a second; onOver1 starts when
        // the scale tween is killed.
        item.DOScale(2, 0.5f).OnKill(() =>
        {
            onOver1(item, itemName);
        });
    }
    /// <summary>
    /// Shrinks the copy to 0 while it moves toward beibao's x. With the inventory open, the target
    /// y depends on itemCount as read now, before onOver2 hands the item over: counts 1, 2 and 3
    /// give y 100, 0 and -100, and 4 or more give -163. With the inventory closed, the target is
    /// beibao's own position.
    /// </summary>
    private void onOver1(Transform item, string itemName)
    {
        item.DOScale(0, 0.5f).OnKill(() =>
        {
            onOver2(item, itemName);
        });
        if (itemRootShow.gameObject.activeSelf)
        {
            if (itemCount < 4)
            {
                item.DOLocalMove(new Vector3(beibao.transform.localPosition.x, 100 - (itemCount - 1) * 100f, 0), 0.5f);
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
    /// Hides and destroys the animated copy and hands the name to gameSceneManager.getItem; the
    /// slot itself is filled elsewhere.
    /// </summary>
    private void onOver2(Transform item, string itemName)
    {
        item.gameObject.SetActive(false);
        gameSceneManager.instance.getItem(itemName);
        DestroyObject(item.gameObject);
    }
    /// <summary>
    /// One look item loads its own panel from "ComonPanel/" into showOBJ7 and gets no "show"
    /// message. Every other name uses the shared "Event_Look" panel in showOBJ6, which is sent
    /// "show" even when it was already open.
    /// </summary>
    private void showLookItem(string name)
    {
        if (name != "g5_tuzi_LookItem")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || (!showOBJ6.gameObject.activeSelf))
            {
                showOBJ6 = (GameObject)PanelManager.GetInstance().Load(string.Empty, "Event_Look", false);
            }
            showOBJ6.SendMessage("show");
        }
        else
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || (!showOBJ7.gameObject.activeSelf))
            {
                showOBJ7 = (GameObject)PanelManager.GetInstance().Load("ComonPanel/", "Event_g5_tuzi_LookItem", false);
            }
        }

    }
    public void heidLookItem()
    {

        if (lookBtn.gameObject.activeSelf)
        {
            lookBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Names containing "_zhi" open the shared zhiOBJ panel whatever the level. Otherwise the name
    /// goes to the handler for cur_level 1–7, and other levels open nothing.
    /// </summary>
    private void hasEvent(string name)
    {
        if (name.Contains("_zhi"))
        {
            closePanel(zhiOBJ);
            if (zhiOBJ == null || (!zhiOBJ.gameObject.activeSelf))
            {
                zhiOBJ = (GameObject)PanelManager.GetInstance().Load(string.Empty, "Event_zhi", false);
            }
            zhiOBJ.SendMessage("show");
            return;
        }
        if (GameManager.cur_level == 1)
        {
            level1Event(name);
        }
        else if (GameManager.cur_level == 2)
        {
            level2Event(name);
        }
        else if (GameManager.cur_level == 3)
        {
            level3Event(name);
        }
        else if (GameManager.cur_level == 4)
        {
            level4Event(name);
        }
        else if (GameManager.cur_level == 5)
        {
            level5Event(name);
        }
        else if (GameManager.cur_level == 6)
        {
            level6Event(name);
        }
        else if (GameManager.cur_level == 7)
        {
            level7Event(name);
        }
    }

    /// <summary>
    /// Each branch follows the same pattern: close other tracked panels, then load the panel only
    /// if its cached slot is null or inactive. An open panel for the same item is therefore reused
    /// rather than loaded twice.
    /// </summary>
    private void level1Event(string name)
    {
        if (name == "g1_yuantong")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g1_yuantong", false);
            }
        }
        else if (name == "g1_riji1")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g1_riji1", false);
            }
        }
    }
    /// <summary>
    /// Both scissor names share one panel in showOBJ3, which is sent "show" on every selection. The
    /// other level 2 panels get no message.
    /// </summary>
    private void level2Event(string name)
    {
        if (name == "g2_daizi")
        {

            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g2_daizi", false);
            }
        }
        else if (name == "g2_goupen")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g2_goupen", false);
            }
        }
        else if (name == "g2_jiandao1" || name == "g2_jiandao2")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g2_jiandao", false);
            }
            showOBJ3.SendMessage("show");

        }
        else if (name == "g2_shupian")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g2_shupian", false);
            }
        }
    }
    /// <summary>
    /// Level 3 maps its four items onto showOBJ1 to showOBJ4 in order.
    /// </summary>
    private void level3Event(string name)
    {
        if (name == "g3_shucha")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g3_shucha", false);
            }
        }
        else if (name == "g3_shupian")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g3_shupian", false);
            }
        }
        else if (name == "g3_xiangjiaoguan")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g3_xiangjiaoguan", false);
            }
        }
        else if (name == "g3_yaoshui")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g3_yaoshui", false);
            }
        }
    }
    /// <summary>
    /// Level 4 uses eight slots, showOBJ1 to showOBJ8, one per item.
    /// </summary>
    private void level4Event(string name)
    {
        if (name == "g4_banzi")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g4_banzi", false);
            }
        }
        else if (name == "g4_beibao")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g4_beibao", false);
            }
        }
        else if (name == "g4_boliping")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g4_boliping", false);
            }
        }
        else if (name == "g4_dianzizhong")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g4_dianzizhong", false);
            }
        }
        else if (name == "g4_gongjubao")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || (!showOBJ5.gameObject.activeSelf))
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g4_gongjubao", false);
            }
        }
        else if (name == "g4_guantou")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || (!showOBJ6.gameObject.activeSelf))
            {
                showOBJ6 = gameSceneManager.instance.showPanel("Event_g4_guantou", false);
            }
        }
        else if (name == "g4_tishi")
        {
            closePanel(showOBJ7);
            if (showOBJ7 == null || (!showOBJ7.gameObject.activeSelf))
            {
                showOBJ7 = gameSceneManager.instance.showPanel("Event_g4_tishi", false);
            }
        }
        else if (name == "g4_tongquan")
        {
            closePanel(showOBJ8);
            if (showOBJ8 == null || (!showOBJ8.gameObject.activeSelf))
            {
                showOBJ8 = gameSceneManager.instance.showPanel("Event_g4_tongquan", false);
            }
        }
    }
    /// <summary>
    /// Level 5 maps its four items onto showOBJ1 to showOBJ4.
    /// </summary>
    private void level5Event(string name)
    {
        if (name == "g5_xiehe")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g5_xiehe", false);
            }
        }
        else if (name == "g5_xiezi2")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g5_xiezi2", false);
            }
        }
        else if (name == "g5_xinfen") 
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g5_xinfen", false);
            }
        }
        else if (name == "g5_xinjian") 
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g5_xinjian", false);
            }
        }
    }
    
    /// <summary>
    /// Level 6: the first five items open panels in showOBJ1 to showOBJ5. "g6_yao" opens no panel
    /// and starts a timed sequence instead.
    /// </summary>
    private void level6Event(string name)
    {
        if (name == "g6_box1")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g6_box1", false);
            }
        }
        else if (name == "g6_box2"  )
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g6_box2", false);
            }
        }
        else if (name == "g6_guanzi")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g6_guanzi", false);
            }
        }
        else if (name == "g6_jiuping")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g6_jiuping", false);
            }
        }
        else if (name == "g6_yaopin")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || (!showOBJ5.gameObject.activeSelf))
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g6_yaopin", false);
            }
        }
        else if (name == "g6_yao")
        {
            // Shows "showCY" under Canvas_ui/Root, schedules showFirstYao1 on a timer of 3, and
            // uses the item right away through gameSceneManager.
            PanelManager.GetInstance().LoadOther("Prefabs/public/showCY", GameObject.Find("Canvas_ui/Root").transform);
            timerManager.GetInstance().addTimer(3, showFirstYao1);
            gameSceneManager.instance.useItem(name, true);
        }
    }
    /// <summary>
    /// Second step of the g6_yao sequence: shows "firstEat" and schedules showFirstYao on another
    /// timer of 3.
    /// </summary>
    private void showFirstYao1(int id, object obj)
    {
        PanelManager.GetInstance().LoadOther("Prefabs/public/firstEat", GameObject.Find("Canvas_ui/Root").transform);
        timerManager.GetInstance().addTimer(3, showFirstYao);
    }
    private void showFirstYao(int id, object obj)
    {
        // These SQLManager entries are written before the scene panel lookup, so they are stored
        // even when GetPanel returns null below.
        SQLManager.GetInstance().addDontCanOpenName("17", 1, 6);
        SQLManager.GetInstance().addDontCanOpenName("17", 2, 6);
        SQLManager.GetInstance().addDontCanOpenName("17", 3, 6);
        SQLManager.GetInstance().addDontCanOpenName("17", 4, 6);
        SQLManager.GetInstance().addCanOpenName("15", 1, 6);
        SQLManager.GetInstance().addCanOpenName("15", 2, 6);
        SQLManager.GetInstance().addCanOpenName("15", 3, 6);
        SQLManager.GetInstance().addCanOpenName("15", 4, 6);
        SQLManager.GetInstance().addCanOpenName("13", 1, 6);

        // If the current "scene" panel is loaded, btn_15 is shown and btn_17 hidden there, and
        // btn_13 is shown only in scene 1. The game then switches to scene5 unless it is already
        // current.
        int scene = GameManager.GetInstance().GetCurScene();
        Transform panel = PanelManager.GetInstance().GetPanel("scene" + scene);
        if (panel != null)
        {
            panel.Find("btn_15").gameObject.SetActive(true);
            panel.Find("btn_17").gameObject.SetActive(false);
            if (scene == 1)
            {
                panel.Find("btn_13").gameObject.SetActive(true);
            }
        }
        if (scene != 5)
        {
            gameSceneManager.instance.showPanel("scene5", true);
        }
    }
    /// <summary>
    /// Level 7 maps its six items onto showOBJ1 to showOBJ6.
    /// </summary>
    private void level7Event(string name)
    {
        if (name == "g7_baobao")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_g7_baobao", false);
            }
        }
        else if (name == "g7_bingli")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_g7_bingli", false);
            }
        }
        else if (name == "g7_box1")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_g7_box1", false);
            }
        }
        else if (name == "g7_moshui")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_g7_moshui", false);
            }
        }
        else if (name == "g7_qiang1")
        {
            closePanel(showOBJ5);
            if (showOBJ5 == null || (!showOBJ5.gameObject.activeSelf))
            {
                showOBJ5 = gameSceneManager.instance.showPanel("Event_g7_qiang1", false);
            }
        }
         else if (name == "g7_shouji")
        {
            closePanel(showOBJ6);
            if (showOBJ6 == null || (!showOBJ6.gameObject.activeSelf))
            {
                showOBJ6= gameSceneManager.instance.showPanel("Event_g7_shouji", false);
            }
        }
    }

    /// <summary>
    /// Checks sixteen tracked panels. For each one that exists, is active and is not selfobj, it
    /// calls lastPanel(false, false) once, so two other open panels mean two calls. Unity's bool
    /// conversion treats destroyed objects as false, which covers stale references. Passing the
    /// panel about to be reopened keeps it open so its cached reference can be reused.
    /// </summary>
    void closePanel(GameObject selfobj)
    {
        if (zhiOBJ && zhiOBJ.gameObject.activeSelf && selfobj != zhiOBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (zhi1OBJ && zhi1OBJ.gameObject.activeSelf && selfobj != zhi1OBJ)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ1 && showOBJ1.gameObject.activeSelf && selfobj != showOBJ1)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ2 && showOBJ2.gameObject.activeSelf && selfobj != showOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ3 && showOBJ3.gameObject.activeSelf && selfobj != showOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ4 && showOBJ4.gameObject.activeSelf && selfobj != showOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ5 && showOBJ5.gameObject.activeSelf && selfobj != showOBJ5)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ6 && showOBJ6.gameObject.activeSelf && selfobj != showOBJ6)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ7 && showOBJ7.gameObject.activeSelf && selfobj != showOBJ7)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ8 && showOBJ8.gameObject.activeSelf && selfobj != showOBJ8)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ9 && showOBJ9.gameObject.activeSelf && selfobj != showOBJ9)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (showOBJ10 && showOBJ10.gameObject.activeSelf && selfobj != showOBJ10)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ1 && commonOBJ1.gameObject.activeSelf && selfobj != commonOBJ1)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ2 && commonOBJ2.gameObject.activeSelf && selfobj != commonOBJ2)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ3 && commonOBJ3.gameObject.activeSelf && selfobj != commonOBJ3)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
        if (commonOBJ4 && commonOBJ4.gameObject.activeSelf && selfobj != commonOBJ4)
        {
            gameSceneManager.instance.lastPanel(false, false);
        }
    }
    /// <summary>
    /// Maps two "L3_3_" names onto showOBJ1 and showOBJ2 with the same close-then-load pattern.
    /// </summary>
    private void doScene8Event(string name)
    {
        if (name == "L3_3_riji")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_riji", false);
            }
        }
        else if (name == "L3_3_shizijia")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_shizijia", false);
            }
        }
    }
    /// <summary>
    /// A single name mapped onto showOBJ1.
    /// </summary>
    private void doScene1Event(string name)
    {
        if (name == "L1_1_ruyuanZM")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_ruyuanZM", false);
            }
        }
    }
    /// <summary>
    /// A single name mapped onto showOBJ1.
    /// </summary>
    private void doScene2Event(string name)
    {
        if (name == "L2_1_tip")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tip", false);
            }
        }
    }
    /// <summary>
    /// Two "L3_" names mapped onto showOBJ1 and showOBJ2.
    /// </summary>
    private void doScene7Event(string name)
    {
        if (name == "L3_bolisuip")
        {


            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_bolisuip", false);
            }
        }
        else if (name == "L3_kong")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_kong", false);
            }
        }
    }
    /// <summary>
    /// "L2_2_xinfeng" uses showOBJ4 and skips showOBJ3; it loads the panel "Event_xinfen", which is
    /// spelled differently from the item name.
    /// </summary>
    private void doScene3Event(string name)
    {
        if (name == "L2_2_book")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_book", false);
            }
        }
        else if (name == "L2_2_bingli")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_bingli", false);
            }
        }
        else if (name == "L2_2_xinfeng")
        {
            closePanel(showOBJ4);
            if (showOBJ4 == null || (!showOBJ4.gameObject.activeSelf))
            {
                showOBJ4 = gameSceneManager.instance.showPanel("Event_xinfen", false);
            }
        }

    }
    /// <summary>
    /// Three "L2_" names mapped onto showOBJ1 to showOBJ3.
    /// </summary>
    private void doScene4Event(string name)
    {
        if (name == "L2_guanzi")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_guanzi", false);
            }
        }
        else if (name == "L2_konggz")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_konggz", false);
            }
        }
        else if (name == "L2_xinjian")
        {
            closePanel(showOBJ3);
            if (showOBJ3 == null || (!showOBJ3.gameObject.activeSelf))
            {
                showOBJ3 = gameSceneManager.instance.showPanel("Event_xinjian", false);
            }
        }
    }
    /// <summary>
    /// Uses Contains rather than equality, so every name that includes "L5_suiTie" shares one
    /// panel, and that panel is sent "show" each time.
    /// </summary>
    private void doScene5Event(string name)
    {
        if (name.Contains("L5_suiTie"))
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_tieSui", false);
            }
            showOBJ1.SendMessage("show");
        }

    }
    /// <summary>
    /// Two "L6_" names mapped onto showOBJ1 and showOBJ2.
    /// </summary>
    private void doScene6Event(string name)
    {
        if (name == "L6_suipian")
        {
            closePanel(showOBJ1);
            if (showOBJ1 == null || (!showOBJ1.gameObject.activeSelf))
            {
                showOBJ1 = gameSceneManager.instance.showPanel("Event_suizhi", false);
            }
        }
        else if (name == "L6_dianhuahaoma")
        {
            closePanel(showOBJ2);
            if (showOBJ2 == null || (!showOBJ2.gameObject.activeSelf))
            {
                showOBJ2 = gameSceneManager.instance.showPanel("Event_dianhuahaoma", false);
            }
        }
    }
}
