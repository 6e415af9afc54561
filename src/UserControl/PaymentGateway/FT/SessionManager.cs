/*
 * Returns the User kept in session under LOGGEDIN_USER, or null when nobody is signed in.
 */
using System.Web;

namespace FT
{
    public class SessionManager
    {
        public const string LOGGEDIN_USER = "LoggedinUser";

        #region PROPERTIES
        public static User GetLoggedinUser
        {
            get { return (User)HttpContext.Current.Session[LOGGEDIN_USER]; }
        }
        #endregion
    }
}
