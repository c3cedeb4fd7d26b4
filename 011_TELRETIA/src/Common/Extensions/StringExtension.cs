/*
 * Checks by regular expression that a string is an absolute http, https, ftp or ftps address; null
 * makes Regex.IsMatch throw ArgumentNullException.
 */
using System.Text.RegularExpressions;

namespace TELRETIA.Common.Extensions
{
    public static class StringExtension
    {
        public static bool IsValidURL(this string url)
        {
            return Regex.IsMatch(url, (@"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&%\$#_]*)?$"));
        }

    }
}
