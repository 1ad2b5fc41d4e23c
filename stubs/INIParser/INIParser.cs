// Stand-in for the INI Parser asset: reads an INI TextAsset through the ini-parser-netstandard package.
using IniParser.Model;
using IniParser.Parser;
using UnityEngine;

public class INIParser
{
    private IniData data;

    public void Open(TextAsset asset)
    {
        var parser = new IniDataParser();
        // Only ';' starts a comment, and only at the start of a line, so '#' and ';' inside values stay;
        // duplicate keys (last one wins) and sections (merged) are accepted, odd lines skipped.
        parser.Configuration.CommentString = ";";
        parser.Configuration.AllowDuplicateKeys = true;
        parser.Configuration.OverrideDuplicateKeys = true;
        parser.Configuration.AllowDuplicateSections = true;
        parser.Configuration.SkipInvalidLines = true;
        data = asset == null ? new IniData() : parser.Parse(asset.text ?? "");
    }

    public void Close()
    {
        data = null;
    }

    public bool IsSectionExists(string section)
    {
        return data != null && section != null && data.Sections.ContainsSection(section);
    }

    public bool IsKeyExists(string section, string key)
    {
        return IsSectionExists(section) && key != null && data.Sections[section].ContainsKey(key);
    }

    public string ReadValue(string section, string key, string defaultValue)
    {
        return IsKeyExists(section, key) ? data.Sections[section][key] : defaultValue;
    }

    public int ReadValue(string section, string key, int defaultValue)
    {
        int value;
        return int.TryParse(ReadValue(section, key, ""), out value) ? value : defaultValue;
    }
}
