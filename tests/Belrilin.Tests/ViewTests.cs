/*
 * Opens a small data file in a real View and drives its selection lists, saved views, tree rules
 * and tree printing. The constructor writes the rows into a copy of empty.mdb, zips that folder as
 * data\ViewTest.Belrilin and opens it through Program.openThisFile; the saved view files are then
 * checked in util\ViewTest. Helpers find menu items by name at any depth, run tree commands
 * through the tree's own context menu, and render the tree's checks as one line so they can be
 * compared.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// The main window on a small data file opened through Program.openThisFile:
    /// Arsenic (mg/L) and Benzene (ug/L) at MW-1 (upgradient), MW-2 and MW-3 on three dates.
    /// Arsenic: MW-1 detects only, MW-2 non-detects only, MW-3 non-detects then a detect on the
    /// latest date. Benzene: MW-2 a detect on the first date only, all else non-detects.
    /// </summary>
    [Collection("Program statics")]
    public class ViewTests : ProgramTest
    {
        private readonly View view;
        private readonly string strFolder;

        public ViewTests()
        {
            // working.mdb is an SQLite database copied from empty.mdb and filled before zipping.
            string strWork = Path.Combine(Path.GetTempPath(), "viewtest_work");
            Directory.CreateDirectory(strWork);
            File.Copy(Path.Combine(Application.StartupPath, "empty.mdb"), Path.Combine(strWork, "working.mdb"), true);
            using (SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(strWork, "working.mdb")))
            {
                con.Open();
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = "INSERT INTO constituent (constituentID, name, units) VALUES (0,'Arsenic','mg/L'),(1,'Benzene','ug/L');" +
                    "INSERT INTO monitoringPoint VALUES (0,'MW-1','u'),(1,'MW-2','d'),(2,'MW-3','d');";
                string[] astrDates = { "2020-01-15", "2020-04-15", "2020-07-15" };
                // One string per pair and one character per date: pair i is well i % 3 and
                // constituent i / 3, so "001" at i = 2 is Arsenic at MW-3, detected on 2020-07-15
                // only.
                string[] astrDetects = { "111", "000", "001", "000", "100", "000" };
                for (int i = 0; i < 6; i++)
                {
                    for (int d = 0; d < 3; d++)
                    {
                        bool bDetect = astrDetects[i][d] == '1';
                        // A detect stores 0.02 with no MDL and flag 0; a non-detect stores 0.005
                        // with an MDL of 0.005 and flag 1.
                        cmd.CommandText += "INSERT INTO data (monitoringPointID, constituentID, sampledate, observed, mdl, systemflags) VALUES (" + (i % 3) + "," + (i / 3) + ",'" + astrDates[d] + "'," + (bDetect ? "0.02,NULL,0" : "0.005,0.005,1") + ");";
                    }
                }
                // All the inserts build up in one command text that is run once.
                cmd.ExecuteNonQuery();
            }
            string strFile = Path.Combine(Application.StartupPath, "data", "ViewTest.Belrilin");
            File.Delete(strFile);
            // Both the plain name and the in-use name are deleted, so a file left by an earlier
            // run cannot be picked up.
            File.Delete(Util.SetDotBelrilinFileIsInUse(strFile, true));
            ZipFile.CreateFromDirectory(strWork, strFile);
            view = newView();
            Assert.True(Program.openThisFile(strFile));
            strFolder = Path.Combine(Application.StartupPath, "util", "ViewTest");
        }

        private static ToolStripMenuItem item(ToolStripItemCollection items, string strName)
        {
            foreach (ToolStripItem i in items)
            {
                if (i.Name == strName)
                {
                    return (ToolStripMenuItem)i;
                }
                // The search is depth first: a submenu is searched before the next item at the
                // same level.
                ToolStripMenuItem found = i is ToolStripMenuItem m ? item(m.DropDownItems, strName) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void menu(string strName)
        {
            item(view.menuStrip1.Items, strName).PerformClick();
        }

        /// <summary>
        /// Runs a tree command the way the tree's right-click menu does (opening it fills the
        /// view items), the pointer off the tree.
        /// </summary>
        private void tree(string strName)
        {
            ContextMenuStrip cms = view.treeviewGroup.ContextMenuStrip;
            Point ptOld = Cursor.Position;
            // The pointer is moved far from the tree while the menu opens and closes, so no node
            // is under it.
            Cursor.Position = new Point(1270, 1010);
            cms.Show(view, new Point(600, 10));
            cms.Close();
            Cursor.Position = ptOld;    // the display is shared with StartupTests
            // The click runs after the menu has closed; the items filled on opening remain in its
            // collection.
            item(cms.Items, "treeViewMenuStrip_" + strName).PerformClick();
        }

        /// <summary>
        /// The tree's checks as "constituent:well,well" for the checked constituents.
        /// </summary>
        private string checks()
        {
            // Only checked constituents appear. The first word of Text drops the units, so a
            // checked Arsenic with no wells checked reads "Arsenic:".
            return string.Join(" ", view.treeviewGroup.Nodes.Cast<TreeNode>().Where(n => n.Checked)
                .Select(n => n.Text.Split(' ')[0] + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Where(w => w.Checked).Select(w => w.Text))));
        }

        private Control control(string strName)
        {
            // Nested controls are found too; a missing name throws at [0].
            return view.Controls.Find(strName, true)[0];
        }

        [Fact]
        public void Selection_ListsFollowTheChoices_AndResetKeepsThem()
        {
            ComboBox cmbx = (ComboBox)control("cmbxConstituent");
            // The all-constituents entry comes first, then each constituent with its units.
            Assert.Equal(new[] { View.multConsts, "Arsenic (mg/L)", "Benzene (ug/L)" }, cmbx.Items.Cast<string>());
            Assert.Equal(new[] { "1/15/2020", "4/15/2020", "7/15/2020" }, view.clbDates.Items.Cast<string>());
            Assert.True(view.treeviewGroup.Visible);
            Assert.Equal("Arsenic:MW-1,MW-2,MW-3 Benzene:MW-1,MW-2,MW-3", checks());
            Label lblStats = (Label)control("lblSummaryStats");
            Assert.StartsWith("2 constituents and 6 ", lblStats.Text);

            // Picking one constituent hides the tree and lists its 9 observations, 3 wells by 3
            // dates; MW-2's 3 rows and MW-3's first 2 are the non-detects.
            cmbx.SelectedIndex = 1;
            Assert.False(view.treeviewGroup.Visible);
            Assert.Equal(9, ((CheckedListBox)control("clbObs")).Items.Count);
            Assert.StartsWith("n = 9 (5 non-detects) in 3 wells on 3 dates", lblStats.Text);
            // Unchecking MW-2 leaves 6 observations; DoEvents lets the label update.
            view.clbWells.SetItemChecked(1, false);
            Application.DoEvents();
            Assert.StartsWith("n = 6 ", lblStats.Text);

            // background/compliance dates: the latest background date off keeps MW-3's
            item(view.clbDates.ContextMenuStrip.Items, "mnuDate_backgroundCompliance").PerformClick();
            Assert.True(view.clbDates2.Visible);
            // Dropping the last date from the background list removes only MW-1's July row, so 6
            // becomes 5; MW-3 is a compliance well and keeps that date in clbDates2.
            view.clbDates.SetItemChecked(2, false);
            Application.DoEvents();
            Assert.StartsWith("n = 5 ", lblStats.Text);

            // Reset with upgradient labels on renames MW-1 to MW-1 (Bg) but keeps the unchecked
            // well, the split dates and the count.
            Program.optionsInUse.cbxLabelUpgradient.Checked = true;
            ((Button)control("btnReset")).PerformClick();
            Assert.Equal(new[] { "MW-1 (Bg)", "MW-2", "MW-3" }, view.clbWells.Items.Cast<string>());
            Assert.False(view.clbWells.GetItemChecked(1));
            Assert.True(view.clbDates2.Visible);
            Assert.StartsWith("n = 5 ", lblStats.Text);
            // Turning the option off and resetting again removes the label.
            Program.optionsInUse.cbxLabelUpgradient.Checked = false;
            ((Button)control("btnReset")).PerformClick();
            Assert.Equal("MW-1", view.clbWells.Items[0]);
        }

        [Fact]
        public void SavedViews_SaveAsOpenPromptAndCurrency()
        {
            // A newly opened file shows its Default View in the title.
            Assert.Contains("ViewTest - Default View", view.Text);
            menu("mnuView_SaveView");
            // MW-3 under Arsenic is unchecked before saving as North Wells.
            view.treeviewGroup.Nodes[0].Nodes[2].Checked = false;
            // The text answer fills the name prompt.
            answer("text:North Wells");
            menu("mnuView_SaveViewAs");
            // The first line of whatview.txt names the current view.
            Assert.Equal("North Wells", File.ReadAllLines(Path.Combine(strFolder, "whatview.txt"))[0]);
            // .vi5 holds one digit per tree node in order: Arsenic, its three wells, Benzene, then
            // its three wells. The fourth digit, for Arsenic's MW-3, is 0.
            Assert.Equal("11101111", File.ReadAllText(Path.Combine(strFolder, "North Wells.vi5")));
            // Every other view file is written under the same name.
            foreach (string ext in new[] { ".vi1", ".vi2", ".vi3", ".vi4", ".vi6", ".vj4" })
            {
                Assert.True(File.Exists(Path.Combine(strFolder, "North Wells" + ext)), ext);
            }
            Assert.Contains("North Wells", view.Text);

            // Rechecking makes the tree differ from the saved view, so saving is offered; Cancel
            // then makes saveViewIfNecessary return false.
            view.treeviewGroup.Nodes[0].Nodes[2].Checked = true;
            answer("Cancel");
            Assert.False(view.saveViewIfNecessary());
            Assert.Contains("have changed", seen.Last());

            ToolStripMenuItem open = item(view.menuStrip1.Items, "mnuView_OpenView");
            // The dropdown is filled when it is shown, so it is shown and hidden before its items
            // are read.
            open.ShowDropDown();
            open.HideDropDown();
            Assert.Equal(new[] { "Default View", "North Wells" }, open.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            // Don't Save answers the changed-view prompt, so North Wells opens without being
            // overwritten.
            answer("Don't Save");
            open.DropDownItems[1].PerformClick();
            Assert.Equal("Arsenic:MW-1,MW-2 Benzene:MW-1,MW-2,MW-3", checks());
            open.DropDownItems[0].PerformClick();
            Assert.Equal("Arsenic:MW-1,MW-2,MW-3 Benzene:MW-1,MW-2,MW-3", checks());
            // Opening a view makes it the current one in whatview.txt.
            Assert.Equal("Default View", File.ReadAllLines(Path.Combine(strFolder, "whatview.txt"))[0]);

            // a view not newer than major.m~ is not current
            File.WriteAllText(Path.Combine(strFolder, "major.m~"), "");
            // With major.m~ set a minute into the future it is newer than any saved view, so
            // checkViewIsCurrent warns.
            File.SetLastWriteTime(Path.Combine(strFolder, "major.m~"), DateTime.Now.AddMinutes(1));
            answer("OK");
            view.checkViewIsCurrent();
            Assert.Contains("was saved before", seen.Last());
        }

        [Fact]
        public void TreeRules_StrictPercent_MostRecent_CAPreset()
        {
            tree("DeSelect_Everything");
            // Deselecting everything gives an empty line.
            Assert.Equal("", checks());
            answer("text:100");
            // The rule is strictly greater, so no pair has more than 100% detects.
            tree("Select_Where_Pair_IsDetectGreaterThan");
            Assert.Equal("", checks());
            answer("text:99");
            // At 99, only Arsenic at MW-1, detected on all three dates, qualifies; Arsenic MW-3
            // and Benzene MW-2 have 1 detect in 3.
            tree("Select_Where_Pair_IsDetectGreaterThan");
            Assert.Equal("Arsenic:MW-1", checks());
            answer("Cancel");
            // Cancel on the percent prompt leaves the checks as they were.
            tree("Select_Where_Pair_IsNonDetectGreaterThan");
            Assert.Equal("Arsenic:MW-1", checks());

            tree("DeSelect_Everything");
            // The latest date is a detect only for Arsenic at MW-1 and MW-3.
            tree("Select_Where_Pair_MostRecentIsDetect");
            Assert.Equal("Arsenic:MW-1,MW-3", checks());
            tree("DeSelect_Everything");
            // MW-1 was also detected earlier, so only MW-3 counts as new.
            tree("Select_Where_Pair_MostRecentIsDetect_NotPreviously");
            Assert.Equal("Arsenic:MW-3", checks());

            // < 10% detects with the latest date left out of the counts
            answer("Continue", "Selected");
            // The two answers queued above serve the CA preset's prompts.
            ContextMenuStrip cms = view.treeviewGroup.ContextMenuStrip;
            item(cms.Items, "mnutreeView_CA").PerformClick();
            // Counting only the first two dates, Arsenic MW-2 and MW-3 and Benzene MW-1 and MW-3
            // have no detects; Arsenic MW-1 with 2 of 2 and Benzene MW-2 with 1 of 2 are over 10%.
            Assert.Equal("Arsenic:MW-2,MW-3 Benzene:MW-1,MW-3", checks());
            // All three dates stay checked in the list.
            Assert.Equal(3, view.clbDates.CheckedItems.Count);
            // The preset's menu item keeps its name after running.
            Assert.Equal("mnutreeView_CA", item(cms.Items, "mnutreeView_CA").Name);
        }

        [Fact]
        public void TreeRules_InView_CancelRestoresTheTree()
        {
            // view X: Arsenic unchecked over checked wells, Benzene and its wells checked
            view.treeviewGroup.Nodes[0].Checked = false;
            // X is saved with the Arsenic node off but its wells on.
            answer("text:X");
            menu("mnuView_SaveViewAs");
            view.treeviewGroup.Nodes[0].Checked = true;
            // The first digit is the Arsenic node, so X's file starts with 0.
            Assert.Equal("01111111", File.ReadAllText(Path.Combine(strFolder, "X.vi5")));

            answer("Cancel");
            // Because Arsenic's node is off in X, the command warns, and Cancel leaves every check
            // in place.
            tree("DeSelect_Where_Pair_IsSelectedInView_X");
            Assert.Contains("at least one constituent node checked", seen.Last());
            Assert.Equal("Arsenic:MW-1,MW-2,MW-3 Benzene:MW-1,MW-2,MW-3", checks());

            answer("Leave Unchecked");
            // Leave Unchecked goes ahead and clears every pair checked in X, leaving the Arsenic
            // node on with no wells.
            tree("DeSelect_Where_Pair_IsSelectedInView_X");
            Assert.Equal("Arsenic:", checks());
        }

        [Fact]
        public void PrintTreeViewSelections_ListsCheckedPairsInThePreview()
        {
            // With Benzene off and Arsenic MW-2 off, two pairs are left to print.
            view.treeviewGroup.Nodes[1].Checked = false;
            view.treeviewGroup.Nodes[0].Nodes[1].Checked = false;
            menu("mnuView_PrintTreeViewSelections");
            Application.DoEvents();
            // genericObject holds the printed lines: the constituent with its units, then each
            // well indented by six spaces.
            Assert.Equal(new[] { "Arsenic (mg/L)", "      MW-1", "      MW-3" }, (string[])Program.genericObject);
            Assert.True(Program.printPreview.Visible);
            ToolStrip ts = Program.printPreview.Controls.OfType<ToolStrip>().First();
            // The two pairs fit on one page.
            Assert.Equal("Page 1 of 1", ts.Items["lblPage"].Text);
            // The preview is closed so that it does not carry into the next test.
            Program.printPreview.Close();
        }
    }
}
