// Stand-in for BepInEx's TomlTypeConverter: turns setting values into the text written in a config file and back.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace BepInEx.Configuration;

public static class TomlTypeConverter
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Only these seven kinds are accepted; BepInEx's converter also reads and writes other integer
    /// types, decimal, and Unity's vectors and quaternions.
    /// </summary>
    public static bool CanConvert(Type type) =>
        type.IsEnum || type == typeof(float) || type == typeof(double) || type == typeof(int)
        || type == typeof(bool) || type == typeof(string) || type == typeof(Color);

    public static string ConvertToString(object value, Type valueType)
    {
        if (valueType.IsEnum) return value.ToString();
        return value switch
        {
            float f => f.ToString("R", Inv),
            double d => d.ToString("R", Inv),
            int i => i.ToString(Inv),
            bool b => b ? "true" : "false",
            string s => Escape(s),
            Color c => Channel(c.r) + Channel(c.g) + Channel(c.b) + Channel(c.a),
            _ => throw new ArgumentException($"Cannot convert a {valueType.Name} to text.", nameof(valueType)),
        };
    }

    /// <summary>Reads a value of the given type; throws (FormatException, OverflowException or ArgumentException) when the text does not hold one.</summary>
    public static object ConvertToValue(string value, Type valueType)
    {
        if (valueType.IsEnum) return Enum.Parse(valueType, value.Trim(), true);
        if (valueType == typeof(float)) return float.Parse(value, NumberStyles.Float, Inv);
        if (valueType == typeof(double)) return double.Parse(value, NumberStyles.Float, Inv);
        if (valueType == typeof(int)) return int.Parse(value, NumberStyles.Integer, Inv);
        if (valueType == typeof(bool)) return bool.Parse(value);
        if (valueType == typeof(string)) return Unescape(value);
        if (valueType == typeof(Color)) return ParseColor(value);
        throw new ArgumentException($"Cannot read a {valueType.Name} from text.", nameof(valueType));
    }

    private static string Channel(float v) => ((int)Math.Round(float.IsNaN(v) ? 0f : Math.Clamp(v, 0f, 1f) * 255f)).ToString("X2", Inv);

    private static Color ParseColor(string text)
    {
        string hex = text.Trim().TrimStart('#');
        // Only six or eight hex digits pass here; BepInEx parses colours through
        // ColorUtility.TryParseHtmlString, which also takes the three- and four-digit forms.
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, Inv, out uint bits))
            throw new FormatException($"\"{text}\" is not a colour in hex RGB or RGBA (e.g. FFFFFFFF).");
        if (hex.Length == 6) bits = (bits << 8) | 0xFF;
        return new Color((bits >> 24) / 255f, ((bits >> 16) & 0xFF) / 255f, ((bits >> 8) & 0xFF) / 255f, (bits & 0xFF) / 255f);
    }

    // Backslash, quote and line breaks are escaped; text with whitespace at either end is put in quotes, which reading strips.
    private static string Escape(string s)
    {
        var sb = new StringBuilder(s.Length);
        foreach (char c in s)
        {
            sb.Append(c switch { '\\' => @"\\", '"' => "\\\"", '\n' => @"\n", '\r' => @"\r", '\t' => @"\t", _ => c.ToString() });
        }
        string escaped = sb.ToString();
        return escaped.Length > 0 && (char.IsWhiteSpace(escaped[0]) || char.IsWhiteSpace(escaped[^1])) ? "\"" + escaped + "\"" : escaped;
    }

    private static string Unescape(string s)
    {
        if (s.Length >= 2 && s[0] == '"' && s[^1] == '"') s = s[1..^1];
        var sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] != '\\' || i + 1 == s.Length)
            {
                sb.Append(s[i]);
                continue;
            }
            char next = s[++i];
            sb.Append(next switch { 'n' => "\n", 'r' => "\r", 't' => "\t", '\\' => "\\", '"' => "\"", _ => "\\" + next });
        }
        return sb.ToString();
    }
}
