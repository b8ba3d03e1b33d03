using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Belrilin
{
    /// <summary>
    /// Writes the open data file as text, in the two layouts the program reads back (README,
    /// "Data file layouts"). The compact matrix (Form1.ImportBelrilinTextFile) is tab-delimited
    /// sections separated by blank lines: a Facility line; Constituent and its columns, one
    /// constituent a line; Well Gradient, one well a line; Well Date and the constituents, one
    /// well and date a line with one value text (DataPoint.ToStringComplete) per constituent. The
    /// flat layout (FlatFile) is a header line and one sample a line: well, constituent, units,
    /// date, value ("&lt;" marks a non-detect), MDL, PQL (a trace has one), user flags.
    /// </summary>
    public static class DataExport
    {
        /// <summary>
        /// The constituent table's columns in the order of the Constituent section ("name" is the
        /// section's first column, headed "Constituent"), and their types.
        /// </summary>
        internal static readonly string[] astrConstituentColumns = { "name", "units", "cas", "numSigDigits", "alternateMDL", "alternatePQL", "additionalLimit", "additionalLimitLabel", "LowerComplianceLimit", "ComplianceLimit" };
        internal static readonly Type[] atConstituentColumnTypes = { typeof(string), typeof(string), typeof(string), typeof(byte), typeof(float), typeof(float), typeof(double), typeof(string), typeof(double), typeof(double) };

        private const string DATE_FORMAT = "M/d/yyyy";

        /// <summary>
        /// Writes the compact matrix to path and, with createDotCSVCompanion, the same table
        /// comma-separated to the .csv of the same name.
        /// </summary>
        public static void exportToBelrilinFormat(string path, bool createDotCSVCompanion)
        {
            List<string[]> alstRows = new List<string[]>();
            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd = myConnection.CreateCommand();
                    cmd.CommandText = "SELECT facilityName FROM other";
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        r.Read();
                        alstRows.Add(new string[] { "Facility", columnText(r, 0, typeof(string)) });
                    }
                    alstRows.Add(new string[0]);
                    List<string> alstHeader = new List<string> { "Constituent" };
                    alstHeader.AddRange(astrConstituentColumns.Skip(1));
                    alstRows.Add(alstHeader.ToArray());
                    List<string> alstSampleHeader = new List<string> { "Well", "Date" };
                    Dictionary<int, int> dictColumn = new Dictionary<int, int>();
                    cmd.CommandText = "SELECT constituentID, " + string.Join(", ", astrConstituentColumns) + " FROM constituent ORDER BY constituentID";
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            string[] astr = new string[astrConstituentColumns.Length];
                            for (int i = 0; i < astr.Length; i++)
                            {
                                astr[i] = columnText(r, i + 1, atConstituentColumnTypes[i]);
                            }
                            alstRows.Add(astr);
                            dictColumn.Add(r.GetInt32(0), alstSampleHeader.Count);
                            alstSampleHeader.Add(astr[0]);
                        }
                    }
                    alstRows.Add(new string[0]);
                    alstRows.Add(new string[] { "Well", "Gradient" });
                    Dictionary<int, string> dictWells = new Dictionary<int, string>();
                    cmd.CommandText = "SELECT monitoringPointID, name, gradient FROM monitoringPoint ORDER BY monitoringPointID";
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            dictWells.Add(r.GetInt32(0), r.GetString(1));
                            alstRows.Add(new string[] { r.GetString(1), r.GetString(2) });
                        }
                    }
                    alstRows.Add(new string[0]);
                    alstRows.Add(alstSampleHeader.ToArray());
                    // One line per well and date; a second sample of a constituent on the same
                    // well and date (a duplicate) goes on a further line with that well and date.
                    List<string[]> alstGroup = new List<string[]>();
                    cmd.CommandText = "SELECT monitoringPointID, sampledate, constituentID, observed, mdl, pql, userflags, systemflags FROM data ORDER BY monitoringPointID, sampledate, constituentID";
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            string strWell = dictWells[r.GetInt32(0)];
                            string strDate = r.GetDateTime(1).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
                            if (alstGroup.Count > 0 && (alstGroup[0][0] != strWell || alstGroup[0][1] != strDate))
                            {
                                alstRows.AddRange(alstGroup);
                                alstGroup.Clear();
                            }
                            int iColumn = dictColumn[r.GetInt32(2)];
                            string[] astrRow = alstGroup.Find(a => a[iColumn] == null);
                            if (astrRow == null)
                            {
                                astrRow = new string[alstSampleHeader.Count];
                                astrRow[0] = strWell;
                                astrRow[1] = strDate;
                                alstGroup.Add(astrRow);
                            }
                            astrRow[iColumn] = readSample(r, 3).ToStringComplete();
                        }
                    }
                    alstRows.AddRange(alstGroup);
                }
                File.WriteAllLines(path, alstRows.Select(a => string.Join("\t", a)));
                if (createDotCSVCompanion)
                {
                    File.WriteAllLines(Path.ChangeExtension(path, ".csv"), alstRows.Select(a => string.Join(",", a.Select(csvCell))));
                }
            }
            catch (Exception e)
            {
                Log.log("exportToBelrilinFormat: " + e.ToString());
                Util.error("Unable to export to " + path + ":\n\n" + e.Message);
            }
        }

        /// <summary>
        /// Writes every sample of the open data file to path in the flat layout, ordered by well,
        /// constituent and date.
        /// </summary>
        public static void exportToFlatFile(string path)
        {
            List<string> alstLines = new List<string> { "Well\tConstituent\tUnits\tDate\tValue\tMDL\tPQL\tFlags" };
            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd = myConnection.CreateCommand();
                    cmd.CommandText = "SELECT monitoringPoint.name, constituent.name, constituent.units, data.sampledate, data.observed, data.mdl, data.pql, data.userflags, data.systemflags FROM data, monitoringPoint, constituent WHERE data.monitoringPointID = monitoringPoint.monitoringPointID AND data.constituentID = constituent.constituentID ORDER BY data.monitoringPointID, data.constituentID, data.sampledate";
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            DataPoint dp = readSample(r, 4);
                            alstLines.Add(string.Join("\t", r.GetString(0), r.GetString(1), columnText(r, 2, typeof(string)), r.GetDateTime(3).ToString(DATE_FORMAT, CultureInfo.InvariantCulture),
                                dp is NonDetect && !(dp is Trace) ? "<" + ((NonDetect)dp).MDL.ToString(CultureInfo.InvariantCulture) : dp.observed.ToString(CultureInfo.InvariantCulture),
                                dp is NonDetect ? ((NonDetect)dp).MDL.ToString(CultureInfo.InvariantCulture) : "",
                                dp is Trace ? ((Trace)dp).PQL.ToString(CultureInfo.InvariantCulture) : "",
                                dp.userFlags));
                        }
                    }
                }
                File.WriteAllLines(path, alstLines);
            }
            catch (Exception e)
            {
                Log.log("exportToFlatFile: " + e.ToString());
                Util.error("Unable to export to " + path + ":\n\n" + e.Message);
            }
        }

        /// <summary>
        /// The sample in the five columns from i on (observed, mdl, pql, userflags, systemflags),
        /// read as Program.readDataFile reads it.
        /// </summary>
        private static DataPoint readSample(OleDbDataReader r, int i)
        {
            DataPoint dp;
            if (r.GetByte(i + 4) == 2)
            {
                dp = new Trace { MDL = (float)r.GetDouble(i + 1), PQL = (float)r.GetDouble(i + 2) };
            }
            else if (r.GetByte(i + 4) == 1)
            {
                dp = new NonDetect { MDL = (float)r.GetDouble(i + 1) };
            }
            else
            {
                dp = new DataPoint();
            }
            dp.observed = r.GetDouble(i);
            dp.userFlags = r.GetString(i + 3);
            return dp;
        }

        /// <summary>
        /// The text of a column of the given type: "" for NULL (the reader's getters throw
        /// InvalidCastException on NULL) and for a limit of -999 (none).
        /// </summary>
        private static string columnText(OleDbDataReader r, int i, Type t)
        {
            try
            {
                if (t == typeof(string))
                {
                    return r.GetString(i);
                }
                if (t == typeof(byte))
                {
                    return r.GetByte(i).ToString(CultureInfo.InvariantCulture);
                }
                if (t == typeof(float))
                {
                    return ((float)r.GetDouble(i)).ToString(CultureInfo.InvariantCulture);
                }
                double d = r.GetDouble(i);
                return d == -999 ? "" : d.ToString(CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                return "";
            }
        }

        /// <summary>
        /// A cell for the .csv companion, quoted when it holds a comma or a quote.
        /// </summary>
        private static string csvCell(string s)
        {
            if (s != null && (s.Contains(",") || s.Contains("\"")))
            {
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            }
            return s;
        }

        /// <summary>
        /// The trimmed tab-separated cells of a line of a text layout, without trailing empty cells; none for a
        /// blank line.
        /// </summary>
        internal static string[] splitLine(string strLine)
        {
            List<string> alst = strLine.Split('\t').Select(s => s.Trim()).ToList();
            while (alst.Count > 0 && alst[alst.Count - 1] == "")
            {
                alst.RemoveAt(alst.Count - 1);
            }
            return alst.ToArray();
        }

        /// <summary>
        /// A sample date as the layouts write it (m/d/yyyy); a time of day is dropped. Throws a
        /// FormatException for text that is not a date.
        /// </summary>
        internal static DateTime parseDate(string s)
        {
            DateTime dt;
            if (!DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                throw new FormatException("\"" + s + "\" is not a date (m/d/yyyy).");
            }
            return dt.Date;
        }
    }
}
