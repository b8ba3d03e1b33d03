// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

namespace System.Data.OleDb
{
    /// <summary>
    /// The parameter types the program names. Only Date changes how a value is bound: a date is
    /// stored and compared as text in one canonical form (see JetSql.DateText).
    /// </summary>
    public enum OleDbType
    {
        /// <summary>A date (Jet's DATETIME).</summary>
        Date = 7,

        /// <summary>Unicode text.</summary>
        VarWChar = 202
    }
}
