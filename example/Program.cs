using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the home screen the way the engine would, then clicks each button path given on the
/// command line (relative to the home panel or to Canvas_ui/Root, e.g. root/about_btn), running a
/// few seconds after each. Prints what the game logs and which panels are open.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        homePanel home = HomeScene.Build();
        Play(2);
        Report(home, "home screen");
        foreach (string path in args)
        {
            Transform target = home.transform.Find(path) ?? HomeScene.Root.Find(path);
            if (target == null)
            {
                Console.WriteLine("== no object at " + path);
                return 1;
            }
            Console.WriteLine("== click " + path);
            UnityHost.Click(target);
            Play(2);
            Report(home, "after " + path);
        }
        return UnityHost.Exceptions.Count == 0 ? 0 : 1;
    }

    // Frames at the pace of the clock, so that the web requests can answer as they would.
    static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += UnityHost.Step)
        {
            UnityHost.Frame();
            System.Threading.Thread.Sleep((int)(UnityHost.Step * 1000));
        }
    }

    static void Report(homePanel home, string when)
    {
        Transform root = home.transform.Find("root");
        Console.WriteLine("== " + when + ": gold " + home.goldText.text
            + ", store buttons " + (home.removeAd_btn.gameObject.activeSelf ? "shown" : "hidden")
            + ", home buttons " + (root.gameObject.activeSelf ? "shown" : "hidden"));
        string open = string.Join(", ", Panels(home.transform).Concat(Panels(HomeScene.Root)).Where(n => n != "homePanel"));
        Console.WriteLine("== open panels: " + (open.Length > 0 ? open : "none"));
    }

    static string[] Panels(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i))
            .Where(t => t.name != "root" && t.gameObject.activeSelf).Select(t => t.name).ToArray();
    }
}
