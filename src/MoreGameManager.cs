/*
 * Lazily creates a singleton that persists across scenes. It downloads a text config listing other
 * games and then one icon per entry, and reports the result through the static downLodeOver event.
 * DownLoadConfig starts the download when urlList is empty. UploadConfig parses lines into
 * urlList, configDownLoadOver starts one icon coroutine per key, and the icon that completes the
 * set fires the event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class MoreGameManager : MonoBehaviour
{

    public delegate void EventHandler(bool value);
    public static event EventHandler downLodeOver;
    public Dictionary<string, string> urlList = new Dictionary<string, string>();
    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();
    static MoreGameManager instance;
    public bool isHaveInfo;
    static GameObject obj = null;
    void Awake()
    {
        // Set in Awake, so the object survives scene loads from its creation on.
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// On the first call, creates a GameObject named MoreGameManager; its Awake then keeps that
    /// object across scene loads.
    /// </summary>
    public static MoreGameManager GetInstance()
    {
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "MoreGameManager";
            instance = obj.AddComponent(typeof(MoreGameManager)) as MoreGameManager;

        }
        return instance;
    }

    /// <summary>
    /// Replaces all listeners with callbc. Once the config and its icons are loaded, it answers at
    /// once instead of downloading again; while icons are still coming, the last one answers.
    /// </summary>
    public void DownLoadConfig(EventHandler callbc = null)
    {
        downLodeOver = null;
        downLodeOver += callbc;
        if (urlList.Count > 0)
        {
            //通知其他管理器
            if (downLodeOver != null && iconInfo.Count == urlList.Count)
            {
                downLodeOver(isHaveInfo);
            }
        }
        else
        {
            StartCoroutine(UploadConfig());
        }
    }
    public void deleCall(EventHandler callbc)
    {
        downLodeOver -= callbc;
    }
    IEnumerator UploadConfig()
    {
        // The timestamp query value makes each request URL differ from the previous one.
        string random = System.DateTime.Now.ToString("yyyymmddhhmmss");
        WWW www = new WWW(GameManager.MoreGameURL + "/config.txt?v=" + random);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isHaveInfo = false;
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
        }
        else
        {
            isHaveInfo = true;
            string[] splitData = www.text.Split('\n');
            for (var i = 0; i < splitData.Length; i++)
            {
                string temp = splitData[i].Replace("\r", string.Empty);
                print(temp);
                // Fields split on |: field 1 becomes the key and field 0 the value, and field 2 is
                // compared with GameManager.GameID so the matching entry is skipped. Lines with
                // fewer than three fields are ignored. For example, a|7|x with a different GameID
                // stores key 7 with value a, and a repeated key makes Add throw.
                string[] data = temp.Split('|');
                if (data.Length < 3)
                {
                    continue;
                }
                if (GameManager.GameID != data[2])
                {
                    urlList.Add(data[1], data[0]);
                }
            }
            configDownLoadOver();
        }
    }

    void configDownLoadOver()
    {
        foreach (string key in urlList.Keys)
        {
            StartCoroutine(downLoadImage(key));
        }
    }

    /// <summary>
    /// Fetches MoreGameURL + key + .PNG and stores the sprite under the key parsed as an int, so
    /// keys must be numeric. The event fires only when iconInfo reaches urlList's size, that is,
    /// after whichever icon arrives last.
    /// </summary>
    IEnumerator downLoadImage(string index)
    {
        string random = System.DateTime.Now.ToString("yyyymmddhhmmss");
        string listUrl = GameManager.MoreGameURL + index + ".PNG?v=" + random;
        WWW www = new WWW(listUrl);
        yield return www;
        Texture2D SpriteNetW = www.texture;
        Sprite sp = Sprite.Create(SpriteNetW, new Rect(0, 0, SpriteNetW.width, SpriteNetW.height), new Vector2(0.5f, 0.5f));
        iconInfo.Add(int.Parse(index), sp);
        if (iconInfo.Count == urlList.Count)
        {
            isHaveInfo = true;
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
        }
    }
}
