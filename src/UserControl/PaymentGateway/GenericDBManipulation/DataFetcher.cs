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

        //"Exec name args" of the SQL Server procedures runs as "CALL name(args)" on MariaDB
        private MySqlCommand GetCommand(string strQuery)
        {
            if (objConnection.State != ConnectionState.Open)
            {
                objConnection.Open();
            }
            return new MySqlCommand(Regex.Replace(strQuery, @"^\s*Exec\s+(\w+)\s*(.*)$", "CALL $1($2)", RegexOptions.IgnoreCase | RegexOptions.Singleline), objConnection);
        }

        public DataSet ExecuteDataSet(string strQuery, ref int intError, ref string strError)
        {
            DataSet dsResult = new DataSet();
            try
            {
                new MySqlDataAdapter(GetCommand(strQuery)).Fill(dsResult);
                return dsResult;
            }
            catch (Exception ex)
            {
                intError = -1;
                strError = ex.Message;
                return null;
            }
        }

        public int ExecuteQuery(string strQuery, ref int intError, ref string strError)
        {
            try
            {
                return GetCommand(strQuery).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                intError = -1;
                strError = ex.Message;
                return 0;
            }
        }

        public void CloseConnection()
        {
            objConnection.Close();
        }
    }
}
