/*
 * Drives the Options dialog, its ARL window, the per-standard settings files, the CA alpha button,
 * the power-curve form and the INI readers against Program's shared statics. Most tests run inside
 * withFileOpen, which points Program.strOriginalFileName at a data file so that options and INI
 * lookups resolve to util\opttest, then removes that folder. Dialog tests queue their clicks with
 * answer before calling ShowDialog or a menu handler, because those calls block until the queued
 * answer closes the window. Settings are checked both in the live controls and by reading them
 * back from options.snn.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// Configure (Options and its ARLWindow), the standards' settings files, power curves, the CA
    /// alpha rule and the INI functions. Program's statics are shared, hence the collection.
    /// </summary>
    [Collection("Program statics")]
    public class OptionsTests : ProgramTest
    {
        /// <summary>
        /// Resolves rel under the util folder beside the running test assembly, which is where
        /// Options, the standards' files and the INI functions look, as the assertions below show.
        /// </summary>
        private static string U(string rel)
        {
            return Path.Combine(Application.StartupPath, "util", rel);
        }

        /// <summary>
        /// Runs the test with "opttest.Belrilin" open as far as Options and the INI functions
        /// see it (util\opttest\ exists); ProgramTest puts Program's statics back.
        /// </summary>
        private static void withFileOpen(Action a)
        {
            // The folder is made before any Options is built, because the options file is
            // util\opttest\options.snn and save needs a folder to write into.
            Directory.CreateDirectory(U("opttest"));
            // Only the root name of this path matters here: the file itself is never created in
            // the temp folder, and the root opttest maps to util\opttest.
            Program.strOriginalFileName = Path.Combine(Path.GetTempPath(), "opttest.Belrilin");
            try
            {
                a();
            }
            finally
            {
                // This runs even when an assertion fails, so options.snn and any copied INI cannot
                // leak into the next test that uses opttest.
                Directory.Delete(U("opttest"), true);
            }
        }

        [Fact]
        public void Configure_OkKeepsChangesWithTheDataFile_CancelPutsThemBack()
        {
            withFileOpen(() =>
            {
                Options o = new Options();
                // The main options file follows the open data file's root name inside util.
                Assert.EndsWith(@"\util\opttest\options.snn", o.strMainOptionsFN);
                Assert.Equal("", o.tbxExcludeFlags.Text);
                // The queued action runs while the dialog is up. rbtnSeason is enabled only for
                // the dialog's lifetime, and btnOK closes the dialog and keeps every edit.
                answer(f =>
                {
                    Assert.True(o.rbtnSeason.Enabled);
                    o.cbxWideMargins.Checked = true;
                    o.tbxExcludeFlags.Text = "-JQ";
                    // The seasons are typed out of order on purpose. The read-back at the end
                    // expects them as 4/1 then 10/1, stamped in the year 2000.
                    o.tbxSeasons.Text = "10/1, 4/1";
                    o.ARLWindow.rbtnNDHighestMDL.Checked = true;
                    o.btnOK.PerformClick();
                });
                o.ShowDialog();
                // Outside the dialog Enabled marks a running stability test.
                Assert.False(o.rbtnSeason.Enabled);
                // Cancel must undo both a checkbox and an ARL window choice, so the second dialog
                // moves each one away from the value OK kept.
                answer(f =>
                {
                    o.cbxWideMargins.Checked = false;
                    o.ARLWindow.rbtnNDMedianMDL.Checked = true;
                    o.btnCancel.PerformClick();
                });
                o.ShowDialog();
                Assert.True(o.cbxWideMargins.Checked);
                Assert.True(o.ARLWindow.rbtnNDHighestMDL.Checked);

                // Reopening the file reads the same settings back.
                Options o2 = new Options();
                // With false as the second argument, everything is read from the file, as when a
                // data file is opened. The next test shows that true keeps the current standard.
                o2.readSavedSettings(o2.strMainOptionsFN, false);
                Assert.True(o2.cbxWideMargins.Checked);
                Assert.Equal("-JQ", o2.tbxExcludeFlags.Text);
                Assert.True(o2.ARLWindow.rbtnNDHighestMDL.Checked);
                // alstSeasons holds the season starts in sorted order, so "10/1, 4/1" comes back
                // as April 1 and then October 1 of 2000.
                Assert.Equal(new[] { new DateTime(2000, 4, 1), new DateTime(2000, 10, 1) }, o2.alstSeasons.Cast<DateTime>());
            });
        }

        [Fact]
        public void ARLWindow_RestoresDefaults_AndTravelsWithTheOptionsFileOnly()
        {
            withFileOpen(() =>
            {
                Options o = new Options();
                // ASTM_ARL.dat selects most recent MDL for non-detects and PQL for traces; this
                // pair is saved with the ASTM standard just below.
                o.ARLWindow.restoreSettings(U("ASTM_ARL.dat"));
                Assert.True(o.ARLWindow.rbtnNDMostRecentMDL.Checked);
                Assert.True(o.ARLWindow.rbtnTracePQL.Checked);
                Program.strStandards = "ASTM";
                // Saving writes the current standard and the ARL choices into options.snn, which
                // both reads below consult.
                o.save(o.strMainOptionsFN, false);

                // ARLDEFLT.dat switches to no replacement, so each read below shows whether the
                // ARL window came from the file or was left alone.
                o.ARLWindow.restoreSettings(U("ARLDEFLT.dat"));
                Assert.True(o.ARLWindow.rbtnNDNoReplacement.Checked);
                Program.strStandards = "UG";
                // A standard's switch has set the standard and its limits already.
                o.readSavedSettings(o.strMainOptionsFN, true);
                // With true, both the standard and the ARL window stay as they were before the
                // read.
                Assert.Equal("UG", Program.strStandards);
                Assert.True(o.ARLWindow.rbtnNDNoReplacement.Checked);
                // Opening a data file takes both from its options file.
                o.readSavedSettings(o.strMainOptionsFN, false);
                Assert.Equal("ASTM", Program.strStandards);
                Assert.True(o.ARLWindow.rbtnNDMostRecentMDL.Checked);
            });
        }

        [Fact]
        public void Standards_MenuSwitchesEpaToCaToAstm_KeepsTheCACounts_AndAstmCancelStops()
        {
            withFileOpen(() =>
            {
                // The menu handler works on Program.optionsInUse, so it has to be a fresh Options
                // tied to the opttest file.
                Program.optionsInUse = new Options();
                ToolStripItemCollection items = ((ToolStripMenuItem)Program.vwCurrentView.menuStrip1.Items["optionsToolStripMenuItem"]).DropDownItems;
                // The click handler is private, so it is fetched by reflection and invoked with
                // the menu item as sender, just as its menu would invoke it.
                MethodInfo mi = typeof(View).GetMethod("mnuOptions_Standards_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                Action<string> click = std => mi.Invoke(Program.vwCurrentView, new object[] { items["mnuOptions_" + std], EventArgs.Empty });
                // A compliance well count set before the switch survives into CA, which recomputes
                // alpha from it.
                Program.optionsInUse.pl_mtbxNComplianceWells.Text = "20";
                // Each switch asks for confirmation, and OK lets it go through.
                answer("OK");
                click("CA");
                Assert.Equal("CA", Program.strStandards);
                Assert.True(((ToolStripMenuItem)items["mnuOptions_CA"]).Checked);
                // The CA switch also sets the retest plan to 2 of 3 and writes Standard=CA into
                // options.snn at once.
                Assert.Equal("2 of 3", Program.optionsInUse.RetestPlan);
                Assert.Equal("0.0002634", Program.optionsInUse.pl_tbxAlpha.Text);
                Assert.Contains("Standard=CA", File.ReadAllLines(Program.optionsInUse.strMainOptionsFN));
                // Cancel on the ASTM prompt leaves CA in force.
                answer("Cancel");
                click("ASTM");
                Assert.Equal("CA", Program.strStandards);
                answer("OK");
                click("ASTM");
                Assert.Equal("ASTM", Program.strStandards);
                // ASTM brings its own ARL choices, the same ones ASTM_ARL.dat holds.
                Assert.True(Program.optionsInUse.ARLWindow.rbtnNDMostRecentMDL.Checked);
            });
        }

        [Fact]
        public void Standards_EachStdFileHoldsEveryStatisticalSetting_AndTheArlFilesEveryChoice()
        {
            withFileOpen(() =>
            {
                // Each standard's file is read into a fresh Options whose wide margins box was
                // ticked beforehand.
                foreach (string std in new[] { "EPA", "UG", "CA", "ASTM" })
                {
                    Options o = new Options();
                    o.cbxWideMargins.Checked = true;
                    o.readSavedSettings(U(std + ".std"), false);
                    Assert.Equal(std, Program.strStandards);
                    // Output settings are the user's, not the standard's.
                    Assert.True(o.cbxWideMargins.Checked);
                    o.save(o.strMainOptionsFN, false);
                    // settingsLines of the output tab gives the user's own lines, which a .std
                    // file must not carry.
                    string[] astrOutput = Options.settingsLines(o.Controls.Find("tabOutput", true)[0]).ToArray();
                    // The expected file is the saved options file's first line followed by every
                    // settings line of the form except the output tab's, in form order.
                    string[] astrStatistical = File.ReadAllLines(o.strMainOptionsFN).Take(1).Concat(Options.settingsLines(o).Except(astrOutput)).ToArray();
                    Assert.Equal(astrStatistical, File.ReadAllLines(U(std + ".std")));
                }
                foreach (string dat in new[] { "ARLDEFLT.dat", "ASTM_ARL.dat" })
                {
                    ARLWindow w = new ARLWindow();
                    w.restoreSettings(U(dat));
                    // ARL files must round-trip exactly: restoring one and listing the window's
                    // settings gives back the same lines.
                    Assert.Equal(File.ReadAllLines(U(dat)), Options.settingsLines(w));
                }
            });
        }

        [Fact]
        public void CAAlpha_KeepsTheSiteWideRateAtTenPercentAYear()
        {
            Options o = new Options();
            o.pl_mtbxNComplianceWells.Text = "20";
            o.pl_mtbxNConstituents.Text = "10";
            o.pl_mtbxEvaluationsPerYear.Text = "2";
            // 20 wells x 10 constituents x 2 evaluations makes 400 tests a year. alpha = 1 -
            // 0.9^(1/400) = 0.00026337, which is shown to seven places as 0.0002634.
            o.pl_btnCA_Alpha_Click(null, null);
            double alpha = double.Parse(o.pl_tbxAlpha.Text, System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal("0.0002634", o.pl_tbxAlpha.Text);
            // This checks the rule itself: 400 independent tests at that alpha have no false
            // positive 90% of the time, to four places.
            Assert.Equal(0.9, Math.Pow(1 - alpha, 400), 4);

            // A count of 0 (what the CA switch writes back for text that does not parse) leaves
            // alpha alone after telling the user.
            Program.bBatchMode = true;
            o.pl_mtbxNConstituents.Text = "";
            o.pl_btnCA_Alpha_Click(null, null);
            // The box still shows the alpha computed from 400 tests.
            Assert.Equal("0.0002634", o.pl_tbxAlpha.Text);
        }

        [Fact]
        public void PowerCurve_TakesConfigure_MatchesTheNormalTheory_AndPrints()
        {
            // powerCurve reads the wells, constituents and retest plan from Program.optionsInUse
            // when it is built, so they are set first.
            Program.optionsInUse = new Options();
            Program.optionsInUse.pl_mtbxNComplianceWells.Text = "20";
            Program.optionsInUse.pl_mtbxNConstituents.Text = "10";
            Program.optionsInUse.dat_tbxRetest.Text = "2 of 3";
            powerCurve pc = new powerCurve();
            Assert.Equal("2 of 3", pc.curveCurrent.strRetestPlan);
            // The per-test alpha follows the same 10% a year rule as the CA button, spread over
            // 400 tests.
            Assert.Equal(1 - Math.Pow(0.9, 1.0 / 400), pc.curveCurrent.dAlphaPerTest, 12);
            // The simulated false-positive rate is the per-test rate; power rises with the rise.
            Assert.Equal(pc.curveCurrent.dAlphaPerTest, pc.curveCurrent.adPower[0], 8);
            // Each point must be higher than the one before it; a flat or falling step fails.
            for (int i = 1; i < pc.curveCurrent.adPower.Length; i++)
            {
                Assert.True(pc.curveCurrent.adPower[i] > pc.curveCurrent.adPower[i - 1]);
            }

            // With a large background and no retest the limit is the normal quantile:
            // alpha 0.1 gives k = 1.2816, and power at 1 SD is P(Z > 0.2816) = 0.389.
            powerCurve.Curve c = powerCurve.compute(2000, 1, 1, 1, "None");
            // dK is checked to two places. adPower[4] is the point at 1 SD, so the points lie a
            // quarter SD apart starting from adPower[0] at no rise, and adPower[12] is the point
            // at 3 SD.
            Assert.Equal(1.2816, c.dK, 2);
            Assert.Equal(0.389, c.adPower[4], 2);
            // A 1 of 2 retest needs a lower limit for the same rate and gains power at 3 SD.
            powerCurve.Curve c2 = powerCurve.compute(2000, 1, 1, 1, "1 of 2");
            // A 1 of 2 plan fails a well only when the first sample and the retest both exceed.
            // Each may therefore exceed with chance sqrt(0.1) = 0.316, whose normal quantile is
            // 0.478.
            Assert.Equal(0.478, c2.dK, 2);
            Assert.True(c2.adPower[12] > c.adPower[12]);

            // With three curves, the legend samples are printed in blue, red and green, in list
            // order.
            pc.alstCurvesToPrint = new[] { pc.curveCurrent, c, c2 }.ToList();
            Assert.Equal(new[] { Color.Blue, Color.Red, Color.Green }.Select(col => col.ToArgb()), legendColours(pc));
            // Black and white output: single curves only, in black, as the menu warns.
            Program.optionsInUse.cbxBlackAndWhiteOutput.Checked = true;
            pc.alstCurvesToPrint = new[] { c }.ToList();
            Assert.Equal(new[] { Color.Black.ToArgb() }, legendColours(pc));
            // A form built in black and white mode offers no compare button but still shows single
            // curves.
            powerCurve pcBW = new powerCurve();
            Assert.False(pcBW.Controls["btnCompare"].Enabled);
            Assert.True(pcBW.Controls["btnShowCurve"].Enabled);
        }

        /// <summary>
        /// Prints the page and returns the colours of the legend's line samples (x = 75, below the
        /// graph), top to bottom.
        /// </summary>
        private static int[] legendColours(powerCurve pc)
        {
            // 850 by 1100 pixels matches the page rectangle given to the handler, so every drawn
            // coordinate lands on the bitmap.
            using (Bitmap bmp = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                PrintPageEventArgs ev = new PrintPageEventArgs(g, new Rectangle(0, 0, 850, 1100), new Rectangle(0, 0, 850, 1100), new PageSettings());
                pc.printPowerCurvesEventHandler(null, ev);
                // All chosen curves must fit on one page.
                Assert.False(ev.HasMorePages);
                // Scans x = 75 from y 560 to 1059, drops white pixels, and keeps only the first
                // appearance of each colour, so the result runs top to bottom.
                return Enumerable.Range(560, 500).Select(y => bmp.GetPixel(75, y).ToArgb()).Where(a => a != Color.White.ToArgb()).Distinct().ToArray();
            }
        }

        [Fact]
        public void Ini_DefaultIniServesEveryKeyTheCodeReads_AndWriteGoesToUtil()
        {
            withFileOpen(() =>
            {
                // Belrilin.ini in the data file's folder is what the get functions read here.
                // default.ini is copied there to show that it answers every key asked for.
                File.Copy(U("default.ini"), U(@"opttest/Belrilin.ini"), true);
                Assert.Equal(3, Program.getIntFromINI("CA_NON_STATISTICAL", "TRIGGER", 0));
                Assert.Equal(7f, Program.getFloatFromINI("TEXT_REPORT", "BODY_FONT_SIZE", 0));
                Assert.Equal("Data Exceeding Fixed Limits", Program.getFromINI("TEXT_REPORT", "DATA_EXCEEDING_LIMIT_REPORT_TITLE", ""));
                Assert.Equal("false", Program.getFromINI("GENERAL", "DISABLE_AUTO_UPDATE", "x"));
                // A value that does not parse as an integer returns the caller's default, 42 here.
                File.AppendAllText(U(@"opttest/Belrilin.ini"), "\n[BAD]\nLINES=seventy\n");
                Assert.Equal(42, Program.getIntFromINI("BAD", "LINES", 42));

                string strUtilIni = U("Belrilin.ini");
                // The file is deleted first, so the file checked next can only have come from
                // writeToINI, which writes into util rather than into the data file's folder.
                File.Delete(strUtilIni);
                Assert.True(Program.writeToINI("GENERAL", "DISABLE_CLIENT_FIX", "true"));
                Assert.Contains("DISABLE_CLIENT_FIX=true", File.ReadAllText(strUtilIni));
                File.Delete(strUtilIni);
            });
        }
    }
}
