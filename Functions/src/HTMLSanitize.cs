using System;
using System.Text.RegularExpressions;

namespace Functions
{
    /// <summary>
    /// Sanitizes HTML by a whitelist: the text stays, harmless formatting tags without attributes
    /// and plain http or https links stay, every other tag is removed.
    /// </summary>
    public static class HTMLSanitize
    {
        /// <summary>
        /// Any tag, also one left open at the end of the string.
        /// </summary>
        private static readonly Regex Tags = new Regex(@"<[^>]*(>|$)", RegexOptions.Singleline);

        /// <summary>
        /// Formatting tags, opening or closing, written without attributes.
        /// </summary>
        private static readonly Regex Whitelist = new Regex(@"^</?(b|i|u|em|strong|p|ul|ol|li|blockquote|code|pre)>$|^<br\s?/?>$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Links whose only attribute is an http or https href, and their closing tags.
        /// </summary>
        private static readonly Regex Links = new Regex(@"^<a\s+href=""https?://[^""<>\s]+""\s*>$|^</a>$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Removes every tag that is not on the whitelist.
        /// </summary>
        /// <param name="html">The HTML to sanitize</param>
        /// <returns>The sanitized HTML; null or empty comes back as it is.</returns>
        public static string Sanitize(string html)
        {
            if (String.IsNullOrEmpty(html))
                return html;

            return Tags.Replace(html, m => Whitelist.IsMatch(m.Value) || Links.IsMatch(m.Value) ? m.Value : String.Empty);
        }
    }
}
