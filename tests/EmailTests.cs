/*
 * The tests check Email's senders, headers, HTML bodies, attachments and error reports, and check
 * that a failed send delivers nothing. Each test tags its mail with a GUID-suffixed subject or
 * message, so Received can pick its own file out of a mail directory that may hold others. Joining
 * the Library collection makes xUnit run these tests one at a time and create the
 * SettingsReadFirst fixture before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Functions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sends through the SMTP server that test.sh starts and reads what it wrote into $MAILDIR.
    /// </summary>
    [Collection("Library")]
    public class EmailTests
    {
        static string Unique(string text)
        {
            // The "N" format gives 32 hex digits without hyphens, so two calls never produce the
            // same text, not even across runs that leave old mail behind.
            return text + " " + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The message the server received that holds this text, or null.
        /// </summary>
        static string Received(string text)
        {
            // Path.Combine throws ArgumentNullException if MAILDIR is unset. The first file
            // containing the text wins, which is why callers pass unique text.
            foreach (string file in Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("MAILDIR"), "new")))
            {
                string mail = File.ReadAllText(file);
                if (mail.Contains(text))
                    return mail;
            }
            return null;
        }

        static void AssertHeader(string mail, string name, string value)
        {
            // Multiline lets ^ and $ match at each header line. \r? accepts CRLF endings, because
            // $ matches only before \n. Only the value is escaped; the name is used as a pattern,
            // which holds for plain names like Content-Type.
            Assert.Matches(new Regex("^" + name + ": " + Regex.Escape(value) + "\r?$", RegexOptions.Multiline), mail);
        }

        [Fact]
        public void SendMailDeliversHtmlFromTheWebsiteOrTheGivenSender()
        {
            string subject = Unique("Subject");
            Assert.True(Email.SendMail("reader@example.com", subject, "<p>Hello <b>reader</b></p>"));
            string mail = Received(subject);
            // With no sender argument, SendMail fills From with its default sender.
            AssertHeader(mail, "From", "website@example.com");
            AssertHeader(mail, "To", "reader@example.com");
            AssertHeader(mail, "Content-Type", "text/html; charset=us-ascii");
            Assert.Contains("<p>Hello <b>reader</b></p>", mail);

            subject = Unique("Subject");
            Assert.True(Email.SendMail("reader@example.com", subject, "<p>Hi</p>", "sender@example.com"));
            AssertHeader(Received(subject), "From", "sender@example.com");
        }

        [Fact]
        public void SendMailAttachesTheFiles()
        {
            string file = Path.Combine(Path.GetTempPath(), "report.txt");
            File.WriteAllText(file, "attached report");
            string subject = Unique("Subject");
            Assert.True(Email.SendMail("reader@example.com", subject, "<p>See the report</p>", "sender@example.com", new List<string> { file }));

            string mail = Received(subject);
            AssertHeader(mail, "From", "sender@example.com");
            AssertHeader(mail, "To", "reader@example.com");
            Assert.Contains("<p>See the report</p>", mail);
            // \S+ stops at the first line break, so this reads only the first line of the base64
            // body. That is enough here: the 15 bytes of text encode to 20 characters.
            Match attachment = Regex.Match(mail, @"filename=report\.txt\r?\n\r?\n(\S+)");
            Assert.True(attachment.Success);
            Assert.Equal("attached report", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Groups[1].Value)));
            // Rewriting the attachment fails if SendMail has left a handle open on it that forbids
            // writing.
            File.WriteAllText(file, "the file is released");
        }

        static Exception Thrown(string message)
        {
            // Throwing and catching gives the exception a stack trace and a Source. An exception
            // that is only constructed has neither, and the Stack and Source lines checked below
            // depend on them.
            try { throw new InvalidOperationException(message); }
            catch (Exception caught) { return caught; }
        }

        [Fact]
        public void SendErrorReportsTheExceptionAndTheExtraNote()
        {
            string message = Unique("Broken");
            // SendError ignores the sender arguments and uses a fixed recipient and subject. Its
            // body is built from labelled sections separated by <br /> tags.
            Assert.True(Email.SendError(Thrown(message), "while testing"));
            string mail = Received(message);
            AssertHeader(mail, "From", "website@example.com");
            AssertHeader(mail, "To", "errors@support.example");
            AssertHeader(mail, "Subject", "Error in Socialtarget Updater");
            Assert.Contains("Message:<br /><br />" + message + "<br /><br /><br />", mail);
            Assert.Contains("Stack:<br /><br />  at Tests.EmailTests.Thrown", mail);
            Assert.Contains("Source:<br /><br />Tests<br />", mail);
            Assert.Contains("Type:<br /><br />InvalidOperationException<br />", mail);
            Assert.Contains("Extra: <br /><br />while testing<br /><br /><br />", mail);

            message = Unique("Broken");
            Assert.True(Email.SendError(Thrown(message)));
            // Without a note the Extra section is left out entirely, not sent empty.
            Assert.DoesNotContain("Extra:", Received(message));
        }

        [Fact]
        public void FailuresReturnFalseAndSendNothing()
        {
            string subject = Unique("Subject");
            // A malformed address makes SendMail return false rather than throw.
            Assert.False(Email.SendMail("not an address", subject, "<p>Lost</p>"));
            Assert.Null(Received(subject));

            subject = Unique("Subject");
            string file = Path.Combine(Path.GetTempPath(), "partial.txt");
            File.WriteAllText(file, "partial");
            // One missing file fails the whole send, so no message goes out with only the
            // attachment that exists.
            Assert.False(Email.SendMail("reader@example.com", subject, "<p>Lost</p>", "sender@example.com", new List<string> { file, "/no/such/file.txt" }));
            Assert.Null(Received(subject));
            File.WriteAllText(file, "the file is released");
        }
    }
}
