/*
 * Builds a Data Screening text report for the constituents and wells checked in the current view's
 * group tree, then opens a print preview of it. The menu item text picks one of five paths:
 * California non-statistical screening, the double quantification rule, a Total VOC time-series
 * chart, values beyond limits stored in the database, or a plain listing of detects. Every path
 * except the chart loads one checked constituent at a time. It sets the Constituent combo text and
 * the clbWells checks, then calls Program.readDataFile and Program.getViewInformation, and scans
 * the resulting data for lines to append to the ArrayList in Program.genericObject. A blank copy
 * of the group tree gets its nodes checked wherever a result is found, and is handed back through
 * Program.genericObject2. The page handler draws lines from Program.genericObject read as a string
 * array, keeping its place across pages in iRowNo and iPageNo, which both methods reset to zero.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using ClosedXML.Excel;
using System.Data;
using GraphicsServer.GSNet.Charting;
using GraphicsServer.GSNet;

namespace Belrilin
{
    public partial class View : System.Windows.Forms.Form
    {
		/// <summary>
		/// Text of the first Constituent drop-down entry, quoted to the user when the group tree is
		/// hidden and screening cannot run.
		/// </summary>
		public static string multConsts;



		/// <summary>
		/// Handles Screening Analysis report requests.  Selections in all or first view window are used to create
		/// list of results.
		/// </summary>
		/// <param name="strMenuItemLowerCase"></param>
        private void screeningAnalysis(string strMenuItemLowerCase)
        {
			// With no data file open, the file-selection handler is run first, and the check is
			// repeated below because the user may still leave it unset.
			if (Program.currentMDBFilePath == null) // shouldn't happen
				mnuFile_SelectData_Click(null, null);

			if (Program.currentMDBFilePath == null) return; // shouldn't happen: to run statistics a data file must be opened


			// The screening paths read their selections only from treeviewGroup's check boxes, so
			// the report cannot run while that tree is hidden.
			if (!treeviewGroup.Visible)
			{
				Util.request("To run Screening reports you must select '" + View.multConsts  + "', the first item in the Constituent drop-down list.");
				return;
			}

			// The prompt only appears when overall date ranges exist, and any answer other than
			// "Continue" stops the report.
			if (DateRanges.overallDateRangesExist(DateRanges.strDateRangesFileName) && Util.request("Note that Data Screening reports operate on a single consistent range of dates (otherwise it could become difficult to indicate which data were screened) and so ranges set in the Date Ranges window do not apply.  If this is a problem for you please contact us.", MessageBoxIcon.Asterisk, new string[] { "Continue", "Cancel" }) != "Continue")
				return;

			// setup
			Program.header = "Data Screening";
			// iRowNo and iPageNo are the page handler's position in the report, so a new report
			// must start them at zero.
			iRowNo = iPageNo = 0;
			// Each path below appends plain report lines to this list, in the order they will be
			// printed.
			Program.genericObject = new System.Collections.ArrayList();
            // tv copies the constituent and well nodes of treeviewGroup in the same order, so
            // later code can check tv.Nodes[constituent].Nodes[well] by the source tree's indexes.
            System.Windows.Forms.TreeView tv = new System.Windows.Forms.TreeView(); // we create this object to be returned (via genericObject2) so corresponding objects on Main window can be checked
            foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes)
            {
                System.Windows.Forms.TreeNode tn = new System.Windows.Forms.TreeNode(nUpper.Text);
                foreach (System.Windows.Forms.TreeNode nLower in nUpper.Nodes)
                {
                    System.Windows.Forms.TreeNode tnChild = new System.Windows.Forms.TreeNode(nLower.Text)
                    {
                        Checked = false
                    };
                    tn.Nodes.Add(tnChild);
                }
                tn.Checked = false;
                tv.Nodes.Add(tn);
}




			// because this is complicated, we compact things to improve readability
			int cConstChecked = 0;
			// These counts come from the first checked constituent that has any checked well. For
			// example, with A checked but no wells, and B checked with wells 0 and 3,
			// cWellsChecked ends at 2 and iCheckedWell at 3.
			int cWellsChecked = 0;
			int iCheckedWell = -1; // tree index (= clbWells index) of a counted well, for the single-well subtitle
			foreach (System.Windows.Forms.TreeNode n in Program.vwCurrentView.treeviewGroup.Nodes)
				if (n.Checked)
				{
					foreach (System.Windows.Forms.TreeNode n2 in n.Nodes)
						if (n2.Checked)
						{
							cWellsChecked++;
							iCheckedWell = n2.Index;
						}
					if (cWellsChecked > 0)
						break;
				}

			// count the checked constituents, and note whether their counts of checked wells differ
			bool bSimilarWells = true;
			// bSimilarWells turns false when any checked constituent has a nonzero count of
			// checked wells that differs from cWellsChecked. For example, B with 2 and C with 1
			// gives false. Constituents with no checked wells leave it unchanged.
			foreach (System.Windows.Forms.TreeNode n in Program.vwCurrentView.treeviewGroup.Nodes) // for all the consts...
				if (n.Checked) // if this one is checked...
				{
					cConstChecked++; // ...count it
					int cWellsHereChecked = 0; // and count how many it has checked...
					foreach (System.Windows.Forms.TreeNode n2 in n.Nodes) // for each of its wells...
						if (n2.Checked) // if it's checked...
							cWellsHereChecked++; // ...count it
					if (cWellsHereChecked > 0 && cWellsHereChecked != cWellsChecked)
						bSimilarWells = false;
				}


			if (cConstChecked == 0)
			{
				Util.request("No constituents are selected.");
				return;
			}
			// When no checked constituent has a checked well, every per-constituent count is zero,
			// bSimilarWells stays true, and this message fires.
			if (cWellsChecked == 0 && bSimilarWells)
			{
				Util.request("No " + Program.strMP.ToLower() + "s are selected.");
				return;
			}

			// The form stays disabled while data files are reread. Each return below sets Enabled
			// back to true.
			Enabled = false;


			// dates label (sloppy -- we create it here and pass it along to specific screens)
			bool bMixedCompAndBkgDates = false; // e.g., comp dates for just this one selected const, background dates for all others
			// When the second date list is shown, a single item checked differently in the two
			// lists makes the label give separate background and compliance counts.
			if (clbDates2.Visible) // t/f should clbDates2 be active
				for (int i = 0; i < clbDates.Items.Count; i++) // for each list item...
					if (clbDates.GetItemChecked(i) != clbDates2.GetItemChecked(i)) // ...if the two date lists disagree...
					{
						bMixedCompAndBkgDates = true;
						break;
					}
			string strDates;
			// One checked date gives that item's own text; for example, five checked dates give "5
			// dates".
			if (bMixedCompAndBkgDates)
				strDates = clbDates.CheckedItems.Count + " background and " + clbDates2.CheckedItems.Count + " compliance dates";
			else
				if (clbDates.CheckedItems.Count == 1)
					strDates = clbDates.CheckedItems[0].ToString();
				else
					strDates = clbDates.CheckedItems.Count + " dates";

			// subtitle label
			string strWells;
			// A single well is named by its list text, cut at the first space unless upgradient
			// labels are on. The tree index is used directly into clbWells. Any other count gives
			// a plural phrase, so zero reads "0 …s".
			if (cWellsChecked == 1)
				strWells = Program.optionsInUse.cbxLabelUpgradient.Checked ? clbWells.Items[iCheckedWell].ToString() : clbWells.Items[iCheckedWell].ToString().Split(' ')[0];
			else
				strWells = cWellsChecked + " " + Program.strMP.ToLower() + (cWellsChecked == 1 ? "" : "s");
			if (!bSimilarWells)
				strWells = "varying " + Program.strMP.ToLower() + "s";




			// CA's non-statistical analysis -- special
			if (strMenuItemLowerCase.Contains("wellca"))
			{
				// California path: intrawell analysis takes every checked constituent, while
				// interwell analysis first screens each one against its background data.
				Log.log("Running CA Non-Statistical analysis", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);

				// The header is "Inter" or "Intra" joined to the lowercase monitoring-point term,
				// so a term of "Well" gives "Interwell Non-Statistical Screening Analysis".
				Program.header = "Int" + (strMenuItemLowerCase.Contains("inter") ? "er" : "ra") + Program.strMP.ToLower() + " Non-Statistical Screening Analysis";

				// trigger is read from the INI file, defaulting to 3. A well is flagged once its
				// score rises above this value.
				int trigger = Program.getIntFromINI("CA_NON_STATISTICAL", "TRIGGER", 3);
				bool bBkgPercentHit = false;
				System.Collections.ArrayList alstVOCSelectedIndices = new System.Collections.ArrayList();

				
				foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes) // for all the consts...
				{
					if (nUpper.Checked) // if this one is checked...
					{
						// Intrawell analysis queues the tree index directly. Interwell analysis
						// loads the constituent and queues it only if it passes the three
						// exclusion checks below.
						if (!strMenuItemLowerCase.Contains("inter"))
							alstVOCSelectedIndices.Add(nUpper.Index);
						else // "interwell" case -- we do background "screen" here as well as compliance "screen"
						{
							// The combo text and well checks are set before readDataFile and
							// getViewInformation, the order every path here uses to load one
							// constituent.
							Program.vwCurrentView.Controls["cmbxConstituent"].Text = nUpper.Text;
							for (int i = 0; i < nUpper.Nodes.Count; i++)
								clbWells.SetItemChecked(i, nUpper.Nodes[i].Checked);
							Program.viewDataSet = Program.readDataFile();
							Program.getViewInformation();

							DataStore dataBkg = Program.gValues.backgroundDataSharedMemory();
							// No background data excludes a constituent. Below 90% non-detects it
							// is an orphan, so 85% gives "background detects = 15%". The two-line
							// orphan note is written only for the first orphan, guarded by
							// bBkgPercentHit.
							if (dataBkg.Count == 0)
								((System.Collections.ArrayList)Program.genericObject).Add("Excluding " + Program.currentConstituent + ": no background data.");
							else if (dataBkg.percentNDs(false, false) < 90.0)
							{
								if (!bBkgPercentHit)
								{
									((System.Collections.ArrayList)Program.genericObject).Add("Note: 'Orphans' are those constituents having > 10% background detects.  Orphans are excluded from this analysis and should be");
									((System.Collections.ArrayList)Program.genericObject).Add("analyzed statistically.");
								}

								bBkgPercentHit = true;
								((System.Collections.ArrayList)Program.genericObject).Add(Program.currentConstituent + " is an orphan (background detects = "  + Util.autoFormat(100.0 - dataBkg.percentNDs(false, false)) + "%).");
							}
							else if (Program.viewDataSet.complianceData().Count == 0)
								((System.Collections.ArrayList)Program.genericObject).Add("Excluding " + Program.currentConstituent + ": no compliance data.");
							else
								alstVOCSelectedIndices.Add(nUpper.Index);
						}
					}
				}
				((System.Collections.ArrayList)Program.genericObject).Add("");


				// Only the constituents queued in alstVOCSelectedIndices are counted in the
				// summary line.
				if (alstVOCSelectedIndices.Count == 0)
					((System.Collections.ArrayList)Program.genericObject).Add("No data to analyze.");
				else
					((System.Collections.ArrayList)Program.genericObject).Add("Analysis of " + alstVOCSelectedIndices.Count + " VOC" + (alstVOCSelectedIndices.Count == 1 ? "" : "s") + " in " + strWells + " on " + strDates + ".");


				// Multi-date labels contain a space, as in "5 dates", so a label without one is
				// treated as a single date, and the value listing then leaves dates out.
				bool bUseJustOneDate = true;
				if (strDates.Contains(" "))
					bUseJustOneDate = false;


				// Points from all queued constituents are pooled here. alstLogger gets one text
				// line per pooled point, starting with the well name.
				DataStore standardizedSelectedData = new DataStore();
				System.Collections.ArrayList alstLogger = new System.Collections.ArrayList();

				foreach (int c in alstVOCSelectedIndices) // for all the constituents...
				{
					System.Windows.Forms.TreeNode tnCurrent = Program.vwCurrentView.treeviewGroup.Nodes[c];
					Program.vwCurrentView.Controls["cmbxConstituent"].Text = tnCurrent.Text;
					for (int i = 0; i < tnCurrent.Nodes.Count; i++)
						clbWells.SetItemChecked(i, tnCurrent.Nodes[i].Checked);
					Program.viewDataSet = Program.readDataFile();
					Program.getViewInformation();


					DataStore data;
					// Interwell analysis pools only compliance points, while intrawell analysis
					// pools the whole view data set.
					if (strMenuItemLowerCase.Contains("inter"))
						data = Program.viewDataSet.complianceDataSharedMemory();
					else
						data = Program.viewDataSet;


					// Only active points are kept, and then only if they are not a NonDetect or
					// isTrace(true) holds for them.
					foreach (DataPoint dp in data)
						if (dp.active && (!(dp is NonDetect) || dp.isTrace(true)))
						{
							standardizedSelectedData.Add(dp);
							alstLogger.Add(dp.MP.strNameNoGradient + " " + Program.currentConstituent + " " + (bUseJustOneDate ? "" : dp.date.ToShortDateString()) + " " + dp.ToStringCompleteWithUnits());
						}
				}





				System.Collections.ArrayList alstIntraPointImplications = new System.Collections.ArrayList();
				// Per well, each non-NonDetect point adds 9999 and each trace point adds 1, and
				// the well is listed as soon as the sum exceeds trigger. With trigger 3, four
				// trace values flag a well at the fourth, while three do not.
				foreach (int i in standardizedSelectedData.selectedMPIndices()) // for each well (intra-well), we examine all selected constituents...
				{
					DataStore storeNFor1MPOnly = standardizedSelectedData.getThisMPSharedMemory(i);
					int sum = 0;
					foreach (DataPoint dp in storeNFor1MPOnly)
					{
						if (!(dp is NonDetect))
							sum += 9999; // just something >= trigger
						if (dp.isTrace(true))
							sum++;
						if (sum > trigger)
						{
							alstIntraPointImplications.Add(MonitoringPoint.MPNameFromIndex(i));
							break;
						}
					}
				}





				// list results
				if (alstVOCSelectedIndices.Count > 0)
				{
					((System.Collections.ArrayList)Program.genericObject).Add("");
					((System.Collections.ArrayList)Program.genericObject).Add(Program.strMP + "s needing further review:");

					// An empty result is printed as "-none-" instead of an empty section.
					if (alstIntraPointImplications.Count == 0)
						((System.Collections.ArrayList)Program.genericObject).Add("-none-");
					else
						((System.Collections.ArrayList)Program.genericObject).AddRange(alstIntraPointImplications);
				}

				if (standardizedSelectedData.Count > 0)
				{
					// Sorting groups the lines of each well together, because every line begins
					// with the well name.
					alstLogger.Sort();

					((System.Collections.ArrayList)Program.genericObject).Add("");
					((System.Collections.ArrayList)Program.genericObject).Add("The following is a listing of quantified values relevant to this analysis:");

					// The "!" start value matches no well name, so the first line always opens a
					// heading.
					string strLast = "!";
					foreach (string str in alstLogger)
					{
						// A line that doesn't start with the current well name and a space begins
						// a new well. Its heading says compliance when the well's gradient is "d",
						// and background otherwise.
						if (!str.StartsWith(strLast + " "))
						{
							strLast = str.Split(' ')[0];
							((System.Collections.ArrayList)Program.genericObject).Add("");
							((System.Collections.ArrayList)Program.genericObject).Add(strLast + (MonitoringPoint.MPGradientFromIndex(MonitoringPoint.MPIndexFromName(strLast)) == "d" ? " (compliance)" : " (background)"));
						}
						((System.Collections.ArrayList)Program.genericObject).Add("  " + str.Substring(strLast.Length));
					}
				}
			}


			// the Minnesota "double quantification rule"
			else if (strMenuItemLowerCase.Contains("doublequantification"))
			{
				// Double quantification path: consecutive pairs of values in the same well, where
				// both are detects and neither is trace, are listed.
				Log.log("Running Double Quantification Rule analysis", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);

				((System.Collections.ArrayList)Program.genericObject).Add("UG 'Double Quantification Rule' results for " + cConstChecked + " constituent" + (cConstChecked == 1 ? "" : "s") + " in " + strWells + " on " + strDates + ":");
				((System.Collections.ArrayList)Program.genericObject).Add("");


				// cIndex advances for every constituent, checked or not, so it stays equal to the
				// node index in tv.
				int cIndex = -1; // context for updating treeView on main window (a = Main window)
				foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes)
				{
					cIndex++;
					if (nUpper.Checked)
					{
						Program.vwCurrentView.Controls["cmbxConstituent"].Text = nUpper.Text;
						for (int i = 0; i < nUpper.Nodes.Count; i++)
							clbWells.SetItemChecked(i, nUpper.Nodes[i].Checked);
						Program.viewDataSet = Program.readDataFile();
						Program.getViewInformation();
						foreach (int i in Program.gValues.selectedMPIndices())
						{
							DataStore store = Program.gValues.getThisMP(i);
							// Pairs overlap, so three consecutive detects in a well yield two
							// lines, one for values 1 and 2 and one for values 2 and 3.
							for (int j = 0; j < store.Count - 1; j++)
								if (!(store[j] is NonDetect) && !(store[j + 1] is NonDetect) && !store[j].isTrace(false) && !store[j + 1].isTrace(false))
								{
									((System.Collections.ArrayList)Program.genericObject).Add(Program.currentConstituent + ", " + store[j].MP.strName + ", " + store[j].date.ToShortDateString() + ": " + store[j].ToStringCompleteWithUnits() + ", " + store[j + 1].date.ToShortDateString() + ": " + store[j + 1].ToStringCompleteWithUnits());
									// The monitoring-point index from selectedMPIndices is used as
									// the well node index in tv.
									tv.Nodes[cIndex].Nodes[i].Checked = true;
									tv.Nodes[cIndex].Checked = true;
								}
						}
					}
				}
				// A count of two means only the heading and the blank line were added, so no pair
				// was found.
				if (((System.Collections.ArrayList)Program.genericObject).Count == 2)
					((System.Collections.ArrayList)Program.genericObject).Add("-none-");
			}


			// TVOC analysis
			else if (strMenuItemLowerCase.Contains("tvoc"))
			{
				// TVOC path: the values of all checked constituents are summed per monitoring
				// event and charted as a single time series, and the method returns without the
				// text report.
				Log.log("Running TVOC", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);

				DataStore storeFirstCut = new DataStore(); // first cut, as all data entered including NDs
				DataStore storeCooked = new DataStore(); // cooked, excluded NDs, and combined when appropriate

				string strUnits = "";
				string strUnitsOld = "";
				bool bMultipleWellsNuked = false;


				foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes)
                {
					if (nUpper.Checked)
                    {
						Program.vwCurrentView.Controls["cmbxConstituent"].Text = nUpper.Text;
						// Units come from each constituent's text. They must match the first
						// checked constituent's units, ignoring case, so "mg/L" and "MG/L" pass
						// while "ug/L" after "mg/L" aborts.
						strUnits = Util.getUnits(nUpper.Text);
						if (strUnitsOld != strUnits && strUnitsOld != "" && strUnitsOld.ToLower() != strUnits.ToLower())
						{
							Util.error("Selected constituents must be reported in consistent units.");
							Enabled = true;
							return;
						}
						strUnitsOld = strUnits;
						for (int i = 0; i < nUpper.Nodes.Count; i++)
							clbWells.SetItemChecked(i, nUpper.Nodes[i].Checked);
						Program.viewDataSet = Program.readDataFile();

						// Unlike the other paths, only readDataFile is called here, and the raw
						// view data set is scanned.
						foreach (DataPoint dp in Program.viewDataSet)
                        {
							if (!dp.active) continue;
							DataPoint dpXposed = dp;
							// A non-detect is replaced by a new DataPoint that carries only its
							// date and well, so it no longer enters the store as a NonDetect.
							if (dp is NonDetect)
							{
								dpXposed = new DataPoint();
								dpXposed.date = dp.date;
								dpXposed.MPIndex = dp.MPIndex;
							}
							Log.log("adding datapoint " + nUpper.Text + " " + dpXposed.MP.strName + " " + dpXposed.date.ToShortDateString() + " " + dpXposed.ToStringComplete());
							storeFirstCut.Add(dpXposed.clone());
						}
					}
                }
				// Array.Clone copies only the array of references. Replaced entries below are new
				// clones, so the originals held here stay intact for the restore.
				MonitoringPoint[] ampMPsBefore = (MonitoringPoint[])MonitoringPoint.ampMPs.Clone();
				if (storeFirstCut.Count == 0)
					Util.error("No detects found.");
				else
				{
					// Grouping relies on date order. Starting from Int32.MinValue lets the first
					// point always open a group.
					storeFirstCut.sort(DataPointComparer.SortOrder.Date);
					int cDateOffsetCurrentlyProcessing = Int32.MinValue;
					foreach (DataPoint dp in storeFirstCut)
					{
						// A group is anchored at its first point's dateOffset, and later points
						// within 30 of it add their observed value to that first point. For
						// example, offsets 0, 10, 25 and 40 give the groups {0, 10, 25} and {40}.
						if (dp.dateOffset > cDateOffsetCurrentlyProcessing + 30)
						{
							// A new group whose well differs from the last group's well is
							// reassigned to that well. A copy of that MonitoringPoint entry is then
							// renamed and restyled for this chart; the well's own entries are put
							// back once the chart is made or the user cancels.
							if (storeCooked.Count > 0 && dp.MPIndex != storeCooked[storeCooked.Count - 1].MPIndex)
							{
								dp.MPIndex = storeCooked[storeCooked.Count - 1].MPIndex;
								MonitoringPoint.ampMPs[dp.MPIndex] = MonitoringPoint.ampMPs[dp.MPIndex].Clone();
								MonitoringPoint.ampMPs[dp.MPIndex].strName = "Combined " + Program.strMP + "s";
								MonitoringPoint.ampMPs[dp.MPIndex].color = System.Drawing.Color.Black;
								MonitoringPoint.ampMPs[dp.MPIndex].ssSymbol = SymbolShape.smsCircle;
								MonitoringPoint.ampMPs[dp.MPIndex].strGradient = "d";
								bMultipleWellsNuked = true;
							}
							// storeCooked holds the same objects as storeFirstCut, so the
							// additions modify those clones.
							storeCooked.Add(dp);
							cDateOffsetCurrentlyProcessing = dp.dateOffset;                    
						}
						else
							storeCooked[storeCooked.Count - 1].observed += dp.observed;
					}
				}
				// The warning appears only when wells were combined. Cancelling restores the
				// monitoring-point table and stops.
				if (bMultipleWellsNuked && Util.request("This functionality was designed to be used on individual " + Program.strMP.ToLower() + "s.  Multiple " + Program.strMP.ToLower() + "s will be combined.", MessageBoxIcon.Exclamation, new string[] { "Continue", "Cancel" }) != "Continue")
				{
					Log.log("User cancelled after warning about multiple " + Program.strMP.ToLower() + "s");
					MonitoringPoint.ampMPs = ampMPsBefore;
					Enabled = true;
					return;
				}


				// The combined totals replace Program.gValues, and the header and constituent name
				// are set for the chart output.
				Program.gValues = storeCooked;
				Program.header = "Total VOC Time Series";
				Program.strCurrentConstituent = "Total VOC (" + strUnits + ")";
				Program.gValues.logMe("Totals");

				Output o = new Output();
				// Minimum and maximum values and dates leave the chart unclipped.
				o.timeSeries(double.MinValue, double.MaxValue, DateTime.MinValue, DateTime.MaxValue, false);
				if (Program.header != "") // means we haven't been canceled out by Excel or output is abortative
				{
					// With four plots per page, the output is also added to the quadrant list.
					if (Program.optionsInUse.cbxFourPlotsPerPage.Checked)
						Program.alstQuadrants.Add(o);
					Program.setCurrentOutputWindow(o);
					o.Show();
				}
				// The monitoring-point table is restored in both outcomes, and this return skips
				// the text preview at the end.
				MonitoringPoint.ampMPs = ampMPsBefore;
				Enabled = true;
				return;
			}


			// New Hampshire [NHLIMIT]
			else if (strMenuItemLowerCase.Contains("exceedinguserlimit"))
			{
				// Limits path: the menu text chooses upper and lower compliance limits, or the
				// additional limit with its optional label.
				bool bComplianceLimits = strMenuItemLowerCase.Contains("compliancelimit");
				bool bInitiallyFoundAtLeastOneLimit = false, bOmittingAnyConstitSinceWeLackLimits = false;

				Log.log("Running Data Screening, Data Exceeding User-Entered Limits (" + (bComplianceLimits ? "UCL/LCL" : "Adl. Limit") + ")", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);

				Program.header = Program.getFromINI("TEXT_REPORT", "DATA_EXCEEDING_LIMIT_REPORT_TITLE", "Data Exceeding Fixed Limits");
				((System.Collections.ArrayList)Program.genericObject).Add(strWells + " and " + strDates + " are selected.");

				int cIndex = -1; // context for updating treeView on main window (a = Main window)
				foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes)
				{
					cIndex++;
					if (nUpper.Checked)
					{
						Program.vwCurrentView.Controls["cmbxConstituent"].Text = nUpper.Text;
						Program.strCurrentConstituent = Util.removeEndParens(nUpper.Text);

						// -999 means "no limit" throughout this path. A constituent whose two
						// limits both stay at -999 is skipped.
						double dLimit = -999, dLimitLower = -999;
						object objLimitLabel = null;
						
						// Casting a missing row (null) or an empty field (DBNull) to double
						// throws, and that sends the lookup on to matching by CAS.
						try // initially we tried looking first by name
						{
							using (OleDbConnection newCn = new OleDbConnection(Program.dbConnectString))
							{
								newCn.Open();
								OleDbCommand newCmd = newCn.CreateCommand();
								// The single positional parameter is reused as CommandText changes
								// between the queries.
								newCmd.Parameters.AddWithValue("@name", Program.currentConstituent);
								newCmd.CommandText = "SELECT additionalLimit FROM constituent WHERE name = ?";
								if (bComplianceLimits)
								{
									newCmd.CommandText = "SELECT LowerComplianceLimit FROM constituent WHERE name = ?";
									// A failed lower-limit read is swallowed, leaving dLimitLower
									// at -999 while the upper limit is still tried.
									try
                                    {
										dLimitLower = (double)newCmd.ExecuteScalar();
								}
									catch (Exception) { }
									newCmd.CommandText = "SELECT ComplianceLimit FROM constituent WHERE name = ?";
								}
								dLimit = (double)newCmd.ExecuteScalar();
								// A label is fetched only for the additional-limit report, and
								// only when a limit was found.
								if (!bComplianceLimits && dLimit != -999)
								{
									newCmd.CommandText = "SELECT additionalLimitLabel FROM constituent WHERE name = ?";
									objLimitLabel = newCmd.ExecuteScalar();
								}
							}
						}
						catch (Exception)
						{
							try
							{
								using (OleDbConnection newCn = new OleDbConnection(Program.dbConnectString))
								{
									// secondly does constituent w/CAS match?  (This inconsistency is a function of inconsitent reading of GWDG in Constituents tab of browse data for File->Select Data File
									newCn.Open();
									OleDbCommand newCmd = newCn.CreateCommand();
									newCmd.Parameters.AddWithValue("@cas", Program.currentConstituent);
									newCmd.CommandText = "SELECT additionalLimit FROM constituent WHERE cas = ?";
									if (bComplianceLimits)
									{
										newCmd.CommandText = "SELECT LowerComplianceLimit FROM constituent WHERE cas = ?";
										try
										{
											dLimitLower = (double)newCmd.ExecuteScalar();
										}
										catch (Exception) { }
										newCmd.CommandText = "SELECT ComplianceLimit FROM constituent WHERE cas = ?";
									}
									dLimit = (double)newCmd.ExecuteScalar();
									if (!bComplianceLimits && dLimit != -999)
									{
										newCmd.CommandText = "SELECT additionalLimitLabel FROM constituent WHERE cas = ?";
										objLimitLabel = newCmd.ExecuteScalar();
									}
								}
							}
							catch (Exception) // if not found, use dLimit of -999
							{
								// When the name and CAS lookups both fail, the limits keep
								// whatever values they held, -999 unless a read succeeded.
								Log.log("const not found in addLimitFromDB(): " + Program.currentConstituent);
							}
						}

						if (dLimit == -999 && dLimitLower == -999)
							bOmittingAnyConstitSinceWeLackLimits = true;
						else
						{
							bInitiallyFoundAtLeastOneLimit = true;
							((System.Collections.ArrayList)Program.genericObject).Add("");

							// With Limit 5 and no lower limit in mg/L this gives "X, Limit = 5
							// mg/L", and with a lower limit of 1 it gives "X, Limit = 5, Lower
							// Limit = 1 mg/L". A blank or single-space label is printed as
							// "Limit".
							if (bComplianceLimits)
								((System.Collections.ArrayList)Program.genericObject).Add(Program.currentConstituent + (dLimit != -999 ? ", Limit = " + dLimit + (dLimitLower == -999 ? " " + Util.getUnits(nUpper.Text) : "") : "") + (dLimitLower != -999 ? ", Lower Limit = " + dLimitLower + " " + Util.getUnits(nUpper.Text) : ""));
							else
								((System.Collections.ArrayList)Program.genericObject).Add(Program.currentConstituent + ", " + (((Convert.ToString(objLimitLabel) == "" || Convert.ToString(objLimitLabel) == " ") ? "Limit" : Convert.ToString(objLimitLabel)) + " = " + dLimit + " " + Util.getUnits(nUpper.Text)));

							for (int i = 0; i < nUpper.Nodes.Count; i++)
								clbWells.SetItemChecked(i, nUpper.Nodes[i].Checked);
							Program.viewDataSet = Program.readDataFile();
							Program.getViewInformation();


							bool bNoDataPointsExceedLimit = true;
							// A value is listed when it is above the upper limit or below the
							// lower one, and each limit is tested only if it is set.
							foreach (DataPoint dp in Program.gValues)
								if ((dLimit != -999 && dp.ToDouble(true, true) > dLimit) || (dLimitLower != -999 && dp.ToDouble(true, true) < dLimitLower))
								{
									((System.Collections.ArrayList)Program.genericObject).Add("  " + dp.MP.strName + ", " + dp.date.ToShortDateString() + ": " + dp.ToStringComplete());
									// dp.MPIndex is used as the well node index in tv.
									tv.Nodes[cIndex].Nodes[dp.MPIndex].Checked = true;
									tv.Nodes[cIndex].Checked = true;
									bNoDataPointsExceedLimit = false;
								}
							if (bNoDataPointsExceedLimit)
								((System.Collections.ArrayList)Program.genericObject).Add(" (none)");
						}
					}
				}


				// The log only separates partial omission from total omission. The report text
				// itself is handled just below.
				if (bOmittingAnyConstitSinceWeLackLimits)
				{
					if (bInitiallyFoundAtLeastOneLimit)
						Log.log("At least one selected constituent had no " + (bComplianceLimits ? "UCL/LCL" : "Adl. Limit") + " defined in the database, and was skipped.", Log.LogPriority.d_alsoBatchLog);
					else
						Log.log("No selected constituent had a limit value defined. To run this report, you must enter " + (bComplianceLimits ? "Compliance Limit" : "Adl. Limit") + " values on the Constituents tab of the Data Editor (File->Edit Current Data File).", Log.LogPriority.d_alsoBatchLog);
				}

				// Without any limit, the report holds only the selection line. Each constituent
				// with a limit adds at least a blank, a heading and a result line.
				if (((System.Collections.ArrayList)Program.genericObject).Count <= 2)
				{
					((System.Collections.ArrayList)Program.genericObject).Add("");
					((System.Collections.ArrayList)Program.genericObject).Add("ERROR: no selected constituent had a limit value defined.");
					((System.Collections.ArrayList)Program.genericObject).Add("Prior to running this report, you must enter " + (bComplianceLimits ? "Compliance Limit" : "Adl. Limit") + " values (File->Edit Current Data File, Constituents tab).");
				}
			}
			else
			{
				// data screening (standard act)
				Log.log("Running Data Screening", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);

				Program.header = "Data Screening";

				// The menu text decides whether trace values are listed along with detects.
				bool bTrace = strMenuItemLowerCase.Contains("andtrace");

				((System.Collections.ArrayList)Program.genericObject).Add("A listing of detects" + (bTrace ? " and trace values for " : " for ") + cConstChecked + " constituent" + (cConstChecked == 1 ? "" : "s") + " in " + strWells + " on " + strDates + ":");
				((System.Collections.ArrayList)Program.genericObject).Add("");

				int cIndex = -1; // context for updating treeView on main window (a = Main window)
				foreach (System.Windows.Forms.TreeNode nUpper in Program.vwCurrentView.treeviewGroup.Nodes)
				{
					cIndex++;
					if (nUpper.Checked)
					{
						Program.vwCurrentView.Controls["cmbxConstituent"].Text = nUpper.Text;
						for (int i = 0; i < nUpper.Nodes.Count; i++)
							clbWells.SetItemChecked(i, nUpper.Nodes[i].Checked);
						Program.viewDataSet = Program.readDataFile();
						Program.getViewInformation();
						// Non-trace detects are always listed, and trace values only when bTrace
						// is set.
						foreach (DataPoint dp in Program.gValues)
							if ((!(dp is NonDetect) && !dp.isTrace(false)) || (bTrace && dp.isTrace(false)))
							{
								((System.Collections.ArrayList)Program.genericObject).Add(Program.currentConstituent + ", " + dp.MP.strName + ", " + dp.date.ToShortDateString() + ": " + dp.ToStringCompleteWithUnits());
								tv.Nodes[cIndex].Nodes[dp.MPIndex].Checked = true;
								tv.Nodes[cIndex].Checked = true;
							}
					}
				}
				// Two lines means only the heading and the blank line exist, so nothing matched.
				if (((System.Collections.ArrayList)Program.genericObject).Count == 2)
					((System.Collections.ArrayList)Program.genericObject).Add("-none-");
			}




			// return a list of TreeView selections on Main window corresponding to results (objects or values) used in report
			Program.genericObject2 = tv;

			// normalizations
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// Every path that reaches this point ends by re-enabling the form before the preview
			// opens.
			Enabled = true;

			// continue with printing report
			Util.getCoolPrintPreviewDialog("Screening Analysis", new System.Drawing.Printing.PrintPageEventHandler(Program.printGenericHandler), false, false, false, false).Show();
        }



        /// <summary>
        /// custom handler for printing TreeView selections (ala StatTrend window) and citing time spent assembling text report
        /// </summary>
        private void printTreeViewSelectionsEventHandler(object obj, PrintPageEventArgs ev)
        {
            // user-adjustable settings in belrilin.ini
            float fLineHeight = ini.TEXT_REPORT__LINE_HEIGHT;
            // Margins, body offsets and lines per page come from the TEXT_REPORT section of the
            // INI file, with the defaults shown.
            float left = Program.getFloatFromINI("TEXT_REPORT", "LEFT_MARGIN", 0.0f);
            float top = Program.getFloatFromINI("TEXT_REPORT", "TOP_MARGIN", 0.0f);
            float top_body = Program.getFloatFromINI("TEXT_REPORT", "TOP_MARGIN_BODY", 70);
            float left_body = Program.getFloatFromINI("TEXT_REPORT", "LEFT_MARGIN_BODY", 70);
            int cLines = Program.getIntFromINI("TEXT_REPORT", "LINES", 70);

            // obtain Graphics repre of *printable text region* obtained from PrintDocument, via PrintPreviewDialog presumably
            Graphics g = ev.Graphics;
            // The whole visible area is painted white before anything is drawn on it.
            g.FillRectangle(new SolidBrush(Color.White), g.VisibleClipBounds); // in case of -NOUSER printing, we fill in whole background

            // fine print (for logging)
            g.DrawString(Program.finePrint, new Font(ini.fontFamText, 4f, FontStyle.Regular), Brushes.Black, new PointF(1.0f, 1.0f));

            // draft watermark
            if (Program.strDraft != null && Program.strDraft != "")
                g.DrawString(Program.strDraft, new Font(FontFamily.GenericSerif, 40f, FontStyle.Bold | FontStyle.Italic), Brushes.Gray, new Point((int)(g.VisibleClipBounds.Width * 0.50 - Program.strDraft.Length * 12), (int)(g.VisibleClipBounds.Height * 0.50)));

            // border around printable area
            if (Program.optionsInUse.cbxBorderAroundDataPage.Checked)
                g.DrawRectangle(new Pen(Color.Black), new Rectangle(0, 0, (int)(g.VisibleClipBounds.Width * 0.999), (int)(g.VisibleClipBounds.Height * 0.999)));

            // normalizations
            Font fnt = new Font(ini.fontFamText, (Program.getFloatFromINI("TEXT_REPORT", "BODY_FONT_SIZE", 7f) * Program.optionsInUse.fFontScale2), FontStyle.Regular);

            g.Clip = new Region(new Rectangle(0, 0, 850, 1100)); // services printRuler to get HTML markup to appear, I think



            // recalculate margins for wider text columns (which are useful to avoid lots of wrapping for long well names)
            if (Program.optionsInUse.cbxWideMargins.Checked)
            {
                // A percentage outside 0–50 falls back to 5. On an 850-wide area, 5% adds 42.5 to
                // all four offsets and cuts 70 lines to 63, since 70 − (int)(70·5/50) = 63.
                float margin_width_percent = Program.getFloatFromINI("TEXT_REPORT", "MARGIN_WIDTH_PERCENTAGE", 5f);
                if (margin_width_percent > 50 || margin_width_percent < 0) margin_width_percent = 5f;
                float left_right_margin_increment = margin_width_percent * g.VisibleClipBounds.Width / 100;
                left += left_right_margin_increment;
                left_body += left_right_margin_increment;
                top += left_right_margin_increment;
                top_body += left_right_margin_increment;
                cLines -= (int)(cLines * margin_width_percent / 50);
            }
            


            // title
            StringFormat fmt = new StringFormat();
            // The title and the two header lines are centred across a fixed 850-wide rectangle.
            fmt.Alignment = StringAlignment.Center;
            g.DrawString(Program.currentViewName, new Font("Times New Roman", Program.getFloatFromINI("TEXT_REPORT", "TITLE_FONT_SIZE", 14f) * Program.optionsInUse.fFontScale2, FontStyle.Bold), Brushes.Black, new Rectangle(0, (int)top, 850, 80), fmt);
            g.DrawString("Date: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString(), fnt, Brushes.Black, new Rectangle(0, 30 + (int)top, 850, 40), fmt);
            g.DrawString(Program.strFName + (Program.strCName == "" ? "" : "     Client: " + Program.strCName) + "     Data: " + Program.currentDataFileTruncated, fnt, Brushes.Black, new Rectangle(0, 45 + (int)top, 850, 40), fmt);
            // The pre-increment makes the first page print as "Page 1" after a reset to zero.
            g.DrawString("Page " + ++iPageNo, fnt, Brushes.Black, 700, top);

            g.DrawLine(new Pen(Color.Black, 0.5f), 0, top_body - 8, 850, top_body - 8); // 8 (don't change) is for correct alignment with items in TreeView window

            // body
            int cLine = 0;
            // iRowNo keeps its value between calls, so each page resumes where the last one
            // stopped. Drawing rows start one line height below top_body. HasMorePages is set
            // while rows remain; otherwise both counters reset so the report can print again.
            while (iRowNo < ((string[])Program.genericObject).Length && cLine < cLines)
                g.DrawString(((string[])Program.genericObject)[iRowNo++], fnt, Brushes.Black, new PointF(left, (cLine++ * fLineHeight) + top_body + fLineHeight)); // y value puts some visual padding between title and body

            // should we print another page (pass this info back to the DocumentPrint obj
            if (iRowNo < ((string[])Program.genericObject).Length)
                ev.HasMorePages = true;
            else
                iPageNo = iRowNo = 0;
        }
    }
}
