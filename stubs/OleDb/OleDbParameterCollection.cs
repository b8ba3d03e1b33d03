// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

using System.Collections.Generic;

namespace System.Data.OleDb
{
    /// <summary>
    /// The parameters of a command, in the order of the "?" placeholders in its text.
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        /// <summary>
        /// Adds a parameter with a value. The name is ignored: parameters bind by position.
        /// </summary>
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter();
            if (value is DateTime)
            {
                p.OleDbType = OleDbType.Date;
            }
            p.Value = value;
            Items.Add(p);
            return p;
        }

        /// <summary>
        /// Adds a parameter of the given type; set its Value afterwards. The name is ignored.
        /// </summary>
        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter();
            p.OleDbType = oleDbType;
            Items.Add(p);
            return p;
        }

        /// <summary>
        /// Adds a parameter made by OleDbCommand.CreateParameter.
        /// </summary>
        public OleDbParameter Add(OleDbParameter value)
        {
            Items.Add(value);
            return value;
        }

        /// <summary>
        /// Removes all parameters.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }
    }
}
