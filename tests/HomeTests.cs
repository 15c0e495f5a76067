/*
 * Drives the home screen and its purchase, payment, version-check and more-games flows through the
 * UnityHost frame loop, with a TestServer answering the game's web requests by path (null standing
 * for a failed request). Most tests build a server, then the scene or a single prefab, advance
 * time with Frame, Run or RunUntil, and assert on opened panels, PlayerPrefs, logged calls and
 * opened URLs. Store and device outcomes are arranged ahead through StoreStandIn and
 * AndroidStandIn. An unmarked purchase fails and a payment is cancelled unless SucceedNextPayment
 * was called, as Store_NotReadyOrUnpaid_FailsAndClosesWaiting and Job06 show. Tests that start a
 * server end with Stop, which waits for a minimum request count before disposing it.
 */
using System;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1-8: the home screen, its buttons, the more-games list, the store, the remove-ads offer,
/// the WeChat/Alipay panel, the version check and the about panel; then their faults and branches.
/// </summary>
public class HomeTests : GameTest
{
    /// <summary>
    /// Expected target of the social-link buttons, compared against UnityHost.OpenedUrls by Job02
    /// and Job08.
    /// </summary>
    const string Facebook = "https://www.facebook.com/examplestudio/";

    // A 1x1 PNG, served as the more-games icons.
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    // The caller of a WeChat/Alipay payment: keeps the last answer.
    class PayCaller : MonoBehaviour
    {
        /// <summary>
        /// Holds the last outcome only: a later payment overwrites it, which is why each pay test
        /// checks it right after its own Run.
        /// </summary>
        public string answer;

        /// <summary>
        /// Paid and NotPaid are named as strings in Payer's UsePayManager call, so these two method
        /// names must stay in step with that call.
        /// </summary>
        void Paid(string info)
        {
            answer = "paid " + info;
        }

        void NotPaid(string info)
        {
            answer = "failed " + info;
        }
    }

    static byte[] Utf8(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    // A test server that is also the proxy, so homePanel's config.example request reaches it.
    static TestServer Proxy(Func<string, byte[]> answer)
    {
        TestServer server = new TestServer(answer);
        server.UseAsProxy();
        return server;
    }

    // Stops the server once the game's requests reached it and had time to be answered.
    static void Stop(TestServer server, int requests)
    {
        // The count is a lower bound, so extra requests do not fail the test.
        Assert.True(UnityHost.RunUntil(() => server.Requests.Count >= requests));
        Thread.Sleep(100);
        server.Dispose();
    }

    /// <summary>
    /// Counts only direct children of parent whose name matches exactly, so a panel opened deeper
    /// in the tree is not counted.
    /// </summary>
    static int Copies(Transform parent, string name)
    {
        int n = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            n += parent.GetChild(i).name == name ? 1 : 0;
        }
        return n;
    }

    static void UpDataPrefab()
    {
        // Builds the upDataPanel prefab with its no and ok buttons for the tests that let the
        // version check open it (Job07 and FailedDownloads).
        GameObject p = HomeScene.Prefab("upDataPanel", "root/message1", "root/message");
        Node(p.transform, "root/no");
        Node(p.transform, "root/ok");
        p.AddComponent<upDataPanel>();
    }

    // The pay panel as its prefab holds it, open under Canvas_ui/Root for the product.
    Transform PayPanel(string name, string product)
    {
        // The panel is built inactive with its title text and four buttons, and WX_ZFB_payPanel is
        // added. Only then is it activated and given the product through SetpayItem, which sets
        // the title Job06 reads. Distinct names let several panels be open at once and be found
        // with Opened.
        GameObject p = Node(Root, name);
        p.SetActive(false);
        Node(p.transform, "root/tt", typeof(Text));
        foreach (string b in new[] { "WXBtn", "ZFBBtn", "bg", "closeBtn" })
        {
            Node(p.transform, "root/" + b);
        }
        p.AddComponent<WX_ZFB_payPanel>();
        p.SetActive(true);
        p.GetComponent<WX_ZFB_payPanel>().SetpayItem(product);
        return p.transform;
    }

    // The pay manager (its version check finds no file) answering a new PayCaller.
    static PayCaller Payer(TestServer server)
    {
        // Set before the manager is first fetched, because Job07 shows the version request goes
        // out as soon as GetInstance creates it.
        GameManager.updataURL = server.Url + "/updata";
        // A pay click opens the waiting panel (Job06 asserts it), so its prefab must exist.
        HomeScene.Prefab("waiting");
        PayCaller caller = Node(null, "caller", typeof(PayCaller)).GetComponent<PayCaller>();
        WX_ZFB_PayManager.GetInstance().UsePayManager(caller.gameObject, "Paid", "NotPaid");
        return caller;
    }

    [Fact]
    public void Job01_HomeScreenStart()
    {
        // Only getgameinfo.php gets a body; every other path gets null.
        TestServer server = Proxy(p => p == "/getgameinfo.php" ? Utf8("{\"state\":1,\"comment\":1}") : null);
        // Set before Build so the first frame shows 12 in Gold/Text.
        PlayerPrefs.SetInt("gold", 12);
        homePanel home = HomeScene.Build();
        UnityHost.Frame();
        // One frame of the home screen is enough for allTips1 to be set and an interstitial to be
        // requested.
        Assert.Equal(1, PlayerPrefs.GetInt("allTips1"));
        Assert.Equal("12", TextOf(home.root, "Gold/Text"));
        Assert.Equal("Leaderboard", TextOf(home.root, "sport_btn/Text"));
        Assert.Equal("Restore purchase", home.text1.text);
        Assert.True(Logged("ad_script.RequestInter"));
        // After the first frame remove-ads is still hidden; it shows once the store is ready on
        // the next frame.
        Assert.False(home.removeAd_btn.gameObject.activeSelf);
        UnityHost.Frame();
        // the store is ready
        Assert.True(home.removeAd_btn.gameObject.activeSelf);
        Assert.True(home.reBuy_btn.gameObject.activeSelf);
        // The 0.85 s and 0.15 s runs bracket the music start: nothing is logged at 0.85 s, and the
        // looping play is logged by 1.0 s.
        UnityHost.Run(0.85f);
        Assert.False(Logged("mainMusic"));
        UnityHost.Run(0.15f);
        Assert.True(Logged("AudioSource.Play mainMusic (loop)"));
        // isOpen follows the getgameinfo answer. Here state 1 leads to true, while in
        // FailedDownloads a failed request turns it false, so it is awaited rather than read at
        // once.
        Assert.True(UnityHost.RunUntil(() => homePanel.isOpen));
        Stop(server, 2);
    }

    [Fact]
    public void Job02_HomeButtons()
    {
        TestServer server = Proxy(p => null);
        homePanel home = HomeScene.Build();
        // 0.04 s lets the store finish starting (Job04 checks storeInitOk after the same wait)
        // before ADS is marked paid for the restore click.
        UnityHost.Run(0.04f);
        StoreStandIn.MarkPaid(PurchaseManager.ADS);
        // Fourteen buttons. Each click is expected to play btnCommon once, and the count check at
        // the end uses buttons.Length, so it follows any change to this array.
        string[] buttons = { "start_btn", "removeAd_btn", "MoreGame_btn", "dianZan_btn", "wb_btn", "reBuy_btn", "voice_btn", "about_btn",
            "Store_btn", "Gold/add", "sport_btn", "reData_btn", "share_btn", "feaceBook_btn" };
        foreach (string b in buttons)
        {
            UnityHost.Click(home.root.Find(b));
        }
        UnityHost.Frame();
        // These three are looked for with no parent; the next six are looked for under home's
        // transform.
        foreach (string p in new[] { "seleLevel", "adTip", "moreGamePanel" })
        {
            Assert.NotNull(Opened(p));
        }
        foreach (string p in new[] { "voicePanel", "aboutPanel", "shopPanel", "DSPanel", "reData", "sharePanel" })
        {
            Assert.NotNull(Opened(p, home.transform));
        }
        Assert.Equal(2, Copies(home.transform, "shopPanel"));
        // Compared as an ordered sequence, so the three URLs must be opened in the order the
        // clicks produced them.
        Assert.Equal(new[] { GameManager.PJURL, GameManager.WBURL, Facebook }, UnityHost.OpenedUrls);
        // restore gave back the paid remove-ads
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.Equal(buttons.Length, Count("AudioSource.PlayOneShot btnCommon"));
        Stop(server, 2);
    }

    [Fact]
    public void Job03_MoreGamesList()
    {
        // Three lines with mixed \r\n and \n endings, each of three |-separated fields, the second
        // being the urlList key. The line whose last field is lost is expected to be dropped, and
        // its icon is never requested.
        string config = "http://a.example|1|g1\r\nhttp://b.example|2|g2\nhttp://c.example|3|lost\n";
        TestServer server = Proxy(p => p.EndsWith("/config.txt") ? Utf8(config) : p.EndsWith(".PNG") ? Png : null);
        GameManager.MoreGameURL = server.Url + "/moregame/";
        homePanel home = HomeScene.Build();
        Assert.True(UnityHost.RunUntil(() => Opened("moreGamePanel", home.transform) != null));
        MoreGameManager more = MoreGameManager.GetInstance();
        Assert.Equal(new[] { "1", "2" }, more.urlList.Keys);
        Assert.Equal("http://b.example", more.urlList["2"]);
        // Width 1 shows the served PNG was loaded into each kept entry's texture.
        Assert.Equal(1, more.iconInfo[1].texture.width);
        Assert.Equal(1, more.iconInfo[2].texture.width);
        Assert.DoesNotContain("/moregame/3.PNG", server.Requests);
        // a second call answers at once, without downloading
        bool answer = false;
        // The callback runs before DownLoadConfig returns, so answer can be checked without
        // advancing a frame.
        more.DownLoadConfig(ok => answer = ok);
        Assert.True(answer);
        Assert.Single(server.Requests.FindAll(p => p.EndsWith("/config.txt")));
        // Four requests, of which only one is for config.txt, as the line above checks.
        Stop(server, 4);
    }

    [Fact]
    public void Job04_InAppPurchases()
    {
        TestServer server = Proxy(p => null);
        // Set before Build so the price is there when the store starts and GetPrice can return it.
        StoreStandIn.SetPrice(PurchaseManager.GOLD30, "$0.99");
        homePanel home = HomeScene.Build();
        UnityHost.Run(0.04f);
        Assert.True(GameManager.storeInitOk);
        Assert.True(home.removeAd_btn.gameObject.activeSelf);
        PurchaseManager store = PurchaseManager.GetInstance();
        Assert.Equal("$0.99", store.GetPrice(PurchaseManager.GOLD30));
        // Marked paid before Buyproduct so the purchase succeeds; Gold/Text reads 30 one frame
        // later.
        StoreStandIn.MarkPaid(PurchaseManager.GOLD30);
        store.Buyproduct(PurchaseManager.GOLD30);
        UnityHost.Frame();
        Assert.Equal("30", TextOf(home.root, "Gold/Text"));
        // restore gives back the paid product that stays bought, then closes the waiting panel
        StoreStandIn.MarkPaid(PurchaseManager.ADS);
        // The waiting panel is opened first so the test can see Restore's answer close it.
        GameManager.GetInstance().showWaiting(30);
        store.Restore();
        UnityHost.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        Assert.True(Logged("ad_script.hiedBanner"));
        Assert.Equal(30, PlayerPrefs.GetInt("gold"));
        Assert.Null(Opened("waiting"));
        Stop(server, 2);
    }

    [Fact]
    public void Job05_RemoveAdsOffer()
    {
        // No scene is built: the waiting and adTip prefabs are made by hand, and both managers are
        // fetched so they exist before showADTip starts.
        HomeScene.Prefab("waiting");
        GameObject ad = HomeScene.Prefab("adTip", "root/message1", "root/ok/Text");
        Node(ad.transform, "root/close");
        Node(ad.transform, "root/buy");
        ad.AddComponent<adTip>();
        PurchaseManager.GetInstance();
        GameManager.GetInstance();
        // Marked paid ahead so the buy click below succeeds.
        StoreStandIn.MarkPaid(PurchaseManager.ADS);
        new GameObject("starter").AddComponent<showADTip>();
        UnityHost.Frame();
        Transform tip = Opened("adTip");
        Assert.Equal("Remove all ads from the game", TextOf(tip, "root/message1"));
        Assert.Equal("OK", TextOf(tip, "root/ok/Text"));
        UnityHost.Click(tip.Find("root/buy"));
        // Waiting opens straight after the click; the result lands one frame later and sets ads to
        // 1.
        Assert.NotNull(Opened("waiting"));
        UnityHost.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        // By 0.4 s after the buy the offer has closed.
        UnityHost.Run(0.4f);
        Assert.Null(Opened("adTip"));
        // the offer opens on the first run only
        new GameObject("starter").AddComponent<showADTip>();
        UnityHost.Frame();
        Assert.Null(Opened("adTip"));
        // Reopened through showStore each round. Both close and ok leave the tip present for one
        // frame, and it is gone by 0.4 s.
        foreach (string b in new[] { "root/close", "root/ok" })
        {
            GameManager.GetInstance().showStore();
            UnityHost.Click(Opened("adTip").Find(b));
            UnityHost.Frame();
            Assert.NotNull(Opened("adTip"));
            UnityHost.Run(0.4f);
            Assert.Null(Opened("adTip"));
        }
    }

    [Fact]
    public void Job06_WxZfbPay()
    {
        // Not set as the proxy: the one request Stop waits for is made through updataURL in Payer.
        TestServer server = new TestServer(p => null);
        PayCaller caller = Payer(server);
        Transform panel = PayPanel("pay1", PurchaseManager.ADS);
        Assert.Equal("购买信息：去除广告 6 元", TextOf(panel, "root/tt"));
        UnityHost.Click(panel.Find("root/WXBtn"));
        Assert.NotNull(Opened("waiting"));
        // Without SucceedNextPayment the payment answers NotPaid. After 0.5 s the device call is
        // logged with the ADS id and amount, the caller holds the failed text, and the panel is
        // closed.
        UnityHost.Run(0.5f);
        Assert.True(Logged("AndroidJavaObject.Call getPayWeiXin lost_ads 600"));
        Assert.Equal("failed 支付被取消", caller.answer);
        Assert.Null(Opened("pay1"));
        // Makes the next payment succeed; it is called right before the panel it is meant for,
        // because the one after is cancelled again.
        AndroidStandIn.SucceedNextPayment();
        panel = PayPanel("pay2", PurchaseManager.GOLD30);
        UnityHost.Click(panel.Find("root/ZFBBtn"));
        UnityHost.Run(0.5f);
        // The device call logs the GOLD30 name, id and amount, and Paid receives the id.
        Assert.True(Logged("AndroidJavaObject.Call Alipay 30金币 lost_coins30 1"));
        Assert.Equal("paid lost_coins30", caller.answer);
        Assert.Null(Opened("pay2"));
        Stop(server, 1);
    }

    [Fact]
    public void Job07_VersionCheck()
    {
        // The version file gives 5 and a store link on \r\n lines. AndroidStandIn reports 3, so
        // the newer 5 opens upDataPanel.
        TestServer server = new TestServer(p => p == "/updata/lost.txt" ? Utf8("5\r\nhttps://store.example/app\r\n") : null);
        GameManager.updataURL = server.Url + "/updata";
        UpDataPrefab();
        AndroidStandIn.VersionCode = 3;
        WX_ZFB_PayManager.GetInstance();
        // Fetching the manager is enough to start the version check, and it is logged at once.
        Assert.True(Logged("AndroidJavaObject.Call getVersion"));
        Assert.True(UnityHost.RunUntil(() => Opened("upDataPanel") != null));
        Assert.Equal(3, WX_ZFB_PayManager.GetInstance().Version);
        Assert.Equal("当前版本：3-->最新版本：5", TextOf(Opened("upDataPanel"), "root/message"));
        // ok opens the link from the version file; the panel is gone 0.4 s later.
        UnityHost.Click(Opened("upDataPanel").Find("root/ok"));
        UnityHost.Run(0.4f);
        Assert.Null(Opened("upDataPanel"));
        Assert.Equal(new[] { "https://store.example/app" }, UnityHost.OpenedUrls);
        // Reopened directly to try no, which closes the panel without opening another URL, leaving
        // the single one.
        PanelManager.GetInstance().LoadOther("Prefabs/public/upDataPanel", Root);
        UnityHost.Click(Opened("upDataPanel").Find("root/no"));
        UnityHost.Run(0.4f);
        Assert.Null(Opened("upDataPanel"));
        Assert.Single(UnityHost.OpenedUrls);
        Stop(server, 1);
    }

    [Fact]
    public void Job08_AboutPanel()
    {
        TestServer server = Proxy(p => null);
        homePanel home = HomeScene.Build();
        UnityHost.Frame();
        UnityHost.Click(home.root.Find("about_btn"));
        // Root is hidden by hand so the test can check that closing the about panel shows it
        // again.
        home.root.gameObject.SetActive(false);
        Transform about = Opened("aboutPanel", home.transform);
        UnityHost.Click(about.Find("root/btn"));
        Assert.Equal(new[] { Facebook }, UnityHost.OpenedUrls);
        UnityHost.Click(about.Find("root/close"));
        Assert.True(home.root.gameObject.activeSelf);
        // After close the panel is still there one frame later and is removed by 0.5 s.
        UnityHost.Frame();
        Assert.NotNull(Opened("aboutPanel", home.transform));
        UnityHost.Run(0.5f);
        Assert.Null(Opened("aboutPanel", home.transform));
        Stop(server, 2);
    }

    // Chinese keeps the scene's restore label; on iPhone the restore button stays hidden.
    [Fact]
    public void Home_ChineseOnIPhone_KeepsLabelAndHidesRestore()
    {
        TestServer server = Proxy(p => null);
        UnityHost.Language = SystemLanguage.ChineseSimplified;
        UnityHost.Platform = RuntimePlatform.IPhonePlayer;
        homePanel home = HomeScene.Build();
        UnityHost.Run(0.04f);
        // Under a Chinese language the label stays as the scene set it, whereas Job01 in English
        // gets Restore purchase.
        Assert.Equal("恢复购买", home.text1.text);
        Assert.True(home.removeAd_btn.gameObject.activeSelf);
        // On iPhone remove-ads still shows once the store is ready, but restore stays hidden.
        Assert.False(home.reBuy_btn.gameObject.activeSelf);
        Stop(server, 2);
    }

    // The config request fails, the more-games config is missing, the version file is not newer.
    [Fact]
    public void FailedDownloads()
    {
        // Version 3 with a \n ending against VersionCode 3 is not newer, so no upDataPanel opens.
        // Every other path, getgameinfo.php and config.txt included, gets null.
        TestServer server = Proxy(p => p == "/updata/lost.txt" ? Utf8("3\nhttps://store.example/app") : null);
        GameManager.updataURL = server.Url + "/updata";
        UpDataPrefab();
        AndroidStandIn.VersionCode = 3;
        // Set true first so the wait below can see the failed request turn it false.
        homePanel.isOpen = true;
        homePanel home = HomeScene.Build();
        UnityHost.Frame();
        bool? moreGames = null;
        MoreGameManager.GetInstance().DownLoadConfig(ok => moreGames = ok);
        WX_ZFB_PayManager pay = WX_ZFB_PayManager.GetInstance();
        // Waits for all three outcomes together: isOpen false, the more-games callback called, and
        // NewVersion read as 3.
        Assert.True(UnityHost.RunUntil(() => !homePanel.isOpen && moreGames != null && pay.NewVersion == 3));
        Assert.Contains("/getgameinfo.php", server.Requests);
        Assert.False(moreGames);
        // One more frame gives any panel the chance to open before both are checked as absent.
        UnityHost.Frame();
        Assert.Null(Opened("upDataPanel"));
        Assert.Null(Opened("moreGamePanel", home.transform));
        Stop(server, 4);
    }

    // Buying before the store is ready is refused; an unpaid purchase ends in GameManager.Failed.
    [Fact]
    public void Store_NotReadyOrUnpaid_FailsAndClosesWaiting()
    {
        HomeScene.Prefab("waiting");
        HomeScene.Prefab("messagePanel", "root/message1", "root/message");
        GameManager game = GameManager.GetInstance();
        PurchaseManager store = PurchaseManager.GetInstance();
        // Buying before any frame has run finds the store not ready; the refusal shows its message
        // and closes the waiting panel opened just before.
        game.showWaiting(30);
        store.Buyproduct(PurchaseManager.ADS);
        UnityHost.Frame();
        Assert.Equal("Store not ready", TextOf(Opened("messagePanel"), "root/message"));
        Assert.Null(Opened("waiting"));
        // The first message panel is removed so the next Opened finds the new one.
        UnityEngine.Object.Destroy(Opened("messagePanel").gameObject);
        game.showWaiting(30);
        // One frame has now passed and the store is ready, but ADS is not marked paid, so the
        // purchase fails and ads stays 0.
        store.Buyproduct(PurchaseManager.ADS);
        UnityHost.Frame();
        Assert.Equal("Purchase failed", TextOf(Opened("messagePanel"), "root/message"));
        Assert.Null(Opened("waiting"));
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
    }

    // Away from home: level tips show the hints, the game pass opens the mini-game's puzzle,
    // level 7 is entered through "loading".
    [Fact]
    public void PaidProducts_AwayFromHome()
    {
        Prefab("Prefabs/public/helpPanel");
        // No home scene is built. A puzzle node with an inactive done child is made the current
        // mini-game through xiaoGame and xiaoGameTR.
        GameObject done = Node(Root, "puzzle/done");
        done.SetActive(false);
        baseGuizi puzzle = Root.Find("puzzle").gameObject.AddComponent<baseGuizi>();
        puzzle.完成后要打开的OBJ = done;
        GameManager.xiaoGame = 2;
        GameManager.xiaoGameTR = puzzle.transform;
        GameManager.GetInstance();
        PurchaseManager store = PurchaseManager.GetInstance();
        UnityHost.Frame();
        // TIPS3 sets allTips3 and opens the help. GAMEPASS with xiaoGame 2 shows the puzzle's done
        // object, saves xiaoGamePass2 and resets xiaoGame to 0.
        foreach (string id in new[] { PurchaseManager.TIPS3, PurchaseManager.GAMEPASS })
        {
            StoreStandIn.MarkPaid(id);
            store.Buyproduct(id);
        }
        UnityHost.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("allTips3"));
        Assert.NotNull(Opened("helpPanel"));
        Assert.True(done.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("xiaoGamePass2"));
        Assert.Equal(0, GameManager.xiaoGame);
        // LOCK2 unlocks level 7, makes it current and loads the loading scene.
        StoreStandIn.MarkPaid(PurchaseManager.LOCK2);
        store.Buyproduct(PurchaseManager.LOCK2);
        UnityHost.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock7"));
        Assert.Equal(7, GameManager.cur_level);
        Assert.Equal("loading", UnityHost.LoadedLevel);
    }

    // The other device answers (WeChat paid, Alipay refused) and a close click that pays nothing.
    [Fact]
    public void Pay_OtherAnswersAndClose()
    {
        TestServer server = new TestServer(p => null);
        PayCaller caller = Payer(server);
        // This success is used by the WeChat click; the Alipay click after it is cancelled, the
        // reverse of Job06.
        AndroidStandIn.SucceedNextPayment();
        UnityHost.Click(PayPanel("pay1", PurchaseManager.ADS).Find("root/WXBtn"));
        UnityHost.Run(0.5f);
        Assert.Equal("paid lost_ads", caller.answer);
        UnityHost.Click(PayPanel("pay2", PurchaseManager.ADS).Find("root/ZFBBtn"));
        UnityHost.Run(0.5f);
        Assert.Equal("failed 支付被取消", caller.answer);
        // The close button shuts the panel with no device call, so the two logged calls are the
        // two payments above.
        UnityHost.Click(PayPanel("pay3", PurchaseManager.ADS).Find("root/closeBtn"));
        UnityHost.Run(0.5f);
        Assert.Null(Opened("pay3"));
        Assert.Equal(2, Count("AndroidJavaObject.Call getPayWeiXin") + Count("AndroidJavaObject.Call Alipay"));
        Stop(server, 1);
    }
}
