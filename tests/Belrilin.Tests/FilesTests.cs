/*
 * Runs the program's data-file paths end to end against its real forms and statics. A
 * tab-delimited compact matrix is imported into a fresh working database, saved as a .Belrilin,
 * closed, reopened and exported back, and flat files and an Excel sheet are appended through the
 * FlatFile dialog. import repeats what the import menu does after its dialog and leaves the new
 * file open, and scalar then queries that file's database directly. Modal dialogs are answered in
 * advance with answer and reply, or by a Shown handler that clicks OK. The theories feed in
 * malformed input and check the message shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Mono.Data.Sqlite;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// The data-file jobs through the program's own code: import a compact matrix, save, close and
    /// reopen, export both layouts, append a flat file and an Excel sheet; then the layouts' error
    /// paths.
    /// </summary>
    [Collection("Program statics")]
    public class FilesTests : ProgramTest
    {
        /// <summary>
        /// Every test shares this folder, and the constructor deletes and recreates it, so files
        /// from one test never reach the next.
        /// </summary>
        private static readonly string strDir = Path.Combine(Path.GetTempPath(), "filestest");

        private const string MATRIX_HEAD = "Facility\tSample Landfill\n\nConstituent\tunits\tcas\tComplianceLimit\nArsenic\tmg/L\t7440-38-2\t0.01\nChloride\tmg/L\t\t\n\nWell\tGradient\nMW-1\tu\nMW-2\td\nMW-3\td\n";

        /// <summary>The program's window up and a clean folder for each test.</summary>
        public FilesTests()
        {
            showView();
            if (Directory.Exists(strDir)) Directory.Delete(strDir, true);
            Directory.CreateDirectory(strDir);
        }

        /// <summary>
        /// File->Import->Belrilin Compact Matrix Format as View.mnuFile_Import_BelrilinFormat_Click does it after
        /// its dialog, for a matrix written to strDir\name.txt. The demo licence's one facility is
        /// picked in SelectClient. Returns the new .Belrilin's name.
        /// </summary>
        private string import(string name, string matrix)
        {
            // The matrix is written as name.txt, and the .Belrilin of the same name in that folder
            // becomes the data file.
            string strTxt = Path.Combine(strDir, name + ".txt");
            File.WriteAllText(strTxt, matrix);
            Program.closeThisFile();
            Program.strOriginalFileName = strTxt;
            // The working folder under util is named after the file and emptied, so a rerun starts
            // without the previous database.
            Directory.CreateDirectory(Application.StartupPath + "\\util\\" + name);
            Util.deleteAllFilesInFolder(Application.StartupPath + "\\util\\" + name);
            // The empty database is copied in while the original name is still the .txt, and only
            // then is the name switched to the .Belrilin.
            Program.vwCurrentView.copyInEmptyMDB();
            Program.strOriginalFileName = Path.ChangeExtension(strTxt, ".Belrilin");
            Program.currentMDBFilePath = Application.StartupPath + "\\util\\" + name + "\\working.mdb";
            // genericObject holds no prompt only around the import call and is cleared right
            // after.
            Program.genericObject = "no prompt";
            Assert.True(Form1.ImportBelrilinTextFile(strTxt));
            Program.genericObject = null;
            string strChoices = "";
            // The facility picker's choices are captured before OK so the test can check that the
            // demo licence offers only Demo/Demo.
            answer(f => { strChoices = string.Join("|", ((ListBox)f.Controls["lbxFacilities"]).Items.Cast<string>()); reply(f, "OK"); });
            Program.setClientAndFacility();
            Assert.Equal("Demo/Demo", strChoices);
            // The in-use file is written and then opened, which is the state a fresh import
            // leaves.
            Program.createDotBelrilinFile(bInUse: true);
            Assert.True(Program.openThisFile(Program.strOriginalFileName));
            return Path.ChangeExtension(strTxt, ".Belrilin");
        }

        private static object scalar(string sql)
        {
            // The database path is built with backslashes, which become slashes before Sqlite
            // opens it.
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Program.currentMDBFilePath.Replace('\\', '/')))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                cmd.CommandText = sql;
                // ExecuteScalar returns the first column of the first row, or null when no row
                // comes back.
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void ImportMatrix_SaveCloseReopen_ExportGivesTheSameMatrixAndCsv()
        {
            // The shipped sample matrix is both the import source and the expected export.
            string strSource = File.ReadAllText(Path.Combine(Application.StartupPath, "data", "Sample Landfill.txt"));
            Directory.CreateDirectory(Application.StartupPath + "\\backup");
            // Old Sample Landfill backups are deleted so the close produces the same backup number
            // on every run.
            foreach (string f in Directory.GetFiles(Application.StartupPath + "\\backup", "Sample Landfill*")) File.Delete(f);
            string fn = import("Sample Landfill", strSource);
            Assert.True(File.Exists(Util.SetDotBelrilinFileIsInUse(fn, true)));
            Assert.Equal("Arsenic (mg/L)|Chloride (mg/L)", string.Join("|", Program.vwCurrentView.treeviewGroup.Nodes.Cast<TreeNode>().Select(n => n.Text)));
            Assert.Equal("MW-1u MW-2d MW-3d", string.Join(" ", MonitoringPoint.ampMPs.Select(m => m.strNameNoGradient + m.strGradient)));
            // The sample with value 0.004 must be stored with systemflags 2.
            Assert.Equal(2, Convert.ToInt32(scalar("SELECT systemflags FROM data WHERE observed = 0.004")));

            // Close saves under the free name with a backup and startup.txt; reopening reads it back.
            Program.createDotBelrilinFile(bInUse: true);
            // The in-use file is refreshed before closing. Closing leaves only the plain name, a
            // backup numbered 3 but not 4, and the file's name on the first line of
            // util/startup.txt.
            Program.closeThisFile();
            Assert.True(File.Exists(fn) && !File.Exists(Util.SetDotBelrilinFileIsInUse(fn, true)));
            Assert.True(File.Exists(Application.StartupPath + "\\backup\\Sample Landfill3.Belrilin"));
            Assert.False(File.Exists(Application.StartupPath + "\\backup\\Sample Landfill4.Belrilin"));
            Assert.Equal(fn, File.ReadAllLines(Application.StartupPath + "\\util\\startup.txt")[0]);
            Assert.True(Program.openThisFile(fn));

            string strOut = Path.Combine(strDir, "out.txt");
            // The .csv companion is written next to out.txt. In the comparison below, blank lines
            // and trailing tabs are ignored on both sides.
            DataExport.exportToBelrilinFormat(strOut, createDotCSVCompanion: true);
            // In demo the facility becomes the licence's (Demo); all else comes back as it went in.
            Assert.Equal(strSource.Replace("Sample Landfill", "Demo").Split('\n').Where(l => l != "").Select(l => l.TrimEnd('\t')),
                File.ReadAllLines(strOut).Where(l => l != "").Select(l => l.TrimEnd('\t')));
            string[] astrCsv = File.ReadAllLines(Path.ChangeExtension(strOut, ".csv"));
            // The CSV has one line for each line of the matrix.
            Assert.Equal(File.ReadAllLines(strOut).Length, astrCsv.Length);
            // A value with its MDL and PQL holds a comma, so it is quoted as one CSV field.
            Assert.Contains("MW-1,12/13/2022,\"0.004 (MDL 0.002, PQL 0.005)\",13", astrCsv);

            // Another licensed facility is taken as setClientAndFacility takes it, into the file too.
            Program.astrFacilities = new[] { "Demo/Demo", "Acme/Client B" };
            answer(f => { ((ListBox)f.Controls["lbxFacilities"]).SelectedIndex = 1; reply(f, "OK"); });
            DB.btnFacility_Click(null, null);
            // The picked client and facility go to the statics and to facilityName in the other
            // table.
            Assert.Equal("Acme Client B Acme", Program.strFName + " " + Program.strCName + " " + scalar("SELECT facilityName FROM other"));
        }

        [Fact]
        public void FlatExport_AppendedToTheFileWithoutItsSamples_RestoresThem_ThenExcelAddsWellAndConstituent()
        {
            import("flatsrc", File.ReadAllText(Path.Combine(Application.StartupPath, "data", "Sample Landfill.txt")));
            string strFlat = Path.Combine(strDir, "flat.txt");
            // The flat export writes one tab-delimited line per sample, and its fifth line is
            // Arsenic at MW-1.
            DataExport.exportToFlatFile(strFlat);
            Assert.Equal("MW-1\tArsenic\tmg/L\t12/13/2022\t0.004\t0.002\t0.005\t", File.ReadAllLines(strFlat)[4]);

            import("flatdst", MATRIX_HEAD);
            // The destination was imported from MATRIX_HEAD alone, so it has the wells and
            // constituents but no samples.
            FlatFile ff = new FlatFile(strFlat);
            Assert.True(ff.loadFile(append: true));
            // The dialog is modal, so OK is clicked from its own Shown event.
            ff.Shown += (s, e) => ((Button)ff.Controls["btnOK"]).PerformClick();
            ff.ShowDialog();
            Assert.Equal(DialogResult.OK, ff.DialogResult);
            // No major.m~ exists after this append, while after the Excel append below one does.
            Assert.False(File.Exists(Application.StartupPath + "\\util\\flatdst\\major.m~"));
            string strFlat2 = Path.Combine(strDir, "flat2.txt");
            DataExport.exportToFlatFile(strFlat2);
            // Exporting again must give the same lines, so every sample came back.
            Assert.Equal(File.ReadAllLines(strFlat), File.ReadAllLines(strFlat2));

            // An Excel sheet goes through Util's tab-delimited text, then the same dialog.
            string strXlsx = Path.Combine(strDir, "new.XLSX");
            // One row brings a new well and constituent, and the other an existing pair in lower
            // case.
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.AddWorksheet("Sheet1");
                ws.Cell(1, 1).Value = "Well";
                ws.Cell(2, 1).Value = "MW-4"; ws.Cell(2, 2).Value = "Lead"; ws.Cell(2, 3).Value = "ug/L"; ws.Cell(2, 4).Value = new DateTime(2023, 3, 14); ws.Cell(2, 5).Value = "<1";
                ws.Cell(3, 1).Value = "mw-1"; ws.Cell(3, 2).Value = "arsenic"; ws.Cell(3, 3).Value = "mg/L"; ws.Cell(3, 4).Value = new DateTime(2023, 3, 14); ws.Cell(3, 5).Value = 0.008;
                wb.SaveAs(strXlsx);
            }
            // The sheet becomes tab-delimited text in a .i~p file beside it, and the dialog reads
            // that file.
            string strText = Path.ChangeExtension(strXlsx, null) + ".i~p";
            Assert.True(Util.ExportExcelSingleSheetAsTabDelimited(strXlsx, strText));
            ff = new FlatFile(strText);
            Assert.True(ff.loadFile(append: true));
            string strShown = "";
            ff.Shown += (s, e) =>
            {
                // The summary, new wells and new constituents are captured before the first new
                // well is checked and OK clicked.
                strShown = text(ff) + " " + string.Join(" ", ((CheckedListBox)ff.Controls["clbNewWells"]).Items.Cast<string>()) + " " + string.Join(" ", ((ListBox)ff.Controls["lbxNewConstituents"]).Items.Cast<string>());
                ((CheckedListBox)ff.Controls["clbNewWells"]).SetItemChecked(0, true);
                ((Button)ff.Controls["btnOK"]).PerformClick();
            };
            ff.ShowDialog();
            Assert.Contains("2 samples will be added.", strShown);
            Assert.Contains("MW-4 Lead (ug/L)", strShown);
            // MW-4 takes the next well id, 3, with gradient u.
            Assert.Equal("3 MW-4 u", scalar("SELECT monitoringPointID || ' ' || name || ' ' || gradient FROM monitoringPoint WHERE name = 'MW-4'"));
            // Lead takes constituent id 2.
            Assert.Equal("2 ug/L", scalar("SELECT constituentID || ' ' || units FROM constituent WHERE name = 'Lead'"));
            // mw-1 and arsenic matched the existing MW-1 and Arsenic, so the date has one Arsenic
            // row and one Lead row.
            Assert.Equal(2, Convert.ToInt32(scalar("SELECT COUNT(*) FROM data WHERE sampledate = '2023-03-14' AND constituentID IN (0, 2)")));
            Assert.True(File.Exists(Application.StartupPath + "\\util\\flatdst\\major.m~"));
        }

        [Theory]
        [InlineData("Facility\tX\n\nWell\tDate\tLead\nMW-1\t1/1/2020\t1\n", "Line 3: constituent \"Lead\" is not in the Constituent section.")]
        [InlineData(MATRIX_HEAD + "MW 4\td\n", "Line 11: well name \"MW 4\" must be")]
        [InlineData(MATRIX_HEAD + "\nWell\tDate\tArsenic\nMW-1\t1/1/2020\tabc\n", "Line 13: \"abc\" is not a value.")]
        [InlineData(MATRIX_HEAD + "\nWell\tDate\tArsenic\nMW-1\t2020-13-45\t1\n", "Line 13: \"2020-13-45\" is not a date")]
        [InlineData(MATRIX_HEAD + "\nWell\tDate\tArsenic\nMW-9\t1/1/2020\t1\n", "Line 13: well \"MW-9\" is not in")]
        [InlineData("Arsenic\tmg/L\n", "Line 1: a section starts with")]
        public void ImportMatrix_MalformedLine_IsReportedWithItsNumber(string matrix, string message)
        {
            string strTxt = Path.Combine(strDir, "bad.txt");
            File.WriteAllText(strTxt, matrix);
            Program.strOriginalFileName = Path.Combine(strDir, "bad.Belrilin");
            Directory.CreateDirectory(Application.StartupPath + "\\util\\bad");
            // The path returned by copyInEmptyMDB becomes the current database.
            Program.currentMDBFilePath = Program.vwCurrentView.copyInEmptyMDB();
            answer("OK");
            Assert.False(Form1.ImportBelrilinTextFile(strTxt));
            // Exactly one box must have been shown, and it holds the message.
            Assert.Contains(message, seen.Single());
            // Leaves the program with no data file.
            Program.vwCurrentView.setNoDataFile();
        }

        [Fact]
        public void ImportAndOpen_RefuseTheProgramsReservedFoldersAndFiles()
        {
            // The file dialog hands back names with '/', as Application.StartupPath has them here.
            string strTxt = Path.Combine(Application.StartupPath, "util", "Inner", "Inner.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(strTxt));
            File.WriteAllText(strTxt, MATRIX_HEAD);
            // The file dialog's editable combo box takes the path and Open is pressed, and the
            // refusal box is then answered OK.
            answer(f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strTxt;
                reply(f, "Open");
            }, f => reply(f, "OK"));
            ToolStripMenuItem mnuImport = (ToolStripMenuItem)((ToolStripMenuItem)Program.vwCurrentView.menuStrip1.Items["mnuFile"]).DropDownItems["mnuFile_Import"];
            // The real menu item is clicked, so the refusal comes from its own handler.
            mnuImport.DropDownItems["mnuFile_Import_BelrilinFormat"].PerformClick();
            Assert.StartsWith("Data files may not be located in folder " + Application.StartupPath + "\\util or any", seen.Last());
            // The refused file stays where it was.
            Assert.True(File.Exists(strTxt));

            // File->Select Data File hands its name to openThisFile.
            foreach (string strReserved in new[] { "empty.mdb|This is a reserved system file.", "util/sumtab2.mdb|This is a reserved system file name.", "tmp/x.mdb|This is a reserved system folder." })
            {
                answer("OK");
                Assert.False(Program.openThisFile(Path.Combine(Application.StartupPath, strReserved.Split('|')[0])));
                Assert.Equal(strReserved.Split('|')[1], seen.Last());
            }
        }

        [Fact]
        public void SelectDataFile_AnMdbLeftInUse_IsRenamedAndOpenedWithItsData()
        {
            import("inuse", MATRIX_HEAD);
            // The copy carries the in-use marker in its name.
            string strMdb = Path.Combine(strDir, "Old(in use by Belrilin on PC).mdb");
            File.Copy(Program.currentMDBFilePath.Replace('\\', '/'), strMdb);
            Program.closeThisFile();
            answer(f =>
            {
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strMdb;
                reply(f, "Open");
            }, f => reply(f, "Okay"));
            ((ToolStripMenuItem)Program.vwCurrentView.menuStrip1.Items["mnuFile"]).DropDownItems["mnuFile_SelectData"].PerformClick();
            // Select Data File renames the copy to Old.mdb, names it in the box and sets the
            // original name to Old.Belrilin.
            Assert.Contains("Old.mdb", seen.Last());
            Assert.True(File.Exists(Path.Combine(strDir, "Old.mdb")));
            Assert.Equal(Path.Combine(strDir, "Old.Belrilin"), Program.strOriginalFileName);
            Assert.Equal("Arsenic (mg/L)|Chloride (mg/L)", string.Join("|", Program.vwCurrentView.treeviewGroup.Nodes.Cast<TreeNode>().Select(n => n.Text)));
        }

        /// <summary>
        /// A header-only file holds no samples. A PQL without an MDL, a well with no value, and a
        /// bad constituent name are each reported with their line number, and null writes no file
        /// at all.
        /// </summary>
        [Theory]
        [InlineData("Well\tConstituent\tUnits\tDate\tValue\tMDL\tPQL\tFlags\n", "holds no samples")]
        [InlineData("header\nMW-1\tArsenic\tmg/L\t1/1/2020\t0.004\t\t0.005\n", "Line 2: a trace value (a value with a PQL) needs an MDL.")]
        [InlineData("header\n\nMW-1\tArsenic\tmg/L\t1/1/2020\n", "Line 3: a line holds a well")]
        [InlineData("header\nMW-1\tAs (total)\tmg/L\t1/1/2020\t1\n", "Line 2: a constituent name")]
        [InlineData(null, "Unable to read")]
        public void AppendFlatFile_UnreadableOrMalformedOrEmpty_TellsAndReturnsFalse(string flat, string message)
        {
            import("flatbad", MATRIX_HEAD);
            string strFlat = Path.Combine(strDir, "flat.txt");
            if (flat != null) File.WriteAllText(strFlat, flat);
            answer("OK");
            // loadFile returns false, and the last box shows the message.
            Assert.False(new FlatFile(strFlat).loadFile(append: true));
            Assert.Contains(message, seen.Last());
        }
    }
}
