using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Appends a flat file (the layout DataExport.exportToFlatFile writes: a header line, then one
    /// sample a line) to the open data file. loadFile reads the file and shows what will be added:
    /// the new wells (checked ones become upgradient), the new constituents and the number of
    /// samples. OK writes them to working.mdb and closes with DialogResult.OK; Cancel adds nothing.
    /// </summary>
    public partial class FlatFile : Form
    {
        private readonly string strPath;
        private bool bAppend;
        private readonly List<Tuple<string, string, DataPoint>> alstSamples = new List<Tuple<string, string, DataPoint>>();
        private readonly Dictionary<string, int> dictWells = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, int> dictConstituents = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string[]> alstNewConstituents = new List<string[]>();

        public FlatFile(string path)
        {
            InitializeComponent();
            strPath = path;
            lblNewWells.Text = "New " + Program.strMP.ToLower() + "s (check the upgradient ones):";
        }

        /// <summary>
        /// Reads the flat file and fills the dialog. With append, the file's wells and
        /// constituents are matched with those of the open data file, and new ones get the next
        /// free IDs; without it, OK replaces the data file's contents. Returns false, after telling
        /// the user, when the file cannot be read, a line does not fit the layout, or it holds no
        /// samples.
        /// </summary>
        public bool loadFile(bool append)
        {
            bAppend = append;
            string[] astrLines;
            try
            {
                astrLines = File.ReadAllLines(strPath);
                if (append)
                {
                    using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd = myConnection.CreateCommand();
                        cmd.CommandText = "SELECT monitoringPointID, name FROM monitoringPoint";
                        readNames(cmd, dictWells);
                        cmd.CommandText = "SELECT constituentID, name FROM constituent";
                        readNames(cmd, dictConstituents);
                    }
                }
            }
            catch (Exception e)
            {
                Util.error("Unable to read " + strPath + ":\n\n" + e.Message);
                return false;
            }
            int iNextWellID = dictWells.Count == 0 ? 0 : dictWells.Values.Max() + 1;
            int iNextConstituentID = dictConstituents.Count == 0 ? 0 : dictConstituents.Values.Max() + 1;
            int iLine = 0;
            try
            {
                // line 1 is the header
                for (iLine = 2; iLine <= astrLines.Length; iLine++)
                {
                    string[] astr = DataExport.splitLine(astrLines[iLine - 1]);
                    if (astr.Length == 0)
                    {
                        continue;
                    }
                    DataPoint dp;
                    if (astr.Length < 5 || !DataPoint.processVal(astr[4], out dp))
                    {
                        throw new FormatException("a line holds a " + Program.strMP.ToLower() + ", constituent, units, date and value (\"<\" before a non-detect's MDL), then MDL, PQL and flags.");
                    }
                    if (!(dp is NonDetect) && astr.Length > 6 && astr[6] != "")
                    {
                        if (astr[5] == "")
                        {
                            throw new FormatException("a trace value (a value with a PQL) needs an MDL.");
                        }
                        dp = new Trace { observed = dp.observed, MDL = float.Parse(astr[5], NumberStyles.Float, CultureInfo.InvariantCulture), PQL = float.Parse(astr[6], NumberStyles.Float, CultureInfo.InvariantCulture) };
                    }
                    if (astr.Length > 7)
                    {
                        dp.userFlags = astr[7];
                    }
                    dp.date = DataExport.parseDate(astr[3]);
                    if (!dictWells.ContainsKey(astr[0]))
                    {
                        DB.checkWellName(astr[0], dictWells.Count + 1);
                        dictWells.Add(astr[0], iNextWellID++);
                        clbNewWells.Items.Add(astr[0]);
                    }
                    if (!dictConstituents.ContainsKey(astr[1]))
                    {
                        if (astr[1] == "" || astr[1].Contains("("))
                        {
                            throw new FormatException("a constituent name is not empty and holds no '('.");
                        }
                        dictConstituents.Add(astr[1], iNextConstituentID++);
                        alstNewConstituents.Add(new string[] { astr[1], astr[2] });
                        lbxNewConstituents.Items.Add(astr[1] + " (" + astr[2] + ")");
                    }
                    alstSamples.Add(Tuple.Create(astr[0], astr[1], dp));
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Util.error("This file does not fit the flat file layout.\n\nLine " + iLine + ": " + e.Message);
                return false;
            }
            if (alstSamples.Count == 0)
            {
                Util.error(strPath + " holds no samples to append.");
                return false;
            }
            lblFile.Text = "Append " + strPath;
            lblSamples.Text = alstSamples.Count + " sample" + (alstSamples.Count == 1 ? "" : "s") + " will be added.";
            return true;
        }

        /// <summary>
        /// Fills dict with the names and IDs a query returns.
        /// </summary>
        private static void readNames(OleDbCommand cmd, Dictionary<string, int> dict)
        {
            using (OleDbDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    dict[r.GetString(1)] = r.GetInt32(0);
                }
            }
        }

        /// <summary>
        /// Writes the new wells, the new constituents and the samples to working.mdb, renews
        /// major.m~ when wells or constituents were added, and closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
            {
                myConnection.Open();
                OleDbCommand cmd = myConnection.CreateCommand();
                if (!bAppend)
                {
                    DB.execute(cmd, "DELETE FROM data");
                    DB.execute(cmd, "DELETE FROM constituent");
                    DB.execute(cmd, "DELETE FROM monitoringPoint");
                }
                for (int i = 0; i < clbNewWells.Items.Count; i++)
                {
                    string strWell = (string)clbNewWells.Items[i];
                    DB.execute(cmd, "INSERT INTO monitoringPoint (monitoringPointID, name, gradient) VALUES (?, ?, ?)", dictWells[strWell], strWell, clbNewWells.GetItemChecked(i) ? "u" : "d");
                }
                foreach (string[] astrConstituent in alstNewConstituents)
                {
                    DB.addConstituent(cmd, dictConstituents[astrConstituent[0]], new string[] { "Constituent", "units" }, astrConstituent);
                }
                foreach (Tuple<string, string, DataPoint> sample in alstSamples)
                {
                    DB.addSample(cmd, dictWells[sample.Item1], dictConstituents[sample.Item2], sample.Item3.date, sample.Item3);
                }
            }
            if (clbNewWells.Items.Count > 0 || alstNewConstituents.Count > 0)
            {
                DB.writeFileIndicatingMajorChanges();
            }
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
