/*
 * Base page that gives derived pages the configured error title and whether the session's user is
 * inactive; the second needs a signed-in user.
 */
using System.Web.UI;
using FT;

namespace FTWebControl
{
    public class BasePage : Page
    {
        #region PROPERTIES
        protected string ErrorMessageTitle
        {
            get { return ConfigManager.ERROR_MESSAGE_TITLE; }
        }

        protected bool IsInactiveUser
        {
            get { return SessionManager.GetLoggedinUser.IsInactive; }
        }
        #endregion
    }
}
