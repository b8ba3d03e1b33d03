using System;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// The data file's facility, its change markers, and the rows the importers write.
    /// </summary>
    public static class DB
    {
        /// <summary>
        /// Runs one statement with its "?" parameters filled in order.
        /// </summary>
        internal static void execute(OleDbCommand cmd, string sql, params object[] aoValues)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            foreach (object o in aoValues)
            {
                cmd.Parameters.AddWithValue("?", o);
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a constituent with the given ID from a line of cells under a header naming the
        /// columns (the Constituent section of the compact matrix; DataExport.astrConstituentColumns,
        /// the first headed "Constituent"). A column left out or left empty holds "" for text,
        /// 0 digits, no alternate MDL or PQL (NULL) and no limit (-999). Throws a FormatException
        /// for a value that is not a number.
        /// </summary>
        internal static void addConstituent(OleDbCommand cmd, int iID, string[] astrHeader, string[] astr)
        {
            object[] aoValues = new object[DataExport.astrConstituentColumns.Length + 1];
            aoValues[0] = iID;
            for (int c = 0; c < DataExport.astrConstituentColumns.Length; c++)
            {
                int i = Array.FindIndex(astrHeader, s => s.ToLower() == DataExport.astrConstituentColumns[c].ToLower());
                string strValue = c == 0 ? astr[0] : (i > 0 && i < astr.Length ? astr[i] : "");
                Type t = DataExport.atConstituentColumnTypes[c];
                if (t == typeof(string))
                {
                    aoValues[c + 1] = strValue;
                }
                else if (t == typeof(byte))
                {
                    aoValues[c + 1] = strValue == "" ? (byte)0 : byte.Parse(strValue, CultureInfo.InvariantCulture);
                }
                else if (t == typeof(float))
                {
                    aoValues[c + 1] = strValue == "" ? (object)DBNull.Value : toDouble(float.Parse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture));
                }
                else
                {
                    aoValues[c + 1] = strValue == "" ? -999.0 : double.Parse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
            }
            execute(cmd, "INSERT INTO constituent (constituentID, " + string.Join(", ", DataExport.astrConstituentColumns) + ") VALUES (" + string.Join(", ", Enumerable.Repeat("?", aoValues.Length)) + ")", aoValues);
        }

        /// <summary>
        /// Adds one sample to the data table. systemflags follows the value's type (0 detect,
        /// 1 non-detect with its MDL, 2 trace with its MDL and PQL); a limit the type lacks is NULL.
        /// </summary>
        internal static void addSample(OleDbCommand cmd, int iMPID, int iConstituentID, DateTime dtSample, DataPoint dp)
        {
            execute(cmd, "INSERT INTO data (monitoringPointID, constituentID, sampledate, observed, mdl, pql, userflags, systemflags) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                iMPID, iConstituentID, dtSample.Date, dp.observed,
                dp is NonDetect ? (object)toDouble(((NonDetect)dp).MDL) : DBNull.Value,
                dp is Trace ? (object)toDouble(((Trace)dp).PQL) : DBNull.Value,
                dp.userFlags, (byte)(dp is Trace ? 2 : dp is NonDetect ? 1 : 0));
        }

        /// <summary>
        /// The double a limit is stored as: the float's own digits (0.005f gives 0.005, not
        /// 0.004999999888).
        /// </summary>
        internal static double toDouble(float f)
        {
            return (double)(decimal)f;
        }

        /// <summary>
        /// Throws a FormatException for a well name the program cannot use (empty, with a space or
        /// a parenthesis, or longer than MAX_WELL_NAME_LENGTH), or when the data file would hold
        /// more than MAX_MPS wells.
        /// </summary>
        internal static void checkWellName(string strName, int iWellCount)
        {
            if (strName == "" || strName.IndexOfAny(new char[] { ' ', '(', ')' }) >= 0 || strName.Length > Program.MAX_WELL_NAME_LENGTH)
            {
                throw new FormatException(Program.strMP.ToLower() + " name \"" + strName + "\" must be 1 to " + Program.MAX_WELL_NAME_LENGTH + " characters with no spaces or parentheses.");
            }
            if (iWellCount > Program.MAX_MPS)
            {
                throw new FormatException("a data file holds at most " + Program.MAX_MPS + " " + Program.strMP.ToLower() + "s.");
            }
        }

        /// <summary>
        /// Lets the user pick another licensed facility (SelectClient) and takes the chosen
        /// "facility/client" as Program.setClientAndFacility does: the facility and client names
        /// are set, and the facility is written into the open data file. Cancel changes nothing.
        /// </summary>
        public static void btnFacility_Click(object sender, EventArgs e)
        {
            SelectClient selectClient = new SelectClient();
            if (selectClient.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string[] astrChoice = selectClient.userChoice.Split('/');
            Program.strFName = astrChoice[0];
            Program.strCName = astrChoice.Length > 1 ? astrChoice[1] : "";
            if (Program.currentMDBFilePath == null)
            {
                return;
            }
            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd = myConnection.CreateCommand();
                    cmd.CommandText = "UPDATE other SET facilityName = ?";
                    cmd.Parameters.AddWithValue("?", Program.strFName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Log.log("Unable to set facility name in data file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Records that the open data file changed without wells or constituents being added: the
        /// time stamp of util\&lt;data file&gt;\minor.m~ is renewed (major.m~ is its twin for
        /// added wells or constituents).
        /// </summary>
        public static void writeFileIndicatingMinorChanges()
        {
            File.WriteAllText(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\minor.m~", "");
        }

        /// <summary>
        /// Records that wells or constituents were added to the open data file: the time stamp of
        /// util\&lt;data file&gt;\major.m~ is renewed, so Views saved before it are not current.
        /// </summary>
        public static void writeFileIndicatingMajorChanges()
        {
            File.WriteAllText(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\major.m~", "");
        }
    }
}
