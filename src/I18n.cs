using System.Collections.Generic;

public static class I18n
{
    static readonly Dictionary<string, string> strings = new Dictionary<string, string>
    {
        { "ui.crit_hit", "Critical x{0}! -{1}" },
        { "ui.damage_popup", "-{0}" }
    };

    public static string GetString(string key)
    {
        return strings[key];
    }
}
