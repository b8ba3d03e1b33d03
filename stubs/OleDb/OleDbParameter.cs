// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

namespace System.Data.OleDb
{
    /// <summary>
    /// A positional parameter: it fills the "?" placeholder at its own position in the command's
    /// list. Names, where the program gives them, are not used for binding.
    /// </summary>
    public sealed class OleDbParameter
    {
        /// <summary>
        /// The type the value is sent as. Date values are bound as canonical date text.
        /// </summary>
        public OleDbType OleDbType { get; set; } = OleDbType.VarWChar;

        /// <summary>
        /// The value. A null (not DBNull) value makes the command fail, as with Jet.
        /// </summary>
        public object Value { get; set; }
    }
}
