using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// The stored results of one kind of report: for each constituent/well pair that a report run
    /// has evaluated, whether the result was significant. The rows live in util\&lt;cdf&gt;\sumtab2.mdb,
    /// table sumtab (reportType, constituent, well, significant). The object can be built with no
    /// data file open; the database is opened at the first query and closed by closeSumTab.
    /// </summary>
    public class SummaryTable
    {
        /// <summary>
        /// The report types. The View picks the first value whose lower-case name is contained in a
        /// menu item's name, so no name contains another, and none contains a tree-menu rule word.
        /// </summary>
        public enum reportType
        {
            None,
            BoxPlot,
            PredictionLimit,
            ControlChart,
            ConfidenceInterval,
            ToleranceLimit,
            Anova,
            Trend,
            Outlier
        }

        private reportType rtType;
        private bool bQuiet;
        private OleDbConnection conSumTab = null;

        /// <summary>
        /// rt is the report type whose rows paramWellSignificant and paramWellNotSignificant read.
        /// bClear deletes the stored rows of that type (a new run starts a new table); bQuiet only
        /// logs, instead of showing, a failure to read the table.
        /// </summary>
        public SummaryTable(reportType rt, bool bClear, bool bQuiet)
        {
            rtType = rt;
            this.bQuiet = bQuiet;
            if (bClear && Program.currentDataFile != "")
            {
                execute("DELETE FROM sumtab WHERE reportType = ?", rt.ToString());
            }
        }

        /// <summary>
        /// The number of stored rows of report type rt; 0 when no data file is open or the table
        /// cannot be read.
        /// </summary>
        public int rows(reportType rt)
        {
            object o = scalar("SELECT COUNT(*) FROM sumtab WHERE reportType = ?", rt.ToString());
            return o == null ? 0 : Convert.ToInt32(o);
        }

        /// <summary>
        /// True when this report type holds a significant result for the pair. The constituent is
        /// the tree text "name (units)", the well its node text.
        /// </summary>
        public bool paramWellSignificant(string strConstituent, string strWell)
        {
            return countPair(strConstituent, strWell, " AND significant <> 0") > 0;
        }

        /// <summary>
        /// True when this report type holds a result for the pair that is not significant. A pair
        /// the report never evaluated is neither significant nor not significant.
        /// </summary>
        public bool paramWellNotSignificant(string strConstituent, string strWell)
        {
            return countPair(strConstituent, strWell, " AND significant = 0") > 0;
        }

        /// <summary>
        /// Closes the connection to sumtab2.mdb, so that the data folder can be saved or removed.
        /// </summary>
        public void closeSumTab()
        {
            if (conSumTab != null)
            {
                conSumTab.Close();
                conSumTab.Dispose();
                conSumTab = null;
            }
        }

        private int countPair(string strConstituent, string strWell, string strCriterion)
        {
            object o = scalar("SELECT COUNT(*) FROM sumtab WHERE reportType = ? AND constituent = ? AND well = ?" + strCriterion, rtType.ToString(), strConstituent.Split('(')[0].Trim(), strWell.Split(' ')[0]);
            return o == null ? 0 : Convert.ToInt32(o);
        }

        /// <summary>
        /// Runs a query on the open file's sumtab2.mdb; null when no file is open or on failure.
        /// </summary>
        private object scalar(string strSQL, params string[] astrValues)
        {
            try
            {
                OleDbCommand cmd = command(strSQL, astrValues);
                return cmd == null ? null : cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                report(ex);
                return null;
            }
        }

        private void execute(string strSQL, params string[] astrValues)
        {
            try
            {
                OleDbCommand cmd = command(strSQL, astrValues);
                if (cmd != null)
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                report(ex);
            }
        }

        private OleDbCommand command(string strSQL, string[] astrValues)
        {
            string strFile = Application.StartupPath + @"\util\" + Program.currentDataFile + @"\sumtab2.mdb";
            if (Program.currentDataFile == null || Program.currentDataFile == "" || !File.Exists(strFile))
            {
                return null;
            }
            // The connection is kept for the data file it was opened on.
            if (conSumTab != null && conSumTab.DataSource != strFile)
            {
                closeSumTab();
            }
            if (conSumTab == null)
            {
                conSumTab = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strFile);
                conSumTab.Open();
            }
            OleDbCommand cmd = conSumTab.CreateCommand();
            cmd.CommandText = strSQL;
            foreach (string s in astrValues)
            {
                cmd.Parameters.AddWithValue("?", s);
            }
            return cmd;
        }

        private void report(Exception ex)
        {
            Log.log("Summary table: " + ex.Message);
            if (!bQuiet)
            {
                Util.error("Unable to read the summary table: " + ex.Message);
            }
        }
    }
}
