/*
 * Exercises the program's data path against a small data file: the constructor builds an SQLite
 * database, zips it into data\datatest.Belrilin and opens it, and each test then selects wells,
 * dates and a constituent through the live main window before calling Program's reading,
 * limit-replacement, resample, intrawell and report routines. Most state is shared statics on
 * Program, Options and MonitoringPoint, so tests that change it put it back at the end. The xUnit
 * collection keeps them from running in parallel with other tests that touch the same statics. The
 * helpers build data stores and flatten them to "well:value" text so that one string assertion
 * pins a whole result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>The data jobs through the program's own code, then their rules.</summary>
    [Collection("Program statics")]
    public class DataTests : ProgramTest
    {
        /// <summary>
        /// Reads the live Options instance each time, so it follows the reassignment of
        /// Program.optionsInUse made later in the class.
        /// </summary>
        private static Options O => Program.optionsInUse;

        /// <summary>
        /// Opens data\datatest.Belrilin: MW-1 (u), MW-2, MW-3; Arsenic (limit 0.05) with NDs of
        /// different MDLs, a trace, a duplicate, an X-flagged detect and a resample (R).
        /// </summary>
        public DataTests()
        {
            // The main view has to exist before openThisFile runs, because select works through
            // its controls.
            showView();
            string dir = Path.Combine(Path.GetTempPath(), "datatest_src"), fn = Path.Combine(Application.StartupPath, "data", "datatest.Belrilin");
            // Deleting and recreating the folder leaves the zip holding only the freshly seeded
            // working.mdb, with no files from an earlier run.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Application.StartupPath, "empty.mdb"), Path.Combine(dir, "working.mdb"));
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(dir, "working.mdb")))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                // Values are listed in the tables' column order. Well 1 has two rows on the same
                // date for the duplicate case and an R row after its fourth for the resample case,
                // and a 2021 row that select leaves unchecked.
                cmd.CommandText = "INSERT INTO monitoringPoint VALUES (0,'MW-1','u'),(1,'MW-2','d'),(2,'MW-3','d');INSERT INTO constituent VALUES " +
                    "(1,'Arsenic','','mg/L',3,NULL,NULL,0.05,-999,0.05,'MCL'),(2,'Benzene','','mg/L',0,NULL,NULL,-999,-999,-999,''),(3,'Chromium (VI)','','mg/L',0,NULL,NULL,-999,-999,-999,'');" +
                    "INSERT INTO data VALUES (0,1,'2020-01-15',0.005,0.005,NULL,'',1),(0,1,'2020-04-15',0.01,0.01,NULL,'',1),(0,1,'2020-07-15',0.008,NULL,NULL,'',0)," +
                    "(0,1,'2020-10-15',0.003,0.001,0.005,'',2),(1,1,'2020-01-15',0.02,NULL,NULL,'',0),(1,1,'2020-04-15',0.03,NULL,NULL,'',0)," +
                    "(1,1,'2020-04-15',0.05,NULL,NULL,'',0),(1,1,'2020-07-15',0.04,NULL,NULL,'',0),(1,1,'2020-10-15',0.09,NULL,NULL,'',0),(1,1,'2020-10-30',0.045,NULL,NULL,'R',0)," +
                    "(1,1,'2021-01-15',0.05,NULL,NULL,'',0),(2,1,'2020-01-15',0.005,0.005,NULL,'',1),(2,1,'2020-04-15',0.02,0.02,NULL,'',1),(2,1,'2020-07-15',0.007,NULL,NULL,'X',0)," +
                    "(2,1,'2020-10-15',0.006,0.006,NULL,'',1),(1,2,'2020-01-15',1.2,NULL,NULL,'',0),(1,2,'2020-02-01',2.5,NULL,NULL,'',0),(0,2,'2020-01-15',1,1,NULL,'',1);";
                cmd.ExecuteNonQuery();
            }
            // Removes every earlier datatest file next to the target, so CreateFromDirectory,
            // which fails if the zip already exists, can write a new one.
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(fn), "datatest*")) File.Delete(f);
            ZipFile.CreateFromDirectory(dir, fn);
            Assert.True(Program.openThisFile(fn));
        }

        /// <summary>Every well, every date but the last; in the tree all but Chromium.</summary>
        private static void select(string constituent, string excludeFlags)
        {
            // Each call first sets the exclude flags, then the constituent, wells and dates, so
            // the view's handlers see the settings before the selection changes.
            View v = Program.vwCurrentView;
            O.tbxExcludeFlags.Text = excludeFlags;
            ComboBox cb = (ComboBox)v.Controls["cmbxConstituent"];
            // Matches by prefix, so a name such as "Chromium" finds "Chromium (VI)"; First throws
            // if no item matches.
            cb.SelectedItem = cb.Items.Cast<object>().First(o => o.ToString().StartsWith(constituent));
            for (int i = 0; i < v.clbWells.Items.Count; i++) v.clbWells.SetItemChecked(i, true);
            // Every date except the one starting 1/15/2021 is checked, so the last date never
            // reaches a test.
            for (int i = 0; i < v.clbDates.Items.Count; i++) v.clbDates.SetItemChecked(i, !v.clbDates.Items[i].ToString().StartsWith("1/15/2021"));
            // The Where condition ignores the node and is true only for View.multConsts, so for a
            // single constituent the loop runs zero times and the tree stays as it was.
            foreach (TreeNode n in v.treeviewGroup.Nodes.Cast<TreeNode>().Where(x => constituent == View.multConsts))
            {
                n.Checked = !n.Text.StartsWith("Chromium");
                foreach (TreeNode w in n.Nodes) w.Checked = n.Checked;
            }
            // Lets the queued control events run before the caller reads the view.
            Application.DoEvents();
        }

        /// <summary>Renders a report's pages as the print preview does; returns the page count.</summary>
        private static int print(PrintPageEventHandler h)
        {
            PrintPageEventArgs e;
            int n = 0;
            do
            {
                // Every page is a new 850 by 1100 bitmap with 50-pixel margins. The handler is
                // given a null sender and sets HasMorePages while pages remain.
                e = new PrintPageEventArgs(Graphics.FromImage(new Bitmap(850, 1100)), new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PrintDocument().DefaultPageSettings);
                h(null, e);
                n++;
            }
            while (e.HasMorePages);
            return n;
        }

        private static DataPoint pt(int mp, string date, double v, string flags = "") => new DataPoint { MPIndex = mp, date = DateTime.Parse(date), observed = v, userFlags = flags };

        private static DataStore store(params DataPoint[] a)
        {
            DataStore ds = new DataStore();
            // Adds in argument order, so a store keeps the order the test lists its points in.
            Array.ForEach(a, ds.Add);
            return ds;
        }

        /// <summary>
        /// Each point becomes well index, colon and its full text, joined by spaces, e.g. "1:0.04
        /// D".
        /// </summary>
        private static string values(DataStore ds) => string.Join(" ", ds.Cast<DataPoint>().Select(p => p.MPIndex + ":" + p.ToStringComplete()));

        [Fact]
        public void ReadDataFile_TakesCheckedWellsAndDates_CombinesDuplicates_DeactivatesFlagged_AStandardsSwitchRereads()
        {
            select("Arsenic", "X");
            // With MW-1 unchecked, only wells 1 and 2 should be read.
            Program.vwCurrentView.clbWells.SetItemChecked(0, false);
            DataStore ds = Program.readDataFile();
            // The two well-1 values sharing a date, 0.03 and 0.05, come back as one 0.04 marked D.
            // The X-flagged detect stays in, marked exclude, and the 2021 value is absent.
            Assert.Equal("1:0.02 1:0.04 D 1:0.04 1:0.09 1:0.045 R 2:<0.005 2:<0.02 2:0.007 X (exclude) 2:<0.006", values(ds));
            // ds[6] is the second well-2 non-detect, which keeps its own MDL of 0.02.
            Assert.Equal(0.02f, ((NonDetect)ds[6]).MDL);
            Assert.Equal(3, Program.numSigDigits);
            // A name the lookup misses (cut at '(') gets none of the previous one's rows, digits, CAS.
            O.cbxRoundLimits.Checked = false;
            select("Chromium", "");
            // The tail of this block holds that none of Arsenic's rows, digit count or CAS setting
            // carry over to a constituent the lookup does not find.
            Assert.Equal(0, Program.readDataFile().Count);
            Assert.Equal(0, Program.numSigDigits);
            O.cbxUseCAS.Checked = true;
            Assert.Equal("Chromium", Program.currentConstituent);
            O.cbxUseCAS.Checked = false;

            // The main window counts the flagged value out until California Defaults clears the
            // exclude flags; then it shows the selection as the new settings read it.
            Program.optionsInUse = new Options();
            select("Arsenic", "X");
            Label lblStats = (Label)Program.vwCurrentView.Controls.Find("lblSummaryStats", true)[0];
            // The X-flagged detect is counted out of the summary while X is an exclude flag.
            Assert.EndsWith("; 1 deselected.", lblStats.Text);
            // The reply is set before the click whose dialog it answers.
            answer("OK");
            ((ToolStripMenuItem)Program.vwCurrentView.menuStrip1.Items["optionsToolStripMenuItem"]).DropDownItems["mnuOptions_CA"].PerformClick();
            Assert.Equal("", O.tbxExcludeFlags.Text);
            Assert.DoesNotContain("deselected", lblStats.Text);
            // Once the exclude flags are cleared, the X detect is listed like any other
            // observation.
            Assert.Contains("MW-3  7/15/2020  0.007 X", ((CheckedListBox)Program.vwCurrentView.Controls.Find("clbObs", true)[0]).Items.Cast<string>());
        }

        [Fact]
        public void GetViewInformation_ReplacesLimitsPerWell_HandlesResample_SetsInactiveAside()
        {
            select("Arsenic", "X");
            var arl = O.ARLWindow;
            // Turning off both database ARL boxes makes the radio buttons on the next line decide
            // the replacements.
            arl.cbxUseND_DB_ARLs.Checked = arl.cbxUsePQL_DB_ARLs.Checked = false;
            arl.rbtnNDHighestMDL.Checked = arl.rbtnTraceNoReplacement.Checked = arl.rbtnNDMDL.Checked = true;
            O.cbxAutomaticallyProcessResamples.Checked = true;
            // With a "1 of 2" plan, well 1's 0.09 is replaced by its resample 0.045 R.
            O.dat_tbxRetest.Text = "1 of 2";
            Program.header = "";
            Program.viewDataSet = Program.readDataFile();
            Program.getViewInformation();
            // Non-detects in each well take that well's highest MDL: well 0's <0.005 becomes <0.01
            // and all of well 2's become <0.02. The trace keeps its value.
            Assert.Equal("0:<0.01 0:<0.01 0:0.008 0:0.003 (MDL 0.01, PQL 0.005) 1:0.02 1:0.04 D 1:0.04 1:0.045 R 2:<0.02 2:<0.02 2:<0.02", values(Program.gValues));
            // The X-flagged detect is moved out of gValues into the inactive store, not dropped.
            Assert.Equal("2:0.007 X (exclude)", values(Program.dsInactiveData));
            // Intervals keep the newest N active values of each well.
            O.conf_cbxLimitEachWellTo.Checked = true;
            O.conf_cmbxLimitEachWellToThis.Text = "2";
            Program.header = "Confidence Interval";
            Program.getViewInformation();
            O.conf_cbxLimitEachWellTo.Checked = false;
            // Well numbers of the active points, one-based: each well keeps exactly two.
            Assert.Equal("1 1 2 2 3 3", string.Join(" ", Program.gValues.getActiveData().Cast<DataPoint>().Select(p => p.MPIndex + 1)));
        }

        [Fact]
        public void TracePQLReplacement_IsPerWell()
        {
            // Two traces in different wells with PQLs 5 and 2.
            Program.gValues = store(new Trace { MPIndex = 0, PQL = 5, MDL = 1 }, new Trace { MPIndex = 1, PQL = 2, MDL = 1 });
            O.ARLWindow.cbxUsePQL_DB_ARLs.Checked = false;
            O.ARLWindow.rbtnTraceHighestPQL.Checked = true;
            Program.menuItemNameLowerCase = "";
            Program.ARL_Trace();
            // The 2 stays, so "highest PQL" is taken within each well, not across the store.
            Assert.Equal(new float[] { 5, 2 }, Program.gValues.Cast<DataPoint>().Select(p => p.PQL));
        }

        [Theory]
        [InlineData("1 of 2", "5 3R|7 6R", "3R 6R")]
        [InlineData("1 of 3", "5 4R|7 6R 2R", "4R 2R")]     // a one-resample well first; the second resample last
        [InlineData("2 of 3", "5 4R|7 6R 3R|1", "4R 6R 1")]
        [InlineData("1 of 4", "5 6R 2R 3R|1 9R 2 8R", "2R 9R 8R")]
        [InlineData("2 of 4", "9 2R 5R 3R|1", "3R 1")]
        [InlineData("2 of 4", "10 5R 3R 5R", "5R")]     // first and third resamples tie
        public void ResamplePlans_KeepTheRightValue(string plan, string wells, string kept)
        {
            Program.gValues = new DataStore();
            string[] w = wells.Split('|');
            for (int m = 0; m < w.Length; m++)
            {
                string[] v = w[m].Split(' ');
                // Wells are split on '|' and values on spaces. A trailing R sets the "R" flag, and
                // each well's values are dated on consecutive days in listed order, e.g. "5 3R"
                // gives 5 then resample 3.
                for (int i = 0; i < v.Length; i++) Program.gValues.Add(pt(m, "2020-01-0" + (i + 1), double.Parse(v[i].TrimEnd('R')), v[i].EndsWith("R") ? "R" : ""));
            }
            O.dat_tbxRetest.Text = plan;
            Program.header = "";
            Program.autoResampleHandling();
            // Spaces are removed from each point's text so that "3 R" compares as "3R".
            Assert.Equal(kept, string.Join(" ", Program.gValues.Cast<DataPoint>().Select(p => p.ToStringComplete().Replace(" ", ""))));
        }

        [Fact]
        public void IntraSplit_FixedCountsFromDialog_CutoffDate_Safe_AndCombinedBackground()
        {
            Program.gValues = store(pt(1, "2020-01-01", 1), pt(1, "2020-02-01", 2), pt(1, "2020-03-01", 3), pt(1, "2020-04-01", 4));
            Program.dsInactiveData = new DataStore();
            // The dialog is answered before it opens: first-values background with a fixed count
            // of 3, then OK.
            answer(f => { ((RadioButton)f.Controls["rbtnFirstValsBG"]).Checked = true; f.Controls["tbxFixedBackgroundN"].Text = "3"; reply(f, "OK"); });
            Assert.True(Program.setLastBackgroundDateForIntra());
            // A fixed count leaves no cutoff date, shown by DateTime.MaxValue.
            Assert.Equal(DateTime.MaxValue, Program.dtLastBackgroundDate);
            DataStore ds = Program.gValues.getThisMP(1);
            Program.adjustDataForIntra(ref ds);
            // The first three values move to well 0 and the fourth to well 1, and the two entries
            // carry gradients u and d.
            Assert.Equal("0:1 0:2 0:3 1:4 ud", values(ds) + " " + MonitoringPoint.ampMPs[0].strGradient + MonitoringPoint.ampMPs[1].strGradient);

            // The split changed MonitoringPoint.ampMPs, so it is rebuilt from the file before the
            // next case.
            MonitoringPoint.setupMPArray(true);
            Program.dtLastBackgroundDate = new DateTime(2020, 2, 1);
            ds = Program.gValues.getThisMP(1);
            Program.adjustDataForIntraSAFE(ref ds);
            // The SAFE variant keeps every value in well 1 and marks only the two dated after the
            // cutoff as exclude.
            Assert.Equal("1:1 1:2 1:3 (exclude) 1:4 (exclude)", values(ds));

            Program.gValues = store(pt(0, "2020-01-01", 1), pt(0, "2020-03-01", 2), pt(1, "2020-01-01", 3), pt(2, "2020-03-01", 4));
            Assert.True(Program.getMannWhitneyCombinedBG());
            // Only two points are left: one in entry 0, and one in a fourth entry, ampMPs[3],
            // whose gradient is d.
            Assert.Equal("0:1 3:2 d", values(Program.gValues) + " " + MonitoringPoint.ampMPs[3].strGradient);
            // These two lines restore the shared statics that the other tests expect.
            MonitoringPoint.setupMPArray(true);
            Program.dtLastBackgroundDate = DateTime.MinValue;
        }

        [Fact]
        public void ScreeningReports_AllRun_AndPrint()
        {
            // Resample handling is turned off so each report sees every selected value.
            O.cbxAutomaticallyProcessResamples.Checked = false;
            View v = Program.vwCurrentView;
            ToolStripItem[] items = ((ToolStripMenuItem)((ToolStripMenuItem)v.menuStrip1.Items["analysisToolStripMenuItem"]).DropDownItems["mnuScreening"]).DropDownItems.Cast<ToolStripItem>().ToArray();
            // Eight screening items are expected; a new or removed item fails here first.
            Assert.Equal(8, items.Length);
            foreach (ToolStripItem item in items)
            {
                select(View.multConsts, "X");
                // The _Detects items are tested with only MW-2 checked in the tree and no well
                // checked in the list.
                bool bOne = item.Name.EndsWith("_Detects");     // one well in the tree, none in clbWells
                foreach (TreeNode n in v.treeviewGroup.Nodes)
                    foreach (TreeNode w in n.Nodes) w.Checked = n.Checked && (w.Text == "MW-2" || !bOne);
                for (int i = 0; bOne && i < v.clbWells.Items.Count; i++) v.clbWells.SetItemChecked(i, false);
                Program.header = "";
                if (item.Name.Contains("TVOC"))
                {
                    // Arsenic's last date (MW-2 alone) combines wells; Cancel or the chart leaves every well as it was
                    foreach (string strAnswer in new[] { "Cancel", "Continue" })
                    {
                        select(View.multConsts, "X");
                        for (int i = 0; i < v.clbDates.Items.Count; i++) v.clbDates.SetItemChecked(i, true);
                        Application.DoEvents();
                        answer(strAnswer);
                        item.PerformClick();
                        Assert.Contains("will be combined", seen.Last());
                        Assert.Equal("MW-1 MW-2 MW-3", string.Join(" ", MonitoringPoint.ampMPs.Select(m => m.strNameNoGradient)));
                    }
                    select(View.multConsts, "X");
                }
                answer("Continue");
                item.PerformClick();
                Assert.NotEqual("", Program.header);
                // Closing the output and preview windows keeps later iterations from finding stale
                // forms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Output || f is CoolPrintPreviewDialog).ToList()) f.Close();
                if (item.Name.Contains("TVOC"))
                {
                    Assert.Equal("Total VOC Time Series", Program.header);
                    // The TVOC report leaves four grouped values and no text lines, so it skips
                    // the text checks below.
                    Assert.Equal(4, Program.gValues.Count);     // 30-day groups
                    continue;
                }
                // The other reports leave their text lines in genericObject.
                ArrayList lines = (ArrayList)Program.genericObject;
                if (item.Name.EndsWith("ExceedingUserLimit")) Assert.Contains("  MW-2, 10/15/2020: 0.09", lines.Cast<string>());
                if (bOne) Assert.Contains(" in MW-2 on ", (string)lines[0]);
                if (item.Name.EndsWith("IntrawellCA")) Assert.DoesNotContain(lines.Cast<string>(), l => l.StartsWith("MW-3"));  // detect excluded
                // Each report's text must fit on a single printed page.
                Assert.Equal(1, print(Program.printGenericHandler));
            }
        }

        [Fact]
        public void LocationsFile_KeepsTheWellsStyles_AndOneThatCannotBeReadIsRebuilt()
        {
            MonitoringPoint.ampMPs[1].color = Color.Red;
            MonitoringPoint.save();
            // Clearing the array makes setupMPArray load it from the saved file, not keep the one
            // in memory.
            MonitoringPoint.ampMPs = null;
            MonitoringPoint.setupMPArray(false);
            Assert.Equal(Color.Red.ToArgb(), MonitoringPoint.ampMPs[1].color.ToArgb());

            // only the types a locations file holds are bound
            Assert.Throws<SerializationException>(() => new IgnoreAssemblyVersionBinder().BindToType("mscorlib", "System.Collections.ArrayList"));
            // A well-formed but unbound object and three bytes that hold no serialized object must
            // each rebuild the three wells from the data.
            foreach (object o in new object[] { new ArrayList { "MW-1" }, null })
            {
                using (Stream st = File.Open(MonitoringPoint.strSerializedFile, FileMode.Create))
                {
                    if (o != null) new BinaryFormatter().Serialize(st, o);
                    else st.Write(new byte[] { 1, 2, 3 }, 0, 3);
                }
                MonitoringPoint.ampMPs = null;
                MonitoringPoint.setupMPArray(false);
                Assert.Equal("MW-1 MW-2 MW-3", string.Join(" ", MonitoringPoint.ampMPs.Select(m => m.strNameNoGradient)));
            }
        }

        [Fact]
        public void Output_PrintsTheConstituentWellTextReport()
        {
            // Forty repeats of MW-1 make one line long enough that it must be wrapped to fit on
            // the page.
            Program.genericObject = "~~Arsenic (mg/L)~" + string.Join(", ", Enumerable.Repeat("MW-1", 40)) + "~~Benzene (mg/L)~MW-1";
            Program.header = "100% Non-Detects";
            Assert.Equal(1, print(new Output().printPlainTextReportEventHandler));
        }

        [Fact]
        public void ValueText_RoundTrips_AndSubstitutionFollowsARLWindow()
        {
            // A detect with flags, a non-detect with a J flag, and an inactive trace.
            DataPoint[] a = { pt(0, "2020-01-01", 5.2, "RD"), new NonDetect { MDL = 0.5f, userFlags = "J" }, new Trace { observed = 0.3, MDL = 0.1f, PQL = 1, active = false } };
            foreach (DataPoint p in a)
            {
                Assert.True(DataPoint.processVal(p.ToStringComplete(), out DataPoint q));
                // Parsing a point's full text gives back the same type and the same text.
                Assert.Equal(p.GetType().Name + p.ToStringComplete(), q.GetType().Name + q.ToStringComplete());
            }
            O.ARLWindow.rbtnNDMDL2.Checked = O.ARLWindow.rbtnTraceMDLPQL2.Checked = O.ARLWindow.rbtnFlaggedTracePQL.Checked = true;
            NonDetect nd = new NonDetect { MDL = 0.5f };
            // With these buttons a non-detect of MDL 0.5 reads 0.25 by default and 0.5 with both
            // arguments true. The J-flagged one reads 0.5, and the trace reads 0.55, the mean of
            // its MDL 0.1 and PQL 1.
            Assert.Equal("0.25 0.5 0.5 0.55", string.Join(" ", new[] { nd.ToDouble(), nd.ToDouble(true, true), a[1].ToDouble(), a[2].ToDouble() }.Select(d => Math.Round(d, 6))));
            Assert.True(a[1].isTrace(true) && !a[1].isTrace(false) && !a[0].isTrace(true));
            DataStore ds = store(pt(1, "2020-02-01", 1), pt(0, "2020-03-01", 2), pt(1, "2020-01-01", 3), pt(1, "2020-01-01", 4));
            // Sorting by well puts the well-0 point first; the well-1 points follow in date order:
            // 3, 4, then 1.
            ds.sort(DataPointComparer.SortOrder.MP);
            // The 9 does not appear in ds, so getThisMP's points are not the store's own.
            ds.getThisMP(1)[0].observed = 9;
            ds.getThisMPSharedMemory(1)[1].observed = 8;
            // The 8 replaced the 4, so getThisMPSharedMemory returns the store's own points.
            Assert.Equal("0:2 1:3 1:8 1:1", values(ds));
        }
    }
}
