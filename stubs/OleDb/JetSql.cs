// A small stand-in for the Jet OLE DB provider, which Mono lacks: it hands the work to SQLite
// through Mono.Data.Sqlite.

using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>
    /// Translates the Jet SQL forms the program uses into SQLite's, and converts values both ways.
    /// </summary>
    internal static class JetSql
    {
        private static readonly Regex TopRegex = new Regex(@"^\s*SELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex NumberRunIntoWord = new Regex(@"(?<![\w.])(\d+(?:\.\d+)?)(?![eE][+-]?\d)(?=[A-Za-z_])");
        private static readonly Regex TrueFalse = new Regex(@"\b(True|False)\b", RegexOptions.IgnoreCase);
        private static readonly Regex NoSuchTable = new Regex(@"no such table: (?:\w+\.)?([^\s]+)");

        /// <summary>
        /// Jet SQL to SQLite SQL. The "?" placeholders become "@p0 ", "@p1 ", ... in order, and their
        /// number is returned. Handled: #m/d/yyyy# date literals, True/False, a number run into a
        /// keyword ("12AND"), SELECT ... INTO t (CREATE TABLE t AS SELECT ...), and TOP n, which
        /// keeps rows tied with the n-th row on the ORDER BY values, as Jet does.
        /// </summary>
        internal static string Translate(string jet, out int placeholders)
        {
            StringBuilder sql = new StringBuilder();
            StringBuilder code = new StringBuilder();
            placeholders = 0;
            int i = 0;
            while (i < jet.Length)
            {
                char c = jet[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    // Quoted text and [names] are copied as they are.
                    int end = QuoteEnd(jet, i);
                    sql.Append(Fix(code));
                    sql.Append(jet, i, end - i);
                    i = end;
                }
                else if (c == '#')
                {
                    int end = jet.IndexOf('#', i + 1);
                    if (end < 0)
                    {
                        throw new DataException("Syntax error in date in query expression '" + jet.Substring(i) + "'.");
                    }
                    DateTime date = DateTime.Parse(jet.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture);
                    sql.Append(Fix(code));
                    sql.Append('\'').Append(DateText(date)).Append('\'');
                    i = end + 1;
                }
                else if (c == '?')
                {
                    sql.Append(Fix(code));
                    sql.Append("@p").Append(placeholders).Append(' ');
                    placeholders++;
                    i++;
                }
                else
                {
                    code.Append(c);
                    i++;
                }
            }
            sql.Append(Fix(code));
            return Restructure(sql.ToString());
        }

        /// <summary>
        /// A bound value as SQLite gets it: dates as canonical text.
        /// </summary>
        internal static object ToSqlite(OleDbParameter parameter)
        {
            object value = parameter.Value;
            if (value == null)
            {
                throw new DataException("No value given for one or more required parameters.");
            }
            if (value is DateTime)
            {
                return DateText((DateTime)value);
            }
            if (parameter.OleDbType == OleDbType.Date && value is string)
            {
                return DateText(DateTime.Parse((string)value, CultureInfo.CurrentCulture));
            }
            return value;
        }

        /// <summary>
        /// A value read from SQLite as Jet would hand it back, by the column's declared type.
        /// An expression (COUNT, MAX, arithmetic) has no declared type: its integers become Int32.
        /// </summary>
        internal static object ToJet(object value, string declaredType)
        {
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            string type = (declaredType ?? "").Trim().ToUpperInvariant();
            int paren = type.IndexOf('(');
            if (paren >= 0)
            {
                type = type.Substring(0, paren).Trim();
            }
            switch (type)
            {
                case "TINYINT":
                case "BYTE":
                    return Convert.ToByte(value, CultureInfo.InvariantCulture);
                case "INT":
                case "INTEGER":
                case "LONG":
                    return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case "REAL":
                case "SINGLE":
                    return Convert.ToSingle(value, CultureInfo.InvariantCulture);
                case "DOUBLE":
                case "FLOAT":
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case "DATETIME":
                case "DATE":
                    return value is DateTime ? value : ParseDateText(Convert.ToString(value, CultureInfo.InvariantCulture));
                case "TEXT":
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is long)
            {
                long l = (long)value;
                if (l >= int.MinValue && l <= int.MaxValue)
                {
                    return (int)l;
                }
                return (double)l;
            }
            if (value is string)
            {
                // MAX(sampledate) and the like: Jet gives a date back.
                DateTime date;
                if (DateTime.TryParseExact((string)value, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return date;
                }
            }
            return value;
        }

        /// <summary>
        /// The one text form dates are stored and compared in: yyyy-MM-dd, with " HH:mm:ss" only
        /// when there is a time of day. It sorts in date order.
        /// </summary>
        internal static string DateText(DateTime date)
        {
            if (date.TimeOfDay == TimeSpan.Zero)
            {
                return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A SQLite error with Jet's wording where the program looks at it: a missing table gives
        /// "The Microsoft Jet database engine cannot find the input table or query 'name'".
        /// </summary>
        internal static Exception Error(Exception e)
        {
            string message = e.Message;
            Match m = NoSuchTable.Match(message);
            if (m.Success)
            {
                message = "The Microsoft Jet database engine cannot find the input table or query '" + m.Groups[1].Value +
                    "'.  Make sure it exists and that its name is spelled correctly.";
            }
            return new DataException(message, e);
        }

        private static readonly string[] DateFormats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" };

        private static DateTime ParseDateText(string text)
        {
            DateTime date;
            if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fixes in plain SQL text (outside quotes and literals): "12AND" becomes "12 AND",
        /// True and False become 1 and 0. Empties the buffer.
        /// </summary>
        private static string Fix(StringBuilder code)
        {
            string text = NumberRunIntoWord.Replace(code.ToString(), "$1 ");
            text = TrueFalse.Replace(text, m => m.Value.Equals("True", StringComparison.OrdinalIgnoreCase) ? "1" : "0");
            code.Clear();
            return text;
        }

        /// <summary>
        /// The index just past the quoted text or [name] that starts at start.
        /// </summary>
        private static int QuoteEnd(string sql, int start)
        {
            char close = sql[start] == '[' ? ']' : sql[start];
            int i = start + 1;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (close != ']' && i + 1 < sql.Length && sql[i + 1] == close)
                    {
                        i += 2;
                        continue;
                    }
                    return i + 1;
                }
                i++;
            }
            return sql.Length;
        }

        /// <summary>
        /// SELECT [TOP n] list [INTO t] FROM ... [ORDER BY o] becomes
        /// [CREATE TABLE t AS] SELECT list FROM ... [ORDER BY o] [LIMIT ...].
        /// </summary>
        private static string Restructure(string sql)
        {
            int top = -1;
            Match m = TopRegex.Match(sql);
            if (m.Success)
            {
                top = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                sql = "SELECT " + m.Groups[1].Value + sql.Substring(m.Length);
            }
            if (!Regex.IsMatch(sql, @"^\s*SELECT\b", RegexOptions.IgnoreCase))
            {
                return sql;
            }

            string prefix = "";
            int length;
            int from = FindTopLevel(sql, @"FROM\b", false, out length);
            int into = FindTopLevel(sql, @"INTO\s+(\[[^\]]*\]|\w+)\s*", false, out length);
            if (into >= 0 && (from < 0 || into < from))
            {
                string table = Regex.Match(sql.Substring(into), @"^INTO\s+(\[[^\]]*\]|\w+)", RegexOptions.IgnoreCase).Groups[1].Value;
                prefix = "CREATE TABLE " + table + " AS ";
                sql = sql.Remove(into, length);
                from = FindTopLevel(sql, @"FROM\b", false, out length);
            }

            if (top >= 0)
            {
                int orderLength;
                int order = FindTopLevel(sql, @"ORDER\s+BY\s+", true, out orderLength);
                if (order < 0 || from < 0)
                {
                    sql += " LIMIT " + top;
                }
                else
                {
                    // Jet's TOP n also returns the rows tied with the n-th row. Rows ranked n or
                    // better come first in any ordering by the same keys, so LIMIT their number.
                    string source = sql.Substring(from, order - from);
                    string keys = sql.Substring(order + orderLength).Trim().TrimEnd(';');
                    sql = sql.Trim().TrimEnd(';') + " LIMIT (SELECT COUNT(*) FROM (SELECT RANK() OVER (ORDER BY " + keys +
                        ") AS jet_rank " + source + ") WHERE jet_rank <= " + top + ")";
                }
            }
            return prefix + sql;
        }

        /// <summary>
        /// The first (or last) place outside parentheses and quotes where the pattern matches at
        /// the start of a word; -1 when none.
        /// </summary>
        private static int FindTopLevel(string sql, string pattern, bool last, out int length)
        {
            Regex regex = new Regex(@"\G" + pattern, RegexOptions.IgnoreCase);
            int found = -1;
            length = 0;
            int depth = 0;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    i = QuoteEnd(sql, i);
                    continue;
                }
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (depth == 0 && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == '@')))
                {
                    Match m = regex.Match(sql, i);
                    if (m.Success)
                    {
                        found = i;
                        length = m.Length;
                        if (!last)
                        {
                            return found;
                        }
                    }
                }
                i++;
            }
            return found;
        }
    }
}
