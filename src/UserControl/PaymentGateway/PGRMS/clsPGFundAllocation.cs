/*
 * Reads and updates fund withdrawal requests through stored procedures on whichever database the
 * connection string names. Each call opens its own DataFetcher and closes it before looking at the
 * result. A failed read throws with the database message, while a failed update is logged and
 * reported as false.
 */
using System;
using System.Data;
using FT;
using GenericDBManipulation;

namespace PGRMS
{
    public class clsPGFundAllocation
    {
        //From and to dates are yyyymmdd numbers, 0 and 0 for all dates
        public DataTable GetFundWithdrawalRequests(string strConnectionString, string strClientId, string strGroupId, long lngFromDate, long lngToDate, string strStatus, int intFlag)
        {
            int intError = 0;
            string strError = string.Empty;
            DataFetcher objDataFetcher = new DataFetcher(strConnectionString);
            string strQuery = "Exec stp_PGGetFundWithdrawalRequests @p0, @p1, ";
            // With no date range and flag 1 the text is "Exec stp_PGGetFundWithdrawalRequests @p0,
            // @p1, 0, 0, @p2, 1": numbers are spliced into the text, strings are bound as
            // parameters.
            strQuery += lngFromDate + ", " + lngToDate + ", @p2, " + intFlag;
            DataSet dsRequests = objDataFetcher.ExecuteDataSet(strQuery, ref intError, ref strError, strClientId, strGroupId, strStatus);
            objDataFetcher.CloseConnection();
            if (dsRequests == null)
            {
                throw new Exception(strError);
            }
            return dsRequests.Tables[0];
        }

        public bool UpdateFundWithdrawalStatus(string strConnectionString, string strClientId, string strTxnRefNo, string strStatus, int intFlag)
        {
            int intError = 0;
            string strError = string.Empty;
            DataFetcher objDataFetcher = new DataFetcher(strConnectionString);
            // Client, reference and status are bound as @p0 to @p2, and the flag is spliced in as
            // a number.
            string strQuery = "Exec stp_PGUpdateFundWithdrawalStatus @p0, @p1, @p2, " + intFlag;
            int intUpdated = objDataFetcher.ExecuteQuery(strQuery, ref intError, ref strError, strClientId, strTxnRefNo, strStatus);
            objDataFetcher.CloseConnection();
            if (intError != 0)
            {
                LogWriter.WriteLog("clsPGFundAllocation", "UpdateFundWithdrawalStatus", strError);
            }
            // True only when a row changed, so an unknown reference and a failed call both give
            // false.
            return intUpdated > 0;
        }

        public bool UpdateFundWithdrawalStatusInManager(string strConnectionString, string strClientId, string strTxnRefNo, string strStatus, int intFlag)
        {
            // Runs the identical update; the database it touches depends only on the connection
            // string passed.
            return UpdateFundWithdrawalStatus(strConnectionString, strClientId, strTxnRefNo, strStatus, intFlag);
        }
    }
}
