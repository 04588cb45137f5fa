// Stand-in for System.Data.OleDb with the ACE OLE DB provider, which is Windows-only. It holds only
// the members AccessManager calls and hands on to Microsoft.Data.Sqlite: the database named by
// Data Source is opened as an existing SQLite file.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public string ConnectionString { get; set; }
        internal SqliteConnection sqliteConnection;

        public void Open()
        {
            var parts = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            // ReadWrite, not ReadWriteCreate: a missing file fails, as with ACE.
            sqliteConnection = new SqliteConnection(new SqliteConnectionStringBuilder
            {
                DataSource = (string)parts["Data Source"],
                Mode = SqliteOpenMode.ReadWrite
            }.ToString());
            sqliteConnection.Open();
        }
    }

    public class OleDbCommand
    {
        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
    }

    public class OleDbDataAdapter
    {
        OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command)
        {
            this.command = command;
        }

        public void Fill(DataTable dataTable)
        {
            using var sqliteCommand = command.Connection.sqliteConnection.CreateCommand();
            sqliteCommand.CommandText = command.CommandText;
            using var reader = sqliteCommand.ExecuteReader();
            dataTable.Load(reader);
        }
    }
}
