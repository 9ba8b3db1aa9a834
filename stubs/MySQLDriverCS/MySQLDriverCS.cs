// Stand-in for the MySQLDriverCS client library (not served by any registry): only the members that
// PriteNor's Activation calls, handing the real work on to the served MySqlConnector.
using System.Data;
using MySqlConnector;

namespace MySQLDriverCS
{
    public class MySQLConnectionString
    {
        public MySQLConnectionString(string server, string database, string login, string password)
        {
            AsString = new MySqlConnectionStringBuilder { Server = server, Database = database, UserID = login, Password = password }.ConnectionString;
        }

        public string AsString { get; }
    }

    public class MySQLConnection
    {
        internal readonly MySqlConnection connection;

        public MySQLConnection(string connectionString)
        {
            connection = new MySqlConnection(connectionString);
        }

        public ConnectionState State => connection.State;

        public void Open() => connection.Open();

        public void Close() => connection.Close();
    }

    public class MySQLCommand
    {
        public MySQLCommand()
        {
        }

        public MySQLCommand(string sql, MySQLConnection connection)
        {
            CommandText = sql;
            Connection = connection;
        }

        public MySQLConnection Connection { get; set; }

        public string CommandText { get; set; }

        public MySQLDataReader ExecuteReaderEx() => new MySQLDataReader(new MySqlCommand(CommandText, Connection.connection).ExecuteReader());

        public int ExecuteNonQuery() => new MySqlCommand(CommandText, Connection.connection).ExecuteNonQuery();
    }

    public class MySQLDataReader
    {
        private readonly MySqlDataReader reader;

        internal MySQLDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read() => reader.Read();

        public object GetValue(int i) => reader.GetValue(i);

        public string GetString(int i) => reader.GetString(i);

        public void Close() => reader.Close();
    }
}
