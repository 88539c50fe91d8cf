/// <summary>
/// Text helpers for the screens' labels.
/// </summary>
public static class StringExtended
{
    /// <summary>
    /// The text in the language of GameConstant.LANGID when the table has it, else the text
    /// itself. Spaces around the text are kept, so " times" finds "times".
    /// </summary>
    public static string TranslateifAvailable(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        string core = text.Trim();
        string translated = LocalizationController.Instance.Translate(core);
        if (translated == null)
        {
            return text;
        }
        int start = text.IndexOf(core);
        return text.Substring(0, start) + translated + text.Substring(start + core.Length);
    }
}
