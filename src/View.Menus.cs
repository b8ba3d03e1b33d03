/*
 * Handles the View form's tree-view context menu and several main-menu commands. When the context
 * menu opens, it adds entries for each saved view file in the current data folder and rebuilds the
 * summary-table entries; every added item routes to mnuTreeView_Click, which tells the actions
 * apart by the item's Name. The File commands append a flat file to the open data after copying
 * backups into util\archive, export to text, or import a compact matrix file into a fresh working
 * database. setNoDataFile blanks the form when no data file is loaded. The standards command
 * reloads the settings files for the chosen standard and then refreshes the data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Belrilin;
public partial class View : Form
{
	/// <summary>
	/// Name of a view that the tree-view menu leaves out of its view lists; it is compared exactly
	/// with each view file's name minus its extension.
	/// </summary>
	public static string tmpViewName;

	/// <summary>
	/// Runs on every opening of the tree-view menu. View items are only ever added here, never
	/// removed, while the summary-table items are rebuilt each time.
	/// </summary>
	private void treeViewMenuStrip_Opened(object sender, EventArgs e)
	{
		// Each *.vi1 file in util\<currentDataFile> counts as one saved view. Directory.GetFiles
		// throws if that folder does not exist.
		string[] files = Directory.GetFiles(Application.StartupPath + "\\util\\" + Program.currentDataFile, "*.vi1");
		for (int i = 0; i < files.Length; i++)
		{
			files[i] = Path.GetFileNameWithoutExtension(files[i]);
			if (files[i] == tmpViewName)
			{
				continue;
			}
			// Spaces become '?' in the item key, so a view named "My View" gets the key suffix
			// "My?View", while the displayed text keeps the space.
			string viewKey = files[i].Replace(' ', '?');
			// The Select/IsSelectedInView item stands in for all four items of a view; if it is
			// found anywhere in the strip, the view is skipped, so opening the menu repeatedly
			// adds no duplicates.
			if (treeViewMenuStrip.Items.Find("treeViewMenuStrip_Select_Where_Pair_IsSelectedInView_" + viewKey, searchAllChildren: true).Length == 0)
			{
				ToolStripMenuItem selectMenu = (ToolStripMenuItem)treeViewMenuStrip.Items["treeViewMenuStrip_Select"];
				ToolStripMenuItem selectWherePair = (ToolStripMenuItem)selectMenu.DropDownItems["treeViewMenuStrip_Select_WherePair"];
				ToolStripMenuItem selectIsSelectedInView = (ToolStripMenuItem)selectWherePair.DropDownItems["treeViewMenuStrip_Select_Where_Pair_IsSelectedInView"];
				ToolStripMenuItem selectIsNotSelectedInView = (ToolStripMenuItem)selectWherePair.DropDownItems["treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView"];
				ToolStripMenuItem deselectMenu = (ToolStripMenuItem)treeViewMenuStrip.Items["treeViewMenuStrip_DeSelect"];
				ToolStripMenuItem deselectWherePair = (ToolStripMenuItem)deselectMenu.DropDownItems["treeViewMenuStrip_DeSelect_WherePair"];
				ToolStripMenuItem deselectIsSelectedInView = (ToolStripMenuItem)deselectWherePair.DropDownItems["treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView"];
				ToolStripMenuItem deselectIsNotSelectedInView = (ToolStripMenuItem)deselectWherePair.DropDownItems["treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView"];
				// Four items with the same text are added, one under each combination of
				// Select/DeSelect and IsSelectedInView/IsNotSelectedInView. Their Names differ
				// because mnuTreeView_Click reads the action and the view key from the sender's
				// Name.
				ToolStripMenuItem newItem = new ToolStripMenuItem(files[i]);
				newItem.Click += mnuTreeView_Click;
				newItem.Name = "treeViewMenuStrip_Select_Where_Pair_IsSelectedInView_" + viewKey;
				selectIsSelectedInView.DropDownItems.Add(newItem);
				newItem = new ToolStripMenuItem(files[i]);
				newItem.Click += mnuTreeView_Click;
				newItem.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView_" + viewKey;
				deselectIsSelectedInView.DropDownItems.Add(newItem);
				newItem = new ToolStripMenuItem(files[i]);
				newItem.Click += mnuTreeView_Click;
				newItem.Name = "treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView_" + viewKey;
				selectIsNotSelectedInView.DropDownItems.Add(newItem);
				newItem = new ToolStripMenuItem(files[i]);
				newItem.Click += mnuTreeView_Click;
				newItem.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView_" + viewKey;
				deselectIsNotSelectedInView.DropDownItems.Add(newItem);
			}
		}
		// The summary-table submenus are emptied and refilled on every opening, so they follow the
		// current summary table's row counts rather than keeping stale entries.
		ToolStripMenuItem selectRoot = (ToolStripMenuItem)treeViewMenuStrip.Items["treeViewMenuStrip_Select"];
		ToolStripMenuItem selectPair = (ToolStripMenuItem)selectRoot.DropDownItems["treeViewMenuStrip_Select_WherePair"];
		ToolStripMenuItem selectIsSignificant = (ToolStripMenuItem)selectPair.DropDownItems["treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable"];
		ToolStripMenuItem selectIsNotSignificant = (ToolStripMenuItem)selectPair.DropDownItems["treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable"];
		ToolStripMenuItem deselectRoot = (ToolStripMenuItem)treeViewMenuStrip.Items["treeViewMenuStrip_DeSelect"];
		ToolStripMenuItem deselectPair = (ToolStripMenuItem)deselectRoot.DropDownItems["treeViewMenuStrip_DeSelect_WherePair"];
		ToolStripMenuItem deselectIsSignificant = (ToolStripMenuItem)deselectPair.DropDownItems["treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable"];
		ToolStripMenuItem deselectIsNotSignificant = (ToolStripMenuItem)deselectPair.DropDownItems["treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable"];
		// Removing from the last index downward keeps the remaining indices valid while the
		// collection shrinks.
		for (int index = selectIsSignificant.DropDownItems.Count - 1; index >= 0; index--)
		{
			selectIsSignificant.DropDownItems.RemoveAt(index);
		}
		for (int index = selectIsNotSignificant.DropDownItems.Count - 1; index >= 0; index--)
		{
			selectIsNotSignificant.DropDownItems.RemoveAt(index);
		}
		for (int index = deselectIsSignificant.DropDownItems.Count - 1; index >= 0; index--)
		{
			deselectIsSignificant.DropDownItems.RemoveAt(index);
		}
		for (int index = deselectIsNotSignificant.DropDownItems.Count - 1; index >= 0; index--)
		{
			deselectIsNotSignificant.DropDownItems.RemoveAt(index);
		}
		// Walks every reportType value, but None and BoxPlot never get menu entries.
		foreach (SummaryTable.reportType value in Enum.GetValues(typeof(SummaryTable.reportType)))
		{
			switch (value)
			{
			case SummaryTable.reportType.None:
			case SummaryTable.reportType.BoxPlot:
				continue;
			}
			// A report type gets entries only when the current summary table has at least one row
			// for it. For example, rows(value) returning 0 leaves that type out of all four
			// submenus.
			if (treeViewMenuStrip.Items.Find("treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable_" + value, searchAllChildren: true).Length == 0 && Program.currentSummaryTable.rows(value) > 0)
			{
				// The label comes from Util.expand of the enum name, while the item Name carries
				// the raw enum name as its suffix for mnuTreeView_Click to match.
				ToolStripMenuItem reportItem = new ToolStripMenuItem(Util.expand(value.ToString()));
				reportItem.Click += mnuTreeView_Click;
				reportItem.Name = "treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable_" + value;
				selectIsSignificant.DropDownItems.Add(reportItem);
				// RemoveByKey drops a placeholder item by its Name and does nothing when no item
				// has that key.
				selectIsSignificant.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem");
				reportItem = new ToolStripMenuItem(Util.expand(value.ToString()));
				reportItem.Click += mnuTreeView_Click;
				reportItem.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable_" + value;
				deselectIsSignificant.DropDownItems.Add(reportItem);
				deselectIsSignificant.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem2");
				reportItem = new ToolStripMenuItem(Util.expand(value.ToString()));
				reportItem.Click += mnuTreeView_Click;
				reportItem.Name = "treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable_" + value;
				selectIsNotSignificant.DropDownItems.Add(reportItem);
				selectIsNotSignificant.DropDownItems.RemoveByKey("noSummaryTablesExistToolStripMenuItem1");
				reportItem = new ToolStripMenuItem(Util.expand(value.ToString()));
				reportItem.Click += mnuTreeView_Click;
				reportItem.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable_" + value;
				deselectIsNotSignificant.DropDownItems.Add(reportItem);
				deselectIsNotSignificant.DropDownItems.RemoveByKey("No Summary Tables Exist");
			}
		}
		// When no report type qualified, this submenu gets a placeholder item with no Click
		// handler, so choosing it does nothing.
		if (deselectIsNotSignificant.DropDownItems.Count == 0)
		{
			ToolStripMenuItem emptyItem = new ToolStripMenuItem("No Summary Tables Exist");
			deselectIsNotSignificant.DropDownItems.Add(emptyItem);
		}
	}

	/// <summary>
	/// Appends a text or Excel file to the open data. The steps run in this order: save the view
	/// (the user may cancel), make sure a data file is open, pick the file, convert Excel to text,
	/// reject binary input, save state and copy backups, run the FlatFile dialog, reinitialize the
	/// view on OK, then delete any temporary conversion file.
	/// </summary>
	private void mnuFile_Import_Append_Click(object sender, EventArgs e)
	{
		Log.log("menu File->Append", Log.LogPriority.b_blankLineBefore);
		if (!Program.vwCurrentView.saveViewIfNecessary())
		{
			Log.log("Cancel append");
			return;
		}
		// With no database open, the select-data command runs first; the second check returns when
		// the user still chose none.
		if (Program.currentMDBFilePath == null)
		{
			mnuFile_SelectData_Click(sender, null);
		}
		if (Program.currentMDBFilePath == null)
		{
			return;
		}
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.CheckFileExists = true;
		openFileDialog.Filter = "Text Files (*.txt;*.csv)|*.txt;*.csv|Excel Files (*.xlsx;*.xlsm)|*.xlsx;*.xlsm|All Files (*.*)|*.*";
		// The data folder is used as the starting folder only when strDraft is non-empty;
		// otherwise the dialog keeps its default location.
		if (Program.strDraft != null && Program.strDraft != "")
		{
			openFileDialog.InitialDirectory = Application.StartupPath + "\\data";
		}
		openFileDialog.AddExtension = false;
		openFileDialog.DefaultExt = ".txt";
		openFileDialog.Title = "Select flat file to append to current data file:";
		if (openFileDialog.ShowDialog() != DialogResult.OK)
		{
			return;
		}
		string fileName = openFileDialog.FileName;
		// The extension test lowercases the name first, so "Data.XLSX" takes the Excel path too.
		if (fileName.ToLower().EndsWith(".xlsx") || fileName.ToLower().EndsWith(".xlsm"))
		{
			// Excel reading needs these files next to the executable. If any of them is missing,
			// the user is asked to download an installer, and cancelling ends the append.
			if (!File.Exists(Application.StartupPath + "\\Lanlaren.exe.config") || !File.Exists(Application.StartupPath + "\\ClosedXML.dll") || !File.Exists(Application.StartupPath + "\\SixLabors.Fonts.dll"))
			{
				if (MessageBox.Show("Additional libraries are required to read Excel files.  Download and install now?", "Install libraries", MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					return;
				}
				Log.log("Downloading Excel libraries.");
				MessageBox.Show("Belrilin will use your default internet browser to download xlslib.exe.  Please Run the downloaded file to install.  Return to Belrilin when installation has completed.", "Install libraries");
				Random random = new Random();
				Process.Start("https://downloads.vendor.example/other/xlslib.exe?p=" + random.Next(99999999).ToString());
				Log.log("Passing off download xlslib process to default Web browser.");
				// This message box blocks until the user confirms the install has finished; the
				// library files are then checked again before going on.
				MessageBox.Show("Click OK when installation has completed.", "Install libraries");
				if (!File.Exists(Application.StartupPath + "\\DocumentFormat.OpenXml.dll") || !File.Exists(Application.StartupPath + "\\DocumentFormat.OpenXml.dll") || !File.Exists(Application.StartupPath + "\\ClosedXML.dll") || !File.Exists(Application.StartupPath + "\\SixLabors.Fonts.dll"))
				{
					MessageBox.Show("Library install was not successful.  Please contact tech support.", "Install libraries");
					return;
				}
				Log.log("Downloaded Excel libraries.");
			}
			// The workbook's single sheet is written as tab-delimited text next to the source:
			// Path.ChangeExtension(name, null) strips the extension, so "C:\d\Data.xlsx" becomes
			// "C:\d\Data.i~p". If the conversion fails, nothing is appended.
			if (!Util.ExportExcelSingleSheetAsTabDelimited(fileName, Path.ChangeExtension(fileName, null) + ".i~p"))
			{
				return;
			}
			fileName = Path.ChangeExtension(fileName, null) + ".i~p";
			Log.log("New fn is " + fileName);
		}
		// Runs on the converted file as well, so both paths must end with a text file.
		if (Util.isBinaryFile(fileName))
		{
			Util.request("Input file must be in text format.");
			return;
		}
		Cursor.Current = Cursors.WaitCursor;
		// The view and monitoring points are saved before the backups below, so the copied files
		// reflect the state just before the append.
		saveView();
		MonitoringPoint.save();
		try
		{
			// Each backup copy is tried on its own and overwrites the previous .rwd file, so only
			// the latest append's backup is kept. A failure, such as a missing view file, is only
			// logged and does not stop the append.
			File.Copy(Program.currentMDBFilePath, Application.StartupPath + "\\util\\archive\\destmdb.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 1: " + ex.ToString());
		}
		try
		{
			File.Copy(fileName, Application.StartupPath + "\\util\\archive\\srctxt.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 2: " + ex.ToString());
		}
		try
		{
			File.Copy(MonitoringPoint.strSerializedFile, Application.StartupPath + "\\util\\archive\\locbin.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 3: " + ex.ToString());
		}
		try
		{
			// The current view's .vi1 to .vi6 and .vj4 files are each copied to a fixed archive
			// name, for example <view>.vi3 to vi3.rwd.
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi1", Application.StartupPath + "\\util\\archive\\vi1.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 4: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi2", Application.StartupPath + "\\util\\archive\\vi2.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 5: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi3", Application.StartupPath + "\\util\\archive\\vi3.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 6: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi4", Application.StartupPath + "\\util\\archive\\vi4.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 7: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi5", Application.StartupPath + "\\util\\archive\\vi5.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 8: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vi6", Application.StartupPath + "\\util\\archive\\vi6.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 9: " + ex.ToString());
		}
		try
		{
			File.Copy(Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\" + Program.currentViewName + ".vj4", Application.StartupPath + "\\util\\archive\\vj4.rwd", overwrite: true);
		}
		catch (Exception ex)
		{
			Log.log("'Rewind' backup failed 10: " + ex.ToString());
		}
		// The file is loaded in append mode, and the dialog is shown only if loading succeeded.
		// bEvents is cleared while the modal dialog is open and set again after it closes.
		FlatFile flatFile = new FlatFile(fileName);
		if (flatFile.loadFile(append: true))
		{
			bEvents = false;
			flatFile.ShowDialog();
			bEvents = true;
		}
		// If loadFile failed, the dialog was never shown and its DialogResult stays None, so the
		// view is not rebuilt.
		if (flatFile.DialogResult == DialogResult.OK)
		{
			Program.createDotBelrilinFile(bInUse: true);
			initializeView();
			updateView(appendView: false);
		}
		// The temporary .i~p file is deleted whether or not the append was confirmed.
		if (fileName.EndsWith(".i~p") && File.Exists(fileName))
		{
			File.Delete(fileName);
		}
	}

	/// <summary>
	/// request returns the label of the button the user chose. Any answer other than "Continue"
	/// stops the command before the power-curve dialog opens.
	/// </summary>
	private void mnuOptions_powerCurvesAndSiteWideFalsePositives_Click(object sender, EventArgs e)
	{
		Log.log("menu Options->Power Curves", Log.LogPriority.b_blankLineBefore);
		if (Program.optionsInUse.cbxBlackAndWhiteOutput.Checked && Util.request("Note: individual power curves are implemented for Black and White Output (which is currently checked on the Output tab of the Configure " + ((!Program.bWQStat) ? "Belrilin" : "WQStat Plus") + " window) but comparison of multiple power curves is not.", MessageBoxIcon.Exclamation, "Continue", "Cancel") != "Continue")
		{
			return;
		}
		powerCurve powerCurve = new powerCurve();
		powerCurve.ShowDialog();
	}

	/// <summary>
	/// Requires a selected data file. The suggested output name is the original file name's root
	/// followed by " flat.txt"; DataExport writes the file only if the user confirms the dialog.
	/// </summary>
	private void mnuFile_Export_FlatFile_Click(object sender, EventArgs e)
	{
		if (string.IsNullOrEmpty(Program.currentDataFile))
		{
			Util.error("No data file selected.");
			return;
		}
		Log.log("menu File->Export Flat File", Log.LogPriority.b_blankLineBefore);
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.AddExtension = true;
		saveFileDialog.CheckPathExists = true;
		saveFileDialog.DefaultExt = ".txt";
		saveFileDialog.Filter = "Text Files (*.txt)|*.txt";
		saveFileDialog.FileName = Util.fnRootNoPath(Program.strOriginalFileName) + " flat.txt";
		saveFileDialog.OverwritePrompt = true;
		saveFileDialog.RestoreDirectory = true;
		saveFileDialog.Title = "Name of Output Flat File:";
		saveFileDialog.ValidateNames = true;
		if (saveFileDialog.ShowDialog() == DialogResult.OK)
		{
			DataExport.exportToFlatFile(saveFileDialog.FileName);
		}
	}

	/// <summary>
	/// Same flow as the flat-file export, but the name suffix depends on bWQStat, and the export
	/// also asks for a .csv companion file.
	/// </summary>
	private void mnuFile_Export_BelrilinFile_Click(object sender, EventArgs e)
	{
		if (string.IsNullOrEmpty(Program.currentDataFile))
		{
			Util.error("No data file selected.");
			return;
		}
		Log.log("menu File->Export Belrilin Compact Matrix File", Log.LogPriority.b_blankLineBefore);
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.AddExtension = true;
		saveFileDialog.CheckPathExists = true;
		saveFileDialog.DefaultExt = ".txt";
		saveFileDialog.Filter = "Text Files (*.txt)|*.txt";
		saveFileDialog.FileName = Util.fnRootNoPath(Program.strOriginalFileName) + " " + ((!Program.bWQStat) ? "BelrilinMatrix" : "WQ15") + ".txt";
		saveFileDialog.OverwritePrompt = true;
		saveFileDialog.RestoreDirectory = true;
		saveFileDialog.Title = "Name of Output File:";
		saveFileDialog.ValidateNames = true;
		if (saveFileDialog.ShowDialog() == DialogResult.OK)
		{
			DataExport.exportToBelrilinFormat(saveFileDialog.FileName, createDotCSVCompanion: true);
		}
	}

	/// <summary>
	/// Runs two tree-view actions in a row through mnuTreeView_Click, which acts on the sender's
	/// Name: it renames the clicked item to each action name in turn. The original Name is restored
	/// last so that the item still works on the next click.
	/// </summary>
	private void mnutreeView_CA_Click(object sender, EventArgs e)
	{
		if (Util.request("This will deselect all and then select constituent/" + Program.strMP.ToLower() + " pairs in which the background (or all data except for the most recent sampling event) contains < 10% values > MDL.  Such a View is suitable for running Intra" + Program.strMP + " Non-Statistical VOC Screening per CA regulations current as of 11/05.  The \"inverse\" of such a View (create another View and use Select->Where->Constituent/" + Program.strMP + " Pair->Is Not Selected In View-><this View>) will be those constituent/" + Program.strMP + " pairs that should be analyzed statistically.", MessageBoxIcon.Asterisk, "Continue", "Cancel") == "Continue")
		{
			((ToolStripMenuItem)sender).Name = "_deselect_everything";
			mnuTreeView_Click(sender, e);
			((ToolStripMenuItem)sender).Name = "_select_where_pair_isdetectlessthan_excludemostrecent_ca";
			mnuTreeView_Click(sender, e);
			((ToolStripMenuItem)sender).Name = "mnutreeView_CA";
		}
	}

	/// <summary>
	/// Copies the empty.mdb template over util\&lt;currentDataFile&gt;\working.mdb and returns that
	/// path. On failure it shows the exception and returns "", which callers test for; the target
	/// folder must already exist.
	/// </summary>
	public string copyInEmptyMDB()
	{
		string strWorkingMDB = Application.StartupPath + "\\util\\" + Program.currentDataFile + "\\working.mdb";
		try
		{
			File.Copy(Application.StartupPath + "\\empty.mdb", strWorkingMDB, overwrite: true);
		}
		catch (Exception ex)
		{
			Util.error("Windows is not allowing creation of a file called " + strWorkingMDB + ".  The response from Windows is as follows.\n\n" + ex.ToString());
			return "";
		}
		return strWorkingMDB;
	}

	/// <summary>
	/// Imports a compact matrix text file as a new data file. The current file is saved if needed
	/// and closed before any dialog. The chosen file is then checked, the working folders are
	/// cleared, and an empty database is copied in. A copy of the file in tmp\import.txt is
	/// imported, and the new data file is opened only if that import succeeds.
	/// </summary>
	private void mnuFile_Import_BelrilinFormat_Click(object sender, EventArgs e)
	{
		Log.log("menu File->Import Belrilin Format", Log.LogPriority.b_blankLineBefore);
		if (Program.printPreview != null && Program.printPreview.Visible)
		{
			Util.error("Cannot switch data file when Stored Print Jobs window is open.");
			return;
		}
		if (!Program.vwCurrentView.saveViewIfNecessary())
		{
			Log.log("Cancel File->Import Compact Matrix");
			return;
		}
		Program.closeThisFile();
		OpenFileDialog openFileDialog = new OpenFileDialog();
		openFileDialog.CheckFileExists = true;
		openFileDialog.Title = "Select a Belrilin Compact Matrix Data File to Import";
		openFileDialog.Filter = "Text Files (*.txt)|*.txt";
		openFileDialog.DefaultExt = ".txt";
		if (Program.strDraft != null && Program.strDraft != "")
		{
			openFileDialog.InitialDirectory = Application.StartupPath + "\\data";
		}
		openFileDialog.AddExtension = false;
		if (openFileDialog.ShowDialog() != DialogResult.OK)
		{
			return;
		}
		// The extension check is done on the lowercased name, so ".TXT" is accepted.
		if (!openFileDialog.FileName.ToLower().EndsWith(".txt"))
		{
			Util.error("This functionality imports Belrilin Compact Matrix format files, which should have extension .txt.");
			return;
		}
		Cursor.Current = Cursors.WaitCursor;
		// The " BelrilinMatrix" suffix, which export adds by default, is removed so that the import
		// maps back to the original data file name.
		string fileRoot = Util.fnRootNoPath(openFileDialog.FileName).Replace(" BelrilinMatrix", "");
		// Both paths are normalized to backslashes before the prefix test, so a path written with
		// '/' is still caught inside util.
		if (openFileDialog.FileName.Replace('/', '\\').StartsWith(Application.StartupPath.Replace('/', '\\') + "\\util\\"))
		{
			Util.error("Data files may not be located in folder " + Application.StartupPath + "\\util or any of its subfolders.");
			return;
		}
		if (Util.hasBadCharacters(openFileDialog.FileName))
		{
			Util.error("Sorry, file/path names in Belrilin cannot contain single quote or pound sign.");
			return;
		}
		if (fileRoot.EndsWith(" "))
		{
			Util.error("Check the file name: file name root must not end in a space.");
			return;
		}
		// Example: "C:\d\Site BelrilinMatrix.txt" becomes "C:\d\Site.txt" here, and then
		// "C:\d\Site.Belrilin" further down through a case-insensitive ".txt" replacement.
		Program.strOriginalFileName = openFileDialog.FileName.Replace(" BelrilinMatrix", "");
		if (!Directory.Exists(Application.StartupPath + "\\util\\" + Program.currentDataFile))
		{
			Directory.CreateDirectory(Application.StartupPath + "\\util\\" + Program.currentDataFile);
		}
		// Everything already in the data folder and in tmp is deleted before the empty database is
		// copied in.
		Util.deleteAllFilesInFolder(Application.StartupPath + "\\util\\" + Program.currentDataFile);
		Util.deleteAllFilesInFolder(Application.StartupPath + "\\tmp");
		if (copyInEmptyMDB() == "")
		{
			return;
		}
		Program.strOriginalFileName = Util.ReplaceCaseInsensitive(Program.strOriginalFileName, ".txt", ".Belrilin");
		Program.currentMDBFilePath = Application.StartupPath + "\\util\\" + fileRoot + "\\working.mdb";
		// The buttons are listed as "Cancel" then "Continue"; any answer other than "Continue"
		// clears the form through setNoDataFile.
		if (File.Exists(Program.strOriginalFileName) && Util.request("Overwrite " + Program.strOriginalFileName + "?", MessageBoxIcon.Exclamation, "Cancel", "Continue") != "Continue")
		{
			setNoDataFile();
			return;
		}
		string importCopy = Application.StartupPath + "\\tmp\\import.txt";
		File.Copy(openFileDialog.FileName, importCopy, overwrite: true);
		// genericObject holds "no prompt" only while ImportBelrilinTextFile runs, and it is reset
		// to null on both the success and the failure path.
		Program.genericObject = "no prompt";
		if (Form1.ImportBelrilinTextFile(importCopy))
		{
			Program.genericObject = null;
			Program.setClientAndFacility();
			Program.createDotBelrilinFile(bInUse: true);
			Program.openThisFile(Program.strOriginalFileName);
			initializeView();
			string message = "Data file created:\n\n" + Util.fnRootNoPath(Program.strOriginalFileName) + ".Belrilin";
			// Choosing "Show in Folder" opens the new data file's folder through the existing menu
			// handler.
			string response = Util.request(message, "", MessageBoxIcon.Asterisk, "Continue", "Show in Folder");
			if (response == "Show in Folder")
			{
				mnuFile_ShowDataFileInFolder_Click(null, null);
			}
		}
		else
		{
			setNoDataFile();
		}
		Program.genericObject = null;
	}

	/// <summary>
	/// Resets the form to its no-data state by dropping the data set and file paths, emptying the
	/// lists and the tree, and disabling the Analysis, Options and View menus and the value
	/// controls. It also closes any open summary table. Nothing is touched once clbObs has been
	/// disposed.
	/// </summary>
	public void setNoDataFile()
	{
		if (!clbObs.IsDisposed)
		{
			Program.viewDataSet = null;
			Program.currentMDBFilePath = null;
			Program.strOriginalFileName = "";
			cmbxConstituent.Items.Clear();
			clbWells.Items.Clear();
			clbDates.Items.Clear();
			clbDates2.Items.Clear();
			clbDates2.Visible = false;
			// With clbDates2 hidden, clbDates is given the same width as clbWells.
			clbDates.Width = clbWells.Width;
			toolTip1.SetToolTip(clbDates, "Click a row to toggle selection or right-click for options");
			if (DateMenuStrip.Items["mnuDate_backgroundCompliance"] != null)
			{
				((ToolStripMenuItem)DateMenuStrip.Items["mnuDate_backgroundCompliance"]).Checked = false;
			}
			clbObs.Items.Clear();
			treeviewGroup.Nodes.Clear();
			setViewTitle(reset_title: true);
			lblSummaryStats.Text = "";
			((ToolStripMenuItem)menuStrip1.Items["analysisToolStripMenuItem"]).Enabled = false;
			((ToolStripMenuItem)menuStrip1.Items["optionsToolStripMenuItem"]).Enabled = false;
			((ToolStripMenuItem)menuStrip1.Items["viewToolStripMenuItem"]).Enabled = false;
			cmbxConstituent.Enabled = false;
			rbtnOrigVals.Enabled = false;
			rbtnAltVals.Enabled = false;
			Program.oCurrentOutputWindow = null;
			if (Program.currentSummaryTable != null)
			{
				Program.currentSummaryTable.closeSumTab();
			}
		}
	}

	/// <summary>
	/// Saves the current view first, so that rebuilding it from scratch keeps the user's
	/// selections.
	/// </summary>
	private void btnReset_Click(object sender, EventArgs e)
	{
		saveView();
		initializeView();
		updateView(appendView: false);
	}

	/// <summary>
	/// Puts the check mark on the Options menu entry of Program.strStandards and clears the others.
	/// When bWQStat is set and strDraft is empty it does nothing. strStandards must match an
	/// existing "mnuOptions_" item, or the cast's result is null and setting Checked throws.
	/// </summary>
	public void setStandardsCheckmark()
	{
		if (Program.bWQStat)
		{
			if (Program.strDraft == null || Program.strDraft == "")
			{
				return;
			}
		}
		// Works on the menu of Program.vwCurrentView, not necessarily on this instance.
		ToolStripMenuItem optionsMenu = (ToolStripMenuItem)Program.vwCurrentView.menuStrip1.Items["optionsToolStripMenuItem"];
		((ToolStripMenuItem)optionsMenu.DropDownItems["mnuOptions_EPA"]).Checked = false;
		((ToolStripMenuItem)optionsMenu.DropDownItems["mnuOptions_UG"]).Checked = false;
		((ToolStripMenuItem)optionsMenu.DropDownItems["mnuOptions_CA"]).Checked = false;
		((ToolStripMenuItem)optionsMenu.DropDownItems["mnuOptions_ASTM"]).Checked = false;
		((ToolStripMenuItem)optionsMenu.DropDownItems["mnuOptions_" + Program.strStandards]).Checked = true;
	}

	/// <summary>
	/// Switches the active standard, taking its name from the sender, e.g. "mnuOptions_CA" gives
	/// "CA". It returns early if switchToD fails or the ASTM dialog is cancelled. It then reloads
	/// the ARL defaults and &lt;standard&gt;.std, updates the check marks, saves the options, shows
	/// any &lt;standard&gt;.msg text, and refreshes the data.
	/// </summary>
	private void mnuOptions_Standards_Click(object sender, EventArgs e)
	{
		string standard = ((ToolStripMenuItem)sender).Name.Replace("mnuOptions_", "");
		Log.log("menu Options->Standards " + standard, Log.LogPriority.b_blankLineBefore);
		if (!Program.switchToD())
		{
			return;
		}
		if (standard == "ASTM" && Program.astmCurrentASTM.ShowDialog() == DialogResult.Cancel)
		{
			return;
		}
		// For CA, the three count fields are read before the .std file is loaded and written back
		// after it, so that the user's values outlast the reload; pl_btnCA_Alpha_Click then runs
		// with those restored values.
		int complianceWells = 0;
		int constituents = 0;
		int evaluationsPerYear = 0;
		if (standard == "CA")
		{
			complianceWells = Util.safeIntParse(Program.optionsInUse.pl_mtbxNComplianceWells.Text, "", 0);
			constituents = Util.safeIntParse(Program.optionsInUse.pl_mtbxNConstituents.Text, "", 0);
			evaluationsPerYear = Util.safeIntParse(Program.optionsInUse.pl_mtbxEvaluationsPerYear.Text, "", 0);
		}
		// Choosing the standard that is already active asks for confirmation first, except for
		// ASTM, for CA, and when bWQStat is set.
		if (standard == Program.strStandards && standard != "ASTM" && standard != "CA" && !Program.bWQStat && Util.request(standard + " is already selected.  The only effect will be to restore any user-modified statistical settings under Configure " + ((!Program.bWQStat) ? "Belrilin" : "WQStat Plus") + " to " + standard + " defaults.", MessageBoxIcon.Exclamation, "OK", "Cancel") != "OK")
		{
			return;
		}
		if (standard == "ASTM")
		{
			// ASTM takes its ARL settings from ASTM_ARL.dat; every other standard uses
			// ARLDEFLT.dat.
			Program.optionsInUse.ARLWindow.restoreSettings(Application.StartupPath + "\\util\\ASTM_ARL.dat");
		}
		else
		{
			Program.optionsInUse.ARLWindow.restoreSettings(Application.StartupPath + "\\util\\ARLDEFLT.dat");
		}
		Program.strStandards = standard;
		Program.optionsInUse.readSavedSettings(Application.StartupPath + "\\util\\" + standard + ".std", standardsAlreadyLoaded: true);
		setStandardsCheckmark();
		// The current output window is cleared after a standards change.
		Program.oCurrentOutputWindow = null;
		if (standard == "CA")
		{
			Program.optionsInUse.pl_mtbxNComplianceWells.Text = complianceWells.ToString();
			Program.optionsInUse.pl_mtbxNConstituents.Text = constituents.ToString();
			Program.optionsInUse.pl_mtbxEvaluationsPerYear.Text = evaluationsPerYear.ToString();
			Program.optionsInUse.pl_btnCA_Alpha_Click(sender, e);
		}
		// Writes the new settings to the main options file without showing a restart message.
		Program.optionsInUse.save(Program.optionsInUse.strMainOptionsFN, show_message_to_restart: false);
		if (File.Exists(Application.StartupPath + "\\util\\" + standard + ".msg"))
		{
			string message = File.ReadAllText(Application.StartupPath + "\\util\\" + standard + ".msg");
			Util.request(message);
		}
		refreshData();
	}
}
