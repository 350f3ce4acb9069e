using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Web;
using System.Globalization;
using System.Threading;
using System.Web.Security;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;

namespace Functions
{
    /// <summary>
    /// Extension methods for strings, dates, URLs and collections.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Represents the carraige return and line feed character combination ("\r\n")
        /// </summary>
        public const string CarriageReturnLineFeed = "\r\n";
        /// <summary>
        /// Represents the empty string ("").
        /// </summary>
        public const string Empty = "";
        /// <summary>
        /// Represents the carriage return character ('\r').
        /// </summary>
        public const char CarriageReturn = '\r';
        /// <summary>
        /// Represents the line feed character ('\n').
        /// </summary>
        public const char LineFeed = '\n';
        /// <summary>
        /// Represents the tab character ('\t').
        /// </summary>
        public const char Tab = '\t';

        /// <summary>
        /// returns if the String is empty or Whitespace.
        /// </summary>
        /// <param name="s">String value</param>
        /// <returns>returns if the String is empty or Whitespace.</returns>
        public static bool IsNullOrEmptyOrWhiteSpace(this string s)
        {
            // A null or empty input returns before IsWhiteSpace runs, which would throw on null.
            if (string.IsNullOrEmpty(s))
                return true;
            else if (s.IsWhiteSpace())
                return true;
            else
                return false;
        }
        /// <summary>
        /// returns if the String is Whitespace.
        /// </summary>
        /// <param name="s">String value</param>
        public static bool IsWhiteSpace(this string s)
        {
            if (s == null)
            {
                throw new ArgumentNullException("s");
            }
            // An empty string is not counted as whitespace here. IsNullOrEmptyOrWhiteSpace covers
            // that case itself.
            if (s.Length == 0)
            {
                return false;
            }
            for (int i = 0; i < s.Length; i++)
            {
                if (!Char.IsWhiteSpace(s[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes a passed in String HTML Safe and returns the value.
        /// </summary>
        /// <param name="s">String value</param>
        /// <returns> HTML Safe url</returns>
        public static string MakeHTMLSafe(this string s)
        {
            return Functions.HTMLSanitize.Sanitize(s);
        }

        /// <summary>
        /// Returns its argument as a HTML safe string.
        /// </summary>
        /// <param name="s">String value</param>
        /// <returns> HTML safe String</returns>
        public static string SanitizeHTML(this string s)
        {
            return Functions.HTMLSanitize.Sanitize(s);
        }

        /// <summary>
        /// Returns the String after stripping all HTML tags from it.
        /// </summary>
        /// <param name="htmlString">String value</param>
        /// <returns>String after stripping all HTML tags from it.</returns>
        public static string StripHTML(this string htmlString)
        {
            if (!String.IsNullOrEmpty(htmlString))
            {
                string pattern = @"<[^>]*>";
                // Tags are replaced with a space instead of removed, so words on either side of a
                // tag stay apart. Runs of whitespace are then collapsed. For example, "a<br>b"
                // becomes "a b".
                htmlString = Regex.Replace(htmlString, pattern, " ");
                string pattern2 = @"(\s{2,})";
                htmlString = Regex.Replace(htmlString, pattern2, " ");
                return htmlString.Trim();
            }
            else
                return String.Empty;
        }
        /// <summary>
        /// Truncate the string value to specified length.
        /// </summary>
        /// <param name="s">Value to truncate.</param>
        /// <param name="maximumLength">truncated value.</param>
        /// <returns>Returns the specified number of characters as String.</returns>
        public static string Truncate(this string s, int maximumLength)
        {
            return s.Truncate(maximumLength, "...");
        }

        /// <summary>
        /// Truncate the string value to specified length.
        /// </summary>
        /// <param name="s">Value to truncate.</param>
        /// <param name="maximumLength">Maximum Length to truncate.</param>
        /// <param name="suffix">Missing value filler sufix.</param>
        /// <returns>Returns the specified number of characters as String.</returns>
        public static string Truncate(this string s, int maximumLength, string suffix)
        {
            if (suffix == null)
                throw new ArgumentNullException("suffix");

            if (maximumLength <= 0)
                throw new ArgumentException("Maximum length must be greater than zero.", "maximumLength");

            // The suffix counts toward the limit. With maximumLength 10 and "...", 7 characters
            // are kept before the suffix is added.
            int MaxStringLength = maximumLength - suffix.Length;

            if (MaxStringLength <= 0)
                throw new ArgumentException("Length of suffix string is greater or equal to maximumLength");

            // Strings no longer than maximumLength, and null, come back unchanged. Trimming after
            // the cut can make the result shorter than maximumLength.
            if (s != null && s.Length > maximumLength)
            {
                string value = s.Substring(0, MaxStringLength);
                value = value.Trim();
                value += suffix;
                return value;
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Returns the specified number of whole words as String.
        /// </summary>
        /// <param name="str">Value to truncate.</param>
        /// <param name="count">Maximum Length to truncate.</param>
        /// <returns>Returns the specified number of whole words as String.</returns>
        public static string GetWordInLimit(this string str, int count)
        {
            // The cut is at the last space within the first count characters. With "hello world"
            // and 8, "hello wo" becomes "hello". With no space, the hard cut is kept.
            if (!str.IsNullOrEmptyOrWhiteSpace() && str.Length > count)
            {
                int index = 0;
                str = str.Substring(0, count);
                index = str.LastIndexOf(" ");
                if (index >= 0)
                    str = str.Substring(0, index);
                else
                    str = str.Substring(0, count);
            }
            return str;
        }

        /// <summary>
        /// Returns the specified number of characters as String.
        /// </summary>
        /// <param name="str">Value to truncate.</param>
        /// <param name="count">Maximum Length to truncate.</param>
        /// <returns>Returns the specified number of characters as String.</returns>
        public static string GetChars(this string str, int count)
        {
            // A negative count throws from Substring when the string is not empty.
            if (!string.IsNullOrEmpty(str) && str.Length > count)
                return str.Substring(0, count);
            else
                return str;
        }

        /// <summary>
        /// Adds a '/' to string value if pattern is not a Directory or Folder.
        /// </summary>
        /// <param name="txt">String value to check for '/'</param>
        /// <returns>A Directory type address as string </returns>
        public static string AppendSlash(this string txt)
        {
            // A null txt throws NullReferenceException. An empty string becomes "/".
            if (!txt.EndsWith("/"))
                return txt + "/";
            else
                return txt;
        }

        /// <summary>
        /// Converts the Date to its Equivelant String pattern based on the DateTime of another Date.
        /// </summary>
        /// <param name="time">Time to convert to string.</param>
        /// <param name="refTime">Time Reference </param>
        /// <returns>A string equivalent</returns>
        public static string GetRelativeTime(this DateTime time, DateTime refTime)
        {
            // Negative delta, meaning time is after refTime, falls into "< a minute ago".
            TimeSpan ts = new TimeSpan(refTime.Ticks - time.Ticks);
            double delta = ts.TotalSeconds;
            string result = string.Empty;
            if (delta < 60)
                result = "< a minute ago";
            else if (delta < 120)
                result = "a minute ago";
            else if (delta < 2700)
                result = ts.Minutes + " minutes";
            else if (delta < 5400)
                result = "1 hour ago";
            else if (delta < 86400)
                result = ts.Hours + " hours ago";
            else if (delta < 172800)
                result = "1 day ago";
            else
            {
                // From 2 days on, spans of a week or longer show the absolute date, formatted with
                // the current culture's month names.
                if (ts.Days > 6)
                    result = "on " + time.ToString("dd-MMM-yy hh:mm tt");
                else
                    result = ts.Days + " days ago";
            }

            return result;
        }

        /// <summary>
        /// Escapes any special Characters in the string.
        /// </summary>
        /// <param name="str">string to escape</param>
        /// <returns>returns the escaped string</returns>
        public static string URLEncode(this string str)
        {
            return System.Web.HttpUtility.UrlEncode(str);
        }

        /// <summary>
        /// Converts the String Value to URL patter.
        /// </summary>
        /// <param name="str">string to convert.</param>
        /// <returns>returns the String to URL pattern (all special chars replaced with '-')</returns>
        public static string ToURLTxt(this string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // Separators and reserved URL characters become '-'. Runs of '-' are then merged,
                // and anything left that is not URL-safe is encoded, for example "a b & c" becomes
                // "a-b-c".
                str = Regex.Replace(str, @"[\s\.\.\+\*\(\)\|!';:@&=\$,/\?%#\[\]]", "-");
                str = Regex.Replace(str, @"-{2,}", "-");
                return HttpUtility.UrlEncode(str);
            }
            else
                return str;
        }

        /// <summary>
        /// HTML-encodes the string.
        /// </summary>
        /// <param name="str">string to encode</param>
        /// <returns>the HTML-encoded string</returns>
        public static string HtmlEncode(this string str)
        {
            return System.Web.HttpUtility.HtmlEncode(str);
        }

        /// <summary>
        /// Decodes an HTML-encoded string.
        /// </summary>
        /// <param name="str">string to decode</param>
        /// <returns>the decoded string</returns>
        public static string HtmlDecode(this string str)
        {
            return System.Web.HttpUtility.HtmlDecode(str);
        }

        /// <summary>
        /// Returns a string where all escaped characters are replaced with their un-escaped counterparts.
        /// </summary>
        /// <param name="str">string value to unescape.</param>
        /// <returns>the unescaped string</returns>
        public static string URLDecode(this string str)
        {
            return System.Web.HttpUtility.UrlDecode(str);
        }

        /// <summary>
        /// Returns the MD5 hash equivalent of the current string
        /// </summary>
        /// <param name="str"></param>
        /// <returns>returns the MD5 hash equivalent of the current string</returns>
        public static string GetMD5Hash(this string str)
        {
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

            // The hash is over UTF-8 bytes. The output is 32 lowercase hex characters, two per
            // byte.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(str);

            data = md5Hasher.ComputeHash(data);

            StringBuilder sBuilder = new StringBuilder();

            foreach (byte tbyte in data)
                sBuilder.Append(tbyte.ToString("x2").ToLower());

            return sBuilder.ToString();
        }

        /// <summary>
        /// Converts the string to Title Case.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>returns the formated string</returns>
        public static string ToProperCase(this string item)
        {
            if (!string.IsNullOrEmpty(item))
            {
                CultureInfo cultInfo = Thread.CurrentThread.CurrentCulture;
                TextInfo txtInfo = cultInfo.TextInfo;
                // The input is lowercased first because ToTitleCase leaves all-caps words as they
                // are. Both calls use the current culture.
                return txtInfo.ToTitleCase(item.ToLower());
            }
            else
                return item;
        }

        /// <summary>
        /// Generates the SHA1 hash of the given string
        /// </summary>
        /// <param name="str"></param>
        /// <returns>returns the sha1 hash equivalent of the string</returns>
        public static string GetSHA1Hash(this string str)
        {
            // This gives uppercase hex, unlike GetMD5Hash, which gives lowercase. Compare the two
            // case-insensitively.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "sha1");
        }

        /// <summary>
        /// This function can be used to add a parameter in the URL,
        /// If the parameter is already there, it will modify its value.        
        /// </summary>
        /// <param name="url">the url to edit</param>
        /// <param name="paramname">the parameter name</param>
        /// <param name="paramval">the parameter value</param>
        /// <returns>the URL with the appended parameter</returns>
        public static string AddParameterToURL(this string url, string paramname, string paramval)
        {
            // The check is a substring match. "id=" also matches "pid=", which sends it to the
            // rebuild path.
            if (!url.Contains("?") || !url.Contains(paramname + "="))
            {
                if (url.Contains("?"))
                    url = url + "&" + paramname + "=" + paramval;
                else
                    url = url + "?" + paramname + "=" + paramval;
                return url;
            }
            else
            {
                NameValueCollection qscoll = System.Web.HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?') + 1));

                qscoll.Set(paramname, paramval);
                url = url.Substring(0, url.IndexOf('?'));
                // The rebuilt query is re-encoded by the collection, so existing parameters may
                // come back with different escaping.
                return url + "?" + qscoll.ToString();
            }
        }


        /// <summary>
        /// This function can be used to remove a parameter from the url        
        /// </summary>
        /// <param name="url">the url to edit</param>
        /// <param name="paramname">the parameter name of the value to remove</param>
        /// <returns>returns the URL with the specified parameter name removed.</returns>
        public static string RemoveParameterFromURL(this string url, string paramname)
        {
            if (!url.Contains("?") || !url.Contains(paramname + "="))
            {
                return url;
            }
            else
            {
                // This is the same substring match as AddParameterToURL. The Remove step only
                // drops an exact key match.
                NameValueCollection qscoll = System.Web.HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?') + 1));
                qscoll.Remove(paramname);
                url = url.Substring(0, url.IndexOf('?'));
                if (qscoll.ToString().Length > 0)
                    return url + "?" + qscoll.ToString();
                else
                    return url;
            }

        }

        /// <summary>
        /// Returns the Month number from the the given month name.
        /// </summary>
        /// <param name="monthname"></param>
        /// <returns>returns the Month number of the given month name.</returns>
        public static int GetMonthNumFromName(string monthname)
        {
            for (int i = 1; i <= 12; i++)
            {
                // Any fixed year works because only the month name is read. Names are matched as
                // abbreviations in the current culture, and 0 means no match.
                DateTime dt = new DateTime(2011, i, 1);
                if (dt.ToString("MMM").Equals(monthname, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// returns the DateTime from the string representation of a Date.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>returns the DateTime form a string representation of a Date.</returns>
        public static DateTime ParseToDate(this string dt)
        {
            //01/01/1900 09:30:00 PST
            dt = dt.Replace("PST", "-8:00");

            DateTime temp;
            if (DateTime.TryParse(dt, out temp))
                return temp;
            else
                return DateTime.Now;
        }

        /// <summary>
        /// return the DateTime for the given string and Date Format.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="format"></param>
        /// <returns>returns the DateTime for the given string and Date Format.</returns>
        public static DateTime ParseToDate(this string dt, string format)
        {
            DateTime temp;
            // The current culture is tried first, then the invariant culture; both keep to the
            // format, and ParseExact throws when neither matches.
            if (DateTime.TryParseExact(dt, format, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.AdjustToUniversal, out temp))
                temp = DateTime.ParseExact(dt, format, CultureInfo.CurrentCulture);
            else
                temp = DateTime.ParseExact(dt, format, CultureInfo.InvariantCulture);
            return temp;
        }

        /// <summary>
        /// Returns the DateTime after adding the GMT Dif
        /// </summary>
        /// <param name="dt">Original Date</param>
        /// <param name="gmtdiffInMinutes">the GMT diffferance in minutes</param>
        /// <returns>returns the DateTime after adding the GMT Dif</returns>
        public static DateTime AdjustTimezone(this DateTime dt, int gmtdiffInMinutes)
        {
            dt = dt.AddMinutes(gmtdiffInMinutes);
            TimeSpan varTime = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
            return dt.Add(varTime);
        }

        /// <summary>
        /// unescape any string.
        /// </summary>
        /// <param name="esc">escaped string</param>
        /// <returns>returns the unescaped string</returns>
        public static string Unescape(this string esc)
        {
            // Order matters. Backslash pairs are collapsed last, so "\\n" is first turned into a
            // backslash followed by a newline.
            esc = esc.Replace("\\'", "'")
                   .Replace(@"\r\n", Environment.NewLine)
                   .Replace(@"\n", Environment.NewLine)
                   .Replace(@"\""", "\"")
                   .Replace(@"\\", "\\");

            return esc;
        }

        /// <summary>
        /// Converts the NameValueCollection to a Dictionary.
        /// </summary>
        /// <param name="coll">the collection to convert</param>
        /// <returns>a Dictionary holding every key and value of the collection</returns>
        public static Dictionary<string, object> ToDictionary(this NameValueCollection coll)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();

            foreach (string key in coll.AllKeys)
            {
                // A key of null in the collection makes Add throw, and each value is the
                // comma-joined string of all values for that key.
                d.Add(key, coll[key]);
            }

            return d;
        }

        public static string ToHtmlParagraphs(this string text)
        {
            // Only Environment.NewLine pairs split paragraphs, so text with bare "\n" stays one
            // paragraph. The text is not HTML-encoded.
            string[] Paragraphs = text.Split(new[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();
            foreach (string para in Paragraphs)
            {
                sb.Append("<p>" + para.Replace(Environment.NewLine, "<br />" + Environment.NewLine) + "</p>" + Environment.NewLine + Environment.NewLine);
            }

            return sb.ToString();
        }
    }
}
