/*
 * Lets the user give each constituent/well pair a background range, an overall range or both, kept
 * in the pair node's text as the well name followed by " background:start-end" and/or "
 * overall:start-end", the second range joined with ", ". At Shown the check states and ranges are
 * read from the data file's folder into a tree that mirrors the current View. Set Background, Set
 * Overall and the Other menu edit only the checked pairs. Each of them first writes a snapshot to
 * the temporary file, so that Stop or Cancel can strip the texts and read the snapshot back. Save
 * writes the ranges file and the checks file. The static helpers (getThisLine, extractDateRange,
 * overallDateRangesExist) let the analysis code read the saved ranges without the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using Microsoft.VisualBasic;

namespace Belrilin
{
    /// <summary>
    /// Class DateRanges.
    /// Implements the <see cref="System.Windows.Forms.Form" />
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class DateRanges : System.Windows.Forms.Form
    {
        /// <summary>
        /// True once the user has confirmed, at the start of an intrawell run, that the stored
        /// background date ranges are to be used. Set by the analysis code; false by default.
        /// </summary>
        public static bool bUsing = false;

        /// <summary>
        /// Builds the form: the tree is a copy of the View's tree in the same order (constituent
        /// "name (units)" with every well under it), and both date lists hold the data file's
        /// sample dates as M/d/yyyy plus the special entries. Checks and ranges are read at Shown.
        /// </summary>
        public DateRanges()
        {
            InitializeComponent();

            // Suspends redrawing while the nodes are added, so the tree repaints once at EndUpdate
            // instead of once per node.
            treeviewGroup.BeginUpdate();
            // The copy keeps the View's node order, and mnuTreeView_Click depends on it: it reads
            // a View's .vi5 selections one character per node in this same order.
            foreach (TreeNode tnC in Program.vwCurrentView.treeviewGroup.Nodes)
            {
                // Only the text is copied. Checks and ranges come later, from the saved files, in
                // DateRanges_Shown.
                TreeNode tnNew = treeviewGroup.Nodes.Add(tnC.Text);
                foreach (TreeNode tn in tnC.Nodes)
                {
                    tnNew.Nodes.Add(tn.Text);
                }
            }
            treeviewGroup.EndUpdate();

            // The special entries take the first indices: two in the start list and three in the
            // end list. The first real date is therefore at index 2 of the start list.
            cmbxStartDate.Items.Add("[Unchanged]");
            cmbxStartDate.Items.Add("[Remove]");
            cmbxEndDate.Items.Add("[Most Recent]");
            cmbxEndDate.Items.Add("[Unchanged]");
            cmbxEndDate.Items.Add("[Remove]");
            // The using block closes the connection even when the query or a date conversion
            // throws.
            using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
            {
                myConnection.Open();
                OleDbCommand cmd = myConnection.CreateCommand();
                // DISTINCT works on the full stored value, so two values on the same day with
                // different times both come back.
                cmd.CommandText = "SELECT DISTINCT sampledate FROM data ORDER BY sampledate";
                using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        // No '-' in the date text: ranges are split on it.
                        string strDate = sqlReader.GetDateTime(0).ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                        // Two stored values on the same day give the same M/d/yyyy text, and this
                        // test keeps the lists free of duplicates. Both lists get the same
                        // additions, so checking the start list covers the end list too.
                        if (!cmbxStartDate.Items.Contains(strDate))
                        {
                            cmbxStartDate.Items.Add(strDate);
                            cmbxEndDate.Items.Add(strDate);
                        }
                    }
                }
            }
            // The start defaults to the first sample date; the end is left for the user to pick.
            if (cmbxStartDate.Items.Count > 2)
            {
                cmbxStartDate.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSetOverall control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSetOverall_Click(object sender, EventArgs e)
        {
            // Looks for any pair that already has an overall range. The warning below is shown
            // only while none exists.
            bool overallAlreadySet = false;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    if (tn.Text.Contains("overall:"))
                    {
                        overallAlreadySet = true;
                    }
                }
            }

            // The warning is skipped when the start is [Remove] or when some pair already holds an
            // overall range. Any answer but Continue leaves every node as it was.
            if (this.cmbxStartDate.Text != "[Remove]" && !overallAlreadySet)
            {
                if (Util.request("WARNING: this functionality is frequently misunderstood. 'Overall' date ranges restrict your data in all cases, and are less commonly used. For intrawell background use Background date ranges.", MessageBoxIcon.Exclamation, "Cancel", "Continue") != "Continue")
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            string strEndDate;
            // The end list is checked first because every path below needs it, [Remove] included.
            if (this.cmbxEndDate.Text == "")
            {
                Util.error("You must select an End Date.");
                return;
            }
            // Without sample dates the start is empty; only [Remove] needs no start.
            if (this.cmbxStartDate.Text == "" && this.cmbxEndDate.Text != "[Remove]")
            {
                Util.error("You must select a Start Date.");
                return;
            }
            // [Most Recent] is stored as the fixed far date 12/31/2099. btnPrint turns that text
            // back into [Most Recent] for display.
            strEndDate = cmbxEndDate.Text;
            if (strEndDate == "[Most Recent]")
            {
                strEndDate = "12/31/2099";
            }

            // An [Unchanged] end is filled from the pair's old overall range (see the text built
            // further down). So every checked pair must already have one; otherwise the Split('-')
            // there would find no dates.
            if (this.cmbxStartDate.Text == "[Unchanged]" || this.cmbxEndDate.Text == "[Unchanged]")
            {
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        if (tn.Checked && !tn.Text.Contains("overall:"))
                        {
                            Util.error("In order to set the start or end date to [Unchanged], every checked node must have an Overall date range set.");
                            return;
                        }
                    }
                }
            }

            // With either box set to [Remove], the checked pairs only lose their overall range and
            // nothing is appended.
            bool remove = this.cmbxStartDate.Text == "[Remove]" || strEndDate == "[Remove]";

            if (!remove)
            {
                // The order test runs only when both ends are real dates. Equal dates are rejected
                // too: 1/5/2020 to 1/5/2020 fails.
                if (strEndDate != "[Unchanged]" && this.cmbxStartDate.Text != "[Unchanged]")
                {
                    if (DateTime.Parse(strEndDate) <= DateTime.Parse(cmbxStartDate.Text))
                    {
                        Util.error("Start date must be earlier than end date.");
                        return;
                    }
                }
            }

            // The snapshot must be written before any node text changes. restoreSnapshot and the
            // Cancel path below read it back to undo everything done here.
            save(strTempFileName);
            treeviewGroup.BeginUpdate();
            int intLineCount = 0;
            bool overallUsed = false;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Pairs marked DELETED are neither edited nor counted.
                    if (!tn.Text.StartsWith("DELETED ") && tn.Text != "DELETED")
                    {
                        // Keeps the text from before the edit. The [Unchanged] ends are taken from
                        // it, and it is compared afterwards to count changed pairs.
                        string oldText = (string)tn.Text.Clone();
                        if (tn.Checked)
                        {
                            // Overall written after a background range: everything from ",
                            // overall:" to the end goes. "MW1 background:1/1/2010-1/1/2012,
                            // overall:1/1/2009-12/31/2099" becomes "MW1
                            // background:1/1/2010-1/1/2012".
                            if (tn.Text.Contains(", overall:"))
                            {
                                tn.Text = tn.Text.Remove(tn.Text.IndexOf(", overall:"));
                            }
                            // Overall written first: " overall:a-b," is cut up to and including
                            // the comma. "MW1 overall:A, background:B" becomes "MW1 background:B".
                            // With no ", " in the text, the rest of the text is dropped.
                            if (tn.Text.Contains(" overall:"))
                            {
                                if (tn.Text.Contains(", "))
                                {
                                    tn.Text = tn.Text.Remove(tn.Text.IndexOf(" overall:"), tn.Text.IndexOf(", ") - tn.Text.IndexOf(" overall:") + 1);
                                }
                                else
                                {
                                    tn.Text = tn.Text.Remove(tn.Text.IndexOf(" overall:"));
                                }
                            }
                            if (!remove)
                            {
                                if (tn.Text.Contains(" background:"))
                                {
                                    // Asks when the pair's background starts before the new
                                    // overall start, because the background should lie inside the
                                    // overall range. A [Unchanged] start skips this test.
                                    if (this.cmbxStartDate.Text != "[Unchanged]" && DateTime.Parse(extractDateRange(tn.Text, true).Split('-')[0]) < DateTime.Parse(cmbxStartDate.Text))
                                    {
                                        if (Util.request(tnC.Text + " " + tn.Text + " has a background start date prior to the overall start date you are attempting to set.  Background should be part of the overall date range.", MessageBoxIcon.Exclamation, "Stop", "Continue") != "Continue")
                                        {
                                            // The tree is unlocked before restoreSnapshot, which
                                            // strips every pair and reloads the snapshot. Pairs
                                            // already edited in this loop are undone as well.
                                            treeviewGroup.EndUpdate();
                                            restoreSnapshot();
                                            return;
                                        }
                                    }
                                    // Asks when the background ends after the new overall end.
                                    // extractDateRange already trims a trailing comma, so the
                                    // Replace changes nothing in texts it produced.
                                    if (strEndDate != "[Unchanged]" && DateTime.Parse(extractDateRange(tn.Text, true).Split('-')[1].Replace(",", "")) > DateTime.Parse(strEndDate))
                                    {
                                        if (Util.request(tnC.Text + " " + tn.Text + " has a background end date after the overall start date you are attempting to set.  Background should be part of the overall date range.", MessageBoxIcon.Exclamation, "Stop", "Continue") != "Continue")
                                        {
                                            treeviewGroup.EndUpdate();
                                            restoreSnapshot();
                                            return;
                                        }
                                    }
                                    // A background range is present, so the overall range follows
                                    // it after ", ". Example: start [Unchanged], end 6/30/2020 and
                                    // old overall 1/1/2010-12/31/2099 give ",
                                    // overall:1/1/2010-6/30/2020".
                                    tn.Text += ", overall:" + (this.cmbxStartDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[0] : cmbxStartDate.Text) + "-" + (this.cmbxEndDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[1] : strEndDate);
                                }
                                else
                                {
                                    // No other range is present, so the overall range follows the
                                    // well name after a single space.
                                    tn.Text += " overall:" + (this.cmbxStartDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[0] : cmbxStartDate.Text) + "-" + (this.cmbxEndDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[1] : strEndDate);
                                }
                            }
                        }
                        // Counts each pair whose text changed. Removals count as well, and a pair
                        // that gets the same range again does not count.
                        if (tn.Text != oldText)
                        {
                            if (tn.Text.Contains("overall:"))
                            {
                                overallUsed = true;
                            }
                            intLineCount++;
                        }
                    }
                }
            }
            treeviewGroup.EndUpdate();

            // Refreshes the counts before the question, so the label already shows the new ranges.
            setLblStatus();
            // The extra warning appears only when some changed pair now holds an overall range.
            // Any answer but OK undoes the edits below.
            if (Util.request(intLineCount.ToString() + " constituent/" + Program.strMP.ToLower () + " pairs modified." + (overallUsed ? Environment.NewLine + Environment.NewLine + "IMPORTANT: Data outside of Overall date ranges will be deselected in all Views! (This is unlike Background date ranges, which only apply to intrawell analyses and are confirmed before each use.)" : ""), System.Windows.Forms.MessageBoxIcon.Information, "OK", "Cancel") != "OK")
            {
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        // Same undo as restoreSnapshot. The texts are cut back to the well name
                        // first, because readSavedDateRanges rewrites only the pairs listed in the
                        // snapshot, and the file is missing when the snapshot held no ranges.
                        tn.Text = tn.Text.Split(' ')[0];
                    }
                }
                readSavedDateRanges(strTempFileName);
                setLblStatus();
                return;
            }
            // Only a confirmed edit enables Save, and that is what the closing prompt tests.
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Sets the LBL status.
        /// </summary>
        private void setLblStatus()
        {
            // Counts pairs, checked pairs and pairs holding each kind of range over the whole
            // tree, and sets the label and the buttons from those counts.
            int intMPCount = 0;
            int intCheckCount = 0;
            int intBGCount = 0;
            int intOverallCount = 0;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tnMP in tnC.Nodes)
                {
                    intMPCount++;
                    if (tnMP.Checked)
                    {
                        intCheckCount++;
                    }
                    if (tnMP.Text.Contains("background:"))
                    {
                        intBGCount++;
                    }
                    if (tnMP.Text.Contains("overall:"))
                    {
                        intOverallCount++;
                    }
                }
            }
            if (intBGCount == 0 && intOverallCount == 0)
            {
                lblStatus.Text = "No date ranges set.";
            }
            else
            {
                // Only the counts are compared. For example, 3 background and 3 overall ranges
                // give "3 of 40 set, background and overall." whichever pairs hold them.
                if (intBGCount == intOverallCount)
                {
                    lblStatus.Text = intOverallCount.ToString() + " of " + intMPCount.ToString() + " set, background and overall.";
                }
                else
                {
                    if (intOverallCount == 0)
                    {
                        lblStatus.Text = intBGCount.ToString() + " background set.";
                    }
                    else
                    {
                        if (intBGCount == 0)
                        {
                            lblStatus.Text = intOverallCount.ToString() + " overall set.";
                        }
                        else
                        {
                            lblStatus.Text = intBGCount.ToString() + " background and " + intOverallCount.ToString() + " overall set.";
                        }
                    }
                }
            }
            // Save As and Print are enabled only when at least one pair holds a range.
            btnOther.Enabled = (intOverallCount + intBGCount) > 0;
            btnSaveAs.Enabled = btnOther.Enabled;
            btnPrint.Enabled = btnOther.Enabled;
            // Both Set buttons need at least one checked pair. treeviewGroup_AfterCheck calls this
            // method, so they follow the user's checks.
            btnSetBackground.Enabled = intCheckCount > 0;
            btnSetOverall.Enabled = btnSetBackground.Enabled;
            btnOther.Enabled = true;
            // Remove Trends, Replace and Remove Date Ranges need some range. Each copy item needs
            // the range it copies from.
            bool ranges = intBGCount > 0 || intOverallCount > 0;
            ((ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_RemoveTrends"]).Enabled = ranges;
            ((ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_BackgroundEQOverall"]).Enabled = intOverallCount > 0;
            ((ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_OverallEQBackground"]).Enabled = intBGCount > 0;
            ((ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_Replace"]).Enabled = ranges;
            ((ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_RemoveDateRanges"]).Enabled = ranges;
        }
        /// <summary>
        /// Handles the FormClosing event of the DateRanges control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void DateRanges_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no folder for the current data file, there is nowhere to save, so the form
            // closes without asking.
            if (!Directory.Exists(Application.StartupPath + "\\util\\" + Program.currentDataFile))
            {
                return;
            }
            // btnSave is enabled only after a confirmed edit that has not been saved yet.
            if (btnSave.Enabled)
            {
                if (Util.request("Save changes?", MessageBoxIcon.None, "Yes", "No") == "Yes")
                {
                    save();
                }
            }
        }
        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void save()
        {
            // Flags a minor change to the data file before the ranges file in its folder is
            // rewritten.
            DB.writeFileIndicatingMinorChanges();

            save(strDateRangesFileName);
        }

        /// <summary>
        /// Saves the specified fn.
        /// </summary>
        /// <param name="fn">The fn.</param>
        private void save(string fn)
        {
            // Writes each constituent line, then each pair as " " plus its full node text, then a
            // blank line that ends the list. This same layout is what readSavedDateRanges and
            // getThisLine parse.
            bool UseableDateRangesFound = false;
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fn, false);
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    sw.WriteLine(tnC.Text);
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        sw.WriteLine(" " + tn.Text);
                        // A space in a pair's text means a range follows the name.
                        if (tn.Text.Contains(" "))
                        {
                            UseableDateRangesFound = true;
                        }
                    }
                }
                sw.WriteLine("");
                sw.Close();
                // When no pair has a range, the file is deleted. Readers then see no file instead
                // of a list of bare names, and a snapshot with no ranges restores to bare names.
                if (!UseableDateRangesFound)
                {
                    Log.log("No date ranges set.");
                    File.Delete(fn);
                }
            }
            catch (Exception oex)
            {
                // A failure here is reported, and the checks file below is still written.
                Util.errorWithEmailOption("Error saving settings.  " + oex.ToString());
            }

            try
            {
                // The checks file is rewritten on every call, including the snapshot and Save As.
                // A '$' marks a checked constituent, and only the checked pairs are listed under
                // it.
                sw = new StreamWriter(strBGChecksFileName);
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    if (tnC.Checked)
                    {
                        sw.WriteLine("$" + tnC.Text);
                    }
                    else
                    {
                        sw.WriteLine(tnC.Text);
                    }
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        if (tn.Checked)
                        {
                            sw.WriteLine(" " + tn.Text);
                        }
                    }
                }
            }
            catch (Exception oex)
            {
                Util.errorWithEmailOption(oex.ToString());
                return;
            }
            finally
            {
                // Closes the checks writer, whether it finished or failed.
                sw?.Close();
            }
        }
        /// <summary>
        /// Handles the Shown event of the DateRanges control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void DateRanges_Shown(object sender, EventArgs e)
        {
            // Loads the saved checks, then the saved ranges, then derives the constituent checks
            // and the expansion.
            treeviewGroup.UseWaitCursor = true;

            readSavedCheckStates();

            readSavedDateRanges(strDateRangesFileName);

            // Nothing has been edited yet, so closing right away does not ask to save.
            btnSave.Enabled = false;
            setLblStatus();

            // Derives each constituent's check from its pairs and expands the constituents that
            // have checked or ranged pairs.
            cleanUpTreeView(false);
            treeviewGroup.UseWaitCursor = false;
        }
        /// <summary>
        /// Reads the saved check states.
        /// </summary>
        private void readSavedCheckStates()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string currAnalyte = "";
            string currMP = "";
            StreamReader sr;
            try
            {
                // With no checks file, the tree keeps its current checks and nothing else happens.
                sr = new StreamReader(strBGChecksFileName);
            }
            catch (Exception)
            {
                Log.log("strBGChecksFile not found");
                return;
            }
            treeviewGroup.BeginUpdate();
            // Clears every check first, so that only the pairs in the file end up checked.
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                tnC.Checked = false;
                foreach (TreeNode tn in tnC.Nodes)
                {
                    tn.Checked = false;
                }
            }
            string strWork;
            while (!sr.EndOfStream)
            {
                strWork = sr.ReadLine();
                // A line starting with a space is a pair. Its key is the first word, the well
                // name, in lowercase.
                if (strWork[0] == ' ')
                {
                    currMP = strWork.Substring(1).Split(' ')[0].ToLower ();
                }
                else
                {
                    // A constituent line sets the current constituent, with any '$' removed. The
                    // constituent's own check is not applied here; cleanUpTreeView derives it from
                    // the pairs.
                    currAnalyte = strWork.ToLower();
                    if (currAnalyte[0] == '$')
                    {
                        currAnalyte = strWork.Substring(1).ToLower();
                    }
                    continue;
                }
                //apply what you got
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    // The constituent is matched on its full text, case-insensitively. Only the
                    // first matching constituent and pair are used, because of the breaks.
                    if (tnC.Text.ToLower() == currAnalyte)
                    {
                        foreach (TreeNode tn in tnC.Nodes)
                        {
                            if (tn.Text.Split(' ')[0].ToLower() == currMP)
                            {
                                // A check set by code arrives at AfterCheck as
                                // TreeViewAction.Unknown, so it does not cascade to other pairs.
                                treeviewGroup.Nodes[tnC.Index].Nodes[tn.Index].Checked = true;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            treeviewGroup.EndUpdate();
            sr.Close();
            treeviewGroup.UseWaitCursor = false;
        }
        /// <summary>
        /// Reads the saved date ranges.
        /// </summary>
        /// <param name="fn">The fn.</param>
        private void readSavedDateRanges(string fn)
        {
            // With no file, the node texts are left as they are.
            if (!File.Exists(fn))
            {
                return;
            }
            string currMP = "";
            string currConst = "";
            string currMPName = "";
            StreamReader sr = new StreamReader(fn);

            treeviewGroup.BeginUpdate();
            while (!sr.EndOfStream)
            {
                string strWork = sr.ReadLine();
                // A blank line or a line containing '(' is a constituent header, "name (units)".
                // The part before '(' in lowercase is the key. The blank last line sets an empty
                // key that matches no constituent.
                if (strWork == "" || strWork.Contains("("))
                {
                    currConst = strWork.Split('(')[0].ToLower();
                    continue;
                }
                // Pair lines normally start with one space, but unindented lines are accepted too.
                if (strWork[0] == ' ')
                {
                    currMP = strWork.Substring(1);
                }
                else
                {
                    currMP = strWork;
                }
                currMPName = currMP.Split(' ')[0].ToLower();

                //apply what you got
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    if (tnC.Text.Split('(')[0].ToLower() == currConst)
                    {
                        foreach (TreeNode tn in tnC.Nodes)
                        {
                            if (tn.Text.Split(' ')[0].ToLower() == currMPName)
                            {
                                // The whole file line replaces the node text, so the ranges come
                                // from the file. Pairs not in the file keep their current text.
                                treeviewGroup.Nodes[tnC.Index].Nodes[tn.Index].Text = currMP;
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            treeviewGroup.EndUpdate();
            sr.Close();
        }
        /// <summary>
        /// Mono's ToolStripItemCollection.Find does not look into submenus, so otherMenuStrip_Opened would add every
        /// view's items again at each opening; they are removed here and added once there.
        /// </summary>
        private void otherMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Empties the View submenus before each opening. The summary-table submenus are not
            // cleared; the Find check in otherMenuStrip_Opened stops them from being added twice.
            otherMenuStrip_Check_Where_Pair_IsSelectedInView.DropDownItems.Clear();
            otherMenuStrip_Check_Where_Pair_IsNotSelectedInView.DropDownItems.Clear();
            otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView.DropDownItems.Clear();
            otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView.DropDownItems.Clear();
        }

        /// <summary>
        /// Handles the Opened event of the otherMenuStrip control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void otherMenuStrip_Opened(object sender, EventArgs e)
        {
            ToolStripMenuItem submenu;
            // Each *.vi1 file in the data file's folder gives one View, named by the file name
            // without its extension.
            string[] files = Directory.GetFiles(Application.StartupPath + "\\util\\" + Program.currentDataFile, "*.vi1");
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = Path.GetFileNameWithoutExtension(files[i]);  //remove last extension and directory
                // Skips the program's temporary View.
                if (files[i] == View.tmpViewName)
                {
                    continue;
                }
                // Spaces become '?' in the item Name only. mnuTreeView_Click turns '?' back into a
                // space to rebuild the file name. The visible text keeps the spaces.
                string viewName = files[i].Replace(' ', '?');
                // Find with true searches the submenus too, so a View that already has items is
                // not added again.
                if (otherMenuStrip.Items.Find("otherMenuStrip_Check_Where_Pair_IsSelectedInView_" + viewName, true).Length > 0)
                {
                    continue;
                }
                ToolStripMenuItem otherMenuStrip_Check = (ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_Check"];
                ToolStripMenuItem otherMenuStrip_Check_Where = (ToolStripMenuItem)otherMenuStrip_Check.DropDownItems["otherMenuStrip_Check_Where"];
                ToolStripMenuItem otherMenuStrip_Check_Where_Pair = (ToolStripMenuItem)otherMenuStrip_Check_Where.DropDownItems["otherMenuStrip_Check_Where_Pair"];
                ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsSelectedInView = (ToolStripMenuItem)otherMenuStrip_Check_Where_Pair.DropDownItems["otherMenuStrip_Check_Where_Pair_IsSelectedInView"];
                ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsNotSelectedInView = (ToolStripMenuItem)otherMenuStrip_Check_Where_Pair.DropDownItems["otherMenuStrip_Check_Where_Pair_IsNotSelectedInView"];
                ToolStripMenuItem otherMenuStrip_UnCheck = (ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_UnCheck"];
                ToolStripMenuItem otherMenuStrip_UnCheck_Where = (ToolStripMenuItem)otherMenuStrip_UnCheck.DropDownItems["otherMenuStrip_UnCheck_Where"];
                ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where.DropDownItems["otherMenuStrip_UnCheck_Where_Pair"];
                ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where_Pair.DropDownItems["otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView"];
                ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where_Pair.DropDownItems["otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView"];
                // Four items per View, one for each mix of check/uncheck and selected/not
                // selected. All of them go to mnuTreeView_Click, which reads the command from the
                // Name.
                submenu = new ToolStripMenuItem(files[i]);
                submenu.Click += new EventHandler(mnuTreeView_Click);
                submenu.Name = "otherMenuStrip_Check_Where_Pair_IsSelectedInView_" + viewName;
                otherMenuStrip_Check_Where_Pair_IsSelectedInView.DropDownItems.Add(submenu);
                submenu = new ToolStripMenuItem(files[i]);
                submenu.Click += new EventHandler(mnuTreeView_Click);
                submenu.Name = "otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView_" + viewName;
                otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView.DropDownItems.Add(submenu);
                submenu = new ToolStripMenuItem(files[i]);
                submenu.Click += new EventHandler(mnuTreeView_Click);
                submenu.Name = "otherMenuStrip_Check_Where_Pair_IsNotSelectedInView_" + viewName;
                otherMenuStrip_Check_Where_Pair_IsNotSelectedInView.DropDownItems.Add(submenu);
                submenu = new ToolStripMenuItem(files[i]);
                submenu.Click += new EventHandler(mnuTreeView_Click);
                submenu.Name = "otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView_" + viewName;
                otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView.DropDownItems.Add(submenu);
            }
            // None and BoxPlot get no items. Every other report type gets four items once its
            // summary table has rows, and only if it does not have them already.
            foreach (SummaryTable.reportType rT in Enum.GetValues(typeof(SummaryTable.reportType)))
            {
                switch (rT)
                {
                    case SummaryTable.reportType.None:
                        break;
                    case SummaryTable.reportType.BoxPlot:
                        break;
                    default:
                        if (otherMenuStrip.Items.Find("otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable_" + rT.ToString(), true).Length > 0)
                        {
                            break;
                        }
                        if (Program.currentSummaryTable.rows(rT) <= 0)
                        {
                            break;
                        }
                        ToolStripMenuItem otherMenuStrip_Check = (ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_Check"];
                        ToolStripMenuItem otherMenuStrip_Check_Where = (ToolStripMenuItem)otherMenuStrip_Check.DropDownItems["otherMenuStrip_Check_Where"];
                        ToolStripMenuItem otherMenuStrip_Check_Where_Pair = (ToolStripMenuItem)otherMenuStrip_Check_Where.DropDownItems["otherMenuStrip_Check_Where_Pair"];
                        ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable = (ToolStripMenuItem)otherMenuStrip_Check_Where_Pair.DropDownItems["otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable"];
                        ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable = (ToolStripMenuItem)otherMenuStrip_Check_Where_Pair.DropDownItems["otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable"];
                        ToolStripMenuItem otherMenuStrip_UnCheck = (ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_UnCheck"];
                        ToolStripMenuItem otherMenuStrip_UnCheck_Where = (ToolStripMenuItem)otherMenuStrip_UnCheck.DropDownItems["otherMenuStrip_UnCheck_Where"];
                        ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where.DropDownItems["otherMenuStrip_UnCheck_Where_Pair"];
                        ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where_Pair.DropDownItems["otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable"];
                        ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable = (ToolStripMenuItem)otherMenuStrip_UnCheck_Where_Pair.DropDownItems["otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable"];
                        // The visible text comes from Util.expand of the enum name. The Name keeps
                        // the enum name itself, which mnuTreeView_Click matches.
                        submenu = new ToolStripMenuItem(Util.expand(rT.ToString()));
                        submenu.Click += new EventHandler(mnuTreeView_Click);
                        submenu.Name = "otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable_" + rT.ToString();
                        otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.DropDownItems.Add(submenu);
                        // Once a real report item is present, the placeholder item in that submenu
                        // is removed. Each of the four submenus has its own placeholder key.
                        otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem");
                        submenu = new ToolStripMenuItem(Util.expand(rT.ToString()));
                        submenu.Click += new EventHandler(mnuTreeView_Click);
                        submenu.Name = "otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable_" + rT.ToString();
                        otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.DropDownItems.Add(submenu);
                        otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem2");
                        submenu = new ToolStripMenuItem(Util.expand(rT.ToString()));
                        submenu.Click += new EventHandler(mnuTreeView_Click);
                        submenu.Name = "otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable_" + rT.ToString();
                        otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.Add(submenu);
                        otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem1");
                        submenu = new ToolStripMenuItem(Util.expand(rT.ToString()));
                        submenu.Click += new EventHandler(mnuTreeView_Click);
                        submenu.Name = "otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable_" + rT.ToString();
                        otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.Add(submenu);
                        otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem3");
                        break;
                }
            }
        }
        /// <summary>
        /// Gets the string date ranges file name.
        /// </summary>
        /// <value>The string date ranges file name.</value>
        public static string strDateRangesFileName
        {
            get
            {
                // The ranges file is kept per data file, in that file's folder under util.
                return Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\backgrnd.lst";
            }
        }
        /// <summary>
        /// Gets the string temporary file name.
        /// </summary>
        /// <value>The string temporary file name.</value>
        public static string strTempFileName
        {
            get
            {
                // The snapshot file is shared by all data files: it sits directly in util, not in
                // a data-file folder.
                return Application.StartupPath + "\\util\\backgrnd.tmp";
            }
        }
        /// <summary>
        /// Gets the string bg checks file name.
        /// </summary>
        /// <value>The string bg checks file name.</value>
        public static string strBGChecksFileName
        {
            get
            {
                // The checks file that save writes and readSavedCheckStates reads, in the data
                // file's folder.
                return Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\dt_rn_ck.lst";
            }
        }
        /// <summary>
        /// Gets this line.
        /// </summary>
        /// <param name="pConst">The p constant.</param>
        /// <param name="pMP">The p mp.</param>
        /// <param name="fn">The fn.</param>
        /// <returns>System.String.</returns>
        public static string getThisLine(string pConst, string pMP, string fn)
        {

            // Returns " " plus the pair's line from the ranges file, in lowercase, when that line
            // holds a range. It returns "" when the file, constituent or pair is missing, when the
            // line is malformed, or when anything throws.
            try
            {
                if (!fileExists(fn))
                {
                    return "";
                }
                // Headers in the file read "name (units)", so a bare constituent name is given its
                // units to match one.
                if (!pConst.Contains(" ("))
                {
                    pConst = pConst + " (" + Util.getUnits(pConst) + ")";
                }
                string line = "";
                
                StreamReader sr = new StreamReader(fn);

                // Every comparison is in lowercase, and the returned line is lowercase as well.
                pConst = pConst.ToLower();
                pMP = pMP.ToLower();

                // The empty body only skips lines. The ReadLine in the condition consumes each
                // line until one equals the header.
                do
                {
                    
                } while (!sr.EndOfStream && sr.ReadLine().ToLower() != pConst);

                // The stream is at its end when the header was never found, or when it was the
                // last line and has no pairs under it.
                if (sr.EndOfStream)
                {
                    sr.Close();
                    return "";
                }
                // Reads pair lines, removing one leading space. The loop stops at the end of the
                // file, at the next header (" ("), or at a line that starts with the well name
                // plus a space and holds a background: or overall: range.
                do
                {
                    line = sr.ReadLine().ToLower();

                    if (line != "" && line[0] == ' ')
                    {
                        line = line.Substring(1);
                    }
                } while (!sr.EndOfStream && (!line.Contains(" (") && (!line.StartsWith(pMP + " ") || (!line.Contains("background:") && !line.Contains("overall:")))));

                sr.Close();

                // Reaching the next header means this constituent has no ranged line for the well.
                if (line.Contains(" ("))
                {
                    return "";
                }
                // The second word must contain '-'. In "mw1 background:1/1/2010-1/1/2012" it is
                // "background:1/1/2010-1/1/2012".
                if (!line.Split(' ')[1].Contains("-"))
                {
                    Log.log("format error in date ranges file; not using line " + line);
                    return "";
                }
                // The leading space lets the caller append the result straight after a well name.
                return " " + line;

            }
            catch (Exception )
            {
                return "";
            }
        }
        /// <summary>
        /// Handles the Click event of the btnPrint control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The lines to print are collected in Program.genericObject, and printEventHandler
            // prints them through the generic handler.
            Program.genericObject = new ArrayList();
            bool notAllTheSame = false;
            bool Set = false;
            bool ConstituentsUnchecked = false;
            // Looks for unchecked pairs that still hold a range. Only then does the user have to
            // choose what the printout covers.
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    if (!tn.Checked && tn.Text.Contains(" "))
                    {
                        ConstituentsUnchecked = true;
                    }
                }
            }

            bool IncludeConstituentsUnChecked = false;
            string strIncludeUnchecked = "";

            if (ConstituentsUnchecked)
            {
                // ask about including unchecked constituents.
                strIncludeUnchecked = Util.request("Some date ranges are unchecked.", System.Windows.Forms.MessageBoxIcon.Question, "Include Unchecked", "Checked Only", "Cancel");
                // Cancel, or an empty answer, ends without printing.
                if (strIncludeUnchecked == "Cancel" || strIncludeUnchecked == "")
                {
                    return;
                }
                if (strIncludeUnchecked == "Include Unchecked")
                {
                    IncludeConstituentsUnChecked = true;
                }
            }

            // setup date range compare first.
            string GlobalDateRange = extractDateRange(treeviewGroup.Nodes[0].Nodes[0].Text).Replace("12/31/2099", "[Most Recent]");
            // Set turns true at the first included pair that has a range. From there on, any
            // included pair whose range text differs from the reference marks notAllTheSame,
            // including a pair with no range.
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    if (tn.Checked || IncludeConstituentsUnChecked)
                    {
                        if (tn.Text.Contains(" "))
                        {
                            Set = true;
                        }
                        if (Set && (extractDateRange (tn.Text).Replace ("12/31/2099","[Most Recent]") != GlobalDateRange))
                        {
                            notAllTheSame = true;
                        }
                    }
                }
            }
            // When all match, the printout is a single sentence: either the one common range or
            // that nothing is set.
            if (!notAllTheSame)
            {
                if (Set)
                {
                    ((ArrayList)Program.genericObject).Add("All constituent/" + Program.strMP.ToLower() + " pairs have " + extractDateRange(treeviewGroup.Nodes[0].Nodes[0].Text).Replace("12/31/2099", "[Most Recent]") + ".");
                }
                else
                {
                    ((ArrayList)Program.genericObject).Add("No date ranges have been set.");
                }
            }
            else // List all dates
            {
                // Per constituent: Mixed turns true at the first included pair with a range, and
                // Messy when a later included pair has no range or a different one. The reference
                // is the constituent's first pair.
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    bool Mixed = false;
                    bool Messy = false;
                    GlobalDateRange = extractDateRange(tnC.Nodes[0].Text).Replace("12/31/2099", "[Most Recent]");
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        if (tn.Checked || IncludeConstituentsUnChecked)
                        {
                            if (tn.Text.Contains(" "))
                            {
                                Mixed = true;
                            }
                            else if (Mixed)
                            {
                                Messy = true;
                            }
                            if (Mixed && (extractDateRange(tn.Text).Replace("12/31/2099", "[Most Recent]") != GlobalDateRange))
                            {
                                Messy = true;
                            }
                        }
                    }
                    // Constituents without an included ranged pair are left out of the printout.
                    if (Mixed)
                    {
                        ((ArrayList)Program.genericObject).Add(tnC.Text.Replace("12/31/2099", "[Most Recent]"));
                        // A constituent with mixed ranges lists each included ranged pair.
                        // Otherwise it prints one indented line with its common range.
                        if (Messy)
                        {
                            foreach (TreeNode tn in tnC.Nodes)
                            {
                                if ((tn.Checked || IncludeConstituentsUnChecked) && tn.Text.Contains(" "))
                                {
                                    ((ArrayList)Program.genericObject).Add("\t" + tn.Text.Replace("12/31/2099", "[Most Recent]"));
                                }
                            }
                        }
                        else
                        {
                            ((ArrayList)Program.genericObject).Add("\t" + extractDateRange(tnC.Nodes[0].Text).Replace("12/31/2099", "[Most Recent]"));
                        }
                    }
                }
            }
            // The preview dialog calls printEventHandler to draw the pages.
            Util.getCoolPrintPreviewDialog("Belrilin Print Preview", printEventHandler, false, false, false, false).ShowDialog();
        }
        /// <summary>
        /// Prints the summary that btnPrint_Click leaves in Program.genericObject.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PrintPageEventArgs"/> instance containing the event data.</param>
        private void printEventHandler(object sender, PrintPageEventArgs e)
        {
            // Sets the page header before the shared print handler draws Program.genericObject.
            Program.header = "Date Ranges";
            Program.printGenericHandler(sender, e);
        }
        /// <summary>
        /// Returns the date range after "background:" (true) or "overall:" (false) in a node text
        /// or a getThisLine line, as "start-end" with no trailing comma; "" when there is none.
        /// </summary>
        /// <param name="text">The node text or line.</param>
        /// <param name="background">True for the background range, false for the overall range.</param>
        /// <returns>System.String.</returns>
        public static string extractDateRange(string text, bool background)
        {
            // Example: in "MW1 background:1/1/2010-1/1/2012, overall:1/1/2009-12/31/2099", true
            // gives "1/1/2010-1/1/2012", with the comma trimmed from the first word, and false
            // gives "1/1/2009-12/31/2099".
            string strLabel = background ? "background:" : "overall:";
            int i = text.IndexOf(strLabel);
            if (i < 0)
            {
                return "";
            }
            return text.Substring(i + strLabel.Length).Split(' ')[0].TrimEnd(',');
        }
        /// <summary>
        /// Returns the range part of a node text, everything after the well name, such as
        /// "background:a-b, overall:c-d"; "" for a node with no range.
        /// </summary>
        /// <param name="text">The node text.</param>
        /// <returns>System.String.</returns>
        public static string extractDateRange(string text)
        {
            // Pair texts hold no space before the ranges, so everything after the first space is
            // the range part.
            int i = text.IndexOf(' ');
            return i < 0 ? "" : text.Substring(i + 1);
        }
        /// <summary>
        /// True when the date ranges file exists and holds at least one overall range.
        /// </summary>
        /// <param name="fn">The date ranges file name.</param>
        /// <returns><c>true</c> if overall date ranges exist, <c>false</c> otherwise.</returns>
        public static bool overallDateRangesExist(string fn)
        {
            if (!File.Exists(fn))
            {
                return false;
            }
            // File.ReadLines reads lazily, so the search stops reading at the first line with an
            // overall range.
            foreach (string line in File.ReadLines(fn))
            {
                if (line.Contains("overall:"))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the file exists.
        /// </summary>
        /// <param name="fn">The file name.</param>
        /// <returns><c>true</c> if the file exists, <c>false</c> otherwise.</returns>
        private static bool fileExists(string fn)
        {
            return File.Exists(fn);
        }
        /// <summary>
        /// Checks each constituent that has a checked pair (and unchecks the others), expands the
        /// constituents that have a checked pair or a pair with a range (all of them when
        /// bExpandAll) and collapses the rest. Node texts are left alone.
        /// </summary>
        /// <param name="bExpandAll">if set to <c>true</c> every constituent is expanded.</param>
        private void cleanUpTreeView(bool bExpandAll)
        {
            treeviewGroup.BeginUpdate();
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                bool bExpand = bExpandAll;
                bool bChecked = false;
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // A pair that is checked or holds a range keeps its constituent open.
                    if (tn.Checked || tn.Text.Contains(" "))
                    {
                        bExpand = true;
                    }
                    if (tn.Checked)
                    {
                        bChecked = true;
                    }
                }
                // Set by code, so AfterCheck receives TreeViewAction.Unknown and does not cascade
                // back down to the pairs.
                tnC.Checked = bChecked;
                if (bExpand)
                {
                    tnC.Expand();
                }
                else
                {
                    tnC.Collapse();
                }
            }
            treeviewGroup.EndUpdate();
        }
        /// <summary>
        /// A user's check on a constituent checks or unchecks all its pairs. Checks made by the
        /// code (reading saved checks, the Check/Uncheck menus, this cascade) arrive with
        /// TreeViewAction.Unknown and do not cascade.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void treeviewGroup_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)
            {
                return;
            }
            // Only constituent nodes have no parent, and only they cascade to their pairs.
            if (e.Node.Parent == null)
            {
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    // These child checks are set by code, so they do not cascade again.
                    tn.Checked = e.Node.Checked;
                }
            }
            // Keeps the counts and the Set buttons in step with each user check.
            setLblStatus();
        }
        /// <summary>
        /// Checks (or unchecks) the pairs that are selected, or not selected, in a saved View, or
        /// significant, or not significant, in a summary table. The command is in the item's Name.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void mnuTreeView_Click(object sender, EventArgs e)
        {
            string strName = ((ToolStripMenuItem)sender).Name;
            string strChoice = strName.ToLower();
            // "uncheck" contains "check", so it is tested first.
            bool bCheck = !strChoice.Contains("othermenustrip_uncheck_");
            treeviewGroup.BeginUpdate();
            // View items carry "inview_" in their Name. Every other item is a summary-table item.
            if (strChoice.Contains("inview_"))
            {
                // The view name keeps its case (file names are case-sensitive); '?' stands for a space.
                string strView = strName.Substring(strChoice.IndexOf("inview_") + "inview_".Length).Replace('?', ' ');
                // The View's stored selections are read from its .vi5 file in the data file's
                // folder.
                string strFile = Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + strView + ".vi5";
                if (!File.Exists(strFile))
                {
                    treeviewGroup.EndUpdate();
                    Util.error("No stored selections exist for the View " + strView + ".");
                    return;
                }
                bool bSelected = !strChoice.Contains("isnotselectedinview");
                // One character per node in View-tree order, constituent first, '1' = checked. A
                // pair is selected in the View when both its constituent and its well are checked.
                using (StreamReader sr = new StreamReader(strFile))
                {
                    foreach (TreeNode tnC in treeviewGroup.Nodes)
                    {
                        // Read returns -1 at the end of the file, and -1 never equals '1'. So
                        // nodes past the end of a short file count as not selected.
                        bool bConstituentSelected = sr.Read() == '1';
                        foreach (TreeNode tn in tnC.Nodes)
                        {
                            // Only pairs whose selection state matches the chosen one are set.
                            // Example: constituent '0' and well '1' make the pair not selected, so
                            // Check where not selected checks it. All other pairs keep their
                            // state.
                            if ((sr.Read() == '1' && bConstituentSelected) == bSelected)
                            {
                                tn.Checked = bCheck;
                            }
                        }
                    }
                }
            }
            else
            {
                SummaryTable st = null;
                // The report-type text after "summarytable_" is matched against the enum names in
                // lowercase.
                string strReportType = strChoice.Substring(strChoice.IndexOf("summarytable_") + "summarytable_".Length);
                foreach (SummaryTable.reportType rt in Enum.GetValues(typeof(SummaryTable.reportType)))
                {
                    if (strReportType == rt.ToString().ToLower())
                    {
                        st = new SummaryTable(rt, false, true);
                        break;
                    }
                }
                bool bSignificant = !strChoice.Contains("isnotsignificant");
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        // The well is the first word of the node text, so ranges in the text do
                        // not affect the match.
                        string strWell = tn.Text.Split(' ')[0];
                        // Chooses the significant or not-significant test from the item Name. Only
                        // pairs that pass the test are changed.
                        if (bSignificant ? st.paramWellSignificant(tnC.Text, strWell) : st.paramWellNotSignificant(tnC.Text, strWell))
                        {
                            tn.Checked = bCheck;
                        }
                    }
                }
            }
            treeviewGroup.EndUpdate();
            setLblStatus();
        }
        /// <summary>
        /// Handles the Click event of the btnSetBackground control: the mirror of Set Overall for
        /// background ranges, which should lie inside the pair's overall range.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSetBackground_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Same checks as Set Overall: an end is always needed, and a start is needed unless
            // the end is [Remove].
            if (this.cmbxEndDate.Text == "")
            {
                Util.error("You must select an End Date.");
                return;
            }
            // Without sample dates the start is empty; only [Remove] needs no start.
            if (this.cmbxStartDate.Text == "" && this.cmbxEndDate.Text != "[Remove]")
            {
                Util.error("You must select a Start Date.");
                return;
            }
            string strEndDate = cmbxEndDate.Text;
            if (strEndDate == "[Most Recent]")
            {
                strEndDate = "12/31/2099";
            }
            // An [Unchanged] end takes its value from the pair's old background range, so every
            // checked pair must already have one.
            if (this.cmbxStartDate.Text == "[Unchanged]" || strEndDate == "[Unchanged]")
            {
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        if (tn.Checked && !tn.Text.Contains("background:"))
                        {
                            Util.error("In order to set the start or end date to [Unchanged], every checked node must have a Background date range set.");
                            return;
                        }
                    }
                }
            }
            // With [Remove] in either box, setRange is called with "" and only removes the
            // background range.
            bool remove = this.cmbxStartDate.Text == "[Remove]" || strEndDate == "[Remove]";
            if (!remove && strEndDate != "[Unchanged]" && this.cmbxStartDate.Text != "[Unchanged]")
            {
                if (DateTime.Parse(strEndDate) <= DateTime.Parse(cmbxStartDate.Text))
                {
                    Util.error("Start date must be earlier than end date.");
                    return;
                }
            }

            // The snapshot is taken before the first edit, so that Stop or Cancel can undo the
            // whole run.
            save(strTempFileName);
            treeviewGroup.BeginUpdate();
            int intLineCount = 0;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Pairs marked DELETED are neither edited nor counted.
                    if (tn.Text.StartsWith("DELETED ") || tn.Text == "DELETED")
                    {
                        continue;
                    }
                    string oldText = tn.Text;
                    if (tn.Checked)
                    {
                        string strRange = "";
                        if (!remove)
                        {
                            // Each [Unchanged] end is taken from the pair's old background range.
                            string strStart = this.cmbxStartDate.Text == "[Unchanged]" ? extractDateRange(oldText, true).Split('-')[0] : cmbxStartDate.Text;
                            string strEnd = strEndDate == "[Unchanged]" ? extractDateRange(oldText, true).Split('-')[1] : strEndDate;
                            string strOverall = extractDateRange(oldText, false);
                            // Checked only when the pair has an overall range. Example: overall
                            // 1/1/2010-12/31/2099 with background 6/1/2009-1/1/2012 starts too
                            // early, so the user is asked.
                            if (strOverall != "" && (DateTime.Parse(strStart) < DateTime.Parse(strOverall.Split('-')[0]) || DateTime.Parse(strEnd) > DateTime.Parse(strOverall.Split('-')[1])))
                            {
                                if (Util.request(tnC.Text + " " + tn.Text + ": the background date range " + strStart + "-" + strEnd + " lies outside the overall date range.  Background should be part of the overall date range.", MessageBoxIcon.Exclamation, "Stop", "Continue") != "Continue")
                                {
                                    treeviewGroup.EndUpdate();
                                    restoreSnapshot();
                                    return;
                                }
                            }
                            strRange = strStart + "-" + strEnd;
                        }
                        // An empty strRange (on [Remove]) removes the background range. Otherwise
                        // the range is replaced or added.
                        setRange(tn, true, strRange);
                    }
                    // Counts only the pairs whose text actually changed.
                    if (tn.Text != oldText)
                    {
                        intLineCount++;
                    }
                }
            }
            treeviewGroup.EndUpdate();
            confirmChanges(intLineCount);
        }
        /// <summary>
        /// Replaces one range of a node: strips the existing "background:" (true) or "overall:"
        /// (false) range in either of its two forms, then appends strRange (unless "") after a
        /// comma when the other range is present, or after a space when it is not.
        /// </summary>
        /// <param name="tn">The pair node.</param>
        /// <param name="bBackground">True for the background range.</param>
        /// <param name="strRange">The new range "start-end", or "" to remove it.</param>
        private static void setRange(TreeNode tn, bool bBackground, string strRange)
        {
            // Example with bBackground true: "MW1 background:A, overall:B" loses " background:A,"
            // and becomes "MW1 overall:B, background:NEW". "MW1 overall:B, background:A" loses ",
            // background:A" and becomes the same result.
            string strLabel = bBackground ? "background:" : "overall:";
            string strText = tn.Text;
            if (strText.Contains(", " + strLabel))
            {
                // The ", label" form is taken as the last range, so everything after it is cut.
                strText = strText.Remove(strText.IndexOf(", " + strLabel));
            }
            if (strText.Contains(" " + strLabel))
            {
                int i = strText.IndexOf(" " + strLabel);
                // The " label" form is the first range. It is cut up to and including the comma
                // that joins the other range, or to the end when there is no other range.
                strText = strText.Contains(", ") ? strText.Remove(i, strText.IndexOf(", ") - i + 1) : strText.Remove(i);
            }
            if (strRange != "")
            {
                // The range goes after ", " when a range remains in the text, and after a single
                // space when the text is only the name.
                strText += (strText.Contains(" ") ? ", " : " ") + strLabel + strRange;
            }
            tn.Text = strText;
        }
        /// <summary>
        /// Undoes the edits since the last snapshot: every pair is stripped to its name and the
        /// snapshot file is read back; then the status and buttons are refreshed.
        /// </summary>
        private void restoreSnapshot()
        {
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Strips every pair to its name first, because readSavedDateRanges rewrites
                    // only the pairs listed in the snapshot. Checks are not restored.
                    tn.Text = tn.Text.Split(' ')[0];
                }
            }
            readSavedDateRanges(strTempFileName);
            setLblStatus();
        }
        /// <summary>
        /// Reports the number of changed pairs; OK keeps them (and enables Save), Cancel restores
        /// the snapshot.
        /// </summary>
        /// <param name="intLineCount">The number of changed pairs.</param>
        private void confirmChanges(int intLineCount)
        {
            setLblStatus();
            // Any answer but OK undoes every change since the snapshot. OK enables Save.
            if (Util.request(intLineCount.ToString() + " constituent/" + Program.strMP.ToLower() + " pairs modified.", MessageBoxIcon.Information, "OK", "Cancel") != "OK")
            {
                restoreSnapshot();
                return;
            }
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Handles the Click event of the btnSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Writes the ranges file and the checks file, and turns Save off until the next
            // confirmed edit.
            save();
            btnSave.Enabled = false;
        }
        /// <summary>
        /// Writes the date ranges to a file the user names (backgrnd.lst format).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = "Save Date Ranges As";
                sfd.Filter = "Date range files (*.lst)|*.lst|Text files (*.txt)|*.txt|All files (*.*)|*.*";
                // The dialog starts in the folder of the original data file, with a name taken
                // from the data file.
                sfd.InitialDirectory = Util.folderFromFileName(Program.strOriginalFileName);
                sfd.FileName = Program.currentDataFile + " date ranges.lst";
                if (sfd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The same writer as Save, so this file is deleted when no pair has a range, and
                // the checks file is rewritten too.
                save(sfd.FileName);
            }
        }
        /// <summary>
        /// Handles the Click event of the btnOther control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOther_Click(object sender, EventArgs e)
        {
            // Opens the Other menu just below the button.
            otherMenuStrip.Show(btnOther, 0, btnOther.Height);
        }
        /// <summary>
        /// The Other menu's edits of the checked pairs: background = overall, overall =
        /// background, replace a date, remove both ranges, and remove trends (move each background
        /// start later until the background values show no Mann-Kendall trend). Program.readDataFile
        /// is called from here directly: it recognises this method by name and then leaves the
        /// values with excluded flags out of the query.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void mnuOther_Click(object sender, EventArgs e)
        {
            // The item Name chooses the action in the switch below.
            string strName = ((ToolStripMenuItem)sender).Name;
            string strOld = "";
            string strNew = "";
            DateTime dtOld = DateTime.MinValue;
            DateTime dtNew = DateTime.MinValue;
            // Replace asks for the date to replace and for the new one. An empty answer to either
            // ends without a change.
            if (strName == "otherMenuStrip_Replace")
            {
                strOld = Util.ask("Date to replace in the date ranges of the checked pairs (M/d/yyyy or [Most Recent]):");
                if (strOld == "")
                {
                    return;
                }
                strNew = Util.ask("Replace " + strOld + " with (M/d/yyyy or [Most Recent]):");
                if (strNew == "")
                {
                    return;
                }
                // [Most Recent] stands for 12/31/2099, so both answers parse as dates. An
                // unparsable answer ends with an error before the snapshot is taken.
                if (!DateTime.TryParse(strOld.Replace("[Most Recent]", "12/31/2099"), out dtOld) || !DateTime.TryParse(strNew.Replace("[Most Recent]", "12/31/2099"), out dtNew))
                {
                    Util.error("Invalid date.");
                    return;
                }
                // The new date is written in the file's M/d/yyyy form. [Most Recent] becomes
                // 12/31/2099.
                strNew = dtNew.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
            }
            Cursor.Current = Cursors.WaitCursor;
            // The snapshot comes before the loop, so a failed Replace can undo the pairs already
            // changed.
            save(strTempFileName);
            int intLineCount = 0;
            treeviewGroup.BeginUpdate();
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                // The constituent's data is loaded at most once per constituent, and only by
                // Remove Trends.
                DataStore ds = null;
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Only checked pairs that are not marked DELETED are edited.
                    if (!tn.Checked || tn.Text.StartsWith("DELETED ") || tn.Text == "DELETED")
                    {
                        continue;
                    }
                    string oldText = tn.Text;
                    string strBackground = extractDateRange(tn.Text, true);
                    string strOverall = extractDateRange(tn.Text, false);
                    switch (strName)
                    {
                        case "otherMenuStrip_BackgroundEQOverall":
                            // Copies the overall range over the background one. Pairs with no
                            // overall range are left alone.
                            if (strOverall != "")
                            {
                                setRange(tn, true, strOverall);
                            }
                            break;
                        case "otherMenuStrip_OverallEQBackground":
                            if (strBackground != "")
                            {
                                setRange(tn, false, strBackground);
                            }
                            break;
                        case "otherMenuStrip_RemoveDateRanges":
                            // Cutting the text back to the well name removes both ranges.
                            tn.Text = tn.Text.Split(' ')[0];
                            break;
                        case "otherMenuStrip_Replace":
                            // Each of the two ranges is handled on its own. A date can be replaced
                            // in the background range, the overall range, or both.
                            foreach (bool bBackground in new bool[] { true, false })
                            {
                                string[] astrRange = extractDateRange(tn.Text, bBackground).Split('-');
                                // A missing range splits into one element and is skipped. So is a
                                // range in which neither end equals the old date; the dates are
                                // compared as DateTime, not as text.
                                if (astrRange.Length != 2 || (DateTime.Parse(astrRange[0]) != dtOld && DateTime.Parse(astrRange[1]) != dtOld))
                                {
                                    continue;
                                }
                                astrRange[0] = DateTime.Parse(astrRange[0]) == dtOld ? strNew : astrRange[0];
                                astrRange[1] = DateTime.Parse(astrRange[1]) == dtOld ? strNew : astrRange[1];
                                // Example: replacing 1/1/2012 with 1/1/2009 in 1/1/2010-1/1/2012
                                // puts the end before the start. Then every change made by this
                                // run is undone.
                                if (DateTime.Parse(astrRange[1]) <= DateTime.Parse(astrRange[0]))
                                {
                                    treeviewGroup.EndUpdate();
                                    Util.error(tnC.Text + " " + tn.Text + ": the start date must be earlier than the end date.");
                                    restoreSnapshot();
                                    return;
                                }
                                setRange(tn, bBackground, astrRange[0] + "-" + astrRange[1]);
                            }
                            break;
                        case "otherMenuStrip_RemoveTrends":
                            // Pairs without a background range have nothing to test.
                            if (strBackground == "")
                            {
                                break;
                            }
                            if (ds == null)
                            {
                                int iConstID;
                                // The name without its trailing units is the one the constituent
                                // table is searched for.
                                string strConstituent = Util.removeEndParens(tnC.Text);
                                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                                {
                                    myConnection.Open();
                                    OleDbCommand cmd = myConnection.CreateCommand();
                                    // The name is passed as a parameter, not spliced into the SQL
                                    // text.
                                    cmd.CommandText = "SELECT constituentID FROM constituent WHERE name = ?";
                                    cmd.Parameters.AddWithValue("?", strConstituent);
                                    iConstID = (int)cmd.ExecuteScalar();
                                }
                                // readDataFile applies the stored overall ranges of the current
                                // constituent, so it is this one for the call.
                                string strSavedConstituent = Program.strCurrentConstituent;
                                Program.strCurrentConstituent = strConstituent;
                                try
                                {
                                    ds = Program.readDataFile(iConstID);
                                }
                                finally
                                {
                                    // The finally block restores the current constituent even when
                                    // readDataFile throws.
                                    Program.strCurrentConstituent = strSavedConstituent;
                                }
                            }
                            DateTime dtStart = DateTime.Parse(strBackground.Split('-')[0]);
                            DateTime dtEnd = DateTime.Parse(strBackground.Split('-')[1]);
                            // The values come ordered by point and date (readDataFile's ORDER BY).
                            List<DataPoint> lstValues = new List<DataPoint>();
                            foreach (DataPoint dp in ds)
                            {
                                // Keeps the active values of this pair's well that fall inside the
                                // background range, ends included. The well is matched on the
                                // first word of the node text, in lowercase.
                                if (dp.active && dp.date >= dtStart && dp.date <= dtEnd && dp.MP.strNameNoGradient.ToLower() == tn.Text.Split(' ')[0].ToLower())
                                {
                                    lstValues.Add(dp);
                                }
                            }
                            int iFirst = 0;
                            // Drops the oldest value while at least 5 remain and the rest still
                            // show a trend. Example: a trend in all 8 values and in the last 7,
                            // but not in the last 6, stops with iFirst = 2.
                            while (lstValues.Count - iFirst >= 5 && mannKendallTrend(lstValues.GetRange(iFirst, lstValues.Count - iFirst)))
                            {
                                iFirst++;
                            }
                            // Fewer than 5 values, or no trend in all of them, leaves iFirst at 0
                            // and the range unchanged. Otherwise the new start is the date of the
                            // first value kept.
                            if (iFirst > 0)
                            {
                                Log.log("Background of " + tnC.Text + " " + tn.Text.Split(' ')[0] + " shows a trend; start moved from " + strBackground.Split('-')[0] + " to " + lstValues[iFirst].date.ToString("M/d/yyyy", CultureInfo.InvariantCulture) + ".");
                                // Only the start moves. The background end stays as it was.
                                setRange(tn, true, lstValues[iFirst].date.ToString("M/d/yyyy", CultureInfo.InvariantCulture) + "-" + strBackground.Split('-')[1]);
                            }
                            break;
                    }
                    if (tn.Text != oldText)
                    {
                        intLineCount++;
                    }
                }
            }
            treeviewGroup.EndUpdate();
            confirmChanges(intLineCount);
        }
        /// <summary>
        /// Two-sided Mann-Kendall test at the 5% level (normal approximation with the tie
        /// correction) on values in date order. Non-detects are ties below every detect.
        /// </summary>
        /// <param name="lstValues">The values, oldest first.</param>
        /// <returns><c>true</c> if the values show a significant trend.</returns>
        private static bool mannKendallTrend(List<DataPoint> lstValues)
        {
            int n = lstValues.Count;
            double[] adValues = new double[n];
            for (int i = 0; i < n; i++)
            {
                // A non-detect becomes double.MinValue, so non-detects tie with one another and
                // sort below every detect.
                adValues[i] = lstValues[i].GetType() == typeof(NonDetect) ? double.MinValue : lstValues[i].ToDouble();
            }
            // S adds the sign of each later value minus each earlier value. For 1, 2, 3 that gives
            // 3, and for 3, 2, 1 it gives -3.
            int iS = 0;
            for (int i = 0; i < n - 1; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    iS += Math.Sign(adValues[j].CompareTo(adValues[i]));
                }
            }
            // The variance without ties is n(n-1)(2n+5)/18. With n = 5 that is 5·4·15/18 = 16.67.
            double dVar = n * (n - 1.0) * (2 * n + 5);
            double[] adSorted = (double[])adValues.Clone();
            Array.Sort(adSorted);
            // Walks the sorted copy in runs of equal values. Each run of t equal values subtracts
            // t(t-1)(2t+5), and a single value subtracts 0.
            for (int i = 0; i < n; )
            {
                int t = 1;
                while (i + t < n && adSorted[i + t] == adSorted[i])
                {
                    t++;
                }
                dVar -= t * (t - 1.0) * (2 * t + 5);
                i += t;
            }
            dVar /= 18;
            // A zero S, or no variance (every value tied), reports no trend and avoids dividing by
            // zero.
            if (iS == 0 || dVar <= 0)
            {
                return false;
            }
            // Z moves S one step toward zero before dividing. Five rising values give S = 10 and Z
            // = 9/4.08 = 2.20, above 1.96, so they show a trend.
            double dZ = (iS - Math.Sign(iS)) / Math.Sqrt(dVar);
            return Math.Abs(dZ) > 1.96;
        }
    }
}
