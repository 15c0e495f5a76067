/*
 * Looks up a UI text by number id. getInfo uses the Chinese table when the system language is any
 * of the three Chinese values and the English table otherwise, then returns that table's entry or
 * an empty string. Both tables hold the same ids, so the choice changes only the language.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI texts by id, in Chinese for the Chinese languages, else in English. An unknown id gives
/// an empty string.
/// </summary>
public static class otherInfo
{
    /// <summary>
    /// Each value is the text id itself, so (int)otherType.DS gives 36, the leaderboard label.
    /// </summary>
    public enum otherType
    {
        // 排行榜按钮
        DS = 36
    }

    static Dictionary<int, string> chinese = new Dictionary<int, string>()
    {
        { 11, "确定" },
        { 28, "通过第1关" },
        { 29, "通过第2关" },
        { 30, "通过第3关" },
        { 31, "通过第4关" },
        { 32, "通过第5关" },
        { 33, "通过第6关" },
        { 34, "通过第7关" },
        { 35, "成就" },
        { 36, "排行榜" },
        { 37, "移除游戏中的所有广告" },
    };

    static Dictionary<int, string> english = new Dictionary<int, string>()
    {
        { 11, "OK" },
        { 28, "Pass level 1" },
        { 29, "Pass level 2" },
        { 30, "Pass level 3" },
        { 31, "Pass level 4" },
        { 32, "Pass level 5" },
        { 33, "Pass level 6" },
        { 34, "Pass level 7" },
        { 35, "Achievements" },
        { 36, "Leaderboard" },
        { 37, "Remove all ads from the game" },
    };

    public static string getInfo(int id)
    {
        SystemLanguage lag = Application.systemLanguage;
        // Every other language, including an unknown one, falls back to English.
        Dictionary<int, string> texts = english;
        if (lag == SystemLanguage.Chinese || lag == SystemLanguage.ChineseSimplified || lag == SystemLanguage.ChineseTraditional)
        {
            texts = chinese;
        }
        string text;
        if (texts.TryGetValue(id, out text))
        {
            return text;
        }
        return string.Empty;
    }
}
