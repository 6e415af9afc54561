/*
 * Exposes the BACKOFFICE_VENDOR_ID appSetting, read from configuration on every access; it is null
 * when the key is absent.
 */
using System.Configuration;

namespace FT.GenericBL
{
    public class GenericConfigManager
    {
        #region PROPERTIES
        public static string BACKOFFICE_VENDOR_ID
        {
            get { return ConfigurationManager.AppSettings["BACKOFFICE_VENDOR_ID"]; }
        }
        #endregion
    }
}
