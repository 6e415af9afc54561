/*
 * Per-user connection details: the PG and Manager database strings, the Manager IP and the MSMQ
 * queue path.
 */
namespace FT
{
    public class UserInfo
    {
        #region PROPERTIES
        public string PGWDBConString { get; set; }
        public string OMConString { get; set; }
        public string PGOMIP { get; set; }
        public string PGMsmqpath { get; set; }
        #endregion
    }
}
