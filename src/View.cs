/*
 * Keeps the constituent, well and date selections for the open data file in this form's controls,
 * stores and restores them as "view" files, and runs tree commands that check or uncheck
 * constituent/well pairs. initializeView fills every control from the database, and updateView
 * then applies the stored files of Program.currentViewName and reads the selected data again.
 * Handlers use the shared flag bEvents to ignore changes the program makes itself, so several
 * checks lead to one refresh. A tree command goes from mnuTreeView_Click to selectByPair, which
 * reads rule words out of the menu item's name. Before the command runs, saveTempView takes a
 * snapshot, and restoreTempView puts it back if the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing.Printing;

using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace Belrilin
{
    public partial class View : Form
    {
        /// <summary>
        /// Checks or unchecks each tree pair whose current check state differs from bSelect when it
        /// meets the rule named in strMenuChoice (lower-case rule words, then an optional view name
        /// after "view_"). The dataondate, inview and summarytable branches each test the pair
        /// their own way. Every other choice counts the pair's rows in the database and compares a
        /// percentage with fCutoffPercentage. Choices that start with "custom" first ask for a
        /// count N and collect a report of the deselected pairs in Program.genericObject.
        /// </summary>
        void selectByPair(string strMenuChoice, string strDateSQL, bool bSelect, float fCutoffPercentage)
        {
            // These two strings group the report by constituent. For wells W1 and W2 deselected
            // under A, Program.genericObject gets "~~A" and then, once the next constituent or the
            // end is reached, "~W1, W2".
            string strNameOfPreviousConstituentWithDeselectedWells = "";
            string strWellsOfPreviousConstituentDeselected = "";
            // Empty means all matching rows are counted. When the user enters N, the counts use
            // only the N latest rows of each pair, taken from a temporary table.
            string strCustomN = "";

            // mnuTreeView_Click cuts the choice so that it starts after "select_", so a custom
            // command's choice begins with "custom".
            if (strMenuChoice.StartsWith("custom"))
            {
                if (strMenuChoice.StartsWith("custom_userspecifiedn"))
                {
                    // The dialog offers 8 as its default.
                    GetUserString getUserString = new GetUserString("Enter the number of most-recent observations to include for each " + Program.strMP, "OK", "Cancel", "", "8")
                    {
                        bCheckForLegalFileName = false
                    };
                    getUserString.ShowDialog();
                    strCustomN = getUserString.UserString;
                    // A closed or cancelled dialog, or an empty entry, ends the command before any
                    // check changes.
                    if (getUserString.DialogResult == DialogResult.Cancel || strCustomN == "Cancel" || strCustomN == "")
                    {
                        this.treeviewGroup.EndUpdate();
                        this.treeviewGroup.UseWaitCursor = false;
                        return;
                    }
                    int iCustomN = 0;
                    // Only integers from 4 to 20 inclusive are accepted, so "3" or "25" is
                    // rejected. The text is kept as typed in strCustomN, which later goes into the
                    // TOP clause.
                    if (!int.TryParse(strCustomN, out iCustomN) ||
                        iCustomN < 4 || iCustomN > 20)
                    {
                        Util.error("Invalid: must be an integer between 4 and 20"); this.treeviewGroup.EndUpdate();
                        this.treeviewGroup.UseWaitCursor = false;
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                }

                // The report is built up as a string from here on. It replaces whatever
                // Program.genericObject held before.
                Program.genericObject = "";
                Log.log("Constituent/well pairs deselected due to 100% nondetects:", Log.LogPriority.d_alsoBatchLog);
            }

            // Checks pairs by whether they have any rows within a window of days around one date.
            // The branch returns on its own and never reaches the percentage code.
            if (strMenuChoice.Contains("dataondate"))
            {
                int iRange = 0;
                // clbDates is filled oldest first, so the last item gives the latest date as the
                // default.
                string strLastDateInProgram = this.clbDates.Items[this.clbDates.Items.Count - 1].ToString();
                DateTime date = new DateTime();
                TimeSpan timeSpanRange = new TimeSpan();
                GetUserString getStringA = new GetUserString("Please enter a date.  You will then have the option to specify a range around this date.", "OK", "Cancel", "", strLastDateInProgram)
                {
                    bCheckForLegalFileName = false
                };
                getStringA.ShowDialog();
                string strDate = getStringA.UserString;
                if (getStringA.DialogResult == DialogResult.Cancel || strDate == "Cancel" || strDate == "")
                {
                    this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                // The date is parsed with the current culture's rules.
                if (!DateTime.TryParse(strDate, out date))
                {
                    Util.error("Invalid"); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }

                // The default of 0 days restricts the window to the entered day alone.
                GetUserString getStringB = new GetUserString("Enter the number of days before AND after " + date.ToShortDateString() + " to include in this sampling event.", "OK", "Cancel", "", ("0"))
                {
                    bCheckForLegalFileName = false
                };
                getStringB.ShowDialog();
                strDate = getStringB.UserString;
                if (getStringB.DialogResult == DialogResult.Cancel)
                {
                    this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                
                //drop the decimal part if there is one
                if (strDate.Contains(".")) strDate = strDate.Split('.')[0];
                // An empty entry counts as 0 days.
                if (strDate == "") strDate = "0";

                // The same text is parsed twice. The int is used for the range check, and the
                // TimeSpan is used in the date arithmetic. A plain integer string such as "3"
                // parses as a TimeSpan of 3 days.
                if (!int.TryParse(strDate, out iRange))
                {
                    Util.error("Invalid"); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                if (!TimeSpan.TryParse(strDate, out timeSpanRange))
                {
                    Util.error("Invalid"); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                // The allowed range is 0 to 365 days inclusive.
                if (iRange < 0 || iRange > 365)
                {
                    Util.error("Must be between 0 and 365."); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // Only pairs whose check state differs from bSelect are queried, since the others
                // already have the target state. Each such pair opens its own connection.
                foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        if (bSelect != nodeWell.Checked)
                            using (OleDbConnection con7 = new OleDbConnection(Program.dbConnectString))
                            {
                                con7.Open();
                                OleDbCommand cmd = con7.CreateCommand();

                                // Counts the pair's rows from (date - range) to (date + range),
                                // both cut to midnight. For day D with range 2, the query runs
                                // from D-2 to D+2.
                                cmd.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringpoint.name = ? AND data.sampleDate >= ? AND data.sampleDate <= ?";
                                // Constituent nodes read "name (units)". The text before '(' is
                                // trimmed to recover the name stored in the constituent table.
                                cmd.Parameters.AddWithValue("@constituent", nodeConsti.Text.Split('(')[0].Trim());
                                cmd.Parameters.AddWithValue("@well", nodeWell.Text);
                                cmd.Parameters.Add("@from", OleDbType.Date).Value = (date - timeSpanRange).Date;
                                cmd.Parameters.Add("@to", OleDbType.Date).Value = (date + timeSpanRange).Date;
                                // "hasnodata" is not a substring of "hasdata", or the other way
                                // round, so the two choices never overlap.
                                if ((int)cmd.ExecuteScalar() < 1)
                                {
                                    if (strMenuChoice.Contains("hasnodata"))
                                    {
                                        // Selecting a well also checks its constituent, so the
                                        // pair counts as selected in the tree.
                                        nodeWell.Checked = bSelect;
                                        if (bSelect)
                                            nodeConsti.Checked = true;
                                    }
                                }
                                else
                                {
                                    //there is data on that date
                                    if (strMenuChoice.Contains("hasdata"))
                                    {
                                        nodeWell.Checked = bSelect;
                                        if (bSelect)
                                            nodeConsti.Checked = true;
                                    }
                                }
                                con7.Close();
                            }

                // The branch ends the tree update itself and skips every later branch.
                treeviewGroup.EndUpdate();
                this.treeviewGroup.UseWaitCursor = false;
                return;
            }

            // Copies the checks of another stored view's tree (.vi5) onto this tree. The choice
            // picks whether nodes that were checked there ("isselected") or unchecked there
            // ("isnotselected") are set to bSelect.
            if (strMenuChoice.Contains("inview"))
            {
                // A '?' in the choice is read back as a space in the view name.
                string strView = strMenuChoice.Replace('?', ' ');
                strView = strView.Split(new string[] { "view_" }, StringSplitOptions.None)[1];
                strView = Application.StartupPath + @"\util\" + Program.currentDataFile + @"\" + strView + ".vi5";
                
                // If the target view's tree file is not newer than major.m~, its characters may no
                // longer line up with the current nodes, so the user must choose Continue to go
                // on.
                if (File.GetLastWriteTime(strView) <= File.GetLastWriteTime(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\major.m~"))
                if (Util.request("The target View is not current.  It is recommended that you click Cancel, open that View, and then return to this View and complete this operation. Click Continue only if you are certain that wells/constituents have not been added since the target View was saved.", MessageBoxIcon.Information, new string[] { "Cancel", "Continue" }) != "Continue") return;

                // bAllUnchecked records that the question has been asked once.
                // bSelectAllInnerSelectedWells holds the answer, which then applies to every later
                // constituent in this pass.
                bool bAllUnchecked = false;
                bool bSelectAllInnerSelectedWells = false;
                if (File.Exists(strView))
                {
                    // The file holds one character per node, in the order viewFileContents writes:
                    // each constituent, then its wells. The loops below read it in exactly that
                    // order.
                    StreamReader sr = new StreamReader(strView);
                    for (int i = 0; i < treeviewGroup.Nodes.Count; i++)
                    {
                        // StreamReader.Read returns -1 at end of file. Past the end of a short
                        // file, nodes are therefore treated as not '1', that is, as unchecked in
                        // the target view.
                        if (sr.Read() == '1')
                        {
                            // "isnotselected" does not contain "isselected", so only one of the
                            // two tests can match a choice.
                            if (strMenuChoice.Contains("isselected"))
                                treeviewGroup.Nodes[i].Checked = bSelect;
                        } 
                        else
                        {
                            if (strMenuChoice.Contains("isnotselected"))
                                treeviewGroup.Nodes[i].Checked = bSelect;
                        }
                        for (int j = 0; j < treeviewGroup.Nodes[i].Nodes.Count; j++)
                        {
                            if (sr.Read() == '1')
                            {
                                if (strMenuChoice.Contains("isselected"))
                                    treeviewGroup.Nodes[i].Nodes[j].Checked = bSelect;
                            }
                            else
                            {
                                if (strMenuChoice.Contains("isnotselected"))
                                    treeviewGroup.Nodes[i].Nodes[j].Checked = bSelect;
                            }

                            //expand node to serve as visual indicator
                            if (treeviewGroup.Nodes[i].Checked && !treeviewGroup.Nodes[i].Nodes[j].Checked)
                                treeviewGroup.Nodes[i].Expand();

                            //special case
                            if (strMenuChoice.Contains("isnotselected") & bSelect && treeviewGroup.Nodes[i].Nodes[j].Checked)
                                treeviewGroup.Nodes[i].Checked = true;
                        }

                        // A checked constituent with no checked wells is allowed only if the user
                        // agrees. The question is asked once, at the first such constituent.
                        if (treeviewGroup.Nodes[i].Checked)
                        {
                            bool bIsSelected = false;
                            foreach (TreeNode n in treeviewGroup.Nodes[i].Nodes)
                                if (n.Checked) bIsSelected = true;
                            if (!bIsSelected)
                            {
                                if (!bAllUnchecked)
                                {
                                    bAllUnchecked = true;
                                    // Util.request returns the label of the button pressed. An
                                    // empty string is treated like Cancel.
                                    string whatToDo = Util.request("This operation will result in at least one constituent node checked with no " + Program.strMP.ToLower() + "s checked.  In such cases, the program can set all " + Program.strMP.ToLower() + "s to checked if desired.", MessageBoxIcon.Question, new string[] { "Set Checked", "Leave Unchecked", "Cancel" });
                                    if (whatToDo == "" || whatToDo == "Cancel")
                                    {
                                        // On Cancel the reader is closed and the snapshot taken
                                        // before the command is put back.
                                        sr.Close();
                                        treeviewGroup.EndUpdate();
                                        this.treeviewGroup.UseWaitCursor = false;
                                        restoreTempView();
                                        return;
                                    }
                                    if (whatToDo == "Set Checked")
                                        bSelectAllInnerSelectedWells = true;
                                }

                                // "Set Checked" checks every well of each affected constituent.
                                // "Leave Unchecked" leaves those constituents with no wells
                                // checked.
                                if (bSelectAllInnerSelectedWells)
                                    foreach (TreeNode n in treeviewGroup.Nodes[i].Nodes)
                                        n.Checked = true;
                            }
                        }
                    }

                    sr.Close();
                }
                else
                {
                    // When the target view has no stored tree, an error is shown and no check is
                    // changed.
                    Util.errorWithEmailOption("No stored selections for multiple constituents exists for this View.");
                }

                // This branch returns without ending the tree update. When called from
                // mnuTreeView_Click, that method's finally block ends it.
                this.treeviewGroup.UseWaitCursor = false;
                return;
            }

            // st is set only for summarytable choices. The report type is the first enum value
            // whose lower-case name occurs in the choice.
            SummaryTable st = null;
            if (strMenuChoice.Contains("summarytable"))
            {
                foreach (SummaryTable.reportType rt in Enum.GetValues(typeof(SummaryTable.reportType)))
                {
                    if (strMenuChoice.Contains(rt.ToString().ToLower()))
                    {
                        st = new SummaryTable(rt, false, true);
                        break;
                    }
                }
            }

            //determines what to do about selected dates, if either equal .Items.Count or 0, dates changes go untouched with no user interrogation
            string strWhatToDoAboutSelectedDates = null;

            // Every remaining rule shares one connection and one command object. The command's
            // text and parameters are replaced before each query.
            using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
            {
                myConnection.Open();
                OleDbCommand myCommand = myConnection.CreateCommand();

                // As above, only pairs whose state differs from bSelect are considered.
                foreach (TreeNode nodeConsti in this.treeviewGroup.Nodes)
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        if (bSelect != nodeWell.Checked)
                        {
                            if (strMenuChoice.Contains("summarytable"))
                            {
                                if (strMenuChoice.Contains("issignificant"))
                                {
                                    // The summary table decides, for the constituent text and well
                                    // name, whether the pair counts as significant.
                                    if (st.paramWellSignificant(nodeConsti.Text, nodeWell.Text))
                                    {
                                        nodeWell.Checked = bSelect;
                                        if (bSelect)
                                            nodeConsti.Checked = true;
                                    }
                                }
                                else //then not significant is only option
                                {
                                    if (st.paramWellNotSignificant(nodeConsti.Text, nodeWell.Text))
                                    {
                                        nodeWell.Checked = bSelect;
                                        if (bSelect)
                                            nodeConsti.Checked = true;
                                    }
                                }
                            }
                            else
                            {

                                //add multiple VFlags and query criteria if desired
                                string strMoreCriteria = "";
                                List<string> moreCriteriaValues = new List<string>();
                                // Each character of the exclude-flags option adds one "NOT
                                // userFlags LIKE ?" test with the value "%c%". For example, "AB"
                                // excludes rows whose flags contain A or B.
                                if (Program.optionsInUse.tbxExcludeFlags.Text != "")
                                {
                                    // The flags are upper-cased before the tests are built.
                                    string strFlagsToExclude = Program.optionsInUse.tbxExcludeFlags.Text.ToUpper();
                                    for (int i = 0; i < strFlagsToExclude.Length; i++)
                                    {
                                        char ch = strFlagsToExclude[i];
                                        strMoreCriteria += " AND NOT data.userFlags LIKE ?";
                                        moreCriteriaValues.Add("%" + ch.ToString() + "%");
                                    }
                                }

                                // With a leading minus, every flag test (including the one built
                                // for '-') is dropped and the note is logged.
                                if (Program.optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                                {
                                    Log.log("Note that the minus sign in the Exclude data flags field is not implemented here: Exclude flags will be ignored.", Log.LogPriority.f_alsoBatchLogOrDialog);
                                    strMoreCriteria = "";
                                    moreCriteriaValues.Clear();
                                }

                                //if less than all dates are selected and more than 0, make sure there is an instruction as to what to do about this, but don't ask in most-recent mode
                                if (this.clbDates.CheckedItems.Count != this.clbDates.Items.Count && this.clbDates.CheckedItems.Count > 0 && !strMenuChoice.Contains("mostrecent"))
                                {
                                    // The question is asked at most once per command. Its answer
                                    // then applies to every later pair.
                                    if (strWhatToDoAboutSelectedDates == null)  //we need to ask
                                    {
                                        // Resetting the wait cursor is needed because the message
                                        // box may have replaced it.
                                        strWhatToDoAboutSelectedDates = Util.request(("Because not all dates are selected, you have the option of applying this operation just to those dates selected, or to all dates."), MessageBoxIcon.Question, new string[] { "All", "Selected", "Cancel" });
                                        Cursor.Current = Cursors.WaitCursor;
                                    }
                                    // Cancel, or a closed box, restores the snapshot and leaves
                                    // every check as it was before the command.
                                    if (strWhatToDoAboutSelectedDates == "Cancel" || strWhatToDoAboutSelectedDates == "")
                                    {
                                        treeviewGroup.EndUpdate();
                                        this.treeviewGroup.UseWaitCursor = false;
                                        restoreTempView();
                                        return;
                                    }
                                    // "All" adds no date test, so every date is counted.
                                    if (strWhatToDoAboutSelectedDates == "Selected")
                                    {
                                        //check for how many are selected and notselected
                                        string strDSelected = "";
                                        string strDNotSelected = "";
                                        // Dates are written as #...# literals using the text of
                                        // each item up to its first space, which initializeView
                                        // formats as M/d/yyyy.
                                        strDSelected = " AND data.sampledate IN (";
                                        foreach (string item in this.clbDates.CheckedItems)
                                            strDSelected += "#" + item.Split(new char[] { ' ' })[0] + "#,";
                                        strDNotSelected = " AND data.sampledate NOT IN (";
                                        for (int i = 0; i < this.clbDates.Items.Count; i++)
                                            if (!this.clbDates.GetItemChecked(i))
                                                strDNotSelected += "#" + ((string)this.clbDates.Items[i]).Split(new char[] { ' ' })[0] + "#,";
                                        // The shorter of the two lists is used. With 10 dates and
                                        // 8 checked, the NOT IN list names only 2. Because some
                                        // dates are checked and some are not, each list has at
                                        // least one entry and so ends with a comma.
                                        if (strDNotSelected.Length > strDSelected.Length)
                                            strMoreCriteria += strDSelected;
                                        else
                                            strMoreCriteria += strDNotSelected;
                                        // This removes that final comma before the list is closed.
                                        strMoreCriteria = strMoreCriteria.Remove(strMoreCriteria.Length - 1);
                                        strMoreCriteria += ") ";
                                    }
                                }

                                // iN is the pair's total row count. iNDs counts the rows that meet
                                // the detect or non-detect condition.
                                int iN, iNDs;

                                // Without a custom N, both counts cover every matching row.
                                if (strCustomN == "")
                                {
                                    // Parameters are bound by position, so setPairParameters must
                                    // add the constituent, the well, and then the flag values in
                                    // the order the '?' marks appear.
                                    myCommand.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria;
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    iN = (int)myCommand.ExecuteScalar();

                                    //if there's no data there isn't much point
                                    if (iN < 1)
                                        continue;

                                    myCommand.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria;
                                    // "isdetect" counts rows with systemFlags = 0, and every other
                                    // choice counts rows with nonzero flags. "isnondetect" does
                                    // not contain "isdetect".
                                    if (strMenuChoice.Contains("isdetect"))
                                        myCommand.CommandText += " AND data.systemFlags = 0";
                                    else
                                        myCommand.CommandText += " AND data.systemFlags <> 0";
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    iNDs = (int)myCommand.ExecuteScalar();
                                }
                                else
                                {
                                    // The custom path copies the pair's latest N rows into
                                    // temp_result. The drop fails when the table does not exist,
                                    // and that exception is swallowed.
                                    myCommand.Parameters.Clear();
                                    myCommand.CommandText = "DROP TABLE temp_result";
                                    try
                                    {
                                        myCommand.ExecuteNonQuery();
                                    }
                                    catch (Exception) { }

                                    // Rows are ordered by date, newest first, and the first N are
                                    // kept. Only systemFlags is copied because only it is counted
                                    // next.
                                    myCommand.CommandText = "SELECT TOP " + strCustomN + " systemFlags INTO temp_result FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria + " ORDER BY data.sampledate DESC";
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    myCommand.ExecuteNonQuery();

                                    // The count queries on temp_result have no parameters, so the
                                    // pair's parameters are cleared first.
                                    myCommand.Parameters.Clear();
                                    myCommand.CommandText = "SELECT COUNT(*) FROM temp_result";
                                    iN = (int)myCommand.ExecuteScalar();

                                    //if there's no data there isn't much point
                                    if (iN < 1)
                                        continue;

                                    // On this path iNDs always counts nonzero flags, whatever the
                                    // choice.
                                    myCommand.CommandText = "SELECT COUNT(*) FROM temp_result WHERE systemFlags <> 0";
                                    iNDs = (int)myCommand.ExecuteScalar();

                                    Log.log("iTotalNDsOrDetects = " + iNDs.ToString());
                                }

                                // For example, 8 of 8 rows gives 100, which is above the custom
                                // cutoff of 99.99. 7 of 8 gives 87.5, which is not.
                                float fPercentNDOrDetect = 100.0f * iNDs / iN;

                                // strDateSQL comes from mnuTreeView_Click and restricts this count
                                // to the latest date. iRecent counts the rows on that date that
                                // meet the same condition.
                                if (strMenuChoice.Contains("mostrecent"))
                                {
                                    //get number of data on most recent date
                                    myCommand.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strDateSQL + strMoreCriteria;
                                    if (strMenuChoice.Contains("isdetect"))
                                        myCommand.CommandText += " AND data.systemFlags = 0";
                                    else
                                        myCommand.CommandText += " AND data.systemFlags <> 0";
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    int iRecent = (int)myCommand.ExecuteScalar();
                                    
                                    

                                    // "notpreviously" requires every row that meets the condition
                                    // to be on the latest date. With 3 detects, all on the latest
                                    // date, iNDs = iRecent = 3 and the pair is set. With one
                                    // earlier detect, iNDs is 4 and the pair is left alone.
                                    if (strMenuChoice.Contains("notpreviously"))
                                    {
                                        //if all data on most recent date, select it
                                        if (iRecent > 0 && iNDs == iRecent)
                                        {
                                            nodeWell.Checked = bSelect;
                                            if (bSelect) nodeConsti.Checked = true;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise, one row on the latest date that meets the
                                        // condition is enough.
                                        if (iRecent > 0)
                                        {
                                            nodeWell.Checked = bSelect;
                                            if (bSelect) nodeConsti.Checked = true;
                                        }
                                    }
                                }
                                // "greaterthan" tests above the cutoff, and every other choice
                                // tests below it. With a cutoff of 0, as mostrecent commands pass,
                                // no percentage is below 0, so the else branch changes nothing.
                                if (strMenuChoice.Contains("greaterthan"))
                                {

                                    if (fPercentNDOrDetect > fCutoffPercentage)
                                    {
                                        // The report lists only pairs that were fully checked
                                        // (constituent and well) before being deselected.
                                        if (strMenuChoice.StartsWith("custom") && nodeConsti.Checked && nodeWell.Checked)
                                        {
                                            // When a new constituent starts, the wells collected
                                            // for the previous one are flushed. Substring(2) drops
                                            // their leading ", ", and then the new heading is
                                            // added.
                                            if (strNameOfPreviousConstituentWithDeselectedWells != nodeConsti.Text)
                                            {
                                                if (strWellsOfPreviousConstituentDeselected != "") Program.genericObject += "~" + strWellsOfPreviousConstituentDeselected.Substring(2);
                                                Program.genericObject += "~~" + nodeConsti.Text;
                                                strNameOfPreviousConstituentWithDeselectedWells = nodeConsti.Text;
                                                strWellsOfPreviousConstituentDeselected = "";
                                            }
                                            strWellsOfPreviousConstituentDeselected += ", " + nodeWell.Text;
                                        }
                                        nodeWell.Checked = bSelect;
                                        if (bSelect) nodeConsti.Checked = true;
                                    }
                                }
                                else
                                {
                                    if (fPercentNDOrDetect < fCutoffPercentage)
                                    {
                                        nodeWell.Checked = bSelect;
                                        if (bSelect) nodeConsti.Checked = true;
                                    }
                                }

                            }

                        }

                if (myConnection.State == ConnectionState.Open)
                    myConnection.Close();


                // The custom report is finished after the loop. The last constituent's wells are
                // still in the buffer, or, if none were collected, a no-result message is added.
                if (strMenuChoice.StartsWith("custom"))
                {
                    if (strWellsOfPreviousConstituentDeselected != "") Program.genericObject += "~" + strWellsOfPreviousConstituentDeselected.Substring(2);
                    else
                    {
                        Program.genericObject += "~No constituent/well pairs were deselected due to 100% NDs.";
                        bool bSelectedAllWells = true;
                        // The hint is added at most once. It is added when any constituent is
                        // unchecked or has an unchecked well, since pairs that were not checked
                        // are left out of the report.
                        foreach (TreeNode n in treeviewGroup.Nodes)
                        {
                            if (n.Checked)
                            {
                                foreach (TreeNode wellNode in n.Nodes)
                                    if (!wellNode.Checked)
                                    {
                                        bSelectedAllWells = false;
                                        break;
                                    }
                            }
                            else
                            {
                                bSelectedAllWells = false;
                            }
                            if (!bSelectedAllWells)
                            {
                                Program.genericObject += " If this is not the expected result, try selecting all nodes before running this operation.";
                                break;
                            }
                        }


                    }

                    // The print handler reads Program.header, so it is set before the preview is
                    // created.
                    Output output = new Output();
                    // These globals describe the report to the print-preview code that follows.
                    Program.header = "100% Non-Detects";
                    Program.menuItemNameLowerCase = "deselect100ndswithreport";
                    CoolPrintPreviewDialog printPreviewDialog = Util.getCoolPrintPreviewDialog("Belrilin Print Preview", new PrintPageEventHandler(output.printPlainTextReportEventHandler), false, false, false, false);
                    Program.setCurrentOutputWindow(printPreviewDialog);
                    printPreviewDialog.Show();
                    this.treeviewGroup.UseWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Rebinds the command for one pair. OLE DB binds '?' by position, not by name, so the
        /// order here must follow the SQL: constituent, well, then each flag value in the order it
        /// was added. The reused command keeps earlier parameters, so Clear comes first.
        /// </summary>
        private static void setPairParameters(OleDbCommand cmd, string strConstituent, string strWell, List<string> moreCriteriaValues)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@constituent", strConstituent);
            cmd.Parameters.AddWithValue("@well", strWell);
            foreach (string value in moreCriteriaValues)
                cmd.Parameters.AddWithValue("@criterion", value);
        }

        /// <summary>
        /// Sets the check of a group of wells under the same constituent as the selected well.
        /// "_above" covers indexes 0 to Index-1, "_below" covers Index+1 to the end, and any other
        /// name covers every well. With the selected well at index 3 of 6, "_below" sets wells 4
        /// and 5.
        /// </summary>
        private void mnuTreeViewWell_Click(object sender, EventArgs e)
        {
            Log.log("menu tree view well click", Log.LogPriority.b_blankLineBefore);
            Cursor.Current = Cursors.WaitCursor;
            string s = ((ToolStripMenuItem)sender).Name.ToLower();

            // The snapshot is taken before any check changes.
            saveTempView();

            // Names containing "deselect_" uncheck wells. All others check them.
            bool bSel = !s.Contains("deselect_");

            int iStart = 0;
            int iStop = treeviewGroup.SelectedNode.Parent.Nodes.Count;
            if (s.Contains("_above"))
                iStop = treeviewGroup.SelectedNode.Index;
            if (s.Contains("_below"))
                iStart = treeviewGroup.SelectedNode.Index + 1;
            // bEvents stays on here, so treeviewGroup_AfterCheck also checks the constituent when
            // a well is checked.
            for (int i = iStart; i < iStop; i++)
                treeviewGroup.SelectedNode.Parent.Nodes[i].Checked = bSel;

        }

        /// <summary>
        /// Event handlers return at once while this is false: it is cleared while the program itself
        /// changes the selection controls (filling, restoring a view, running a tree command, or a
        /// dialog from another window).
        /// </summary>
        public bool bEvents = true;

        // page state of printTreeViewSelectionsEventHandler; set to 0 before each preview
        private int iRowNo = 0;
        private int iPageNo = 0;

        // true while calculateSummaryStats fills clbObs, whose checks only show the active state
        private bool bFillingObs = false;

        // true while a refresh of the data is queued after a check in one of the lists
        private bool bRefreshPending = false;

        /// <summary>
        /// multConsts is the combo item that switches the screen to the tree. tmpViewName is the
        /// name under which tree-command snapshots are stored; Save View As rejects it and Open
        /// View hides it.
        /// </summary>
        static View()
        {
            multConsts = "- Multiple Constituents: Use Tree Selections -";
            tmpViewName = "~Temporary View~";
        }

        public View()
        {
            InitializeComponent();
            // Mono's first layout of the menu strip keeps some item widths measured before its
            // font was set; laid out again it has its real width (Main checks it against 280).
            menuStrip1.PerformLayout();
        }

        /// <summary>
        /// The splash screen shown by Main stays up until the main window appears.
        /// </summary>
        private void View_Shown(object sender, EventArgs e)
        {
            // Program.ss is cleared so that a later Shown event does not close it again.
            if (Program.ss != null)
            {
                Program.ss.Close();
                Program.ss = null;
            }
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The view is saved without a prompt. saveView returns early when no data file is
            // open.
            saveView();
        }

        /// <summary>
        /// util\&lt;cdf&gt;\&lt;view name&gt;, to which the view file extensions are added.
        /// </summary>
        private static string viewFileRoot(string strViewName)
        {
            return Application.StartupPath + @"\util\" + Program.currentDataFile + @"\" + strViewName;
        }

        /// <summary>
        /// Fills the selection controls for the open data file: the constituent list (multConsts
        /// first, then "name (units)"), every well, every sample date (oldest first) and the tree of
        /// every constituent with every well under it. Everything starts checked; the stored
        /// selections of Program.currentViewName are then applied by updateView.
        /// </summary>
        public void initializeView()
        {
            Log.log("initializeView");
            Cursor.Current = Cursors.WaitCursor;
            // Events are turned off while the controls fill, so adding checked items queues no
            // refreshes. The previous value is restored just before updateView.
            bool bEventsBefore = bEvents;
            bEvents = false;
            MonitoringPoint.setupMPArray(false);
            List<string> alstConstituents = new List<string>();
            List<string> alstDates = new List<string>();
            using (OleDbConnection con = new OleDbConnection(Program.dbConnectString))
            {
                con.Open();
                OleDbCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT name FROM constituent";
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        alstConstituents.Add(r.GetString(0));
                    }
                }
                // Dates are read in sort order and formatted the same way for display, for the
                // view files and for the #date# literals in selectByPair. Rows on the same day at
                // different times format alike, and the check against the last added string keeps
                // one entry per day.
                cmd.CommandText = "SELECT DISTINCT sampledate FROM data ORDER BY sampledate";
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string strDate = r.GetDateTime(0).ToString("M/d/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                        if (alstDates.Count == 0 || alstDates[alstDates.Count - 1] != strDate)
                        {
                            alstDates.Add(strDate);
                        }
                    }
                }
            }
            // Constituents are sorted case-insensitively. The tree and the combo use this order,
            // and the tree's order is what .vi5 files rely on.
            alstConstituents.Sort(StringComparer.OrdinalIgnoreCase);

            cmbxConstituent.Items.Clear();
            clbWells.Items.Clear();
            clbDates.Items.Clear();
            clbDates2.Items.Clear();
            clbObs.Items.Clear();
            treeviewGroup.BeginUpdate();
            treeviewGroup.Nodes.Clear();
            cmbxConstituent.Items.Add(multConsts);
            foreach (string strName in alstConstituents)
            {
                // the same text as DateRanges and backgrnd.lst build for a constituent
                string strText = strName + " (" + Util.getUnits(strName) + ")";
                cmbxConstituent.Items.Add(strText);
                TreeNode nodeConsti = new TreeNode(strText);
                nodeConsti.Checked = true;
                // Every constituent gets a node for every well, named without its gradient.
                foreach (MonitoringPoint mp in MonitoringPoint.ampMPs)
                {
                    TreeNode nodeWell = new TreeNode(mp.strNameNoGradient);
                    nodeWell.Checked = true;
                    nodeConsti.Nodes.Add(nodeWell);
                }
                treeviewGroup.Nodes.Add(nodeConsti);
            }
            treeviewGroup.EndUpdate();
            foreach (object oWell in MonitoringPoint.MPsFormattedForListBox())
            {
                clbWells.Items.Add(oWell, true);
            }
            foreach (string strDate in alstDates)
            {
                clbDates.Items.Add(strDate, true);
                clbDates2.Items.Add(strDate, true);
            }
            // Index 0 is multConsts, so the tree is shown until a stored view picks another
            // constituent. Events are off, so no refresh runs here.
            cmbxConstituent.SelectedIndex = 0;
            // Each data file starts with one date list, unless the view's .vj4 turns the mode on.
            setBackgroundComplianceMode(false);

            // undo what setNoDataFile disabled
            ((ToolStripMenuItem)menuStrip1.Items["analysisToolStripMenuItem"]).Enabled = true;
            ((ToolStripMenuItem)menuStrip1.Items["optionsToolStripMenuItem"]).Enabled = true;
            ((ToolStripMenuItem)menuStrip1.Items["viewToolStripMenuItem"]).Enabled = true;
            cmbxConstituent.Enabled = true;
            rbtnOrigVals.Enabled = true;
            rbtnAltVals.Enabled = true;
            bEvents = bEventsBefore;
            // The stored checks replace the all-checked defaults, and the data is then read once.
            updateView(appendView: false);
        }

        /// <summary>
        /// Applies the stored files of Program.currentViewName to the controls, then reads the
        /// selected data again. With appendView the stored checks are added to the current ones
        /// (nothing is unchecked, and the constituent, value type and date mode stay); without it
        /// they replace them. Items the view does not know (e.g. dates added since) keep their state.
        /// </summary>
        public void updateView(bool appendView)
        {
            // Events are off while the files are applied, so the many check changes queue no
            // refreshes. One refreshData follows explicitly.
            bool bEventsBefore = bEvents;
            bEvents = false;
            applyViewFiles(Program.currentViewName, appendView);
            showSelectionControls();
            bEvents = bEventsBefore;
            refreshData();
            setViewTitle(reset_title: false);
        }

        /// <summary>
        /// Writes the current selections as Program.currentViewName and records it in whatview.txt.
        /// Does nothing while no data file is open.
        /// </summary>
        public void saveView()
        {
            // Both a path and the util folder for the data file are needed, because the view files
            // are written there.
            if (Program.currentMDBFilePath == null || !Directory.Exists(Application.StartupPath + @"\util\" + Program.currentDataFile))
            {
                return;
            }
            writeViewFiles(Program.currentViewName);
            writeWhatView();
        }

        /// <summary>
        /// When the selections differ from the stored view, asks whether to save them. Returns false
        /// when the user cancels. A view that was never stored is saved without asking.
        /// </summary>
        public bool saveViewIfNecessary()
        {
            if (Program.currentMDBFilePath == null)
            {
                return true;
            }
            // With no .vi1 the view has never been stored, so it is written without a prompt.
            if (!File.Exists(viewFileRoot(Program.currentViewName) + ".vi1"))
            {
                saveView();
                return true;
            }
            bool bChanged = false;
            // A file is compared with exactly the text it would be written with, so any change of
            // check, constituent, value type or date mode counts.
            foreach (KeyValuePair<string, string> kv in viewFileContents())
            {
                string strFile = viewFileRoot(Program.currentViewName) + kv.Key;
                if (!File.Exists(strFile) || File.ReadAllText(strFile) != kv.Value)
                {
                    bChanged = true;
                }
            }
            if (!bChanged)
            {
                return true;
            }
            string strAnswer = Util.request("The selections of View '" + Program.currentViewName + "' have changed.  Save them?", MessageBoxIcon.Question, new string[] { "Save", "Don't Save", "Cancel" });
            if (strAnswer == "Save")
            {
                saveView();
            }
            // Closing the box returns "", which is treated like Cancel, so the caller stops.
            return strAnswer == "Save" || strAnswer == "Don't Save";
        }

        /// <summary>
        /// Snapshot of the selections, stored as the view tmpViewName, before a tree command.
        /// </summary>
        public void saveTempView()
        {
            // The snapshot uses the normal view files, so it can be applied with the same code as
            // any view.
            writeViewFiles(tmpViewName);
        }

        /// <summary>
        /// Puts back the selections of the last saveTempView (a cancelled tree command).
        /// </summary>
        public void restoreTempView()
        {
            bool bEventsBefore = bEvents;
            bEvents = false;
            // The snapshot replaces the checks, not adds to them. Unlike updateView, this does not
            // read the data again.
            applyViewFiles(tmpViewName, false);
            showSelectionControls();
            bEvents = bEventsBefore;
        }

        /// <summary>
        /// Window title: product, data file, view and, in demo mode, the days left. reset_title
        /// gives the title for no open data file.
        /// </summary>
        public void setViewTitle(bool reset_title)
        {
            string strTitle = "Belrilin";
            // The title is reset when no truncated data file name is set, as well as on request.
            if (reset_title || Program.currentDataFileTruncated == "")
            {
                strTitle += " - No Data File Selected";
            }
            else
            {
                strTitle += " - " + Program.currentDataFileTruncated + " - " + Program.currentViewName;
            }
            if (Program.strDText != "")
            {
                // A value of "1" gives "1 day left", and any other value gives "days".
                strTitle += "   (Demo: " + Program.strDText + " day" + (Program.strDText == "1" ? "" : "s") + " left)";
            }
            Text = strTitle;
        }

        /// <summary>
        /// After an open: a view stored before the last change of the wells or constituents
        /// (util\&lt;cdf&gt;\major.m~) may no longer fit the tree, so the user is warned.
        /// </summary>
        public void checkViewIsCurrent()
        {
            string strView = viewFileRoot(Program.currentViewName) + ".vi5";
            string strMajor = Application.StartupPath + @"\util\" + Program.currentDataFile + @"\major.m~";
            // Both files must exist. The warning shows when the view's tree file is not newer than
            // major.m~.
            if (File.Exists(strView) && File.Exists(strMajor) && File.GetLastWriteTime(strView) <= File.GetLastWriteTime(strMajor))
            {
                Util.request("View '" + Program.currentViewName + "' was saved before " + Program.strMP.ToLower() + "s or constituents were added to this data file, so its stored tree selections may not line up with the tree.  Please check the selections, then save the View (View->Save View).");
            }
        }

        /// <summary>
        /// Shows the counts of the current selection in lblSummaryStats and its values in clbObs
        /// (checked = active). resort lists the values by date instead of by well.
        /// </summary>
        void calculateSummaryStats(bool resort)
        {
            // bFillingObs lets clbObs_ItemCheck accept the checks set here, which show each
            // value's active state.
            bFillingObs = true;
            clbObs.BeginUpdate();
            clbObs.Items.Clear();
            if (cmbxConstituent.Text == multConsts)
            {
                // In tree mode a pair is counted only when both its constituent and its well are
                // checked. Wells checked under an unchecked constituent are not counted.
                int cConstituents = 0;
                int cPairs = 0;
                foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
                {
                    if (nodeConsti.Checked)
                    {
                        cConstituents++;
                        foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        {
                            if (nodeWell.Checked)
                            {
                                cPairs++;
                            }
                        }
                    }
                }
                lblSummaryStats.Text = cConstituents + " constituent" + (cConstituents == 1 ? "" : "s") + " and " + cPairs + " constituent/" + Program.strMP.ToLower() + " pair" + (cPairs == 1 ? "" : "s") + " selected.";
            }
            else if (Program.viewDataSet != null && Program.gValues != null)
            {
                DataStore dsList = Program.viewDataSet;
                // A copy is sorted by date so that Program.viewDataSet keeps its own order.
                if (resort)
                {
                    dsList = new DataStore();
                    foreach (DataPoint dp in Program.viewDataSet)
                    {
                        dsList.Add(dp);
                    }
                    dsList.sort(DataPointComparer.SortOrder.Date);
                }
                foreach (DataPoint dp in dsList)
                {
                    clbObs.Items.Add(dp.MP.strName + "  " + dp.date.ToString("M/d/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US")) + "  " + dp.ToStringComplete(), dp.active);
                }
                int cNDs = 0;
                int cTraces = 0;
                List<DateTime> alstDates = new List<DateTime>();
                // Counts come from Program.gValues, not from the listed set. Because of the
                // else-if, a Trace is counted as a trace and not also as a non-detect.
                foreach (DataPoint dp in Program.gValues)
                {
                    if (dp is Trace)
                    {
                        cTraces++;
                    }
                    else if (dp is NonDetect)
                    {
                        cNDs++;
                    }
                    // Dates are counted as distinct DateTime values, so two times on one day count
                    // twice.
                    if (!alstDates.Contains(dp.date))
                    {
                        alstDates.Add(dp.date);
                    }
                }
                int cWells = Program.gValues.selectedMPIndices().Count;
                int cInactive = Program.dsInactiveData == null ? 0 : Program.dsInactiveData.Count;
                // For example: "n = 12 (3 non-detects) in 2 wells on 6 dates."
                lblSummaryStats.Text = "n = " + Program.gValues.Count + " (" + cNDs + " non-detect" + (cNDs == 1 ? "" : "s") + (cTraces > 0 ? ", " + cTraces + " trace" : "") + ") in " + cWells + " " + Program.strMP.ToLower() + (cWells == 1 ? "" : "s") + " on " + alstDates.Count + " date" + (alstDates.Count == 1 ? "" : "s") + (cInactive > 0 ? "; " + cInactive + " deselected" : "") + ".";
            }
            else
            {
                lblSummaryStats.Text = "";
            }
            clbObs.EndUpdate();
            bFillingObs = false;
        }

        /// <summary>
        /// The contents of the view files for the current selections, by extension: .vi1 the
        /// constituent, .vi2/.vi3/.vi4 the wells, dates and compliance dates ('1' or '0' then the
        /// item's first word, one line each), .vi5 the tree (one character per node in tree order,
        /// '1' = checked), .vi6 alternate values, .vj4 the background/compliance date mode.
        /// </summary>
        private Dictionary<string, string> viewFileContents()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // The constituent is written as the combo's full text, which applyViewFiles matches
            // against the items.
            dict[".vi1"] = cmbxConstituent.Text + "\r\n";
            dict[".vi2"] = listChecks(clbWells);
            dict[".vi3"] = listChecks(clbDates);
            dict[".vi4"] = listChecks(clbDates2);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
            {
                // Each constituent is written before its wells. applyViewFiles and the inview
                // branch of selectByPair read in this order, so the order must stay the same.
                sb.Append(nodeConsti.Checked ? '1' : '0');
                foreach (TreeNode nodeWell in nodeConsti.Nodes)
                {
                    sb.Append(nodeWell.Checked ? '1' : '0');
                }
            }
            dict[".vi5"] = sb.ToString();
            dict[".vi6"] = (rbtnAltVals.Checked ? "1" : "0") + "\r\n";
            dict[".vj4"] = (mnuDate_backgroundCompliance.Checked ? "1" : "0") + "\r\n";
            return dict;
        }

        private static string listChecks(CheckedListBox clb)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < clb.Items.Count; i++)
            {
                // Each line is '1' or '0' followed by the item's text up to its first space, so "X
                // Y" checked is written as "1X". That first word is what applyListChecks matches
                // on.
                sb.Append(clb.GetItemChecked(i) ? '1' : '0').Append(clb.Items[i].ToString().Split(' ')[0]).Append("\r\n");
            }
            return sb.ToString();
        }

        private void writeViewFiles(string strViewName)
        {
            foreach (KeyValuePair<string, string> kv in viewFileContents())
            {
                // Each extension gets its own file, and an existing file is overwritten.
                File.WriteAllText(viewFileRoot(strViewName) + kv.Key, kv.Value);
            }
        }

        private void writeWhatView()
        {
            // whatview.txt holds only the current view's name.
            File.WriteAllText(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\whatview.txt", Program.currentViewName + "\r\n");
        }

        /// <summary>
        /// Sets the controls from the stored files of a view (see viewFileContents); a view with no
        /// .vi1 leaves them as they are.
        /// </summary>
        private void applyViewFiles(string strViewName, bool appendView)
        {
            string strRoot = viewFileRoot(strViewName);
            // A view is known by its .vi1, so without it no control is touched.
            if (!File.Exists(strRoot + ".vi1"))
            {
                return;
            }
            string[] astrLines = File.ReadAllLines(strRoot + ".vi1");
            // The constituent is restored only when replacing, and only if the combo still has
            // that item.
            if (!appendView && astrLines.Length > 0 && cmbxConstituent.Items.Contains(astrLines[0]))
            {
                cmbxConstituent.SelectedItem = astrLines[0];
            }
            applyListChecks(clbWells, strRoot + ".vi2", appendView);
            applyListChecks(clbDates, strRoot + ".vi3", appendView);
            applyListChecks(clbDates2, strRoot + ".vi4", appendView);
            if (File.Exists(strRoot + ".vi5"))
            {
                string strChecks = File.ReadAllText(strRoot + ".vi5");
                // k walks through the characters in tree order. If the file is shorter than the
                // tree, the remaining nodes keep their state, and extra characters are ignored.
                int k = 0;
                foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
                {
                    if (k < strChecks.Length)
                    {
                        applyCheck(nodeConsti, strChecks[k++] == '1', appendView);
                    }
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                    {
                        if (k < strChecks.Length)
                        {
                            applyCheck(nodeWell, strChecks[k++] == '1', appendView);
                        }
                    }
                }
            }
            // When appending, the value type and the date mode stay as they are.
            if (!appendView && File.Exists(strRoot + ".vi6"))
            {
                bool bAlt = File.ReadAllText(strRoot + ".vi6").StartsWith("1");
                rbtnAltVals.Checked = bAlt;
                rbtnOrigVals.Checked = !bAlt;
            }
            if (!appendView && File.Exists(strRoot + ".vj4"))
            {
                setBackgroundComplianceMode(File.ReadAllText(strRoot + ".vj4").StartsWith("1"));
            }
        }

        private static void applyCheck(TreeNode node, bool bChecked, bool appendView)
        {
            // When appending, only checks are added: a '0' never unchecks a node.
            if (bChecked || !appendView)
            {
                node.Checked = bChecked;
            }
        }

        private static void applyListChecks(CheckedListBox clb, string strFile, bool appendView)
        {
            if (!File.Exists(strFile))
            {
                return;
            }
            Dictionary<string, bool> dictChecks = new Dictionary<string, bool>();
            // Lines are keyed by the text after the flag character. A later duplicate replaces an
            // earlier one, and lines with no name are skipped.
            foreach (string strLine in File.ReadAllLines(strFile))
            {
                if (strLine.Length > 1)
                {
                    dictChecks[strLine.Substring(1)] = strLine[0] == '1';
                }
            }
            for (int i = 0; i < clb.Items.Count; i++)
            {
                bool bChecked;
                // Items are matched by the first word of their text, as listChecks wrote them.
                // Items the file does not name keep their current check.
                if (dictChecks.TryGetValue(clb.Items[i].ToString().Split(' ')[0], out bChecked) && (bChecked || !appendView))
                {
                    clb.SetItemChecked(i, bChecked);
                }
            }
            // Mono may otherwise keep painting the checks of the items before the change
            clb.Invalidate();
        }

        /// <summary>
        /// The tree replaces the well list while multConsts is chosen.
        /// </summary>
        private void showSelectionControls()
        {
            // The well list and the tree share a place on the form, and only one is visible at a
            // time.
            bool bTree = cmbxConstituent.Text == multConsts;
            treeviewGroup.Visible = bTree;
            clbWells.Visible = !bTree;
            lblWells.Text = bTree ? "Constituents and " + Program.strMP + "s" : Program.strMP + "s";
        }

        /// <summary>
        /// Reads the data of the current selection again (readDataFile, getViewInformation) and
        /// shows its counts.
        /// </summary>
        private void refreshData()
        {
            // The flag is cleared before the read, so a check made during it can queue another
            // refresh.
            bRefreshPending = false;
            if (Program.currentMDBFilePath == null)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            Program.viewDataSet = Program.readDataFile();
            Program.getViewInformation();
            calculateSummaryStats(resort: false);
        }

        /// <summary>
        /// Background/compliance mode: clbDates holds the dates used for upgradient wells and
        /// clbDates2, beside it, those for all other wells (readDataFile).
        /// </summary>
        private void setBackgroundComplianceMode(bool bOn)
        {
            mnuDate_backgroundCompliance.Checked = bOn;
            clbDates2.Visible = bOn;
            if (bOn)
            {
                // The well list's width is split between the two date lists with a 4-pixel gap. A
                // width of 200 gives two lists of 98.
                clbDates.Width = (clbWells.Width - 4) / 2;
                clbDates2.SetBounds(clbDates.Right + 4, clbDates.Top, clbWells.Width - clbDates.Width - 4, clbDates.Height);
                lblDates.Text = "Background / Compliance Dates";
                toolTip1.SetToolTip(clbDates, "Background dates (upgradient " + Program.strMP.ToLower() + "s)");
            }
            else
            {
                clbDates.Width = clbWells.Width;
                lblDates.Text = "Dates";
                toolTip1.SetToolTip(clbDates, "Click a row to toggle selection or right-click for options");
            }
        }

        private void mnuDate_backgroundCompliance_Click(object sender, EventArgs e)
        {
            // The menu's checked state is taken as the new mode.
            bool bOn = mnuDate_backgroundCompliance.Checked;
            bool bEventsBefore = bEvents;
            bEvents = false;
            if (bOn)
            {
                // When the mode is turned on, compliance dates start as a copy of the current
                // dates, index by index.
                for (int i = 0; i < clbDates.Items.Count && i < clbDates2.Items.Count; i++)
                {
                    clbDates2.SetItemChecked(i, clbDates.GetItemChecked(i));
                }
            }
            setBackgroundComplianceMode(bOn);
            bEvents = bEventsBefore;
            refreshData();
        }

        private void cmbxConstituent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bEvents)
            {
                return;
            }
            // Choosing multConsts shows the tree, and any other constituent shows the well list.
            showSelectionControls();
            refreshData();
        }

        private void rbtnAltVals_CheckedChanged(object sender, EventArgs e)
        {
            if (!bEvents)
            {
                return;
            }
            refreshData();
        }

        /// <summary>
        /// ItemCheck comes before the check changes, so the data is read again once the event is
        /// over; several checks in a row give one refresh.
        /// </summary>
        private void clbSelection_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // While a refresh is queued, further checks add nothing: the queued refreshData will
            // see all of them.
            if (!bEvents || bRefreshPending)
            {
                return;
            }
            bRefreshPending = true;
            // BeginInvoke runs refreshData after this event returns, when the item's new check is
            // in place.
            BeginInvoke(new MethodInvoker(refreshData));
        }

        private void clbObs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!bFillingObs)
            {
                // The list only displays values. A user's click is undone by keeping the current
                // check.
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// A user's check on a well also checks its constituent; checking a constituent with no
        /// checked wells checks all of them.
        /// </summary>
        private void treeviewGroup_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!bEvents)
            {
                return;
            }
            // Events are turned off so the checks made below do not call this handler again.
            bEvents = false;
            if (e.Node.Parent != null)
            {
                if (e.Node.Checked)
                {
                    // Unchecking a well leaves its constituent checked.
                    e.Node.Parent.Checked = true;
                }
            }
            else if (e.Node.Checked)
            {
                bool bAnyWell = false;
                foreach (TreeNode nodeWell in e.Node.Nodes)
                {
                    bAnyWell |= nodeWell.Checked;
                }
                // A constituent checked with no checked wells gets all of its wells checked. If it
                // already has some checked, they are left as they are.
                if (!bAnyWell)
                {
                    foreach (TreeNode nodeWell in e.Node.Nodes)
                    {
                        nodeWell.Checked = true;
                    }
                }
            }
            // Events are set back to true, which is the only state in which this handler gets past
            // its first test.
            bEvents = true;
            calculateSummaryStats(resort: false);
        }

        private void treeviewGroup_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A click of either button selects the node, so the menus act on the node that was
            // clicked (mnuTreeViewWell_Click uses SelectedNode).
            treeviewGroup.SelectedNode = e.Node;
        }

        /// <summary>
        /// On a well node the well menu opens instead of the tree menu.
        /// </summary>
        private void treeViewMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono's ToolStripItemCollection.Find does not look into submenus, so
            // treeViewMenuStrip_Opened would add every view's items again at each opening; they are
            // removed here and added once there.
            treeViewMenuStrip_Select_Where_Pair_IsSelectedInView.DropDownItems.Clear();
            treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView.DropDownItems.Clear();
            treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView.DropDownItems.Clear();
            treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView.DropDownItems.Clear();
            // The menu acts on the node under the mouse, not on the one selected before.
            TreeNode node = treeviewGroup.GetNodeAt(treeviewGroup.PointToClient(Cursor.Position));
            if (node == null)
            {
                return;
            }
            treeviewGroup.SelectedNode = node;
            if (node.Parent != null)
            {
                // For a well node, the tree menu is cancelled and the well menu opens at the same
                // place.
                e.Cancel = true;
                treeViewWellMenuStrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Runs one tree command, named by the sender's Name (the Text is not used), through
        /// selectByPair. The rule words are matched in lower case; a view name after "view_" keeps
        /// its case, because it names a file.
        /// </summary>
        private void mnuTreeView_Click(object sender, EventArgs e)
        {
            string strName = ((ToolStripMenuItem)sender).Name;
            string strLower = strName.ToLower();
            Log.log("menu tree view click " + strName, Log.LogPriority.b_blankLineBefore);
            // For a name such as "X_DeSelect_IsDetect_GreaterThan", strChoice becomes
            // "x_deselect_isdetect_greaterthan". Text after "view_" keeps its original case.
            int iView = strLower.IndexOf("view_");
            string strChoice = iView < 0 ? strLower : strLower.Substring(0, iView + 5) + strName.Substring(iView + 5);
            // the rule words are looked for before the view name only
            string strRules = iView < 0 ? strLower : strLower.Substring(0, iView);
            // Only the rule words can turn the command into a deselect, so a view whose name
            // contains "deselect" does not.
            bool bSelect = !strRules.Contains("deselect");

            // selectByPair goes back to this snapshot when the user cancels
            saveTempView();
            bool bEventsBefore = bEvents;
            bEvents = false;
            treeviewGroup.BeginUpdate();
            treeviewGroup.UseWaitCursor = true;
            // Holds the index of a date this call unchecks, so the finally block can check it
            // again.
            int iDateLeftOut = -1;
            try
            {
                // "everything" sets every node and returns. The finally block still runs.
                if (strRules.Contains("everything"))
                {
                    foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
                    {
                        nodeConsti.Checked = bSelect;
                        foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        {
                            nodeWell.Checked = bSelect;
                        }
                    }
                    return;
                }
                // the "custom" rules must begin the choice
                strChoice = strChoice.Substring(strChoice.IndexOf("select_") + "select_".Length);
                float fCutoff = 0;
                string strDateSQL = "";
                if (strRules.Contains("excludemostrecent"))
                {
                    // CA preset: pairs with < 10% detects, leaving the latest sampling event out of
                    // the counts by unchecking its date for this call
                    strChoice = strChoice.Replace("excludemostrecent", "");
                    // Once "excludemostrecent" is removed, the choice no longer contains
                    // "mostrecent". selectByPair therefore asks what to do about dates and can
                    // restrict the counts to the dates still checked.
                    fCutoff = 10;
                    int iLast = clbDates.Items.Count - 1;
                    // The latest date is unchecked only if it was checked, so the finally block
                    // re-checks only a date this call changed.
                    if (iLast >= 0 && clbDates.GetItemChecked(iLast))
                    {
                        clbDates.SetItemChecked(iLast, false);
                        iDateLeftOut = iLast;
                    }
                }
                else if (strChoice.StartsWith("custom"))
                {
                    // 100% non-detects: strictly greater than a cutoff just under 100
                    fCutoff = 99.99f;
                }
                else if (strRules.Contains("mostrecent"))
                {
                    // The latest date is the last item of clbDates. Its first word is the M/d/yyyy
                    // text used in the SQL literal.
                    strDateSQL = " AND data.sampledate = #" + clbDates.Items[clbDates.Items.Count - 1].ToString().Split(' ')[0] + "#";
                }
                else if (strRules.Contains("isdetect") || strRules.Contains("isnondetect"))
                {
                    GetUserString getUserString = new GetUserString("Enter the percentage of " + (strRules.Contains("isdetect") ? "detects" : "non-detects") + " (0 to 100).  Pairs with " + (strRules.Contains("greaterthan") ? "more" : "less") + " than this will be " + (bSelect ? "selected" : "deselected") + ".", "OK", "Cancel", "", "50")
                    {
                        bCheckForLegalFileName = false
                    };
                    getUserString.ShowDialog();
                    if (getUserString.DialogResult == DialogResult.Cancel || getUserString.UserString == "")
                    {
                        return;
                    }
                    // The value is parsed with en-US rules after removing "%", so "12.5%" gives
                    // 12.5. Only 0 to 100 inclusive is accepted.
                    if (!float.TryParse(getUserString.UserString.Replace("%", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out fCutoff) || fCutoff < 0 || fCutoff > 100)
                    {
                        Util.error("Invalid: must be a number between 0 and 100");
                        return;
                    }
                }
                selectByPair(strChoice, strDateSQL, bSelect, fCutoff);
            }
            finally
            {
                // Whatever path the command took, the unchecked date is checked again, events
                // return to their earlier state and the counts are shown again.
                if (iDateLeftOut >= 0)
                {
                    clbDates.SetItemChecked(iDateLeftOut, true);
                }
                treeviewGroup.EndUpdate();
                treeviewGroup.UseWaitCursor = false;
                bEvents = bEventsBefore;
                calculateSummaryStats(resort: false);
            }
        }

        /// <summary>
        /// File->Select Data File: closes the open file and opens the chosen .Belrilin or .mdb.
        /// </summary>
        private void mnuFile_SelectData_Click(object sender, EventArgs e)
        {
            Log.log("menu File->Select Data File", Log.LogPriority.b_blankLineBefore);
            // While that window is open the data file is not switched.
            if (Program.printPreview != null && Program.printPreview.Visible)
            {
                Util.error("Cannot switch data file when Stored Print Jobs window is open.");
                return;
            }
            // Cancelling the save prompt leaves the current file open.
            if (!saveViewIfNecessary())
            {
                return;
            }
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.CheckFileExists = true;
            openFileDialog.Title = "Select Data File";
            openFileDialog.Filter = "Belrilin Data Files (*.Belrilin;*.mdb)|*.Belrilin;*.belrilin;*.mdb|All Files (*.*)|*.*";
            // A non-empty strDraft makes the dialog start in the program's data folder.
            if (Program.strDraft != null && Program.strDraft != "")
            {
                openFileDialog.InitialDirectory = Application.StartupPath + "\\data";
            }
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            if (Program.currentMDBFilePath != null)
            {
                // The open file is closed before the new one is opened.
                Program.closeThisFile();
            }
            // An .mdb keeps its in-use name, which openThisFile renames back to the plain one.
            if (!Program.openThisFile(openFileDialog.FileName.ToLower().EndsWith(".mdb") ? openFileDialog.FileName : Util.SetDotBelrilinFileIsInUse(openFileDialog.FileName, false)))
            {
                // If the open fails, the window is put into its no-file state.
                setNoDataFile();
            }
        }

        /// <summary>
        /// Opens the folder holding the data file in the system's file browser; when there is none,
        /// the error is shown and the program goes on.
        /// </summary>
        public void mnuFile_ShowDataFileInFolder_Click(object sender, EventArgs e)
        {
            string strFolder = Util.folderFromFileName(Program.strOriginalFileName);
            try
            {
                System.Diagnostics.Process.Start(strFolder);
            }
            catch (Exception ex)
            {
                Util.error("Unable to open folder " + strFolder + ": " + ex.Message);
            }
        }

        private void mnuFile_Exit_Click(object sender, EventArgs e)
        {
            Program.exit();
        }

        private void mnuScreening_Click(object sender, EventArgs e)
        {
            // The lower-case name is stored globally before the analysis, and screeningAnalysis is
            // also given the same text.
            Program.menuItemNameLowerCase = ((ToolStripMenuItem)sender).Name.ToLower();
            Log.log("menu Analysis->Data Screening " + ((ToolStripMenuItem)sender).Text, Log.LogPriority.b_blankLineBefore);
            screeningAnalysis(((ToolStripMenuItem)sender).Name.ToLower());
        }

        private void mnuOptions_Configure_Click(object sender, EventArgs e)
        {
            Log.log("menu Options->Configure", Log.LogPriority.b_blankLineBefore);
            Program.optionsInUse.ShowDialog();
            // The data is read again after the dialog closes, so options that affect the selection
            // take effect.
            refreshData();
        }

        private void mnuView_DateRanges_Click(object sender, EventArgs e)
        {
            Log.log("menu View->Date Ranges", Log.LogPriority.b_blankLineBefore);
            if (Program.currentMDBFilePath == null)
            {
                return;
            }
            // Reads the data again after the dialog, in the same way as Configure does.
            new DateRanges().ShowDialog();
            refreshData();
        }

        /// <summary>
        /// Prints each checked constituent of the tree followed by its checked wells.
        /// </summary>
        private void mnuView_PrintTreeViewSelections_Click(object sender, EventArgs e)
        {
            Log.log("menu View->Print Tree View Selections", Log.LogPriority.b_blankLineBefore);
            List<string> alstLines = new List<string>();
            foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
            {
                if (nodeConsti.Checked)
                {
                    alstLines.Add(nodeConsti.Text);
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                    {
                        if (nodeWell.Checked)
                        {
                            // Wells are indented 6 spaces under their constituent. Wells of
                            // unchecked constituents are left out.
                            alstLines.Add("      " + nodeWell.Text);
                        }
                    }
                }
            }
            if (alstLines.Count == 0)
            {
                alstLines.Add("No constituents are selected.");
            }
            Program.genericObject = alstLines.ToArray();
            // Paging starts from the first row and page for each new preview.
            iRowNo = iPageNo = 0;
            Util.getCoolPrintPreviewDialog(Program.currentViewName, new PrintPageEventHandler(printTreeViewSelectionsEventHandler), false, false, false, false).Show();
        }

        private void mnuView_SaveView_Click(object sender, EventArgs e)
        {
            Log.log("menu View->Save View", Log.LogPriority.b_blankLineBefore);
            saveView();
        }

        /// <summary>
        /// Stores the current selections under a new name, which becomes the current view.
        /// </summary>
        private void mnuView_SaveViewAs_Click(object sender, EventArgs e)
        {
            Log.log("menu View->Save View As", Log.LogPriority.b_blankLineBefore);
            // bCheckForLegalFileName is set because the name becomes part of file names.
            GetUserString getUserString = new GetUserString("Name of the View that will hold the current selections:", "OK", "Cancel", "", Program.currentViewName)
            {
                bCheckForLegalFileName = true
            };
            getUserString.ShowDialog();
            string strViewName = getUserString.UserString;
            if (getUserString.DialogResult == DialogResult.Cancel || strViewName == "")
            {
                return;
            }
            // The snapshot name is rejected in any letter case.
            if (string.Equals(strViewName, tmpViewName, StringComparison.OrdinalIgnoreCase))
            {
                Util.error("\"" + strViewName + "\" is reserved.  Please choose another name.");
                return;
            }
            // Replacing is asked only for a different name whose .vi1 already exists. Saving under
            // the current name overwrites without asking.
            if (strViewName != Program.currentViewName && File.Exists(viewFileRoot(strViewName) + ".vi1") && Util.request("View '" + strViewName + "' exists.  Replace it?", MessageBoxIcon.Question, new string[] { "Replace", "Cancel" }) != "Replace")
            {
                return;
            }
            // The new name becomes current before saving, so saveView writes its files and records
            // it in whatview.txt.
            Program.currentViewName = strViewName;
            saveView();
            setViewTitle(reset_title: false);
        }

        /// <summary>
        /// Lists the stored views of the data file (each has a .vi1).
        /// </summary>
        private void mnuView_OpenView_DropDownOpening(object sender, EventArgs e)
        {
            mnuView_OpenView.DropDownItems.Clear();
            List<string> alstViews = new List<string>();
            // Every .vi1 in the data file's util folder is one stored view, except the snapshot.
            foreach (string strFile in Directory.GetFiles(Application.StartupPath + @"\util\" + Program.currentDataFile, "*.vi1"))
            {
                string strViewName = Path.GetFileNameWithoutExtension(strFile);
                if (strViewName != tmpViewName)
                {
                    alstViews.Add(strViewName);
                }
            }
            alstViews.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string strViewName in alstViews)
            {
                // '&' is doubled so the menu shows it literally. Tag keeps the real name for the
                // click handler.
                ToolStripMenuItem item = new ToolStripMenuItem(strViewName.Replace("&", "&&"));
                item.Tag = strViewName;
                item.Checked = strViewName == Program.currentViewName;
                item.Click += mnuView_OpenView_Item_Click;
                mnuView_OpenView.DropDownItems.Add(item);
            }
            if (alstViews.Count == 0)
            {
                // With no stored views, the placeholder item is shown instead.
                mnuView_OpenView.DropDownItems.Add(mnuView_OpenView_None);
            }
        }

        private void mnuView_OpenView_Item_Click(object sender, EventArgs e)
        {
            string strViewName = (string)((ToolStripMenuItem)sender).Tag;
            Log.log("menu View->Open View " + strViewName, Log.LogPriority.b_blankLineBefore);
            // The current view's changes are handled before switching. Cancel keeps the current
            // view.
            if (!saveViewIfNecessary())
            {
                return;
            }
            Program.currentViewName = strViewName;
            // The chosen view replaces the current checks. Its name is then recorded as the one in
            // use.
            updateView(appendView: false);
            writeWhatView();
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure to show the help is reported and the program goes on.
                Program.ShowHelp("index.htm");
            }
            catch (Exception ex)
            {
                Util.error("Unable to show the help pages: " + ex.Message);
            }
        }

    }
}
