using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the home scene and its prefabs would hold, built the way the engine would load them:
/// Canvas_ui/Root, the home panel with the children and inspector fields homePanel reads, and the
/// panels its buttons open (only the objects their scripts look up).
/// </summary>
public static class HomeScene
{
    public static Transform Root;

    // Makes (or finds) the object at path under parent, with these components.
    public static GameObject Node(Transform parent, string path, params Type[] components)
    {
        Transform t = parent;
        foreach (string part in path.Split('/'))
        {
            Transform next = t != null ? t.Find(part) : GameObject.Find(part)?.transform;
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(t, false);
            }
            t = next;
        }
        foreach (Type c in components)
        {
            t.gameObject.AddComponent(c);
        }
        return t.gameObject;
    }

    // A prefab under Resources/Prefabs/public/ with these Text children, built inactive and then
    // registered; its scripts and other children are added after.
    public static GameObject Prefab(string name, params string[] texts)
    {
        GameObject p = new GameObject(name);
        p.SetActive(false);
        Node(p.transform, "root");
        foreach (string path in texts)
        {
            Node(p.transform, path, typeof(Text));
        }
        return UnityHost.RegisterPrefab("Prefabs/public/" + name, p);
    }

    public static homePanel Build()
    {
        Root = Node(null, "Canvas_ui/Root").transform;
        foreach (string name in new[] { "seleLevel", "voicePanel", "shopPanel", "DSPanel", "reData", "sharePanel", "moreGamePanel", "waiting", "helpPanel" })
        {
            Prefab(name);
        }
        Prefab("messagePanel", "root/message1", "root/message");
        GameObject ad = Prefab("adTip", "root/message1", "root/ok/Text");
        Node(ad.transform, "root/close");
        Node(ad.transform, "root/buy");
        ad.AddComponent<adTip>();
        GameObject about = Prefab("aboutPanel");
        Node(about.transform, "root/close");
        Node(about.transform, "root/btn");
        about.AddComponent<aboutPanel>();

        GameObject home = Node(Root, "homePanel");
        home.SetActive(false);
        foreach (string b in new[] { "start_btn", "removeAd_btn", "reBuy_btn", "MoreGame_btn", "dianZan_btn", "voice_btn", "Store_btn", "about_btn", "Gold/add", "reData_btn", "feaceBook_btn", "wb_btn", "share_btn" })
        {
            Node(home.transform, "root/" + b);
        }
        Node(home.transform, "root/Gold/Text", typeof(Text));
        Node(home.transform, "root/sport_btn/Text", typeof(Text));
        Text text1 = Node(home.transform, "root/reBuy_btn/Text", typeof(Text)).GetComponent<Text>();
        text1.text = "恢复购买";
        // The store buttons wait for the store.
        home.transform.Find("root/removeAd_btn").gameObject.SetActive(false);
        home.transform.Find("root/reBuy_btn").gameObject.SetActive(false);

        homePanel panel = home.AddComponent<homePanel>();
        Transform root = home.transform.Find("root");
        panel.root = root;
        panel.start_btn = root.Find("start_btn");
        panel.removeAd_btn = root.Find("removeAd_btn");
        panel.reBuy_btn = root.Find("reBuy_btn");
        panel.MoreGame_btn = root.Find("MoreGame_btn");
        panel.dianZan_btn = root.Find("dianZan_btn");
        panel.text1 = text1;
        home.SetActive(true);
        return panel;
    }
}
