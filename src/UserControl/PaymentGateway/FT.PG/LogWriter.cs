/*
 * Appends one line per call to the file at LOG_FILE_PATH, mapped from a virtual path. Each line
 * holds a day-month-year timestamp, then page, method and text, separated by spaces. The static
 * lock keeps concurrent requests in this process from interleaving their writes.
 */
using System;
using System.IO;
using System.Web.Hosting;

namespace FT.PG
{
    public class LogWriter
    {
        private static readonly object objLock = new object();

        public static void WriteLog(string strPageName, string strMethodName, string strText)
        {
            lock (objLock)
            {
                File.AppendAllText(HostingEnvironment.MapPath(ConfigManager.LOG_FILE_PATH),
                    DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + strPageName + " " + strMethodName + " " + strText + Environment.NewLine);
            }
        }
    }
}
