/*
 * Builds a small monitoring database for each test, zips it into a .Belrilin file and opens it. It
 * then drives the DateRanges window without showing it: private handlers are invoked and private
 * controls are read through reflection. Message boxes are answered ahead of time with answer, and
 * their texts are checked through seen. Each test opens a fresh window, checks well nodes under
 * constituent nodes and picks dates in the two combo boxes. It then clicks a button or an Other
 * menu item and asserts on node texts, the status label and the list files under util/DRTest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// The Date Ranges window on a file opened by Program.openThisFile: Arsenic, Chloride at
    /// MW-1 (upgradient), MW-2, MW-3 on 16 quarterly dates from 2/15/2015; Chloride at MW-1 rises first.
    /// </summary>
    [Collection("Program statics")]
    public class DateRangesTests : ProgramTest
    {
        /// <summary>
        /// Every private member looked up here is an instance member, so one flag set serves both
        /// call and get.
        /// </summary>
        private const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly View view;
        /// <summary>
        /// Tests write dt_rn_ck.lst, backgrnd.lst and view files into this folder to set the state
        /// the window loads, and read the files the window saves there.
        /// </summary>
        private readonly string strFolder = Path.Combine(Application.StartupPath, "util", "DRTest");

        public DateRangesTests()
        {
            // The database is built in a temporary work folder, and the folder is then zipped, so
            // its contents become the .Belrilin file's contents.
            string strWork = Path.Combine(Path.GetTempPath(), "drtest_work");
            Directory.CreateDirectory(strWork);
            // Each run starts from the shipped empty database and overwrites the previous copy, so
            // the inserts below never meet earlier rows.
            File.Copy(Path.Combine(Application.StartupPath, "empty.mdb"), Path.Combine(strWork, "working.mdb"), true);
            // Chloride at MW-1 takes these 16 values in date order. They climb from 10 to 51 over
            // the first nine dates and then stay near 50, which is the rise the Other test expects
            // trend removal to cut from the background.
            int[] aiRising = { 10, 15, 20, 25, 30, 35, 40, 45, 51, 50, 50, 47, 47, 46, 50, 45 };
            using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(strWork, "working.mdb")))
            {
                con.Open();
                SqliteCommand cmd = con.CreateCommand();
                // Ids 0 and 1 are the constituents and 0, 1 and 2 the wells. Each well row gives a
                // name and then a gradient: u for MW-1 and d for the others.
                cmd.CommandText = "INSERT INTO constituent (constituentID, name, units) VALUES (0,'Arsenic','mg/L'),(1,'Chloride','mg/L');" +
                    "INSERT INTO monitoringPoint VALUES (0,'MW-1','u'),(1,'MW-2','d'),(2,'MW-3','d');";
                // The 48 steps are 16 quarterly dates times three wells. k % 3 picks the well and
                // k / 3 the date, so each date gets MW-1, MW-2 and MW-3 in turn.
                for (int k = 0; k < 48; k++)
                {
                    // The template keeps {0} for the constituent and {1} for the value. The month
                    // is 2 + (k / 3 % 4) * 3 and the year is 2015 + k / 12, so k = 0 gives
                    // 2015-02-15, k = 3 gives 2015-05-15, k = 12 gives 2016-02-15 and k = 45 gives
                    // 2018-11-15, the last date.
                    string strRow = "(" + k % 3 + ",{0},'" + new DateTime(2015 + k / 12, 2 + k / 3 % 4 * 3, 15).ToString("yyyy-MM-dd") + "',{1})";
                    // Arsenic is 4 everywhere. Chloride at MW-1 (k % 3 == 0) takes aiRising[k /
                    // 3], and at the other wells it takes 40 + k % 10, so k = 4 gives 44.
                    cmd.CommandText += "INSERT INTO data (monitoringPointID, constituentID, sampledate, observed) VALUES " + string.Format(strRow, 0, 4) + "," +
                        string.Format(strRow, 1, k % 3 == 0 ? aiRising[k / 3] : 40 + k % 10) + ";";
                }
                // Every statement accumulated above runs in this one call.
                cmd.ExecuteNonQuery();
            }
            string strFile = Path.Combine(Application.StartupPath, "data", "DRTest.Belrilin");
            // Removes the previous run's file and its in-use name, because
            // ZipFile.CreateFromDirectory throws when the target already exists.
            File.Delete(strFile);
            File.Delete(Util.SetDotBelrilinFileIsInUse(strFile, true));
            ZipFile.CreateFromDirectory(strWork, strFile);
            view = newView();
            Assert.True(Program.openThisFile(strFile));
        }

        /// <summary>
        /// Invokes a private instance method by name. With no arguments it passes null and
        /// EventArgs.Empty, the event-handler pair. A misspelled name makes GetMethod return null,
        /// and the call then throws.
        /// </summary>
        private static object call(object o, string strMethod, params object[] args) =>
            o.GetType().GetMethod(strMethod, PRIVATE).Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Reads a private field of the window, usually a control, cast to the type the caller
        /// names.
        /// </summary>
        private static T get<T>(DateRanges dr, string strField) => (T)typeof(DateRanges).GetField(strField, PRIVATE).GetValue(dr);

        /// <summary>
        /// Builds the window without showing it and runs its Shown handler directly, which fills
        /// the tree, the date lists and the saved state.
        /// </summary>
        private static DateRanges open()
        {
            DateRanges dr = new DateRanges();
            call(dr, "DateRanges_Shown");
            return dr;
        }

        /// <summary>
        /// The first index is the constituent (0 Arsenic, 1 Chloride) and the second the well (0
        /// MW-1, 1 MW-2, 2 MW-3), so pair(dr, 1, 1) is Chloride at MW-2.
        /// </summary>
        private static TreeNode pair(DateRanges dr, int iConst, int iWell) => get<TreeView>(dr, "treeviewGroup").Nodes[iConst].Nodes[iWell];

        /// <summary>
        /// Returns all six well nodes in tree order, Arsenic's three and then Chloride's three,
        /// which is the order of the boolean arrays in the tests.
        /// </summary>
        private static IEnumerable<TreeNode> pairs(DateRanges dr) => get<TreeView>(dr, "treeviewGroup").Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>());

        private static string status(DateRanges dr) => get<Label>(dr, "lblStatus").Text;

        // picks the dates, clicks Set Background or Set Overall and answers the boxes
        private void set(DateRanges dr, string strWhich, string strStart, string strEnd, params string[] astrAnswers)
        {
            // A null date leaves nothing selected, which is how the tests provoke the missing-date
            // messages.
            get<ComboBox>(dr, "cmbxStartDate").SelectedItem = strStart;
            get<ComboBox>(dr, "cmbxEndDate").SelectedItem = strEnd;
            // Answers are queued before the click because the handler raises its boxes while it
            // runs.
            answer(astrAnswers);
            // Background calls btnSetBackground_Click and Overall calls btnSetOverall_Click.
            call(dr, "btnSet" + strWhich + "_Click");
        }

        private void other(DateRanges dr, string strItem, params string[] astrAnswers)
        {
            answer(astrAnswers);
            ToolStripItem tsi = item(get<ContextMenuStrip>(dr, "otherMenuStrip").Items, "otherMenuStrip_" + strItem);
            // Names containing View_ go to mnuTreeView_Click and the rest to mnuOther_Click, with
            // the item as sender. For example, UnCheck_Where_Pair_IsNotSelectedInView_My?View
            // takes the first path and RemoveTrends the second.
            call(dr, tsi.Name.Contains("View_") ? "mnuTreeView_Click" : "mnuOther_Click", tsi, EventArgs.Empty);
        }

        // at any depth (Mono's Items.Find does not search submenus)
        private static ToolStripItem item(ToolStripItemCollection items, string strName) =>
            items.Cast<ToolStripItem>().Select(i => i.Name == strName ? i : i is ToolStripMenuItem m ? item(m.DropDownItems, strName) : null).FirstOrDefault(i => i != null);

        [Fact]
        public void ViewMenu_OpensTreeDatesAndSavedState_AndUserCheckCascades()
        {
            // In the saved checks, a leading $ marks a checked constituent, and an indented well
            // line checks that pair under the constituent above it, as the MW-2 and Nodes[1]
            // assertions show.
            File.WriteAllText(Path.Combine(strFolder, "dt_rn_ck.lst"), "Arsenic (mg/L)\r\n$Chloride (mg/L)\r\n MW-2");
            // The menu handler shows the window modally, so close is queued first, and
            // lastAnswered then holds the form it answered.
            answer("close");
            call(view, "mnuView_DateRanges_Click");
            DateRanges dr = (DateRanges)lastAnswered;
            TreeView tv = get<TreeView>(dr, "treeviewGroup");
            Assert.Equal("Arsenic (mg/L) Chloride (mg/L)", string.Join(" ", tv.Nodes.Cast<TreeNode>().Select(n => n.Text)));
            Assert.Equal("MW-1False MW-2False MW-3False MW-1False MW-2True MW-3False", string.Join(" ", pairs(dr).Select(n => n.Text + n.Checked)));
            Assert.True(tv.Nodes[1].Checked);
            // The start list puts [Unchanged] and [Remove] before the sample dates in ascending
            // order, and the end list adds [Most Recent] ahead of both.
            Assert.Equal("[Unchanged] [Remove] 2/15/2015 5/15/2015", string.Join(" ", get<ComboBox>(dr, "cmbxStartDate").Items.Cast<object>().Take(4)));
            Assert.Equal("[Most Recent] [Unchanged] [Remove] 2/15/2015", string.Join(" ", get<ComboBox>(dr, "cmbxEndDate").Items.Cast<object>().Take(4)));
            Assert.Equal("No date ranges set.", status(dr));

            // a check made by the code does not cascade; the user's check on a constituent does
            tv.Nodes[0].Checked = true;
            Assert.False(tv.Nodes[0].Nodes[0].Checked);
            // The handler is raised by hand with ByMouse, so it treats the check as the user's and
            // checks every well under Arsenic.
            call(dr, "treeviewGroup_AfterCheck", tv, new TreeViewEventArgs(tv.Nodes[0], TreeViewAction.ByMouse));
            Assert.All(tv.Nodes[0].Nodes.Cast<TreeNode>(), n => Assert.True(n.Checked));
            Assert.True(get<Button>(dr, "btnSetOverall").Enabled);
        }

        [Fact]
        public void SetBackgroundAndOverall_OnCheckedPairs_StopRollsBackEverything()
        {
            DateRanges dr = open();
            // Chloride at MW-2 gets a background from 5/15/2015 onward.
            pair(dr, 1, 1).Checked = true;
            set(dr, "Background", "5/15/2015", "[Most Recent]", "OK");

            // MW-1 takes the overall range before MW-2's background (from 5/15/2015) stops it
            pair(dr, 1, 0).Checked = true;
            set(dr, "Overall", "2/15/2016", "[Most Recent]", "Continue", "Stop");
            // Continue passes the no-overall-range warning, and Stop ends the run at MW-2's
            // conflict. MW-1's bare text and the one-background status show that nothing was kept.
            Assert.Contains("background start date prior", seen.Last());
            Assert.Equal("MW-1", pair(dr, 1, 0).Text);
            Assert.Equal("1 background set.", status(dr));

            set(dr, "Overall", "5/15/2015", "[Most Recent]", "Continue", "OK");
            // [Most Recent] is stored as 12/31/2099, and the newly set range is written after the
            // existing one.
            Assert.Equal("MW-2 background:5/15/2015-12/31/2099, overall:5/15/2015-12/31/2099", pair(dr, 1, 1).Text);

            // background must lie inside overall: Stop leaves both pairs as they were
            set(dr, "Background", "2/15/2015", "11/15/2016", "Stop");
            // 2/15/2015 is earlier than the overall start of 5/15/2015.
            Assert.Contains("lies outside the overall date range", seen.Last());

            // With only MW-2 checked, [Unchanged] keeps the background start of 5/15/2015 while
            // the end moves to 11/15/2016, and the reset range now follows the overall range in
            // the text.
            pair(dr, 1, 0).Checked = false;
            set(dr, "Background", "[Unchanged]", "11/15/2016", "OK");
            Assert.Equal("MW-2 overall:5/15/2015-12/31/2099, background:5/15/2015-11/15/2016", pair(dr, 1, 1).Text);

            set(dr, "Background", "[Remove]", "[Most Recent]", "OK");
            // [Remove] drops MW-2's background, while MW-1, which has only an overall range, keeps
            // it.
            Assert.Equal("MW-2 overall:5/15/2015-12/31/2099", pair(dr, 1, 1).Text);
            Assert.Equal("MW-1 overall:5/15/2015-12/31/2099", pair(dr, 1, 0).Text);
        }

        [Fact]
        public void SetRanges_RefuseMissingEndReversedDatesAndUnchangedWithoutRange()
        {
            DateRanges dr = open();
            // Arsenic at MW-3 is checked and never gets a range, so every refusal leaves its text
            // bare.
            pair(dr, 0, 2).Checked = true;
            foreach (string strWhich in new[] { "Background", "Overall" })
            {
                // Set Overall warns first while no overall range exists
                string[] astrAnswers = strWhich == "Overall" ? new[] { "Continue", "OK" } : new[] { "OK" };
                set(dr, strWhich, "5/15/2016", null, astrAnswers);
                Assert.Equal("You must select an End Date.", seen.Last());
                // a file with no sample dates leaves the start empty
                set(dr, strWhich, null, "[Most Recent]", astrAnswers);
                Assert.Equal("You must select a Start Date.", seen.Last());
                set(dr, strWhich, "5/15/2016", "2/15/2016", astrAnswers);
                // A start of 5/15/2016 after an end of 2/15/2016 is refused.
                Assert.Equal("Start date must be earlier than end date.", seen.Last());
                set(dr, strWhich, "[Unchanged]", "2/15/2016", astrAnswers);
                // [Unchanged] needs a range of that kind on every checked pair, and MW-3 has none.
                Assert.Contains("[Unchanged], every checked node must have", seen.Last());
            }
            Assert.Equal("MW-3", pair(dr, 0, 2).Text);
        }

        [Fact]
        public void Save_WritesBothListsAndReopens_ClosingPromptSaves()
        {
            DateRanges dr = open();
            pair(dr, 1, 0).Checked = true;
            pair(dr, 1, 2).Checked = true;
            set(dr, "Background", "2/15/2016", "[Most Recent]", "OK");
            call(dr, "btnSave_Click");
            // Saving also leaves minor.m~ in the folder.
            Assert.True(File.Exists(Path.Combine(strFolder, "minor.m~")));
            // backgrnd.lst lists every constituent and well, with ranges after the well name, and
            // ends with an empty line.
            Assert.Equal(new[] { "Arsenic (mg/L)", " MW-1", " MW-2", " MW-3", "Chloride (mg/L)", " MW-1 background:2/15/2016-12/31/2099", " MW-2", " MW-3 background:2/15/2016-12/31/2099", "" },
                File.ReadAllLines(Path.Combine(strFolder, "backgrnd.lst")));
            // dt_rn_ck.lst lists each constituent but only the checked wells, here with their
            // ranges.
            Assert.Equal(new[] { "Arsenic (mg/L)", "Chloride (mg/L)", " MW-1 background:2/15/2016-12/31/2099", " MW-3 background:2/15/2016-12/31/2099" },
                File.ReadAllLines(Path.Combine(strFolder, "dt_rn_ck.lst")));

            string strList = DateRanges.strDateRangesFileName;
            Assert.False(DateRanges.overallDateRangesExist(strList));
            set(dr, "Overall", "5/15/2015", "11/15/2018", "Continue", "Continue", "Continue", "OK", "Yes");
            // Closing with unsaved changes asks Save changes?, and the last queued answer, Yes,
            // rewrites the list file.
            call(dr, "DateRanges_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
            Assert.Equal("Save changes?", seen.Last());
            // as readDataFile (overall) and the intrawell split (background) read them
            Assert.True(DateRanges.overallDateRangesExist(strList));
            // getThisLine finds the MW-3 line under Chloride; extractDateRange with false reads
            // the overall range and with true the background.
            Assert.Equal("5/15/2015-11/15/2018", DateRanges.extractDateRange(DateRanges.getThisLine("Chloride", "MW-3", strList), false));
            Assert.Equal("2/15/2016-12/31/2099", DateRanges.extractDateRange(DateRanges.getThisLine("Chloride", "MW-3", strList), true));

            // A second window loads the saved files and must show the same texts and checks.
            DateRanges dr2 = open();
            Assert.Equal(pairs(dr).Select(n => n.Text + n.Checked), pairs(dr2).Select(n => n.Text + n.Checked));
        }

        [Fact]
        public void Other_RewritesCheckedPairs_AndChecksPairsSelectedInAView()
        {
            DateRanges dr = open();
            pair(dr, 1, 0).Checked = true;
            set(dr, "Background", "2/15/2015", "[Most Recent]", "OK");
            // MW-2 is checked too but has no range.
            pair(dr, 1, 1).Checked = true;

            // the rising start of Chloride at MW-1 leaves the background
            other(dr, "RemoveTrends", "OK");
            // The background now starts at the fourth date, 11/15/2015.
            Assert.Equal("MW-1 background:11/15/2015-12/31/2099", pair(dr, 1, 0).Text);

            // The checked pair's overall range becomes a copy of its background.
            other(dr, "OverallEQBackground", "OK");
            Assert.Equal("MW-1 background:11/15/2015-12/31/2099, overall:11/15/2015-12/31/2099", pair(dr, 1, 0).Text);

            // Replace asks for the text to find and the text to put in. [Most Recent] is matched
            // even though the node shows 12/31/2099, and both ranges change.
            other(dr, "Replace", "text:[Most Recent]", "text:11/15/2018", "OK");
            Assert.Equal("MW-1 background:11/15/2015-11/15/2018, overall:11/15/2015-11/15/2018", pair(dr, 1, 0).Text);

            other(dr, "RemoveDateRanges", "OK");
            Assert.Equal("No date ranges set.", status(dr));

            // "My View": Arsenic unchecked with its wells checked; Chloride and its MW-1 checked
            File.WriteAllText(Path.Combine(strFolder, "My View.vi1"), "");
            File.WriteAllText(Path.Combine(strFolder, "My View.vi5"), "01111100");
            // The Opened handler builds the view items, so it runs before they are looked up.
            call(dr, "otherMenuStrip_Opened");
            other(dr, "UnCheck_Where_Pair_IsNotSelectedInView_My?View");
            // Only Chloride at MW-1 stays checked, so it is the one pair the view selects.
            Assert.Equal(new[] { false, false, false, true, false, false }, pairs(dr).Select(n => n.Checked));
            other(dr, "Check_Where_Pair_IsNotSelectedInView_My?View");
            other(dr, "UnCheck_Where_Pair_IsSelectedInView_My?View");
            // Checking the unselected pairs and then unchecking the selected one leaves every pair
            // checked except Chloride at MW-1.
            Assert.Equal(new[] { true, true, true, false, true, true }, pairs(dr).Select(n => n.Checked));
        }

        [Fact]
        public void Print_ListsTheRanges_ThroughTheGenericPrintHandler()
        {
            // Two Chloride backgrounds are written straight to the list file, and only MW-3 is
            // checked.
            File.WriteAllText(Path.Combine(strFolder, "backgrnd.lst"), "Chloride (mg/L)\r\n MW-1 background:2/15/2015-12/31/2099\r\n MW-3 background:2/15/2015-11/15/2017\r\n\r\n");
            File.WriteAllText(Path.Combine(strFolder, "dt_rn_ck.lst"), "Chloride (mg/L)\r\n MW-3");
            DateRanges dr = open();
            // The header is cleared first, so its later value shows that the print handler set it.
            Program.header = "";
            // Include Unchecked brings MW-1 into the listing.
            answer("Include Unchecked", "close");
            call(dr, "btnPrint_Click");
            // The lines arrive in Program.genericObject as an ArrayList, with wells tab-indented
            // and 12/31/2099 printed as [Most Recent].
            Assert.Equal(new[] { "Chloride (mg/L)", "\tMW-1 background:2/15/2015-[Most Recent]", "\tMW-3 background:2/15/2015-11/15/2017" }, ((ArrayList)Program.genericObject).Cast<string>());
            Assert.Equal("Date Ranges", Program.header);
        }

        [Fact]
        public void ExtractDateRange_TakesEitherOrder_FromNodeTextOrFileLine()
        {
            // Both orders of the two ranges, and a lower-case name after a leading space, must
            // give the same results.
            foreach (string strText in new[] { "MW-1 background:a-b, overall:c-d", " mw-1 overall:c-d, background:a-b" })
            {
                Assert.Equal("c-d", DateRanges.extractDateRange(strText, false));
                Assert.Equal("a-b", DateRanges.extractDateRange(strText, true));
            }
            // A missing range or an empty text gives an empty string.
            Assert.Equal("", DateRanges.extractDateRange("MW-1 background:a-b", false));
            Assert.Equal("", DateRanges.extractDateRange("", true));
            // The one-argument form returns everything after the well name.
            Assert.Equal("overall:c-d, background:a-b", DateRanges.extractDateRange("MW-1 overall:c-d, background:a-b"));
            Assert.Equal("", DateRanges.extractDateRange("MW-1"));
        }
    }
}
