using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hint texts loaded from Resources/Data/GameTip, keyed by game id and then by country.
/// </summary>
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
        // Chinese variants use the China key and Japanese the Japan key; every other language
        // falls back to the US key.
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
        // A missing id or a missing country gives an empty string.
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
        // The dictionary is static, so the sheet is parsed only once per app run.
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

        XmlNodeList worksheets = null;
        // Spreadsheet XML format: the worksheet whose first attribute is "Sheet1" holds the table.
        foreach (XmlNode workbook in xmlDoc.LastChild.ChildNodes)
        {
            if (workbook.Attributes.Count > 0 && workbook.Attributes[0].Value == "Sheet1")
            {
                worksheets = workbook.FirstChild.ChildNodes;
            }
        }
        if (worksheets == null)
        {
            return;
        }
        int row = 0;
        foreach (XmlNode item1 in worksheets)
        {
            if (item1.Name == "Row")
            {
                // Row 1 is the header.
                row++;
                if (row == 1)
                {
                    continue;
                }
                if (item1.ChildNodes[0] != null && item1.ChildNodes[0].ChildNodes[0] != null)
                {
                    Dictionary<string, string> dct = new Dictionary<string, string>();

                    // Columns are ordered as game id (stored as Type), country (stored as
                    // BianHao), text.
                    string BianHao = item1.ChildNodes[1].ChildNodes[0].InnerText;
                    string Type = item1.ChildNodes[0].ChildNodes[0].InnerText;
                    string Info = item1.ChildNodes[2].ChildNodes[0].InnerText;
                    dct.Add(BianHao, Info);
                    // An empty country cell stops parsing, so all rows after it are ignored.
                    if (BianHao==string.Empty)
                    {
                        return;
                    }
                    if (!langhuageDire.ContainsKey(Type))
                    {
                        langhuageDire.Add(Type, dct);
                    }
                    else
                    {
                        if (!langhuageDire[Type].ContainsKey(BianHao))
                        {
                            langhuageDire[Type].Add(BianHao, Info);
                        }
                        else
                        {
                            // Repeated id/country pairs keep the last row.
                            langhuageDire[Type][BianHao] = Info;
                        }
                    }
                }
            }
        }
    }
    //声明数据字典
    public static Dictionary<string, Dictionary<string, string>> langhuageDire = new Dictionary<string, Dictionary<string, string>>();//xml中分国家语言读取存储路径
}
