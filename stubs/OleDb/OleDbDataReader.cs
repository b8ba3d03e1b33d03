// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A forward-only reader whose values come back with Jet's types: integers as Int32, TINYINT as
    /// Byte, REAL as Single, DOUBLE as Double, DATETIME as DateTime and TEXT as String.
    /// A getter on a NULL value throws InvalidCastException.
    /// </summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private SqliteCommand command;
        private SqliteDataReader reader;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        /// <summary>
        /// Moves to the next row; false when there is none.
        /// </summary>
        public bool Read()
        {
            try
            {
                return reader.Read();
            }
            catch (SqliteException e)
            {
                throw JetSql.Error(e);
            }
        }

        /// <summary>
        /// The value of a TINYINT column.
        /// </summary>
        public byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal));
        }

        /// <summary>
        /// The value of an integer column or of COUNT/MAX.
        /// </summary>
        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal));
        }

        /// <summary>
        /// The value of a DATETIME column.
        /// </summary>
        public DateTime GetDateTime(int ordinal)
        {
            return (DateTime)GetValue(ordinal);
        }

        /// <summary>
        /// The value of a DOUBLE column.
        /// </summary>
        public double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal));
        }

        /// <summary>
        /// The value of a TEXT column.
        /// </summary>
        public string GetString(int ordinal)
        {
            return (string)GetValue(ordinal);
        }

        /// <summary>
        /// Ends the reading.
        /// </summary>
        public void Close()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
        }

        /// <summary>
        /// Ends the reading.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// The value with Jet's type, or DBNull.
        /// </summary>
        internal object GetValue(int ordinal)
        {
            try
            {
                object value = reader.IsDBNull(ordinal) ? DBNull.Value : reader.GetValue(ordinal);
                return JetSql.ToJet(value, reader.GetDataTypeName(ordinal));
            }
            catch (SqliteException e)
            {
                throw JetSql.Error(e);
            }
        }
    }
}
