/*
 * Edits URI query strings and resolves relative URLs. AddQuery URL-encodes a name=value pair and
 * appends it after any existing query with '&'. RemoveQuery drops a named pair. ReplaceRelativeUrl
 * resolves a path against the URI's last segment or its authority. Each returns a new builder or
 * Uri.
 */
using System.Net;

namespace Moonlit.Utility;

public static class UriBuilderUtility
{
    public static UriBuilder AddQuery(this UriBuilder uriBuilder, string name, string value)
    {
        var appendQuery = $"{WebUtility.UrlEncode(name)}={WebUtility.UrlEncode(value)}";
        var currentQueryString = uriBuilder.Query;
        // UriBuilder.Query includes the leading '?', so Substring(1) drops it: "?a=1" plus b=2
        // gives "a=1&b=2".
        if (!string.IsNullOrEmpty(currentQueryString))
            currentQueryString = $"{currentQueryString.Substring(1)}&{appendQuery}";
        else
            currentQueryString = appendQuery;
        // A new builder is made from the text, so the builder passed in is left unchanged.
        return new UriBuilder(uriBuilder.ToString()) { Query = currentQueryString };
    }

    public static Uri RemoveQuery(this Uri uri, string name)
    {
        // The first pair whose text starts with the encoded name and '=' is matched, ignoring
        // case; that pair and any identical copy are taken out of the query, and the path and other
        // pairs stay.
        var currentQueryString = $"{WebUtility.UrlEncode(name)}=";
        var queryString = new UriBuilder(uri).Query;
        // Strips the leading '?' before splitting into pairs.
        if (queryString.Length > 0) queryString = queryString[1..];

        var queryArr = queryString.Split(new[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
        if (queryArr.Length != 0)
        {
            var current = queryArr.FirstOrDefault(x =>
                x.StartsWithIgnoreCase(currentQueryString));
            if (current != null)
                return new UriBuilder(uri) { Query = string.Join("&", queryArr.Where(x => x != current)) }.Uri;
        }

        return uri;
    }

    public static Uri ReplaceRelativeUrl(this Uri uri, string relativeUrl)
    {
        if (!relativeUrl.StartsWith("/"))
        {
            var uriStr = uri.ToString();
            var index = uriStr.LastIndexOf("/", StringComparison.Ordinal);
            return index >= 0
                ? new Uri(uriStr[..index] + "/" + relativeUrl)
                : new Uri(uri?.ToString() + "/" + relativeUrl);
        }

        return new Uri(uri.Scheme + "://" + uri.Authority + relativeUrl);
    }
}
