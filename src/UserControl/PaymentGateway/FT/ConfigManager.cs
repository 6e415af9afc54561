/*
 * Read-only accessors over site-wide appSettings: the error title BasePage exposes, the log file's
 * virtual path that LogWriter maps, the SMS endpoint eBuzzBL.Message posts to, and a withdrawal
 * switch. A missing key gives null.
 */
using System.Configuration;

namespace FT
{
    public class ConfigManager
    {
        #region PROPERTIES
        public static string DISALLOW_WITHDRAWAL_FROM_ODIN
        {
            get { return ConfigurationManager.AppSettings["DISALLOW_WITHDRAWAL_FROM_ODIN"]; }
        }

        public static string ERROR_MESSAGE_TITLE
        {
            get { return ConfigurationManager.AppSettings["ERROR_MESSAGE_TITLE"]; }
        }

        public static string LOG_FILE_PATH
        {
            get { return ConfigurationManager.AppSettings["LOG_FILE_PATH"]; }
        }

        public static string EBUZZ_SMS_URL
        {
            get { return ConfigurationManager.AppSettings["EBUZZ_SMS_URL"]; }
        }
        #endregion
    }
}
