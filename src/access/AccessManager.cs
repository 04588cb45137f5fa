/*
 * Opens a database file through the ACE OLE DB provider and keeps that one connection open. It
 * runs text queries on the connection and fills each result into a DataTable. Two static helpers
 * pick rows out of such a table. Connect has to run before ReadTable.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Linq;

namespace hu.lornetec.libraries.access
{
    class AccessManager
    {
        string oleDbConnectionString;
        OleDbConnection oleDbConnection;
        OleDbCommand command;

        public void Connect(string fileName)
        {
            this.oleDbConnection = new OleDbConnection();
            this.oleDbConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";";
            this.oleDbConnection.ConnectionString = oleDbConnectionString;
            this.oleDbConnection.Open();
        }

        public DataTable ReadTable(string query)
        {
            this.command = new OleDbCommand
            {
                CommandType = CommandType.Text,
                CommandText = query,
                Connection = this.oleDbConnection
            };
            var dta = new OleDbDataAdapter(command);
            var dt = new DataTable();
            dta.Fill(dt);
            return dt;
        }

        internal static DataRow Find(DataTable dataTable, string column, string cond)
        {
            try
            {
                // Values are compared as strings, so a number 5 matches "5". The first match is
                // returned, or null if none matches; an unknown column also ends in null.
                return dataTable.Rows.Cast<DataRow>().Where(x => x[column].ToString() == cond).FirstOrDefault();
            }catch(Exception)
            {
                return null;
            }
        }

        internal static DataRow Get(DataTable dataTable, int i)
        {
            // The index is zero-based, and an index outside the rows throws.
            return dataTable.Rows[i];
        }
    }
}
