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
        /// Applies one menu rule to every well node whose checked state differs from bSelect,
        /// setting it to bSelect; a constituent node is checked whenever one of its wells is
        /// checked on. strMenuChoice is matched by substring, so rule words such as "hasdata",
        /// "isdetect" or "mostrecent" may be combined in one menu name.
        /// </summary>
        void selectByPair(string strMenuChoice, string strDateSQL, bool bSelect, float fCutoffPercentage)
        {
            // These two strings group the deselected wells by constituent for the report; a
            // constituent's wells are flushed to Program.genericObject only when the next
            // constituent starts or after the loop ends.
            string strNameOfPreviousConstituentWithDeselectedWells = "";
            string strWellsOfPreviousConstituentDeselected = "";
            string strCustomN = "";

            // Any menu name starting with "custom" collects a report of deselected pairs in
            // Program.genericObject, which is cleared here before the tree is walked.
            if (strMenuChoice.StartsWith("custom"))
            {
                if (strMenuChoice.StartsWith("custom_userspecifiedn"))
                {
                    GetUserString getUserString = new GetUserString("Enter the number of most-recent observations to include for each " + Program.strMP, "OK", "Cancel", "", "8")
                    {
                        bCheckForLegalFileName = false
                    };
                    getUserString.ShowDialog();
                    strCustomN = getUserString.UserString;
                    // Cancel, a "Cancel" string or an empty entry all leave the tree untouched and
                    // end the update started by the caller.
                    if (getUserString.DialogResult == DialogResult.Cancel || strCustomN == "Cancel" || strCustomN == "")
                    {
                        this.treeviewGroup.EndUpdate();
                        this.treeviewGroup.UseWaitCursor = false;
                        return;
                    }
                    int iCustomN = 0;
                    // The value is later pasted into SELECT TOP as text, so only an integer from 4
                    // to 20 is accepted; 3 or 21 stop the operation.
                    if (!int.TryParse(strCustomN, out iCustomN) ||
                        iCustomN < 4 || iCustomN > 20)
                    {
                        Util.error("Invalid: must be an integer between 4 and 20"); this.treeviewGroup.EndUpdate();
                        this.treeviewGroup.UseWaitCursor = false;
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                }

                Program.genericObject = "";
                Log.log("Constituent/well pairs deselected due to 100% nondetects:", Log.LogPriority.d_alsoBatchLog);
            }

            // Date mode counts each pair's rows in a window around one date and returns early, so
            // the non-detect rules below never run for it.
            if (strMenuChoice.Contains("dataondate"))
            {
                int iRange = 0;
                // The last item of the date list is offered as the default, so clbDates must hold
                // at least one item here.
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
                if (!DateTime.TryParse(strDate, out date))
                {
                    Util.error("Invalid"); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }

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
                if (strDate == "") strDate = "0";

                // The same text is parsed twice: as an int for the 0 to 365 check, and as a
                // TimeSpan for the window. A bare integer such as "7" parses as 7 days, so both
                // hold the same count.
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
                if (iRange < 0 || iRange > 365)
                {
                    Util.error("Must be between 0 and 365."); this.treeviewGroup.EndUpdate();
                    this.treeviewGroup.UseWaitCursor = false;
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // Wells already in the target state are skipped, so no query runs for them; each
                // remaining well opens its own connection.
                foreach (TreeNode nodeConsti in treeviewGroup.Nodes)
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        if (bSelect != nodeWell.Checked)
                            using (OleDbConnection con7 = new OleDbConnection(Program.dbConnectString))
                            {
                                con7.Open();
                                OleDbCommand cmd = con7.CreateCommand();

                                cmd.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringpoint.name = ? AND data.sampleDate >= ? AND data.sampleDate <= ?";
                                // Constituent node text can carry a bracketed suffix; only the
                                // part before the first "(" is matched against constituent.name.
                                cmd.Parameters.AddWithValue("@constituent", nodeConsti.Text.Split('(')[0].Trim());
                                cmd.Parameters.AddWithValue("@well", nodeWell.Text);
                                // With date 6/15 and range 3, rows from 6/12 to 6/18 are counted,
                                // both ends included, with times of day dropped.
                                cmd.Parameters.Add("@from", OleDbType.Date).Value = (date - timeSpanRange).Date;
                                cmd.Parameters.Add("@to", OleDbType.Date).Value = (date + timeSpanRange).Date;
                                // No rows in the window matches the "hasnodata" rule; one or more
                                // rows matches "hasdata".
                                if ((int)cmd.ExecuteScalar() < 1)
                                {
                                    if (strMenuChoice.Contains("hasnodata"))
                                    {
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

                treeviewGroup.EndUpdate();
                this.treeviewGroup.UseWaitCursor = false;
                return;
            }

            // The menu name carries the target view name after "view_"; each '?' in it is read as
            // a space to form the stored file name.
            if (strMenuChoice.Contains("inview"))
            {
                string strView = strMenuChoice.Replace('?', ' ');
                strView = strView.Split(new string[] { "view_" }, StringSplitOptions.None)[1];
                strView = Application.StartupPath + @"\util\" + Program.currentDataFile + @"\" + strView + ".vi5";
                
                // A view file not newer than major.m~ may predate wells or constituents added
                // since, so its stored flags could line up with the wrong nodes.
                if (File.GetLastWriteTime(strView) <= File.GetLastWriteTime(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\major.m~"))
                if (Util.request("The target View is not current.  It is recommended that you click Cancel, open that View, and then return to this View and complete this operation. Click Continue only if you are certain that wells/constituents have not been added since the target View was saved.", MessageBoxIcon.Information, new string[] { "Cancel", "Continue" }) != "Continue") return;

                bool bAllUnchecked = false;
                bool bSelectAllInnerSelectedWells = false;
                if (File.Exists(strView))
                {
                    // The file is read one character per node, in tree order: a constituent, then
                    // each of its wells. '1' marks a checked node and any other character an
                    // unchecked one, so the file order must match the current tree exactly.
                    StreamReader sr = new StreamReader(strView);
                    for (int i = 0; i < treeviewGroup.Nodes.Count; i++)
                    {
                        if (sr.Read() == '1')
                        {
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

                        // A constituent left checked with no checked wells triggers one prompt for
                        // the whole run; the reply then applies to every later such constituent.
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
                                    string whatToDo = Util.request("This operation will result in at least one constituent node checked with no " + Program.strMP.ToLower() + "s checked.  In such cases, the program can set all " + Program.strMP.ToLower() + "s to checked if desired.", MessageBoxIcon.Question, new string[] { "Set Checked", "Leave Unchecked", "Cancel" });
                                    // An empty reply is treated as Cancel, and the tree is
                                    // restored from the temporary view saved before the operation
                                    // began.
                                    if (whatToDo == "" || whatToDo == "Cancel")
                                    {
                                        treeviewGroup.EndUpdate();
                                        this.treeviewGroup.UseWaitCursor = false;
                                        restoreTempView();
                                        return;
                                    }
                                    if (whatToDo == "Set Checked")
                                        bSelectAllInnerSelectedWells = true;
                                }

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
                    Util.errorWithEmailOption("No stored selections for multiple constituents exists for this View.");
                }

                this.treeviewGroup.UseWaitCursor = false;
                return;
            }

            SummaryTable st = null;
            if (strMenuChoice.Contains("summarytable"))
            {
                // The first report type whose lowercase name appears in the menu name picks the
                // summary table; st stays null if none matches.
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

            using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
            {
                myConnection.Open();
                OleDbCommand myCommand = myConnection.CreateCommand();

                foreach (TreeNode nodeConsti in this.treeviewGroup.Nodes)
                    foreach (TreeNode nodeWell in nodeConsti.Nodes)
                        if (bSelect != nodeWell.Checked)
                        {
                            // In summary-table mode only the significance test decides; flag, date
                            // and non-detect rules are not applied.
                            if (strMenuChoice.Contains("summarytable"))
                            {
                                if (strMenuChoice.Contains("issignificant"))
                                {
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
                                // Each character in the exclude-flags box adds its own NOT LIKE
                                // clause, so "AB" drops rows whose userFlags contain A or B
                                // anywhere. The values are added in the same order as their
                                // placeholders because OLE DB binds "?" by position.
                                if (Program.optionsInUse.tbxExcludeFlags.Text != "")
                                {
                                    string strFlagsToExclude = Program.optionsInUse.tbxExcludeFlags.Text.ToUpper();
                                    for (int i = 0; i < strFlagsToExclude.Length; i++)
                                    {
                                        char ch = strFlagsToExclude[i];
                                        strMoreCriteria += " AND NOT data.userFlags LIKE ?";
                                        moreCriteriaValues.Add("%" + ch.ToString() + "%");
                                    }
                                }

                                // A leading minus has another meaning in the options; it is not
                                // supported here, so all exclude flags are dropped rather than
                                // applied in part.
                                if (Program.optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                                {
                                    Log.log("Note that the minus sign in the Exclude data flags field is not implemented here: Exclude flags will be ignored.", Log.LogPriority.f_alsoBatchLogOrDialog);
                                    strMoreCriteria = "";
                                    moreCriteriaValues.Clear();
                                }

                                //if less than all dates are selected and more than 0, make sure there is an instruction as to what to do about this, but don't ask in most-recent mode
                                if (this.clbDates.CheckedItems.Count != this.clbDates.Items.Count && this.clbDates.CheckedItems.Count > 0 && !strMenuChoice.Contains("mostrecent"))
                                {
                                    if (strWhatToDoAboutSelectedDates == null)  //we need to ask
                                    {
                                        strWhatToDoAboutSelectedDates = Util.request(("Because not all dates are selected, you have the option of applying this operation just to those dates selected, or to all dates."), MessageBoxIcon.Question, new string[] { "All", "Selected", "Cancel" });
                                        Cursor.Current = Cursors.WaitCursor;
                                    }
                                    if (strWhatToDoAboutSelectedDates == "Cancel" || strWhatToDoAboutSelectedDates == "")
                                    {
                                        treeviewGroup.EndUpdate();
                                        this.treeviewGroup.UseWaitCursor = false;
                                        restoreTempView();
                                        return;
                                    }
                                    if (strWhatToDoAboutSelectedDates == "Selected")
                                    {
                                        //check for how many are selected and notselected
                                        string strDSelected = "";
                                        string strDNotSelected = "";
                                        // Whichever list is shorter is used: IN with the checked
                                        // dates or NOT IN with the unchecked ones. Each item
                                        // contributes the text before its first space, wrapped in
                                        // # date delimiters.
                                        strDSelected = " AND data.sampledate IN (";
                                        foreach (string item in this.clbDates.CheckedItems)
                                            strDSelected += "#" + item.Split(new char[] { ' ' })[0] + "#,";
                                        strDNotSelected = " AND data.sampledate NOT IN (";
                                        for (int i = 0; i < this.clbDates.Items.Count; i++)
                                            if (!this.clbDates.GetItemChecked(i))
                                                strDNotSelected += "#" + ((string)this.clbDates.Items[i]).Split(new char[] { ' ' })[0] + "#,";
                                        if (strDNotSelected.Length > strDSelected.Length)
                                            strMoreCriteria += strDSelected;
                                        else
                                            strMoreCriteria += strDNotSelected;
                                        // This strips the trailing comma left by the last date
                                        // before the list is closed.
                                        strMoreCriteria = strMoreCriteria.Remove(strMoreCriteria.Length - 1);
                                        strMoreCriteria += ") ";
                                    }
                                }

                                int iN, iNDs;

                                // Without a custom N, every matching row for the pair counts; with
                                // one, only the N newest rows do.
                                if (strCustomN == "")
                                {
                                    myCommand.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria;
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    iN = (int)myCommand.ExecuteScalar();

                                    //if there's no data there isn't much point
                                    if (iN < 1)
                                        continue;

                                    myCommand.CommandText = "SELECT COUNT(*) FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria;
                                    // systemFlags = 0 marks a detect and any other value a
                                    // non-detect, so iNDs holds detects or non-detects depending
                                    // on the menu rule.
                                    if (strMenuChoice.Contains("isdetect"))
                                        myCommand.CommandText += " AND data.systemFlags = 0";
                                    else
                                        myCommand.CommandText += " AND data.systemFlags <> 0";
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    iNDs = (int)myCommand.ExecuteScalar();
                                }
                                else
                                {
                                    // The command is reused across pairs, so parameters from the
                                    // previous query are cleared first.
                                    myCommand.Parameters.Clear();
                                    myCommand.CommandText = "DROP TABLE temp_result";
                                    // The drop fails when temp_result does not exist yet, as on
                                    // the first pair, and that failure is ignored on purpose.
                                    try
                                    {
                                        myCommand.ExecuteNonQuery();
                                    }
                                    catch (Exception) { }

                                    // Only the newest N rows by sample date go into temp_result; a
                                    // pair with fewer rows keeps all it has.
                                    myCommand.CommandText = "SELECT TOP " + strCustomN + " systemFlags INTO temp_result FROM data, constituent, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituent.constituentid = data.constituentid AND constituent.name = ? AND monitoringPoint.name = ?" + strMoreCriteria + " ORDER BY data.sampledate DESC";
                                    setPairParameters(myCommand, nodeConsti.Text.Split('(')[0].Trim(), nodeWell.Text, moreCriteriaValues);
                                    myCommand.ExecuteNonQuery();

                                    myCommand.Parameters.Clear();
                                    myCommand.CommandText = "SELECT COUNT(*) FROM temp_result";
                                    iN = (int)myCommand.ExecuteScalar();

                                    //if there's no data there isn't much point
                                    if (iN < 1)
                                        continue;

                                    // This counts non-detects only, whatever the menu rule, unlike
                                    // the detect/non-detect switch in the other branch.
                                    myCommand.CommandText = "SELECT COUNT(*) FROM temp_result WHERE systemFlags <> 0";
                                    iNDs = (int)myCommand.ExecuteScalar();

                                    Log.log("iTotalNDsOrDetects = " + iNDs.ToString());
                                }

                                // For example, 3 non-detects out of 8 rows gives 37.5; the float
                                // product avoids integer division.
                                float fPercentNDOrDetect = 100.0f * iNDs / iN;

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
                                        if (iRecent > 0)
                                        {
                                            nodeWell.Checked = bSelect;
                                            if (bSelect) nodeConsti.Checked = true;
                                        }
                                    }
                                }
                                if (strMenuChoice.Contains("greaterthan"))
                                {

                                    // The test is strictly greater, so with a 100 cutoff a pair at
                                    // exactly 100 percent is not changed; the "else" rule is
                                    // strictly less.
                                    if (fPercentNDOrDetect > fCutoffPercentage)
                                    {
                                        // Only wells that were checked under a checked constituent
                                        // are reported, because only those are actually
                                        // deselected.
                                        if (strMenuChoice.StartsWith("custom") && nodeConsti.Checked && nodeWell.Checked)
                                        {
                                            if (strNameOfPreviousConstituentWithDeselectedWells != nodeConsti.Text)
                                            {
                                                // Substring(2) drops the leading ", " from the well
                                                // list. In the report text "~~" begins a constituent
                                                // and a single "~" begins its wells.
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


                // This flushes the wells of the last constituent, which the loop never flushes
                // itself.
                if (strMenuChoice.StartsWith("custom"))
                {
                    if (strWellsOfPreviousConstituentDeselected != "") Program.genericObject += "~" + strWellsOfPreviousConstituentDeselected.Substring(2);
                    else
                    {
                        Program.genericObject += "~No constituent/well pairs were deselected due to 100% NDs.";
                        bool bSelectedAllWells = true;
                        // The hint is added only when some constituent or well was unchecked
                        // beforehand, since those pairs were never tested.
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

                    // Program.header and the menu name are set as globals before the preview is
                    // created, which suggests the print handler reads them rather than taking them
                    // as arguments.
                    Output output = new Output();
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
        /// Parameters must follow the order of the "?" placeholders: constituent, well, then each
        /// flag pattern. The names given here are not used for binding.
        /// </summary>
        private static void setPairParameters(OleDbCommand cmd, string strConstituent, string strWell, List<string> moreCriteriaValues)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@constituent", strConstituent);
            cmd.Parameters.AddWithValue("@well", strWell);
            foreach (string value in moreCriteriaValues)
                cmd.Parameters.AddWithValue("@criterion", value);
        }

        private void mnuTreeViewWell_Click(object sender, EventArgs e)
        {
            Log.log("menu tree view well click", Log.LogPriority.b_blankLineBefore);
            Cursor.Current = Cursors.WaitCursor;
            string s = ((ToolStripMenuItem)sender).Name.ToLower();

            saveTempView();

            // Menu names with "deselect_" uncheck; all others check.
            bool bSel = !s.Contains("deselect_");

            int iStart = 0;
            // "_above" covers siblings before the selected well and "_below" covers those after
            // it; neither includes the selected well itself. Without either, all siblings are set.
            // A selected node with no parent would fail here.
            int iStop = treeviewGroup.SelectedNode.Parent.Nodes.Count;
            if (s.Contains("_above"))
                iStop = treeviewGroup.SelectedNode.Index;
            if (s.Contains("_below"))
                iStart = treeviewGroup.SelectedNode.Index + 1;
            for (int i = iStart; i < iStop; i++)
                treeviewGroup.SelectedNode.Parent.Nodes[i].Checked = bSel;

        }

    }
}
