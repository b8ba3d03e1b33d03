using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using GemBoxInterop;
using Microsoft.VisualBasic;
using DateHlpDay;
using Helpers;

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
        /// Handles the Click event of the btnSetOverall control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSetOverall_Click(object sender, EventArgs e)
        {
            // A node already carrying an overall range means the user has used this feature
            // before, so the warning below is shown only when no pair has one yet.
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

            if (this.cmbxStartDate.Text != "[Remove]" && !overallAlreadySet)
            {
                if (Util.request("WARNING: this functionality is frequently misunderstood. 'Overall' date ranges restrict your data in all cases, and are less commonly used. For intrawell background use Background date ranges.", MessageBoxIcon.Exclamation, "Cancel", "Continue") != "Continue")
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            string strEndDate;
            if (this.cmbxEndDate.Text == "")
            {
                Util.error("You must select an End Date.");
                return;
            }
            strEndDate = cmbxEndDate.Text;
            if (strEndDate == "[Most Recent]")
            {
                // [Most Recent] is stored as the far-future date 12/31/2099. The print summary
                // turns that date back into [Most Recent].
                strEndDate = "12/31/2099";
            }

            // [Unchanged] takes the old start or end from each node's existing overall range, so
            // every checked node must already have one.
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

            // [Remove] in either box strips the overall range from every checked node instead of
            // setting one.
            bool remove = this.cmbxStartDate.Text == "[Remove]" || strEndDate == "[Remove]";

            if (!remove)
            {
                if (strEndDate != "[Unchanged]" && this.cmbxStartDate.Text != "[Unchanged]")
                {
                    // Equal start and end dates are rejected as well as reversed ones.
                    if (DateTime.Parse(strEndDate) <= DateTime.Parse(cmbxStartDate.Text))
                    {
                        Util.error("Start date must be earlier than end date.");
                        return;
                    }
                }
            }

            // The tree is snapshotted to the temp file before any node text changes, so the Cancel
            // branch below can restore it.
            save(strTempFileName);
            treeviewGroup.BeginUpdate();
            int intLineCount = 0;
            bool overallUsed = false;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Nodes marked DELETED are never altered or counted.
                    if (!tn.Text.StartsWith("DELETED ") && tn.Text != "DELETED")
                    {
                        // The original text is kept so [Unchanged] can take the old overall start
                        // or end from it, and so a changed node can be detected for the
                        // modified-pair count.
                        string oldText = (string)tn.Text.Clone();
                        if (tn.Checked)
                        {
                            // Any existing overall range is stripped first. When it follows a
                            // background range, the text is cut from ", overall:" to the end.
                            if (tn.Text.Contains(", overall:"))
                            {
                                tn.Text = tn.Text.Remove(tn.Text.IndexOf(", overall:"));
                            }
                            // When the overall range comes before a comma, only " overall:...," is
                            // cut so the rest stays. When it is the only range, the text is cut to
                            // the end.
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
                                    // The background range is the first "a-b" pair in the node
                                    // text; its start must not precede the new overall start, or
                                    // the user is asked whether to go on.
                                    if (this.cmbxStartDate.Text != "[Unchanged]" && DateTime.Parse(extractDateRange(tn.Text, true).Split('-')[0]) < DateTime.Parse(cmbxStartDate.Text))
                                    {
                                        if (Util.request(tnC.Text + " " + tn.Text + " has a background start date prior to the overall start date you are attempting to set.  Background should be part of the overall date range.", MessageBoxIcon.Exclamation, "Stop", "Continue") != "Continue")
                                        {
                                            treeviewGroup.EndUpdate();
                                            return;
                                        }
                                    }
                                    if (strEndDate != "[Unchanged]" && DateTime.Parse(extractDateRange(tn.Text, true).Split('-')[1].Replace(",", "")) > DateTime.Parse(strEndDate))
                                    {
                                        if (Util.request(tnC.Text + " " + tn.Text + " has a background end date after the overall start date you are attempting to set.  Background should be part of the overall date range.", MessageBoxIcon.Exclamation, "Stop", "Continue") != "Continue")
                                        {
                                            treeviewGroup.EndUpdate();
                                            return;
                                        }
                                    }
                                    // With a background range present the overall range is
                                    // appended after a comma; without one it follows a plain
                                    // space. The removal steps above rely on exactly these two
                                    // forms.
                                    tn.Text += ", overall:" + (this.cmbxStartDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[0] : cmbxStartDate.Text) + "-" + (this.cmbxEndDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[1] : strEndDate);
                                }
                                else
                                {
                                    tn.Text += " overall:" + (this.cmbxStartDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[0] : cmbxStartDate.Text) + "-" + (this.cmbxEndDate.Text == "[Unchanged]" ? extractDateRange(oldText, false).Split('-')[1] : strEndDate);
                                }
                            }
                        }
                        // Only nodes whose text actually changed are counted. Removing a range
                        // from a node that had none does not count.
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

            setLblStatus();
            if (Util.request(intLineCount.ToString() + " constituent/" + Program.strMP.ToLower () + " pairs modified." + (overallUsed ? Environment.NewLine + Environment.NewLine + "IMPORTANT: Data outside of Overall date ranges will be deselected in all Views! (This is unlike Background date ranges, which only apply to intrawell analyses and are confirmed before each use.)" : ""), System.Windows.Forms.MessageBoxIcon.Information, "OK", "Cancel") != "OK")
            {
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    foreach (TreeNode tn in tnC.Nodes)
                    {
                        // Cancel rolls back: every node is first stripped to its bare name, the
                        // first space-separated word, and then the snapshot written to the temp
                        // file before editing is read back, restoring each node's full text.
                        tn.Text = tn.Text.Split(' ')[0];
                    }
                }
                readSavedDateRanges(strTempFileName);
                return;
            }
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Sets the LBL status.
        /// </summary>
        private void setLblStatus()
        {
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
            // Save As and Print need at least one range, while Other stays enabled regardless.
            // Setting ranges needs at least one checked pair.
            btnOther.Enabled = (intOverallCount + intBGCount) > 0;
            btnSaveAs.Enabled = btnOther.Enabled;
            btnPrint.Enabled = btnOther.Enabled;
            btnSetBackground.Enabled = intCheckCount > 0;
            btnSetOverall.Enabled = btnSetBackground.Enabled;
            btnOther.Enabled = true;
            bool ranges = intBGCount > 0 || intOverallCount > 0;
            ToolStripMenuItem otherMenuStrip_RemoveTrends = (ToolStripMenuItem)otherMenuStrip.Items["otherMenuStrip_RemoveTrends"];
            otherMenuStrip_RemoveTrends.Enabled = ranges;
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
            // With no data folder for the current data file there is nowhere to save, so closing
            // skips the prompt.
            if (!Directory.Exists(Application.StartupPath + "\\util\\" + Program.currentDataFile))
            {
                return;
            }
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
            // Saving to the real file also marks the data set as having minor changes, which
            // temp-file snapshots do not.
            DB.writeFileIndicatingMinorChanges();

            save(strDateRangesFileName);
        }

        /// <summary>
        /// Saves the specified fn.
        /// </summary>
        /// <param name="fn">The fn.</param>
        private void save(string fn)
        {
            // A node with a space in its text carries a range, since bare nodes hold only a name.
            // When no node has one, the file just written is deleted rather than left empty.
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
                        if (tn.Text.Contains(" "))
                        {
                            UseableDateRangesFound = true;
                        }
                    }
                }
                sw.WriteLine("");
                sw.Close();
                if (!UseableDateRangesFound)
                {
                    Log.log("No date ranges set.");
                    File.Delete(fn);
                }
            }
            catch (Exception oex)
            {
                Util.errorWithEmailOption("Error saving settings.  " + oex.ToString());
            }

            try
            {
                sw = new StreamWriter(strBGChecksFileName);
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    // Checked states file: a "$" prefix marks a checked constituent, and only
                    // checked pairs are listed under it, indented by one space.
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
            treeviewGroup.UseWaitCursor = true;

            // Check states are restored before range texts. Ranges are matched by the first word
            // of the node text, which must still be the bare name at this point.
            readSavedCheckStates();

            readSavedDateRanges(strDateRangesFileName);

            btnSave.Enabled = false;
            setLblStatus();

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
                sr = new StreamReader(strBGChecksFileName);
            }
            catch (Exception)
            {
                Log.log("strBGChecksFile not found");
                return;
            }
            treeviewGroup.BeginUpdate();
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                // All checks are cleared first, so pairs missing from the file end up unchecked.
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
                if (strWork[0] == ' ')
                {
                    // Only the first word is kept, so check lines match pairs whatever ranges
                    // follow in their text.
                    currMP = strWork.Substring(1).Split(' ')[0].ToLower ();
                }
                else
                {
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
                    if (tnC.Text.ToLower() == currAnalyte)
                    {
                        foreach (TreeNode tn in tnC.Nodes)
                        {
                            if (tn.Text.Split(' ')[0].ToLower() == currMP)
                            {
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
            if (!File.Exists(fn))
            {
                return;
            }
            string currMP = "";
            string currConst = "";
            string currConstActual = "";
            StreamReader sr = new StreamReader(fn);

            treeviewGroup.BeginUpdate();
            // The date range file holds one line per constituent (it contains "(" for units)
            // followed by indented lines of the form "mp background:a-b, overall:c-d". A blank
            // line also resets the current constituent, so lines after the trailing blank match
            // nothing.
            while (!sr.EndOfStream)
            {
                string strWork = sr.ReadLine();
                if (strWork == "" || strWork.Contains("("))
                {
                    currConst = strWork.Split('(')[0].ToLower();
                    continue;
                }
                if (strWork[0] == ' ')
                {
                    currMP = strWork.Substring(1);
                }
                else
                {
                    currMP = strWork;
                }
                // Pairs are matched by the first word only, so the saved line replaces the whole
                // node text, ranges included.
                currConstActual = currMP.Split(' ')[0].ToLower();

                //apply what you got
                foreach (TreeNode tnC in treeviewGroup.Nodes)
                {
                    if (tnC.Text.Split('(')[0].ToLower() == currConst)
                    {
                        foreach (TreeNode tn in tnC.Nodes)
                        {
                            if (tn.Text.Split(' ')[0].ToLower() == currConstActual)
                            {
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
        /// Handles the Opened event of the otherMenuStrip control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void otherMenuStrip_Opened(object sender, EventArgs e)
        {
            ToolStripMenuItem submenu;
            string[] files = Directory.GetFiles(Application.StartupPath + "\\util\\" + Program.currentDataFile, "*.vi1");
            for (int i = 0; i < files.Length; i++)
            {
                // Removes the extension and the folder, so each *.vi1 file gives one view name.
                files[i] = files[i].Remove(files[i].LastIndexOf('.')).Substring(files[i].LastIndexOf('\\') + 1);  //remove last extension and directory
                if (files[i] == View.tmpViewName)
                {
                    continue;
                }
                // Spaces become "?" in item names. Views that already have menu items are skipped,
                // so reopening the menu adds no duplicates.
                string viewName = files[i].Replace(' ', '?');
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
                        // Report types with no rows get no menu item. Once one is added, the
                        // placeholder item saying no summary tables exist is removed.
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
                        submenu = new ToolStripMenuItem(Util.expand(rT.ToString()));
                        submenu.Click += new EventHandler(mnuTreeView_Click);
                        submenu.Name = "otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable_" + rT.ToString();
                        otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.DropDownItems.Add(submenu);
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

            try
            {
                // Returns "" when the file is missing, the constituent is not found, the pair has
                // no range, or anything throws.
                if (!fileExists(fn))
                {
                    return "";
                }
                // Constituent header lines include units, such as "name (units)", so the units are
                // appended before matching.
                if (!pConst.Contains(" ("))
                {
                    pConst = pConst + " (" + Util.getUnits(pConst) + ")";
                }
                string line = "";
                
                StreamReader sr = new StreamReader(fn);

                pConst = pConst.ToLower();
                pMP = pMP.ToLower();

                // Skips lines until the constituent header is read. If the stream is at its end
                // here, even a header on the last line is treated as not found.
                do
                {
                    
                } while (!sr.EndOfStream && sr.ReadLine().ToLower() != pConst);

                if (sr.EndOfStream)
                {
                    sr.Close();
                    return "";
                }
                do
                {
                    line = sr.ReadLine().ToLower();

                    if (line != "" && line[0] == ' ')
                    {
                        line = line.Substring(1);
                    }
                } while (!sr.EndOfStream && (!line.Contains(" (") && (!line.StartsWith(pMP + " ") || (!line.Contains("background:") && !line.Contains("overall:")))));

                sr.Close();

                if (line.Contains(" ("))
                {
                    return "";
                }
                // The second word must be a date range holding "-". Otherwise the line is logged
                // and ignored.
                if (!line.Split(' ')[1].Contains("-"))
                {
                    Log.log("format error in date ranges file; not using line " + line);
                    return "";
                }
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
            Program.genericObject = new ArrayList();
            bool notAllTheSame = false;
            bool Set = false;
            bool ConstituentsUnchecked = false;
            foreach (TreeNode tnC in treeviewGroup.Nodes)
            {
                foreach (TreeNode tn in tnC.Nodes)
                {
                    // Unchecked pairs with ranges prompt the choice of including them; Cancel or
                    // closing the prompt stops printing.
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
                    if (Mixed)
                    {
                        ((ArrayList)Program.genericObject).Add(tnC.Text.Replace("12/31/2099", "[Most Recent]"));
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
            Util.getCoolPrintPreviewDialog("Belrilin Print Preview", printEventHandler, false, false, false, false).ShowDialog();
        }
    }
}
