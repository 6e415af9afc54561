/*
 * Per-request helpers over the current HttpContext: device checks based on browser capabilities or
 * the user agent, and a builder for stylesheet link tags.
 */
using System.Web;

namespace FT
{
    public class Utility
    {
        public static bool IsMobileDevice()
        {
            return HttpContext.Current.Request.Browser.IsMobileDevice;
        }

        public static bool IsTabletDevice()
        {
            // A request without a user agent is read as empty, so it is never taken for a tablet.
            string strUserAgent = HttpContext.Current.Request.UserAgent ?? string.Empty;
            return strUserAgent.Contains("iPad") || (strUserAgent.Contains("Android") && !strUserAgent.Contains("Mobile"));
        }

        public static string IncludeCSS(string strName)
        {
            // E.g. "Main" yields a link to ~/CSS/Main.css, resolved to an absolute path under the
            // application root.
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/CSS/" + strName + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}
