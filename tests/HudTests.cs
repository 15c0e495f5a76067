/*
 * Exercises the in-level HUDs, uiManager and HomeuiManager, and the GameTIshi hint dictionary, by
 * building prefabs and a level through GameTest's helpers, clicking HUD paths and advancing
 * UnityHost time. Items come in through GetItem or getItem and go out through useItem. The tests
 * then read rows with RowOf, the selection with GetSelectOBJ and storage in PlayerPrefs. Many
 * checks hang on timings: a picked-up object's row appears within 1.2 s, slides end within 0.6 s,
 * and the settings hide themselves after 10 s. GameTIshi.langhuageDire is static and shared, so
 * the tests that edit it put the entry back before asserting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The in-level HUDs (uiManager, HomeuiManager), their inventory, the achievements panel, the hint
/// texts and the level 6 medicine.
/// </summary>
public class HudTests : GameTest
{
    // The script on the Event_Look prefab: uiManager sends it "show".
    public class Look : MonoBehaviour
    {
        /// <summary>
        /// Receives the show message sent when look is clicked; Job12 checks the log line to see it
        /// arrived.
        /// </summary>
        void show()
        {
            Debug.Log("Event_Look show");
        }
    }

    static void Click(Transform hud, string path)
    {
        UnityHost.Click(hud.Find(path));
    }

    static bool Active(Transform t, string path)
    {
        // Reads activeSelf, not whether the parents are active, so a child of a hidden panel can
        // still count as active.
        return t.Find(path).gameObject.activeSelf;
    }

    // A scene object that can be picked up.
    Transform Thing(string name)
    {
        // The picked-up object gets an Image under Root; after pickup the HUD shows a copy named
        // name(Clone) until the row appears.
        return Node(Root, name, typeof(Image)).transform;
    }

    static float Height(Transform rows)
    {
        // The expected heights fit 94 per row plus 10, for example 198 for two rows, 104 for one
        // and 668 for seven.
        return rows.GetComponent<RectTransform>().sizeDelta.y;
    }

    [Fact]
    public void Job09_AchievementsPanel()
    {
        GameObject cj = Prefab("Prefabs/public/CJPanel", "root/biaoti");
        Node(cj.transform, "root/close");
        // Seven rows, each with two hidden icon states and a description text for CJPanel to fill.
        for (int i = 0; i < 7; i++)
        {
            Transform row = Node(cj.transform, "root/Scroll View/Viewport/Content/row" + i).transform;
            Node(row, "icon/1").SetActive(false);
            Node(row, "icon/2").SetActive(false);
            Node(row, "miaoshu", typeof(Text));
        }
        cj.AddComponent<CJPanel>();
        // At level 7 after SetIsPassOver_7, the seventh row is expected to show icon/1 and the
        // first six icon/2.
        GameManager.cur_level = 7;
        Transform hud = Hud<uiManager>().transform;
        GameManager.GetInstance().SetIsPassOver_7();

        Click(hud, "mask/root2/chenjiu");
        Transform panel = Opened("CJPanel", hud);
        Assert.Equal("Achievements", TextOf(panel, "root/biaoti"));
        Transform content = panel.Find("root/Scroll View/Viewport/Content");
        for (int i = 0; i < 7; i++)
        {
            Transform row = content.GetChild(i);
            Assert.Equal(i == 6, Active(row, "icon/1"));
            Assert.Equal(i != 6, Active(row, "icon/2"));
            // Labels count from 1, so row i reads Pass level i+1; row 0 reads Pass level 1.
            Assert.Equal("Pass level " + (i + 1), TextOf(row, "miaoshu"));
        }
        Click(panel, "root/close");
        UnityHost.Run(0.5f);
        Assert.Null(Opened("CJPanel", hud));
    }

    [Fact]
    public void Job10_HintTexts()
    {
        // Emptied so that GameManager's start and the frame after it must fill the dictionary
        // again.
        GameTIshi.langhuageDire.Clear();
        GameManager.GetInstance();
        UnityHost.Frame();
        // The language is switched after loading and getInfo follows it per call, so one load
        // serves several languages.
        UnityHost.Language = SystemLanguage.ChineseTraditional;
        Assert.Equal("头好痛……这是哪里？", GameTIshi.getInfo(9));
        UnityHost.Language = SystemLanguage.Japanese;
        Assert.Equal("ついに脱出した！", GameTIshi.getInfo(11));
        UnityHost.Language = SystemLanguage.German;
        // German has no text of its own and gets the English line, which the 美国 entry holds, as
        // the restore below shows.
        Assert.Equal("You can only take one key at a time.", GameTIshi.getInfo(6));

        // Read once: another GameTIshi's start keeps what the dictionary holds.
        GameTIshi.langhuageDire["6"]["美国"] = "kept";
        // A fresh GameTIshi starting would overwrite the edit if it loaded again; the edited value
        // surviving shows it does not.
        Node(null, "again", typeof(GameTIshi));
        UnityHost.Frame();
        string kept = GameTIshi.getInfo(6);
        // Put back before asserting, so a failed check cannot leave the shared static entry edited
        // for other tests.
        GameTIshi.langhuageDire["6"]["美国"] = "You can only take one key at a time.";
        Assert.Equal("kept", kept);
    }

    [Fact]
    public void Job11_InLevelHud()
    {
        foreach (string p in new[] { "helpPanel", "moreGamePanel", "adTip", "ADPanel", "voicePanel" })
        {
            Prefab("Prefabs/public/" + p);
        }
        // Gold 12 shows as X12. With allTips2 at level 2, the help button opens helpPanel with no
        // purchase.
        PlayerPrefs.SetInt("gold", 12);
        PlayerPrefs.SetInt("allTips2", 1);
        GameManager.cur_level = 2;
        Transform hud = Hud<uiManager>().transform;
        Assert.Equal("X12", TextOf(hud, "mask/root/Button_Gold/Text"));

        Click(hud, "Button_help");
        Assert.NotNull(Opened("helpPanel"));
        Click(hud, "mask/root/Button_dianzan");
        Assert.Contains(GameManager.PJURL, UnityHost.OpenedUrls);
        Click(hud, "mask/root2/more_game");
        Assert.NotNull(Opened("moreGamePanel"));
        Click(hud, "mask/root/Button_removeAD");
        Assert.NotNull(Opened("adTip"));
        Click(hud, "mask/root/Button_Gold");
        // Gold and voice open their panels under the HUD, while help, more games and remove-ads
        // are found with no parent.
        Assert.NotNull(Opened("ADPanel", hud));
        Click(hud, "mask/root2/Button_voice");
        Assert.NotNull(Opened("voicePanel", hud));

        // Settings: shown by the settings button, hidden by themselves 10 s later.
        Transform root = hud.Find("mask/root");
        Click(hud, "Button_setting");
        Assert.False(Active(hud, "Button_setting"));
        // At 9.5 s the settings are still out at x -43. By 10.7 s they are back at -550 with root2
        // at 388, and the settings button shows again.
        UnityHost.Run(9.5f);
        Assert.Equal(-43f, root.localPosition.x);
        Assert.False(Active(hud, "Button_setting"));
        UnityHost.Run(1.2f);
        Assert.Equal(-550f, root.localPosition.x);
        Assert.Equal(388f, hud.Find("mask/root2").localPosition.y);
        Assert.True(Active(hud, "Button_setting"));
        // A second click slides them out within 0.6 s: root back to -43 and root2 to 49.
        Click(hud, "Button_setting");
        UnityHost.Run(0.6f);
        Assert.Equal(-43f, root.localPosition.x);
        Assert.Equal(49f, hud.Find("mask/root2").localPosition.y);

        // The bag buttons slide the inventory in and out.
        Transform items = hud.Find("itemRoot");
        // beibao shows itemRoot and hides itself, and the slide ends at x 524 by 0.6 s. openBeibao
        // reverses it, hiding itemRoot and itself.
        Click(hud, "beibao");
        Assert.True(items.gameObject.activeSelf);
        Assert.False(Active(hud, "beibao"));
        UnityHost.Run(0.6f);
        Assert.Equal(524f, items.localPosition.x);
        Click(hud, "openBeibao");
        UnityHost.Run(0.6f);
        Assert.False(items.gameObject.activeSelf);
        Assert.True(Active(hud, "beibao"));
        Assert.False(Active(hud, "openBeibao"));

        // ad_script is fetched so the home button's banner hiding shows in the log; going home
        // then sets cur_level to 122 and loads loading.
        ad_script.GetInstance();
        Click(hud, "mask/root/Button_home");
        Assert.True(Logged("ad_script.hiedBanner"));
        Assert.Equal(122, GameManager.cur_level);
        Assert.Equal("loading", UnityHost.LoadedLevel);
    }

    [Fact]
    public void Job12_Inventory()
    {
        // Event_Look gets Look so the show message has a receiver; the two level 1 events are what
        // the rows open when selected.
        Prefab("Prefabs/Event_Look").AddComponent<Look>();
        Prefab("Prefabs/level1/Event_g1_yuantong");
        Prefab("Prefabs/level1/Event_g1_riji1");
        gameSceneManager level = Level(1);
        Transform hud = Hud<uiManager>().transform;
        Transform rows = hud.Find("itemRoot/root/Viewport/root");

        // The pickup is saved at once, but its row appears only after the 1.2 s run below; until
        // then the HUD shows yuantong(Clone).
        uiManager.instance.GetItem(Thing("yuantong"), "g1_yuantong");
        Assert.Equal(1, PlayerPrefs.GetInt("item_g1_yuantong"));
        Assert.NotNull(hud.Find("yuantong(Clone)"));
        Assert.Null(RowOf("g1_yuantong"));
        uiManager.instance.GetItem(Thing("riji"), "g1_riji1");
        UnityHost.Run(1.2f);
        Transform a = RowOf("g1_yuantong");
        Transform b = RowOf("g1_riji1");
        // Rows keep pickup order: yuantong first, riji1 second.
        Assert.Same(rows.GetChild(0), a);
        Assert.Same(rows.GetChild(1), b);
        Assert.True(Active(a, "daoju"));
        Assert.Equal("default", a.Find("daoju").GetComponent<Image>().sprite.name);
        Assert.Null(hud.Find("yuantong(Clone)"));

        Click(hud, "beibao");
        UnityHost.Run(0.5f);
        // Selecting a row highlights it, makes it the level's selection, writes its id to tip and
        // opens its event. Selecting another row moves all four to it.
        UnityHost.Click(a);
        Assert.True(Active(a, "Image_jihuo"));
        Assert.Same(a.gameObject, level.GetSelectOBJ());
        Assert.Equal("g1_yuantong", TextOf(hud, "tip"));
        Assert.NotNull(Opened("Event_g1_yuantong"));
        UnityHost.Click(b);
        Assert.False(Active(a, "Image_jihuo"));
        Assert.True(Active(b, "Image_jihuo"));
        Assert.Same(b.gameObject, level.GetSelectOBJ());
        Assert.Null(Opened("Event_g1_yuantong"));
        Assert.NotNull(Opened("Event_g1_riji1"));

        // look sends show to Event_Look and closes the selected row's event.
        Click(hud, "look");
        Assert.NotNull(Opened("Event_Look"));
        Assert.True(Logged("Event_Look show"));
        Assert.Null(Opened("Event_g1_riji1"));

        // Using riji1 empties its slot rather than removing it. a keeps index 0, and slot 1 stays
        // with daoju hidden; the selection clears, the saved flag drops to 0 and look hides.
        level.useItem("g1_riji1", true);
        Assert.Null(RowOf("g1_riji1"));
        Assert.Same(a, rows.GetChild(0));
        Assert.False(Active(rows.GetChild(1), "daoju"));
        Assert.Null(level.GetSelectOBJ());
        Assert.Equal(0, PlayerPrefs.GetInt("item_g1_riji1"));
        Assert.False(Active(hud, "look"));

        // A refresh rebuilds the rows from the item list.
        uiManager.instance.updataItemList();
        // After one frame the refresh has dropped the emptied slot, leaving one row.
        UnityHost.Frame();
        Assert.Equal(1, rows.childCount);
        Assert.Same(rows.GetChild(0), RowOf("g1_yuantong"));
        Assert.True(Active(rows.GetChild(0), "daoju"));
    }

    [Fact]
    public void Job13_Level6Medicine()
    {
        // scene1 starts with btn_17 shown and btn_13 and btn_15 hidden, and scene5's btn_15 is
        // hidden, so each switch the medicine makes can be seen.
        GameObject scene = Prefab("Prefabs/level6/scene1");
        foreach (string b in new[] { "btn_13", "btn_15", "btn_17" })
        {
            Node(scene.transform, b).SetActive(b == "btn_17");
        }
        Node(Prefab("Prefabs/level6/scene5").transform, "btn_15").SetActive(false);
        Prefab("Prefabs/public/showCY");
        Prefab("Prefabs/public/firstEat").AddComponent<g6_firstEat>();
        gameSceneManager level = Level(6);
        Transform hud = Hud<uiManager>().transform;
        // Picked up with null instead of an object; the row is then present at once, as
        // Fault_InventoryUnsavedUseAndSeventhRow also relies on.
        uiManager.instance.GetItem(null, "g6_yao");
        Click(hud, "beibao");
        UnityHost.Run(0.5f);
        Transform scene1 = Opened("scene1");

        // Clicking the medicine row uses it: showCY opens and the row goes. firstEat appears
        // between 2.9 s and 3.1 s.
        UnityHost.Click(RowOf("g6_yao"));
        Assert.NotNull(Opened("showCY"));
        Assert.Null(RowOf("g6_yao"));
        UnityHost.Run(2.9f);
        Assert.Null(Opened("firstEat"));
        UnityHost.Run(0.2f);
        Assert.NotNull(Opened("firstEat"));
        // By 6.1 s scene1's buttons are flipped, scene1 is hidden and scene5 is current. The -1
        // default shows g6_s4_open_17 was written as 0, not left missing.
        UnityHost.Run(3f);
        Assert.True(Active(scene1, "btn_15"));
        Assert.False(Active(scene1, "btn_17"));
        Assert.True(Active(scene1, "btn_13"));
        Assert.False(scene1.gameObject.activeSelf);
        Transform scene5 = Opened("scene5");
        Assert.Equal(5, level.curScene);
        Assert.Equal(0, PlayerPrefs.GetInt("g6_s4_open_17", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("g6_s4_open_15"));
        Assert.Equal(1, PlayerPrefs.GetInt("g6_s1_open_13"));
        Assert.False(Active(scene5, "btn_15"));

        // firstEat's own 8 s.
        UnityHost.Run(5.2f);
        // firstEat opened by 3.1 s, so its 8 s end by 11.1 s. At the 11.3 s reached here, scene5's
        // btn_15 and its saved flag are set.
        Assert.True(Active(scene5, "btn_15"));
        Assert.Equal(1, PlayerPrefs.GetInt("g6_s5_open_15"));
        Assert.Null(Opened("firstEat"));
    }

    [Fact]
    public void Job14_AlternateHud()
    {
        Prefab("Prefabs/public/waiting");
        Prefab("Prefabs/level1/Event_lazhu");
        Prefab("Prefabs/level1/Event_baise");
        gameSceneManager level = Level(1);
        // HomeuiManager differs from uiManager in its slide positions, in saving items per level
        // with 10000, and in sending remove-ads straight to a purchase.
        Transform hud = Hud<HomeuiManager>().transform;
        Transform rows = hud.Find("itemRoot/root/Viewport/root");

        // Settings slide out and back.
        Transform root = hud.Find("mask/root");
        // Out in 0.6 s at x -35 with root2 at y 71; shouqi slides them back to -550 and 338.
        Click(hud, "Button_setting");
        UnityHost.Run(0.6f);
        Assert.False(Active(hud, "Button_setting"));
        Assert.Equal(-35f, root.localPosition.x);
        Assert.Equal(71f, hud.Find("mask/root2").localPosition.y);
        Click(hud, "mask/root/shouqi");
        UnityHost.Run(0.6f);
        Assert.Equal(-550f, root.localPosition.x);
        Assert.Equal(338f, hud.Find("mask/root2").localPosition.y);
        Assert.True(Active(hud, "Button_setting"));

        // Saved under g1_inventory_ with 10000; passing true for baise also records it in
        // keepInventory. Rows appear only after the 1.2 s run.
        HomeuiManager.instance.GetItem(Thing("lazhu"), "L1_lazhu");
        HomeuiManager.instance.GetItem(Thing("baise"), "L1_baise", true);
        Assert.Equal(10000, PlayerPrefs.GetInt("g1_inventory_L1_lazhu"));
        Assert.Equal("L1_baise", PlayerPrefs.GetString("keepInventory"));
        Assert.NotNull(hud.Find("lazhu(Clone)"));
        Assert.Equal(0, rows.childCount);
        UnityHost.Run(1.2f);
        Transform a = RowOf("L1_lazhu");
        Transform b = RowOf("L1_baise");
        Assert.Equal(2, rows.childCount);
        Assert.Equal("default", a.Find("daoju").GetComponent<Image>().sprite.name);
        // Two rows are too few to scroll, and the container height is 198.
        Assert.False(hud.Find("itemRoot/root").GetComponent<ScrollRect>().enabled);
        Assert.Equal(198f, Height(rows));

        Click(hud, "beibao");
        UnityHost.Run(0.6f);
        Assert.Equal(524f, hud.Find("itemRoot").localPosition.x);
        UnityHost.Click(a);
        Assert.True(Active(a, "Image_jihuo"));
        Assert.Same(a.gameObject, level.GetSelectOBJ());
        Assert.NotNull(Opened("Event_lazhu"));
        UnityHost.Click(b);
        Assert.False(Active(a, "Image_jihuo"));
        Assert.True(Active(b, "Image_jihuo"));
        Assert.Null(Opened("Event_lazhu"));
        Assert.NotNull(Opened("Event_baise"));

        // Using the kept item clears keepInventory and, after a frame, its row; the height drops
        // to 104 for one row.
        level.useItem("L1_baise", true);
        UnityHost.Frame();
        Assert.Null(RowOf("L1_baise"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("keepInventory"));
        Assert.Null(level.GetSelectOBJ());
        Assert.Equal(104f, Height(rows));

        PurchaseManager.GetInstance();
        UnityHost.Frame();
        // With the store ready, this remove-ads button opens waiting and asks for lost_ads
        // directly, where uiManager's button opens adTip.
        Click(hud, "mask/root/Button_removeAD");
        Assert.NotNull(Opened("waiting"));
        Assert.True(Logged("lost_ads"));
    }

    [Fact]
    public void Fault_MissingTipIsEmpty()
    {
        GameManager.GetInstance();
        UnityHost.Frame();
        // Id 5 has no entry at all and gives an empty string rather than an error.
        Assert.Equal(string.Empty, GameTIshi.getInfo(5));
        // A tip with a Chinese row only: other languages get "".
        GameTIshi.langhuageDire["99"] = new Dictionary<string, string> { { "中国", "只有中文" } };
        // English does not fall back to the Chinese row; the entry is removed before asserting so
        // the shared dictionary stays as loaded.
        string english = GameTIshi.getInfo(99);
        UnityHost.Language = SystemLanguage.Chinese;
        string chinese = GameTIshi.getInfo(99);
        GameTIshi.langhuageDire.Remove("99");
        Assert.Equal(string.Empty, english);
        Assert.Equal("只有中文", chinese);
    }

    [Fact]
    public void Fault_LevelZeroHudAndHelpPurchase()
    {
        Prefab("Prefabs/public/waiting");
        Prefab("Prefabs/public/helpPanel");
        Prefab("Prefabs/public/messagePanel", "root/message1", "root/message");
        Transform hud = Hud<uiManager>().transform;
        // With no level set by this test, the settings button, both menus, help and video all
        // start hidden. 11 s, past the 10 s auto-hide, does not bring the settings button back.
        foreach (string s in new[] { "Button_setting", "mask/root", "mask/root2", "Button_help", "Button_vedio" })
        {
            Assert.False(Active(hud, s));
        }
        UnityHost.Run(11f);
        Assert.False(Active(hud, "Button_setting"));

        // The level's tips not owned: waiting while they are bought; the unpaid purchase fails.
        GameManager.cur_level = 3;
        PurchaseManager.GetInstance();
        UnityHost.Frame();
        // Level 3 without its tips starts the purchase of lost_level3_tips behind a waiting panel.
        // A frame later it fails as unpaid, closes waiting and shows the failure message without
        // the help.
        GameManager.GetInstance().reqHelp();
        Assert.NotNull(Opened("waiting"));
        Assert.True(Logged("lost_level3_tips"));
        UnityHost.Frame();
        Assert.Null(Opened("waiting"));
        Assert.Null(Opened("helpPanel"));
        Assert.Equal("Purchase failed", TextOf(Opened("messagePanel"), "root/message"));
        // All tips owned: the help shows.
        PlayerPrefs.SetInt("allTip", 1);
        GameManager.GetInstance().reqHelp();
        Assert.NotNull(Opened("helpPanel"));
    }

    [Fact]
    public void Fault_InventoryUnsavedUseAndSeventhRow()
    {
        gameSceneManager level = Level(1);
        Transform hud = Hud<uiManager>().transform;
        Transform rows = hud.Find("itemRoot/root/Viewport/root");
        // Shown but with nothing saved: using it leaves the rows alone; an unknown item too.
        level.getItem("g1_yuantong");
        level.useItem("g1_yuantong", true);
        level.useItem("g1_none", true);
        Assert.Same(rows.GetChild(0), RowOf("g1_yuantong"));
        Assert.True(Active(rows.GetChild(0), "daoju"));
        Assert.True(Logged("没有该道具--g1_none"));

        // The seventh item gets a row made from the template; using one removes its row.
        for (int i = 2; i <= 7; i++)
        {
            uiManager.instance.GetItem(null, "g1_" + i);
        }
        Assert.Equal(7, rows.childCount);
        Assert.True(RowOf("g1_7").gameObject.activeSelf);
        Assert.Equal(668f, Height(rows));
        level.useItem("g1_3", true);
        Assert.Equal(6, rows.childCount);
        Assert.Null(RowOf("g1_3"));
        Assert.NotNull(RowOf("g1_7"));
        Assert.Equal(574f, Height(rows));
    }

    [Fact]
    public void Fault_AlternateInventoryScrollAndLevelItem()
    {
        Level(2);
        Transform hud = Hud<HomeuiManager>().transform;
        Transform rows = hud.Find("itemRoot/root/Viewport/root");
        ScrollRect scroll = hud.Find("itemRoot/root").GetComponent<ScrollRect>();
        // Scrolling only from 5 rows.
        for (int i = 1; i <= 5; i++)
        {
            // Scrolling turns on only with the fifth row, and five rows give height 480.
            gameSceneManager.instance.getItem("L2_" + i);
            Assert.Equal(i == 5, scroll.enabled);
        }
        Assert.Equal(480f, Height(rows));
        // Moved off the top so the reset to y 0 below can be seen.
        rows.localPosition = new Vector3(0, 200, 0);

        // An item of the level's inventory leaves it (the kept one stays).
        GameInfoDataManager.GetInstance().saveInventory("L2_1", 10000);
        GameInfoDataManager.GetInstance().saveDontDestoryInventory("L2_2", 10000);
        gameSceneManager.instance.useItem("L2_1", true);
        UnityHost.Frame();
        Assert.Null(RowOf("L2_1"));
        Assert.False(PlayerPrefs.HasKey("g2_inventory_L2_1"));
        Assert.Equal("L2_2", PlayerPrefs.GetString("keepInventory"));
        Assert.Equal(4, rows.childCount);
        // Fewer than 5 rows: no scrolling, and the list back at the top.
        Assert.False(scroll.enabled);
        Assert.Equal(0f, rows.localPosition.y);
    }
}
