/*
 * Loads one language's text table from the TextAssets in languages and answers lookups by key.
 * Awake chooses the table from the system language, so the assets must be named exactly Chinese-S,
 * Chinese-T and English. SetLanguage parses the chosen file into curLanguageDic, which GetString
 * and GetFormatString then read.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 多语言处理类
/// </summary>
public class Localization : Singleton<Localization>
{
    /// <summary>
    /// 支持的多语言列表
    /// </summary>
    public TextAsset[] languages;

    /// <summary>
    /// 当前语言的词典
    /// </summary>
    private Dictionary<string, string> curLanguageDic = new Dictionary<string, string>();

    private void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            SetLanguage("Chinese-S");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            SetLanguage("Chinese-T");
        }
        else
        {
            SetLanguage("English");
        }
        Debug.Log("language :" + Application.systemLanguage.ToString());
    }

    /// <summary>
    /// 设置当前语言
    /// </summary>
    /// <param name="language">语言资源的名称</param>
    public void SetLanguage(string language)
    {
        TextAsset curLanguage = null;
        for (int i = 0; i < languages.Length; i++)
        {
            if (languages[i].name.Equals(language))
            {
                curLanguage = languages[i];
                break;
            }
        }

        // An unknown name returns here before Clear, so the table loaded before stays in use.
        if (null == curLanguage)
        {
            return;
        }

        curLanguageDic.Clear();
        string[] strValues = curLanguage.text.Split('\n');
        foreach (string str in strValues)
        {
            // Each line splits at its first '=', and both sides are trimmed, which also drops a
            // trailing carriage return. Lines without '=' are skipped. For example, title =
            // Hi\nthere gives the key title and a value in which the backslash and n become a real
            // line break.
            int index = str.IndexOf('=');
            if (index != -1)
            {
                string key = str.Substring(0, index).Trim();
                string value = str.Substring(index + 1, str.Length - index - 1).Trim();
                while (value.IndexOf("\\n") >= 0)
                {
                    int pos = value.IndexOf("\\n");
                    value = value.Substring(0, pos) + '\n' + value.Substring(pos + 2, value.Length - pos - 2);
                }
                // Add throws on a repeated key, so a file with duplicate keys stops loading at
                // that line.
                curLanguageDic.Add(key, value);
            }
        }
    }

    /// <summary>
    /// 根据ID直接取得文字内容
    /// </summary>
    /// <param name="key">ID</param>
    /// <returns>返回的字符串</returns>
    public string GetString(string key)
    {
        string value = string.Empty;
        // TryGetValue sets value to null when the key is missing, so the result is then null, not
        // empty.
        curLanguageDic.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// 根据ID格式化相应的文字内容
    /// </summary>
    /// <param name="key">ID</param>
    /// <param name="p">需要格式化的参数</param>
    /// <returns>返回的字符串</returns>
    public string GetFormatString(string key, params object[] p)
    {
        // A missing key sets key to null, and the result is then null, as GetString's.
        curLanguageDic.TryGetValue(key, out key);
        return null == key ? null : string.Format(key, p);
    }
}
