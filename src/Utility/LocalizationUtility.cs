/*
 * Looks up a localized string and, when the resource is missing, returns the given default under
 * the same name.
 */
using Microsoft.Extensions.Localization;

namespace Moonlit.Utility;

public static class LocalizationUtility
{
    public static LocalizedString GetStringOrDefault(this IStringLocalizer sl, string text, string defaultValue)
    {
        var ls = sl[text];
        return ls.ResourceNotFound ? new LocalizedString(text, defaultValue) : ls;
    }
}
