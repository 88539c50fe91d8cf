using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the translation table (Resources/Localization.csv: a header row of language names, then
/// one row per English text with its translation in each language; the column is GameConstant.LANGID)
/// and tells the screens when the language changes.
/// </summary>
public class LocalizationController
{
    private static LocalizationController instance;
    public static LocalizationController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LocalizationController();
            }
            return instance;
        }
    }

    /// <summary>
    /// Raised by ChangeLang, after GameConstant.LANGID has been set, so screens can redraw their
    /// texts.
    /// </summary>
    public static event Action OnLanguageChange;

    /// <summary>
    /// English text (case ignored) to its row; a row's index is the LANGID.
    /// </summary>
    private Dictionary<string, string[]> table;

    private LocalizationController()
    {
        table = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null)
        {
            Debug.Log("Localization table not found");
            return;
        }
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        // The first line names the languages.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() == string.Empty)
            {
                continue;
            }
            string[] row = SplitCsvLine(lines[i]);
            table[row[0]] = row;
        }
    }

    public void ChangeLang()
    {
        Debug.Log("Language changed to " + GameConstant.LANGID);
        if (OnLanguageChange != null)
        {
            OnLanguageChange();
        }
    }

    /// <summary>
    /// The text in the current language, or null when the table has no translation for it.
    /// </summary>
    public string Translate(string text)
    {
        string[] row;
        int lang = GameConstant.LANGID;
        if (table.TryGetValue(text, out row) && lang >= 0 && lang < row.Length && row[lang] != string.Empty)
        {
            return row[lang];
        }
        return null;
    }

    /// <summary>
    /// Splits one CSV line; a field in double quotes may hold commas, and "" inside it is a quote.
    /// </summary>
    static string[] SplitCsvLine(string line)
    {
        List<string> fields = new List<string>();
        System.Text.StringBuilder field = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else
            {
                field.Append(c);
            }
        }
        fields.Add(field.ToString());
        return fields.ToArray();
    }
}
