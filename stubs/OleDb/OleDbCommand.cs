// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A Jet SQL command. Its text is translated to SQLite's dialect (JetSql.Translate) each time
    /// it runs, and its parameters fill the "?" placeholders by position.
    /// </summary>
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        /// <summary>
        /// Makes a command with no text and no connection.
        /// </summary>
        public OleDbCommand()
        {
            CommandText = "";
        }

        /// <summary>
        /// The Jet SQL text.
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// The connection the command runs on.
        /// </summary>
        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// The positional parameters.
        /// </summary>
        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Makes a parameter; add it with Parameters.Add.
        /// </summary>
        public OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        /// <summary>
        /// Runs a query and returns its first column of its first row with Jet's type, null when
        /// there is no row, and DBNull for a NULL value.
        /// </summary>
        public object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs a query and returns a reader over its rows.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand command = Prepare();
            try
            {
                return new OleDbDataReader(command, command.ExecuteReader());
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw JetSql.Error(e);
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows and returns the number of rows changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw JetSql.Error(e);
                }
            }
        }

        /// <summary>
        /// Nothing to release: each run makes and releases its own SQLite command.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Translates the text and binds the parameters in order as @p0, @p1, ...
        /// </summary>
        private SqliteCommand Prepare()
        {
            if (Connection == null)
            {
                throw new InvalidOperationException("The command has no connection.");
            }
            SqliteConnection sqlite = Connection.Sqlite;
            int placeholders;
            string sql = JetSql.Translate(CommandText ?? "", out placeholders);
            if (parameters.Items.Count < placeholders)
            {
                throw new DataException("No value given for one or more required parameters.");
            }
            SqliteCommand command = sqlite.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < placeholders; i++)
            {
                command.Parameters.Add(new SqliteParameter("@p" + i, JetSql.ToSqlite(parameters.Items[i])));
            }
            return command;
        }
    }
}
