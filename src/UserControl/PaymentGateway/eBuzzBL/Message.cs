/*
 * Sends a client's fund-withdrawal SMS by posting ClientId, GroupId and the message text as form
 * fields to EBUZZ_SMS_URL; the reply body is not read.
 */
using System.Collections.Specialized;
using System.Net;
using FT;

namespace eBuzzBL
{
    public class Message
    {
        //The client's SMS about his fund withdrawal request, sent by the eBuzz server
        public static void SendFundWithdraw(string strClientId, string strGroupId, string strProduct, string strAmount, string strDateTime, string strStatus, string strTxnRefNo)
        {
            NameValueCollection objValues = new NameValueCollection();
            objValues.Add("ClientId", strClientId);
            objValues.Add("GroupId", strGroupId);
            // Values go in as given: reference X1-1, amount 1500.00 and status Cancelled give
            // "Your fund withdrawal request X1-1 of 1500.00 from ... is Cancelled on ...", so
            // formatting is up to the caller.
            objValues.Add("Message", "Your fund withdrawal request " + strTxnRefNo + " of " + strAmount + " from " + strProduct + " is " + strStatus + " on " + strDateTime + ".");
            using (WebClient objClient = new WebClient())
            {
                objClient.UploadValues(ConfigManager.EBUZZ_SMS_URL, objValues);
            }
        }
    }
}
