using System;
using System.Configuration;

namespace Functions
{
    /// <summary>
    /// Application settings read from the configuration file.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Each value is cached in a static field on first read. An empty or missing entry is
        /// looked up again on every access until it has a value.
        /// </summary>
        static string _app_name;
        /// <summary>
        /// Represnets the name of the application. Fetches data from web.config
        /// </summary>
        public static string App_Name
        {
            get
            {
                // Static caching with no lock lets two threads both read config the first time.
                // Both get the same value, so the race does no harm.
                if (string.IsNullOrEmpty(_app_name))
                    _app_name = ConfigurationManager.AppSettings["app_name"];
                return _app_name;
            }
        }

        static string _encryptkey;
        /// <summary>
        /// Represnets the key used to for DES encryption of cookie.
        /// </summary>
        public static string EncryptKey
        {
            get
            {
                if (string.IsNullOrEmpty(_encryptkey))
                    _encryptkey = ConfigurationManager.AppSettings["encryptkey"];
                return _encryptkey;
            }
        }
        
        static string _encryptkeysuper;
        /// <summary>
        /// Represnets the key used to for DES encryption of cookie.
        /// </summary>
        public static string EncryptKeySuper
        {
            get
            {
                if (string.IsNullOrEmpty(_encryptkeysuper))
                    _encryptkeysuper = ConfigurationManager.AppSettings["encryptkeysuper"];
                return _encryptkeysuper;
            }
        }

        /// <summary>
        /// Zero doubles as "not loaded". A configured 0 or a missing key, which Convert.ToInt32
        /// turns into 0, is re-read from config on every access.
        /// </summary>
        static int _logpermdura;
        /// <summary>
        /// Duration to maintain cookie logged in sessions.
        /// </summary>
        public static int LogPermDura
        {
            get
            {
                if (_logpermdura == 0)
                    _logpermdura = Convert.ToInt32(ConfigurationManager.AppSettings["logpermdura"]);
                return _logpermdura;
            }
        }

        static int _logtempdura;
        /// <summary>
        /// Duration to maintain Session logged in sessions.
        /// </summary>
        public static int LogTempDura
        {
            get
            {
                if (_logtempdura == 0)
                    _logtempdura = Convert.ToInt32(ConfigurationManager.AppSettings["logtempdura"]);
                return _logtempdura;
            }
        }

        static string _app_url;
        /// <summary>
        /// URL of the application Fetches from the web.config file.
        /// </summary>
        public static string App_URL
        {
            get
            {
                if (string.IsNullOrEmpty(_app_url))
                    _app_url = ConfigurationManager.AppSettings["appurl"];
                return _app_url;
            }
        }

        static string _nomailwebsite;
        /// <summary>
        /// Represents the configured url where email services are disabled
        /// </summary>
        public static string NomailWebsite
        {
            get
            {
                if (string.IsNullOrEmpty(_nomailwebsite))
                    _nomailwebsite = ConfigurationManager.AppSettings["nomailwebsite"];
                return _nomailwebsite;
            }
        }
        static string _emailwebsite;
        /// <summary>
        /// Represents the actual url of the website where emails are applicable.
        /// </summary>
        public static string EmailWebsite
        {
            get
            {
                if (string.IsNullOrEmpty(_emailwebsite))
                    _emailwebsite = ConfigurationManager.AppSettings["emailwebsite"];
                return _emailwebsite;
            }
        }

        static string _permusercookie;
         /// <summary>
         /// Represents the name of the cookie that is maintained for permenent user sessions.
         /// </summary>
        public static string Permusercookie
        {
            get
            {
                if (string.IsNullOrEmpty(_permusercookie ))
                    _permusercookie = ConfigurationManager.AppSettings["permusercookie"];
                return _permusercookie;
            }
        }
        static string _tempusercookie;
        /// <summary>
        /// Represnets the name of the cookie that is maintained for temporary logged in user sessions.
        /// </summary>
        public static string Tempusercookie
        {
            get
            {
                if (string.IsNullOrEmpty(_tempusercookie))
                    _tempusercookie = ConfigurationManager.AppSettings["tempusercookie"];
                return _tempusercookie;
            }
        }

        static string _mailsmtp;
        /// <summary>
        /// Represents the SMTP address of the google servers that is used to sent emails.
        /// </summary>
        public static string MailSMTP
        {
            get
            {
                if (string.IsNullOrEmpty(_mailsmtp))
                    _mailsmtp = ConfigurationManager.AppSettings["mailsmtp"];
                return _mailsmtp;
            }
        }

        static string _maillogin;
        /// <summary>
        /// User email from which the emails are sent
        /// </summary>
        public static string MailLogin
        {
            get
            {
                if (string.IsNullOrEmpty(_maillogin))
                    _maillogin = ConfigurationManager.AppSettings["maillogin"];
                return _maillogin;
            }
        }

        static string _mailpass;
        /// <summary>
        /// User email password for the MailLogin address.
        /// </summary>
        public static string MailPass
        {
            get
            {
                if (string.IsNullOrEmpty(_mailpass))
                    _mailpass = ConfigurationManager.AppSettings["mailpass"];
                return _mailpass;
            }
        }

        static string _mailport;
        /// <summary>
        /// Primary Port configured for working with google SMTP.
        /// </summary>
        public static string MailPort
        {
            get
            {
                // Only this setting is guarded. A failure reading config falls through to the
                // default below.
                try
                {
                    if (string.IsNullOrEmpty(_mailport))
                        _mailport = ConfigurationManager.AppSettings["mailport"];
                }
                catch { }
                // When the entry is missing or empty, the port falls back to "25". The value stays
                // a string, so callers must parse it.
                if (string.IsNullOrEmpty(_mailport))
                    _mailport = "25";
                return _mailport;
            }
        }

        public class ProjectRights
        {
            public int DaysValid { get; set; }

            public int FeedCount { get; set; }

            public int IdentityCount { get; set; }

            public int KeywordCount { get; set; }

            public int RefreshLimit { get; set; }

            public int TeamCount { get; set; }
        }


        /// <summary>
        /// These explicit numbers start at 1, so default(ProjectType), which is 0, matches no named
        /// plan.
        /// </summary>
        public enum ProjectType
        {
            Trial = 1,
            Starter = 2,
            Standard = 3,
            Enterprise = 4
        }

        
    }
}
