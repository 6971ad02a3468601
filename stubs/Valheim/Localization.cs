// Stand-in for the game's Localization: a table of $token texts, English only.
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class Localization
{
    private static Localization s_instance;
    private static readonly Regex s_wordRegex = new Regex(@"\$[A-Za-z0-9_]+");
    private readonly Dictionary<string, string> m_translations = new Dictionary<string, string>();

    /// <summary>Created on first access.</summary>
    public static Localization instance => s_instance ??= new Localization();

    /// <summary>Sets the text of a token, given without its '$'.</summary>
    public void AddWord(string key, string value) => m_translations[key] = value;

    /// <summary>Replaces each $token with its text; an unknown one is shown as [token].</summary>
    public string Localize(string text) =>
        text == null ? null : s_wordRegex.Replace(text, m => m_translations.TryGetValue(m.Value.Substring(1), out string word) ? word : $"[{m.Value.Substring(1)}]");

    public string GetSelectedLanguage() => "English";
}
