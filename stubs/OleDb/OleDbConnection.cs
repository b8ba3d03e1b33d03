// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the SQLite file that "Data Source=" names in a Jet connection string.
    /// The other parts (Provider=...) are ignored.
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private readonly string connectionString;
        private readonly string dataSource;
        private SqliteConnection sqlite;
        private Exception openError;

        /// <summary>
        /// Makes a closed connection for a connection string such as
        /// "Provider=...;Data Source=C:\folder\file.mdb".
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString ?? "";
            dataSource = "";
            foreach (string part in this.connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    dataSource = part.Substring(eq + 1).Trim().Trim('"', '\'');
                }
            }
        }

        /// <summary>
        /// The connection string as given.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
        }

        /// <summary>
        /// The file named by "Data Source=", as given.
        /// </summary>
        public string DataSource
        {
            get { return dataSource; }
        }

        /// <summary>
        /// Open after Open, Closed after Close or Dispose.
        /// </summary>
        public ConnectionState State
        {
            get { return sqlite != null ? ConnectionState.Open : ConnectionState.Closed; }
        }

        /// <summary>
        /// Opens the file. A missing file fails here. A file that SQLite cannot read still opens,
        /// and each command on it then fails: the program tests a file with a query inside a try
        /// (connectToDatabase), after an Open outside it.
        /// </summary>
        public void Open()
        {
            if (sqlite != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            string path = dataSource.Replace('\\', '/');
            if (!File.Exists(path))
            {
                throw new DataException("Could not find file '" + dataSource + "'.");
            }
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = path;
            sqlite = new SqliteConnection(builder.ConnectionString);
            openError = null;
            try
            {
                sqlite.Open();
            }
            catch (SqliteException e)
            {
                openError = e;
            }
        }

        /// <summary>
        /// Closes the file. Closing a closed connection does nothing.
        /// </summary>
        public void Close()
        {
            if (sqlite != null)
            {
                sqlite.Dispose();
                sqlite = null;
            }
            openError = null;
        }

        /// <summary>
        /// Makes a command on this connection.
        /// </summary>
        public OleDbCommand CreateCommand()
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = this;
            return command;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The open SQLite connection for a command; throws when closed or when the file could
        /// not be read.
        /// </summary>
        internal SqliteConnection Sqlite
        {
            get
            {
                if (sqlite == null)
                {
                    throw new InvalidOperationException("The command needs an open connection.");
                }
                if (openError != null)
                {
                    throw JetSql.Error(openError);
                }
                return sqlite;
            }
        }
    }
}
