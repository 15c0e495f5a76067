/*
 * Loads per-game, per-country hint text from an XML spreadsheet resource into a static two-level
 * dictionary, and getInfo returns the entry that matches the device language. Start publishes the
 * instance and calls newRead only while the dictionary is empty, so the data is read once per
 * process even if several instances start. getInfo reads the same static dictionary, so before any
 * load it finds nothing, logs and returns an empty string.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTIshi : MonoBehaviour
{
    public static GameTIshi instance;

    /// <summary>
    /// 获取对应内容
    /// </summary>
    /// <param name="gameID">游戏种类</param>
    /// <returns>提示内容</returns>
    public static string getInfo(int gameID)
    {
        // Any Chinese variant maps to one country key, Japanese to a second, and every other
        // language falls back to a third, so the sheet needs a row for each of these three keys
        // for every game.
        string country = string.Empty;
        SystemLanguage lag = Application.systemLanguage;
        if (lag == SystemLanguage.ChineseSimplified ||
            lag == SystemLanguage.ChineseTraditional ||
            lag == SystemLanguage.Chinese)
        {
            country = "中国";
        }
        else if (lag == SystemLanguage.Japanese)
        {
            country = "日本";
        }
        else
        {
            country = "美国";
        }
        // Keys are strings, so the id is turned into text first; for example 7 is looked up as
        // "7". A missing game or country logs a message and yields an empty string.
        if (!langhuageDire.ContainsKey(string.Empty + gameID))
        {
            print("当前EXCEl里没有该游戏提示，请添加GameID--" + gameID);
            return string.Empty;
        }
        if (!langhuageDire[string.Empty + gameID].ContainsKey(country))
        {
            print("当前EXCEl里没有该国家提示，请添加Contury--" + country);
            return string.Empty;
        }
        return langhuageDire[string.Empty + gameID][country];
    }

    void Start()
    {
        instance = this;
        if (langhuageDire.Count == 0)
        {
            newRead();
        }
    }

    private void newRead()
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        TextAsset ta = Resources.Load("Data/GameTip") as TextAsset;

        xmlDoc.LoadXml(ta.text);

        XmlNodeList rows = null;
        // Only the children of the document's last top-level node are searched; if several have
        // Sheet1 as their first attribute the last one wins, and with none the method returns
        // without loading anything.
        foreach (XmlNode worksheet in xmlDoc.LastChild.ChildNodes)
        {
            if (worksheet.Attributes.Count > 0 && worksheet.Attributes[0].Value == "Sheet1")
            {
                rows = worksheet.FirstChild.ChildNodes;
            }
        }
        if (rows == null)
        {
            return;
        }
        int rowNumber = 0;
        foreach (XmlNode row in rows)
        {
            if (row.Name == "Row")
            {
                rowNumber++;
                // The first Row is treated as a header and skipped.
                if (rowNumber == 1)
                {
                    continue;
                }
                if (row.ChildNodes[0] != null && row.ChildNodes[0].ChildNodes[0] != null)
                {
                    Dictionary<string, string> dct = new Dictionary<string, string>();

                    // Columns are ordered as game id, country, text.
                    string country = row.ChildNodes[1].ChildNodes[0].InnerText;
                    string gameID = row.ChildNodes[0].ChildNodes[0].InnerText;
                    string Info = row.ChildNodes[2].ChildNodes[0].InnerText;
                    dct.Add(country, Info);
                    // An empty country cell stops the whole load, so rows after it are never read.
                    if (country==string.Empty)
                    {
                        return;
                    }
                    // A new game id takes the fresh one-entry dictionary; a repeated game and
                    // country pair lets the later row overwrite the earlier text.
                    if (!langhuageDire.ContainsKey(gameID))
                    {
                        langhuageDire.Add(gameID, dct);
                    }
                    else
                    {
                        if (!langhuageDire[gameID].ContainsKey(country))
                        {
                            langhuageDire[gameID].Add(country, Info);
                        }
                        else
                        {
                            langhuageDire[gameID][country] = Info;
                        }
                    }
                }
            }
        }
    }
    //声明数据字典
    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();//xml中分国家语言读取存储路径
}
