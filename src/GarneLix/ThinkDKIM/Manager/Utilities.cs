using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text.RegularExpressions;

namespace GarneLix.ThinkDKIM.Manager
{
    /// <summary>
    /// Form checks and the application/x-www-form-urlencoded encoding used with the vendor's
    /// servers.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Something before the '@', a domain with a dot inside it after it, and no white space.
        /// </summary>
        public static bool IsValidEmailAddress(string address)
        {
            return address != null && Regex.IsMatch(address, @"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$");
        }

        /// <summary>
        /// Joins the collection as name=value pairs separated by '&amp;', each name and value
        /// escaped. A name with several values gives a pair for each; one whose value is null is
        /// sent empty.
        /// </summary>
        public static string ToNameValueString(NameValueCollection values)
        {
            var pairs = new List<string>();

            foreach (string name in values)
            {
                foreach (string value in values.GetValues(name) ?? new string[] { string.Empty })
                    pairs.Add(WebUtility.UrlEncode(name) + "=" + WebUtility.UrlEncode(value));
            }

            return string.Join("&", pairs);
        }

        /// <summary>
        /// Reads a reply in the encoding that ToNameValueString writes. A name that isn't in it
        /// reads as null from the returned collection.
        /// </summary>
        public static NameValueCollection ToNameValueCollection(string text)
        {
            var values = new NameValueCollection();

            foreach (string pair in text.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new char[] { '=' }, 2);
                values.Add(WebUtility.UrlDecode(parts[0]), parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty);
            }

            return values;
        }
    }
}
