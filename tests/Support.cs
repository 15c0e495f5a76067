using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine world holding Canvas_ui/Root, the game's statics as at launch.
/// The test plays the engine's part: it builds what a scene or prefab would hold, runs frames, clicks.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string MoreGameURL = GameManager.MoreGameURL;
    static readonly string updataURL = GameManager.updataURL;
    static readonly IWebProxy DefaultProxy = HttpClient.DefaultProxy;
    protected readonly Transform Root;

    protected GameTest()
    {
        UnityHost.Reset();
        UnityHost.Echo = false;
        GameManager.cur_level = 0;
        GameManager.storeInitOk = false;
        GameManager.xiaoGame = 0;
        GameManager.xiaoGameTR = null;
        GameManager.MoreGameURL = MoreGameURL;
        GameManager.updataURL = updataURL;
        PurchaseManager.initFinish = false;
        homePanel.isOpen = false;
        Root = Node(null, "Canvas_ui/Root").transform;
    }

    // Every test also fails on an exception that a script threw and the engine logged.
    public virtual void Dispose()
    {
        HttpClient.DefaultProxy = DefaultProxy;
        Assert.Empty(UnityHost.Exceptions);
    }

    protected static GameObject Node(Transform parent, string path, params Type[] components)
    {
        return HomeScene.Node(parent, path, components);
    }

    // A prefab at a Resources path with these Text children; scripts and other children go on after.
    protected static GameObject Prefab(string path, params string[] texts)
    {
        GameObject p = new GameObject(Path.GetFileName(path));
        p.SetActive(false);
        foreach (string t in texts)
        {
            Node(p.transform, t, typeof(Text));
        }
        return UnityHost.RegisterPrefab(path, p);
    }

    protected static bool Logged(string text)
    {
        return UnityHost.Log.Exists(l => l.Contains(text));
    }

    protected static int Count(string text)
    {
        return UnityHost.Log.FindAll(l => l.Contains(text)).Count;
    }

    // The open, active panel of that name under parent (Canvas_ui/Root when none is named).
    protected Transform Opened(string name, Transform parent = null)
    {
        Transform t = (parent ?? Root).Find(name);
        return t != null && t.gameObject.activeInHierarchy ? t : null;
    }

    protected static string TextOf(Transform t, string path)
    {
        return t.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// The in-level HUD as its prefab holds it: settings menus, bag buttons, the inventory (six
    /// empty rows for uiManager; none for HomeuiManager, which makes them from the "item" template),
    /// the look button and the text label. Activated after the inspector fields are set.
    /// </summary>
    protected T Hud<T>() where T : MonoBehaviour
    {
        GameObject hud = Node(Root, "HUD");
        hud.SetActive(false);
        foreach (string b in new[] { "mask/root/Button_home", "mask/root/Button_dianzan", "mask/root/Button_removeAD", "mask/root/shouqi",
            "mask/root2/more_game", "mask/root2/chenjiu", "mask/root2/Button_voice", "Button_setting", "Button_help", "Button_vedio/Button",
            "itemRoot/huiqu", "look", "beibao", "openBeibao", "time" })
        {
            Node(hud.transform, b);
        }
        Node(hud.transform, "mask/root/Button_Gold/Text", typeof(Text));
        Node(hud.transform, "itemRoot/root", typeof(ScrollRect));
        Transform rows = Node(hud.transform, "itemRoot/root/Viewport/root").transform;
        Row(hud.transform, "item").SetActive(false);
        if (typeof(T) == typeof(uiManager))
        {
            for (int i = 0; i < 6; i++)
            {
                Row(rows, "item");
            }
        }
        hud.transform.Find("itemRoot").gameObject.SetActive(false);
        hud.transform.Find("openBeibao").gameObject.SetActive(false);
        hud.transform.Find("time").gameObject.SetActive(false);
        Node(hud.transform, "tip", typeof(Text), typeof(ShowText));
        T script = hud.AddComponent<T>();
        if (script is uiManager ui)
        {
            ui.beibao = hud.transform.Find("beibao");
            ui.openBeibao = hud.transform.Find("openBeibao");
        }
        else if (script is HomeuiManager home)
        {
            home.beibao = hud.transform.Find("beibao");
            home.openBeibao = hud.transform.Find("openBeibao");
        }
        hud.SetActive(true);
        return script;
    }

    // An inventory row: a button with the item's icon (daoju) and its highlight (Image_jihuo).
    static GameObject Row(Transform parent, string name)
    {
        GameObject row = new GameObject(name);
        row.transform.SetParent(parent, false);
        row.AddComponent<Button>();
        Node(row.transform, "daoju", typeof(Image)).SetActive(false);
        Node(row.transform, "Image_jihuo").SetActive(false);
        return row;
    }

    // The level object with its gameSceneManager, as a level scene holds it.
    protected gameSceneManager Level(int level)
    {
        GameManager.cur_level = level;
        return Node(null, "level").AddComponent<gameSceneManager>();
    }

    // The inventory row showing that item.
    protected Transform RowOf(string item)
    {
        return Root.Find("HUD/itemRoot/root/Viewport/root/" + item);
    }
}

/// <summary>
/// A small HTTP server on 127.0.0.1 for the game's web requests: it answers each path (or, used as
/// the proxy, each full URL's path) from the test's table, 404 for the rest, and stops with the test.
/// </summary>
public sealed class TestServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Func<string, byte[]> answer;
    public readonly List<string> Requests = new List<string>();

    public TestServer(Func<string, byte[]> answer)
    {
        this.answer = answer;
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url
    {
        get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    // Routes every request of HttpClient, and so of WWW, through this server.
    public void UseAsProxy()
    {
        HttpClient.DefaultProxy = new WebProxy(Url);
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                // Stopped with the test.
                return;
            }
            try
            {
                Answer(client);
            }
            catch (IOException)
            {
                // The game gave up on this request.
            }
        }
    }

    void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string target = reader.ReadLine().Split(' ')[1];
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string path = target.StartsWith("http") ? new Uri(target).PathAndQuery : target;
            path = path.Split('?')[0];
            lock (Requests)
            {
                Requests.Add(path);
            }
            byte[] body = answer(path);
            string head = (body != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + (body ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body ?? new byte[0]);
        }
    }

    public void Dispose()
    {
        listener.Stop();
    }
}
