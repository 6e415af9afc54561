//STAND-IN for the platform's sign-in service (not part of this project): when the session has no user
//and the query string names UserId (with GroupId, and Inactive=1 for an inactive user), it signs that
//user in; the rest of the user comes from web.config's appSettings.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Web;

namespace FT
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication objApplication)
        {
            objApplication.PostAcquireRequestState += SignIn;
        }

        public void Dispose()
        {
        }

        private void SignIn(object sender, EventArgs e)
        {
            HttpContext objContext = HttpContext.Current;
            NameValueCollection objQuery = objContext.Request.QueryString;
            if (objContext.Session == null || objContext.Session[SessionManager.LOGGEDIN_USER] != null || objQuery["UserId"] == null)
            {
                return;
            }
            NameValueCollection objSettings = ConfigurationManager.AppSettings;
            User objUser = new User();
            objUser.UserId = objQuery["UserId"];
            objUser.GroupId = objQuery["GroupId"];
            objUser.IsInactive = objQuery["Inactive"] == "1";
            objUser.ManagerVersion = objSettings["ManagerVersion"];
            objUser.OdinUser = objSettings["OdinUser"] == "true";
            objUser.UserInfo = new UserInfo();
            objUser.UserInfo.PGWDBConString = objSettings["PGWDBConString"];
            objUser.UserInfo.OMConString = objSettings["OMConString"];
            objUser.UserInfo.PGOMIP = objSettings["PGOMIP"];
            objUser.UserInfo.PGMsmqpath = objSettings["PGMsmqpath"];
            objContext.Session[SessionManager.LOGGEDIN_USER] = objUser;
        }
    }
}
