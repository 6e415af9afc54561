/*
 * Signed-in user kept in session: ids, Manager version, ODIN and inactive flags, and per-user
 * connection details in UserInfo.
 */
namespace FT
{
    public class User
    {
        #region PROPERTIES
        public string UserId { get; set; }
        public string GroupId { get; set; }
        public string ManagerVersion { get; set; }
        public bool OdinUser { get; set; }
        public bool IsInactive { get; set; }
        public UserInfo UserInfo { get; set; }
        #endregion
    }
}
