/*
 * Two static helpers for the payment gateway pages. GetProductName looks a product code up in the
 * PG database's product master and falls back to the caller's default. PostFundTransferResponse
 * copies its fields into form values, posts them to the PG_ODIN_FUNDINTIMATION_URL endpoint and
 * logs the reply under the request type.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net;
using System.Text;
using FT.PaymentGateway;
using GenericDBManipulation;

namespace FT.GenericBL
{
    public class GenericMethods
    {
        //The product's name from the product master of the PG database
        public static string GetProductName(string strProductCode, string strDefault)
        {
            int intError = 0;
            string strError = string.Empty;
            // Needs a signed-in user, because the connection string comes from the session user's
            // UserInfo; with nobody signed in, that read fails.
            DataFetcher objDataFetcher = new DataFetcher(SessionManager.GetLoggedinUser.UserInfo.PGWDBConString);
            DataSet dsProduct = objDataFetcher.ExecuteDataSet("Select sProductName From tblProductMaster Where nProductCode = @p0", ref intError, ref strError, strProductCode);
            objDataFetcher.CloseConnection();
            // ExecuteDataSet returns null on any database error, so an error and an unknown code
            // both give strDefault.
            if (dsProduct == null || dsProduct.Tables[0].Rows.Count == 0)
            {
                return strDefault;
            }
            return dsProduct.Tables[0].Rows[0]["sProductName"].ToString();
        }

        //Intimates ODIN of the fund transfer; throws when ODIN does not take it
        public static void PostFundTransferResponse(Dictionary<string, string> objFields, string strRequestType)
        {
            NameValueCollection objValues = new NameValueCollection();
            foreach (KeyValuePair<string, string> objField in objFields)
            {
                objValues.Add(objField.Key, objField.Value);
            }
            using (WebClient objClient = new WebClient())
            {
                byte[] arrResponse = objClient.UploadValues(PGConfigManager.PG_ODIN_FUNDINTIMATION_URL, objValues);
                // The reply is only logged, decoded as UTF-8 after the request type; nothing here
                // inspects its content.
                LogWriter.WriteLog("GenericMethods", "PostFundTransferResponse", strRequestType + " " + Encoding.UTF8.GetString(arrResponse));
            }
        }
    }
}
