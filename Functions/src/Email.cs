/*
 * Sends HTML mail over SMTP using the server, port and login from Settings, and mails exception
 * reports the same way. The four-argument SendMail does the sending. The three-argument form
 * passes Settings.EmailWebsite as the sender, and SendError builds an HTML body and calls that
 * form. The attachment overload repeats the same SMTP steps after attaching each listed file. Both
 * sending overloads catch every exception and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.Net;
namespace Functions
{
    public static class Email
    {
        /// <summary>
        /// Function to send a email, maximum code brevity
        /// </summary>
        /// <param name="subject">The email subject</param>
        /// <param name="message">The email body</param>
        public static bool SendMail(string EmailID, string subject, string message)
        {
            // Delegates to the four-argument overload, so a failure there also comes back here as
            // false.
            return SendMail(EmailID, subject, message, Settings.EmailWebsite);
             
        }
        /// <summary>
        /// Function to send a email, maximum code brevity
        /// </summary>
        /// <param name="EmailID">The email id of the receiver</param>
        /// <param name="subject">The email subject</param>
        /// <param name="message">The email body</param>
        /// <param name="senderMail">The email id of the sender</param>
        public static bool SendMail(string EmailID, string subject, string message,string senderMail)
        {
            try
            {
                // The MailMessage constructor throws on an empty or malformed address; the catch
                // below turns that into false.
                using (MailMessage Mail = new MailMessage(senderMail, EmailID))
                {
                    Mail.Subject = subject;
                    Mail.Priority = MailPriority.High;

                    Mail.Body = message;
                    Mail.IsBodyHtml = true;

                    using (SmtpClient Email = new SmtpClient(Settings.MailSMTP))
                    {
                        // Convert.ToInt32 throws if MailPort is not a number, so a misconfigured
                        // port looks like any other failed send.
                        Email.Port = Convert.ToInt32(Settings.MailPort);

                        NetworkCredential Credentials = new NetworkCredential(Settings.MailLogin, Settings.MailPass);

                        // Turns off the process's default credentials so that the MailLogin and
                        // MailPass pair set next is what the server receives.
                        Email.UseDefaultCredentials = false;

                        Email.Credentials = Credentials;

                        Email.Send(Mail);
                    }
                }

                return true;
            }
            catch (Exception)
            {
                // The exception is discarded, so callers learn only that sending failed, not why.
                return false;
            }
        }

        public static bool SendMail(string EmailID, string subject, string message, string senderMail, List<string> AttachFiles)
        {
            try
            {
                // Disposing the attachments closes their files, also when the send fails; Mono's
                // MailMessage.Dispose leaves them open.
                using (MailMessage Mail = new MailMessage(senderMail, EmailID))
                using (Mail.Attachments)
                {
                    Mail.Subject = subject;
                    Mail.Priority = MailPriority.High;

                    Mail.Body = message;
                    Mail.IsBodyHtml = true;

                    // A null AttachFiles list, or a path the Attachment constructor cannot open,
                    // throws here, so no mail is sent and the method returns false. Attachments
                    // already added are still disposed by the using block.
                    foreach(string s in AttachFiles)
                        Mail.Attachments.Add(new Attachment(s));

                    using (SmtpClient Email = new SmtpClient(Settings.MailSMTP))
                    {
                        Email.Port = Convert.ToInt32(Settings.MailPort);

                        NetworkCredential Credentials = new NetworkCredential(Settings.MailLogin, Settings.MailPass);

                        Email.UseDefaultCredentials = false;

                        Email.Credentials = Credentials;

                        Email.Send(Mail);
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Sends a error log
        /// </summary>
        /// <param name="ex">The exception </param>
        /// <param name="extra">More info if required</param>
        public static bool SendError(Exception ex, string extra = "")
        {
            StringBuilder sb = new StringBuilder();

            // Break(n) returns n+1 "<br />" tags because the loop runs from 0 through count
            // inclusive: Break(1) gives two tags and Break(2) gives three.
            Func<int, string> Break =
                (count) =>
                {
                    string s = "";

                    for (int i = 0; i <= count; i++)
                    {
                        s += "<br />";
                    }

                    return s;
                };


            sb.Append("Message:" + Break(1) + ex.Message + Break(2));
            sb.Append("Stack:" + Break(1) + ex.StackTrace + Break(2));
            sb.Append("Source:" + Break(1) + ex.Source + Break(2));
            sb.Append("Type:" + Break(1) + ex.GetType().Name + Break(2));

            // This is an exact type comparison, so subclasses of WebException skip this block.
            if (ex.GetType() == typeof(WebException))
            {
                WebException webEx = (WebException)ex;
                // This section has no trailing breaks, so an Extra section added next starts
                // directly after it.
                if (webEx.Response != null)
                    sb.Append("HTTResponse: " + webEx.Response.ToString());
            }


            // The Extra section is added only when extra is non-empty.
            if (!string.IsNullOrEmpty(extra))
                sb.Append("Extra: " + Break(1) + extra + Break(2));

            // Uses the three-argument overload, so the sender is Settings.EmailWebsite. If this
            // send fails, the report is lost and the caller gets false.
            return Email.SendMail("errors@support.example", "Error in Socialtarget Updater", sb.ToString());


        }
    }
}
