// Stand-in for the LocalizationManager library's Localizer: loads the calling plug-in's embedded translations/<Language>.yml into the game's Localization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using YamlDotNet.Serialization;

namespace LocalizationManager;

public static class Localizer
{
    /// <summary>Adds every English text, then the selected language's texts where the plug-in embeds that language.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Load()
    {
        Assembly assembly = Assembly.GetCallingAssembly();
        if (!LoadLanguage(assembly, "English"))
            throw new InvalidOperationException($"{assembly.GetName().Name} embeds no translations/English.yml.");
        string language = Localization.instance.GetSelectedLanguage();
        if (language != "English") LoadLanguage(assembly, language);
    }

    private static bool LoadLanguage(Assembly assembly, string language)
    {
        string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith($"translations.{language}.yml", StringComparison.Ordinal));
        if (resource == null) return false;
        using var reader = new StreamReader(assembly.GetManifestResourceStream(resource));
        var texts = new DeserializerBuilder().Build().Deserialize<Dictionary<string, string>>(reader);
        if (texts != null)
            foreach (var (key, text) in texts) Localization.instance.AddWord(key, text);
        return true;
    }
}
