/*
 * Picks the game language from the system UI culture; only Chinese cultures are split further.
 */
using System.Globalization;

/// <summary>
/// 语言工具
/// </summary>
public static class LanguageUtils
{
    /// <summary>
    /// 按系统区域取语言：简体中文为 Chinese，繁体（台灣、香港、澳門）为 台灣，其余为 English
    /// </summary>
    public static LanguageCategory GetSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        if (culture.TwoLetterISOLanguageName != "zh")
        {
            return LanguageCategory.English;
        }
        string name = culture.Name;
        // For example, "zh-Hant-TW" and "zh-HK" give 台灣, while "zh-CN", "zh-Hans" or a bare "zh"
        // give Chinese.
        if (name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO"))
        {
            return LanguageCategory.台灣;
        }
        return LanguageCategory.Chinese;
    }
}
