// Stand-in for the localisation plug-in: one file of KEY=text lines per language code, in Languages/
// beside the program. A code with no file keeps the current language; a missing key reads as itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class Language
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void SwitchLanguage(string code)
    {
        var path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
        if (string.IsNullOrEmpty(code) || !File.Exists(path)) return;
        texts = File.ReadLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2)
            .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
    }

    public static string Get(string key) => texts.TryGetValue(key, out var text) ? text : key;

    internal static void Reset() => texts = new Dictionary<string, string>();
}
