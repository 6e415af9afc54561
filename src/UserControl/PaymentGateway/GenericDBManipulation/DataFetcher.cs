/*
 * Wraps one MySqlConnector connection. Each Execute method builds its command through GetCommand,
 * which opens the connection if needed, so several commands can share it until the caller calls
 * CloseConnection. Failures are not thrown: intError becomes -1, strError takes the message, and
 * the result is null or 0.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace GenericDBManipulation
{
    public class DataFetcher
    {
        private MySqlConnection objConnection;

        public DataFetcher(string strConnectionString)
        {
            objConnection = new MySqlConnection(strConnectionString);
        }

        //"Exec name args" of the SQL Server procedures runs as "CALL name(args)" on MariaDB; @p0, @p1... are arrParams
        private MySqlCommand GetCommand(string strQuery, object[] arrParams)
        {
            if (objConnection.State != ConnectionState.Open)
            {
                objConnection.Open();
            }
            // E.g. "Exec stp_X @p0, 5" becomes "CALL stp_X(@p0, 5)"; a query that doesn't start
            // with Exec passes unchanged.
            MySqlCommand objCommand = new MySqlCommand(Regex.Replace(strQuery, @"^\s*Exec\s+(\w+)\s*(.*)$", "CALL $1($2)", RegexOptions.IgnoreCase | RegexOptions.Singleline), objConnection);
            for (int i = 0; i < arrParams.Length; i++)
            {
                // Binding is positional: the third argument fills @p2, so placeholders must follow
                // argument order.
                objCommand.Parameters.AddWithValue("@p" + i, arrParams[i]);
            }
            return objCommand;
        }

        public DataSet ExecuteDataSet(string strQuery, ref int intError, ref string strError, params object[] arrParams)
        {
            DataSet dsResult = new DataSet();
            try
            {
                new MySqlDataAdapter(GetCommand(strQuery, arrParams)).Fill(dsResult);
                return dsResult;
            }
            catch (Exception ex)
            {
                intError = -1;
                strError = ex.Message;
                return null;
            }
        }

        public int ExecuteQuery(string strQuery, ref int intError, ref string strError, params object[] arrParams)
        {
            try
            {
                return GetCommand(strQuery, arrParams).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                intError = -1;
                strError = ex.Message;
                // A failure gives 0, the same as a statement that touched no rows, so callers tell
                // them apart by intError.
                return 0;
            }
        }

        public void CloseConnection()
        {
            objConnection.Close();
        }
    }
}
