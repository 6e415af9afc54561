/*
 * Read-only accessors over payment-gateway appSettings, among them the fund-intimation URL that
 * GenericMethods.PostFundTransferResponse posts to. Each getter reads AppSettings on every call
 * and gives null for a missing key. Values stay strings, so callers parse any times, flags or
 * codes themselves.
 */
using System.Configuration;

namespace FT.PaymentGateway
{
    public class PGConfigManager
    {
        #region PROPERTIES
        public static string FUNDS_WITHDRAWAL_CANCELLATION_EXPIRYTIME
        {
            get { return ConfigurationManager.AppSettings["FUNDS_WITHDRAWAL_CANCELLATION_EXPIRYTIME"]; }
        }

        public static string PG_DynamicBankSelectionKeyForFundWithdrawal
        {
            get { return ConfigurationManager.AppSettings["PG_DynamicBankSelectionKeyForFundWithdrawal"]; }
        }

        public static string PG_ODIN_FUNDINTIMATION_ALLOWED
        {
            get { return ConfigurationManager.AppSettings["PG_ODIN_FUNDINTIMATION_ALLOWED"]; }
        }

        public static string PG_ODIN_FUNDINTIMATION_URL
        {
            get { return ConfigurationManager.AppSettings["PG_ODIN_FUNDINTIMATION_URL"]; }
        }

        public static string PG_MSG_CODE
        {
            get { return ConfigurationManager.AppSettings["PG_MSG_CODE"]; }
        }
        #endregion
    }
}
