// Stand-in for System.Data.OleDb, which Mono does not implement (its Open throws, and its
// connection's finalizer ends the process): only the members that FrmCauseOfAct calls, compiled
// into the program so that these types win over System.Data's (warning CS0436). It hands on to
// System.Data.SqlClient with the keys of the OleDb connection string that SQL Server knows.
using System.Data.Common;
using System.Data.SqlClient;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqlConnection Connection = new SqlConnection();

        public string ConnectionString { get; set; }

        public void Open()
        {
            DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder();
            foreach (string key in oleDb.Keys)
            {
                if (sql.ContainsKey(key))
                    sql[key] = oleDb[key];
            }
            Connection.ConnectionString = sql.ConnectionString;
            Connection.Open();
        }

        public void Close() => Connection.Close();
    }

    public class OleDbCommand
    {
        private readonly SqlCommand command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            command = new SqlCommand(cmdText, connection.Connection);
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(command.ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        private readonly SqlDataReader reader;

        internal OleDbDataReader(SqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read() => reader.Read();

        public object GetValue(int ordinal) => reader.GetValue(ordinal);

        public void Close() => reader.Close();
    }
}
