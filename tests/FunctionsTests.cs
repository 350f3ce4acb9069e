/*
 * The tests check Settings, the string, URL, date and collection extensions, the HTML sanitizer,
 * and SortableList's property sorting. Every test class joins the Library collection, so xUnit
 * builds one SettingsReadFirst first and runs these tests one at a time. That order matters
 * because Settings has to be read before any encoding call runs.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;
using Functions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Under Mono, System.Web's first URL or HTML encoding swaps the app's .config for an empty
    /// web configuration; a program reads its Settings before that, and so do these tests.
    /// </summary>
    public class SettingsReadFirst
    {
        /// <summary>
        /// Reads every public property with a null target, which works for static properties, so
        /// each setting is loaded before any test can encode.
        /// </summary>
        public SettingsReadFirst()
        {
            foreach (var property in typeof(Settings).GetProperties())
                property.GetValue(null);
        }
    }

    /// <summary>
    /// Ties the collection name used by the test classes to the fixture that xUnit creates once for
    /// all of them.
    /// </summary>
    [CollectionDefinition("Library")]
    public class Library : ICollectionFixture<SettingsReadFirst> { }

    [Collection("Library")]
    public class SettingsTests
    {
        [Fact]
        public void SettingsComeFromTheConfigFile()
        {
            Assert.Equal("TrafficJeet", Settings.App_Name);
            Assert.Equal("k3y-0f-t3sts", Settings.EncryptKey);
            Assert.Equal("127.0.0.1", Settings.MailSMTP);
            Assert.Equal("mailer@example.com", Settings.MailLogin);
            // MailPort is compared as a string, LogPermDura as an int.
            Assert.Equal("2525", Settings.MailPort);
            Assert.Equal(30, Settings.LogPermDura);
        }
    }

    [Collection("Library")]
    public class ExtensionsTests
    {
        [Fact]
        public void TextHelpers()
        {
            // Null is accepted here, but IsWhiteSpace throws on null, and it returns false for an
            // empty string.
            Assert.True(((string)null).IsNullOrEmptyOrWhiteSpace());
            Assert.True(" \t".IsNullOrEmptyOrWhiteSpace());
            Assert.False("".IsWhiteSpace());
            // The result can be shorter than the limit: limit 9 gives the 8-character "Hello...".
            Assert.Equal("Hello...", "Hello world".Truncate(9));
            // The partial word "wo" is dropped rather than cut. A lone word longer than the limit
            // is cut at the limit instead, as shown below.
            Assert.Equal("hello", "hello world".GetWordInLimit(8));
            Assert.Equal("hel", "hello".GetChars(3));
            Assert.Equal("a/b/", "a/b".AppendSlash());
            Assert.Equal("a/b/", "a/b/".AppendSlash());
            Assert.Equal("Hello Big World", "hELLO BIG world".ToProperCase());
            // Escaped quotes and backslashes become the plain characters, and \n becomes
            // Environment.NewLine.
            Assert.Equal("it's \"quoted\"" + Environment.NewLine + "\\", @"it\'s \""quoted\""\n\\".Unescape());
            // Tag positions act as word breaks; whitespace runs end up as one space and the ends
            // are trimmed.
            Assert.Equal("a b c", "<p>a<br>b</p>  <i>c</i>".StripHTML());
            // A blank line separates paragraphs. A single newline becomes <br /> plus a newline,
            // and each paragraph is wrapped in p tags followed by two newlines.
            Assert.Equal("<p>one<br />" + Environment.NewLine + "line</p>" + Environment.NewLine + Environment.NewLine + "<p>two</p>" + Environment.NewLine + Environment.NewLine,
                ("one" + Environment.NewLine + "line" + Environment.NewLine + Environment.NewLine + "two").ToHtmlParagraphs());
        }

        [Fact]
        public void TextHelperLimits()
        {
            Assert.Throws<ArgumentNullException>(() => ((string)null).IsWhiteSpace());
            // Limits of 3, and of 0 with an empty suffix, throw ArgumentException.
            Assert.Throws<ArgumentException>(() => "Hello world".Truncate(3));
            Assert.Throws<ArgumentException>(() => "Hello world".Truncate(0, ""));
            Assert.Equal("short", "short".Truncate(10));
            Assert.Equal("abcdefg", "abcdefghij".GetWordInLimit(7));
            Assert.Equal("", ((string)null).StripHTML());
        }

        [Fact]
        public void MakeHTMLSafeKeepsTheWhitelistAndDropsTheRest()
        {
            // The p tag with onclick, the script, img and iframe tags, and the javascript link's
            // opening tag are dropped, but their inner text is kept. The stray </a> and the
            // uppercase STRONG match the whitelist and stay. The unclosed trailing "<i" is matched
            // up to the end of the string and removed.
            string html = "<p onclick=\"steal()\">Hi <b>you</b><script>alert(1)</script><br/>"
                + "<a href=\"https://example.com/x?a=1\">ok</a> <a href=\"javascript:alert(1)\">bad</a>"
                + "<img src=\"x.png\"><iframe src=\"http://example.com\"></iframe><STRONG>x</STRONG></p><i";
            string safe = "Hi <b>you</b>alert(1)<br/><a href=\"https://example.com/x?a=1\">ok</a> bad</a><STRONG>x</STRONG></p>";
            Assert.Equal(safe, html.MakeHTMLSafe());
            Assert.Equal(safe, html.SanitizeHTML());
            Assert.Null(((string)null).MakeHTMLSafe());
            Assert.Equal("", "".MakeHTMLSafe());
        }

        [Fact]
        public void UrlAndHtmlEncoding()
        {
            // Spaces become +, reserved characters get lowercase hex escapes, and é is encoded as
            // its two UTF-8 bytes.
            Assert.Equal("a+b%26c%3d%c3%a9", "a b&c=é".URLEncode());
            Assert.Equal("a b&c=é", "a+b%26c%3d%c3%a9".URLDecode());
            Assert.Equal("&lt;a href=&quot;x&quot;&gt;&amp;", "<a href=\"x\">&".HtmlEncode());
            Assert.Equal("<a href=\"x\">&", "&lt;a href=&quot;x&quot;&gt;&amp;".HtmlDecode());
            // The ampersand is removed and the remaining spaces collapse into single hyphens.
            // Non-ASCII characters stay percent-encoded.
            Assert.Equal("a-b-c", "a b & c".ToURLTxt());
            Assert.Equal("caf%c3%a9-au-lait", "café au lait".ToURLTxt());
        }

        [Fact]
        public void Hashes()
        {
            // The MD5 digest is lowercase hex and the SHA-1 digest is uppercase.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".GetMD5Hash());
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", "abc".GetSHA1Hash());
        }

        [Fact]
        public void UrlParameters()
        {
            Assert.Equal("http://x/p?a=1", "http://x/p".AddParameterToURL("a", "1"));
            Assert.Equal("http://x/p?a=1&b=2", "http://x/p?a=1".AddParameterToURL("b", "2"));
            // An existing parameter keeps its position and gets the new value.
            Assert.Equal("http://x/p?a=3&b=2", "http://x/p?a=1&b=2".AddParameterToURL("a", "3"));
            Assert.Equal("http://x/p?b=2", "http://x/p?a=1&b=2".RemoveParameterFromURL("a"));
            Assert.Equal("http://x/p", "http://x/p?a=1".RemoveParameterFromURL("a"));
            Assert.Equal("http://x/p?b=2", "http://x/p?b=2".RemoveParameterFromURL("a"));
            // Only the text after ? counts as parameters, so "a=1" in the path is neither replaced
            // nor removed.
            Assert.Equal("http://x/a=1?a=2", "http://x/a=1".AddParameterToURL("a", "2"));
            Assert.Equal("http://x/a=1", "http://x/a=1".RemoveParameterFromURL("a"));
        }

        [Fact]
        public void Dates()
        {
            // A fixed reference time makes the expected phrases independent of the clock. Ten
            // minutes gives "10 minutes" with no "ago", and from 8 days on an absolute date is
            // shown.
            DateTime now = new DateTime(2026, 12, 13, 12, 0, 0);
            Assert.Equal("< a minute ago", now.AddSeconds(-30).GetRelativeTime(now));
            Assert.Equal("a minute ago", now.AddSeconds(-90).GetRelativeTime(now));
            Assert.Equal("10 minutes", now.AddMinutes(-10).GetRelativeTime(now));
            Assert.Equal("1 hour ago", now.AddMinutes(-60).GetRelativeTime(now));
            Assert.Equal("5 hours ago", now.AddHours(-5).GetRelativeTime(now));
            Assert.Equal("1 day ago", now.AddHours(-30).GetRelativeTime(now));
            Assert.Equal("3 days ago", now.AddDays(-3).GetRelativeTime(now));
            Assert.Equal("on " + now.AddDays(-8).ToString("dd-MMM-yy hh:mm tt"), now.AddDays(-8).GetRelativeTime(now));

            // The month abbreviation comes from the current culture and is upper-cased. An unknown
            // name returns 0.
            Assert.Equal(3, Extensions.GetMonthNumFromName(new DateTime(2011, 3, 1).ToString("MMM").ToUpper()));
            Assert.Equal(0, Extensions.GetMonthNumFromName("Smarch"));

            // PST is read as UTC-8, so 09:30 becomes 17:30 UTC. The parsed value is local time,
            // hence ToUniversalTime.
            Assert.Equal(new DateTime(1900, 1, 1, 17, 30, 0), "01/01/1900 09:30:00 PST".ParseToDate().ToUniversalTime());
            DateTime before = DateTime.Now;
            // Without a format, text that cannot be parsed gives the current time instead of an
            // error.
            DateTime parsed = "no date at all".ParseToDate();
            Assert.InRange(parsed, before, DateTime.Now);

            Assert.Equal(new DateTime(2026, 12, 13), "13.12.2026".ParseToDate("dd.MM.yyyy"));
            Assert.Throws<FormatException>(() => "no date at all".ParseToDate("dd.MM.yyyy"));
            // With a format the parse is exact: a mismatching layout throws FormatException.
            Assert.Throws<FormatException>(() => "12/13/2026".ParseToDate("dd.MM.yyyy"));
            // The culture is restored in finally so that later tests on this thread parse with the
            // original culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(new DateTime(2026, 12, 13), "13. Dezember 2026".ParseToDate("dd. MMMM yyyy"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // AdjustTimezone adds the minutes, then the local UTC offset that applies at the
            // shifted time.
            Assert.Equal(now.AddMinutes(90).Add(TimeZone.CurrentTimeZone.GetUtcOffset(now.AddMinutes(90))), now.AdjustTimezone(90));
        }

        [Fact]
        public void NameValueCollectionToDictionary()
        {
            // NameValueCollection joins the values of a repeated key with commas, which is why the
            // dictionary holds "2,3" for b.
            NameValueCollection coll = new NameValueCollection { { "a", "1" }, { "b", "2" }, { "b", "3" } };
            var d = coll.ToDictionary();
            Assert.Equal(2, d.Count);
            Assert.Equal("1", d["a"]);
            Assert.Equal("2,3", d["b"]);
        }
    }

    [Collection("Library")]
    public class SortableListTests
    {
        public class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        static string Names(SortableList<Person> list)
        {
            return string.Join(",", list.ConvertAll(p => p.Name));
        }

        [Fact]
        public void SortByPropertyAndFlipOnRepeat()
        {
            SortableList<Person> people = new SortableList<Person>
            {
                new Person { Name = "Bea", Age = 40 },
                new Person { Name = "Al", Age = 30 },
                new Person { Name = "Cy", Age = 20 }
            };
            // The first sort by a property is ascending. Repeating the same property with true
            // reverses the order. A new property name, matched case-insensitively, starts
            // ascending again. False on Age then gives descending.
            people.Sort("Name", true);
            Assert.Equal("Al,Bea,Cy", Names(people));
            people.Sort("Name", true);
            Assert.Equal("Cy,Bea,Al", Names(people));
            people.Sort("age", true);
            Assert.Equal("Cy,Al,Bea", Names(people));
            people.Sort("Age", false);
            Assert.Equal("Bea,Al,Cy", Names(people));
        }
    }
}
