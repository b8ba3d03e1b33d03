/*
 * Checks the static helpers in Util, Log, ini and Stats that the open, save and append jobs rest
 * on: in-use file names, logging to statslog and batchlog, INI loading, message boxes answered
 * through answer, the error copy of a data file, units lookup, file-name and folder helpers, Excel
 * export and two statistics. The tests share Program's statics through the collection and write
 * into util beside the test assembly, so several delete the files they check beforehand; otherwise
 * old content could let an assertion pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// Start-up rules of Util, Log and ini, the message boxes' answers, the error path
    /// (copyStatsLog) and the helpers the open, save and append jobs rest on. Program's statics are
    /// shared, hence the collection.
    /// </summary>
    [Collection("Program statics")]
    public class UtilTests : ProgramTest
    {
        /// <summary>
        /// Same role as U in OptionsTests: it gives a path inside util beside the test assembly.
        /// </summary>
        private static string Util_(string rel)
        {
            return Path.Combine(Application.StartupPath, "util", rel);
        }

        [Fact]
        public void InUseName_IsLegal_Idempotent_AndUndoneByOpenAndStartup()
        {
            string dir = Path.Combine(Path.GetTempPath(), "utiltest_inuse");
            Directory.CreateDirectory(dir);
            string free = dir + @"\Site A.Belrilin";
            // true inserts the in-use tag between the root name and the extension.
            string inUse = Util.SetDotBelrilinFileIsInUse(free, true);

            Assert.StartsWith(dir + @"\Site A(in use by Belrilin on ", inUse);
            Assert.EndsWith(").Belrilin", inUse);
            // Tagging an already tagged name returns it unchanged, as does untagging a plain name,
            // so callers need not check first.
            Assert.Equal(inUse, Util.SetDotBelrilinFileIsInUse(inUse, true));
            Assert.Equal(free, Util.SetDotBelrilinFileIsInUse(inUse, false));
            Assert.Equal(free, Util.SetDotBelrilinFileIsInUse(free, false));
            // Untagging restores the root Site A with its space kept.
            Assert.Equal("Site A", Util.fnRootNoPath(Util.SetDotBelrilinFileIsInUse(inUse, false)));
            // Legal on Windows and Linux: the file can be made and found under that name.
            string name = Util.fnWithExtNoPath(inUse);
            // None of the characters that Windows forbids in file names may appear anywhere in the
            // tag.
            Assert.DoesNotMatch(@"[<>:""/\\|?*]", name);
            File.WriteAllText(Path.Combine(dir, name), "x");
            Assert.True(File.Exists(inUse));
            // The .mdb branch of openThisFile cuts the tag at its start.
            string mdb = Util.SetDotBelrilinFileIsInUse(dir + @"\Old.mdb", true);
            // Cutting at the tag's start and putting .mdb back gives the original path, which is
            // the same cut the .mdb branch makes.
            Assert.Equal(dir + @"\Old.mdb", mdb.Remove(mdb.IndexOf("(in use by Belrilin on ")) + ".mdb");
        }

        [Fact]
        public void Log_WorksBeforeInit_InitKeepsIt_AndBatchLogRestarts()
        {
            string marker = "before init " + Guid.NewGuid();
            // Logging before initStatsLog must still reach statslog.txt.
            Log.log(marker);
            Assert.Contains(marker, File.ReadAllText(Util_("statslog.txt")));

            // This batch-log line is written before init, and initBatchLog is expected to wipe it.
            Log.log("old batch line", Log.LogPriority.d_alsoBatchLog);
            // initStatsLog keeps what was already logged, while initBatchLog starts batchlog.txt
            // empty.
            Assert.True(Log.initStatsLog());
            Assert.True(Log.initBatchLog());
            Assert.Contains(marker, File.ReadAllText(Util_("statslog.txt")));
            Assert.DoesNotContain("old batch line", File.ReadAllText(Util_("batchlog.txt")));

            // Both priorities also copy the line to batchlog.txt, where error lines get an ERROR:
            // prefix.
            Log.log("batch line", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
            Log.log("error line", Log.LogPriority.g_error);
            string batch = File.ReadAllText(Util_("batchlog.txt"));
            Assert.Contains("batch line", batch);
            Assert.Contains("ERROR: error line", batch);
        }

        [Fact]
        public void ReadIniFile_TrueWithoutIni_ReadsTextReportKeysFromIni()
        {
            // An empty data file name leaves util's INI as the one in play, and that INI is
            // deleted so the defaults apply.
            Program.strOriginalFileName = "";
            string ini = Util_("Belrilin.ini");
            File.Delete(ini);
            Assert.True(Belrilin.ini.readIniFile());
            // Without an INI, readIniFile still succeeds and the line height is 14.
            Assert.Equal(14f, Belrilin.ini.TEXT_REPORT__LINE_HEIGHT);
            Assert.NotNull(Belrilin.ini.fontFamText);

            // A decimal in LINE_HEIGHT is parsed as 11.5, and FONT names a font family.
            File.WriteAllText(ini, "[TEXT_REPORT]\nLINE_HEIGHT=11.5\nFONT=DejaVu Serif\n");
            try
            {
                Assert.True(Belrilin.ini.readIniFile());
                Assert.Equal(11.5f, Belrilin.ini.TEXT_REPORT__LINE_HEIGHT);
                Assert.Equal("DejaVu Serif", Belrilin.ini.fontFamText.Name);
            }
            finally
            {
                File.Delete(ini);
                // Rereading with no INI restores the defaults for later tests in the collection.
                Belrilin.ini.readIniFile();
            }
        }

        [Fact]
        public void Request_ReturnsClickedCaption_EmptyWhenClosed_AndEmailChoiceThrowsMarker()
        {
            // Each answer is queued before the call that shows its box, and that box uses it.
            answer("Show in Folder");
            Assert.Equal("Show in Folder", Util.request("Data file created", "", MessageBoxIcon.Asterisk, "Continue", "Show in Folder"));
            // "close" shuts the box without pressing any button, and request then returns an empty
            // string.
            answer("close");
            Assert.Equal("", Util.request("Overwrite?", MessageBoxIcon.Exclamation, new string[] { "Cancel", "Continue" }));

            // OK on a plain error returns normally.
            answer("OK");
            Util.errorWithEmailOption("plain error");
            answer("Email Tech Support");
            // Choosing email makes errorWithEmailOption throw, with the marker text, spaces
            // included, on the inner exception.
            Exception e = Assert.Throws<Exception>(() => Util.errorWithEmailOption("failed"));
            Assert.Equal(" USER CLICKED EMAIL ", e.InnerException.Message);
        }

        [Fact]
        public void CopyStatsLog_CopiesLogToUtilAndToTheDataFileFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "utiltest_copy");
            Directory.CreateDirectory(dir);
            string data = Path.Combine(dir, "Plant9.Belrilin");
            // The data file's content, "zip", is what the util copy must hold.
            File.WriteAllText(data, "zip");
            Directory.CreateDirectory(Util_("Plant9"));
            // The copy is deleted first, so the equality check below proves that copyStatsLog
            // wrote it.
            File.Delete(Util_("Plant9_error_Belrilin_ext"));
            string marker = "copyStatsLog " + Guid.NewGuid();
            Log.log(marker);
            Program.strOriginalFileName = data;
            // The data file's root, Plant9, names two of the copies, util\Plant9\error.txt and
            // util\Plant9_error_Belrilin_ext, in addition to util\error.txt.
            Program.copyStatsLog();
            Assert.Contains(marker, File.ReadAllText(Util_("error.txt")));
            Assert.Contains(marker, File.ReadAllText(Path.Combine(Util_("Plant9"), "error.txt")));
            Assert.Equal("zip", File.ReadAllText(Util_("Plant9_error_Belrilin_ext")));
        }

        [Fact]
        public void GetUnits_ReadsTheDataFile_ForNodeTextOrBareName()
        {
            Program.strOriginalFileName = Path.Combine(Path.GetTempPath(), "UnitsSite.Belrilin");
            // The data file's working folder under util holds working.mdb. It is removed here, so
            // reading the connect string has to make it again.
            Directory.CreateDirectory(Util_("UnitsSite"));
            File.Delete(Path.Combine(Util_("UnitsSite"), "working.mdb"));
            Assert.Contains("working.mdb", Program.dbConnectString);     // makes working.mdb from empty.mdb
            // working.mdb is opened as an SQLite database despite its extension.
            using (var con = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(Util_("UnitsSite"), "working.mdb")))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "INSERT INTO constituent (constituentID, name, units) VALUES (1, 'Arsenic', 'mg/L')";
                cmd.ExecuteNonQuery();
            }
            // Node text with its units in parentheses and the bare name both find the Arsenic row.
            Assert.Equal("mg/L", Util.getUnits("Arsenic (mg/L)"));
            Assert.Equal("mg/L", Util.getUnits("Arsenic"));
            Assert.Equal("Arsenic", Util.removeEndParens("Arsenic (mg/L)"));
        }

        [Fact]
        public void FileNameHelpers_TakeBothSeparators_AndFolderHelpersCopyAndEmpty()
        {
            // Only the last extension is removed, so Site.v2 keeps its dot.
            Assert.Equal("Site.v2", Util.fnRootNoPath(@"C:\data\Site.v2.Belrilin"));
            // Both / and \ count as separators, even when mixed in one path.
            Assert.Equal("Default View", Util.fnRootNoPath(@"/opt/b\util\Site/Default View.vi1"));
            Assert.Equal(@"C:\data", Util.folderFromFileName(@"C:\data\Site.Belrilin"));
            // An apostrophe counts as a bad character.
            Assert.True(Util.hasBadCharacters(@"C:\O'Neil\a.txt"));
            // The match ignores case, so .TXT is replaced.
            Assert.Equal("a.Belrilin", Util.ReplaceCaseInsensitive("a.TXT", ".txt", ".Belrilin"));
            // A capital inside a word starts a new word.
            Assert.Equal("Confidence Interval", Util.expand("ConfidenceInterval"));

            string src = Path.Combine(Path.GetTempPath(), "utiltest_src");
            string dst = Path.Combine(Path.GetTempPath(), "utiltest_dst_" + Guid.NewGuid());
            Directory.CreateDirectory(src);
            File.WriteAllText(Path.Combine(src, "a.txt"), "1");
            Util.copyFolder(src, dst);
            Assert.Equal("1", File.ReadAllText(Path.Combine(dst, "a.txt")));
            Util.deleteAllFilesInFolder(dst);
            Assert.Empty(Directory.GetFiles(dst));
            // A missing folder is not an error for deleteAllFilesInFolder.
            Util.deleteAllFilesInFolder(dst + "_missing");
            // The test's own assembly is binary, while a one-character text file is not.
            Assert.True(Util.isBinaryFile(typeof(Util).Assembly.Location));
            Assert.False(Util.isBinaryFile(Path.Combine(src, "a.txt")));
        }

        [Fact]
        public void ExportExcel_FirstSheetAsTabs_WithDatesAsText_FalseOnBadFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "utiltest_xl");
            Directory.CreateDirectory(dir);
            string xlsx = Path.Combine(dir, "in.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.AddWorksheet("Data");
                ws.Cell(1, 1).Value = "Well";
                ws.Cell(1, 2).Value = "Date";
                ws.Cell(1, 3).Value = "Value";
                ws.Cell(2, 1).Value = "MW-1";
                ws.Cell(2, 2).Value = new DateTime(2021, 3, 4);
                ws.Cell(2, 3).Value = 0.25;
                wb.AddWorksheet("Other").Cell(1, 1).Value = "ignored";
                wb.SaveAs(xlsx);
            }
            string txt = Path.Combine(dir, "in.i~p");
            Assert.True(Util.ExportExcelSingleSheetAsTabDelimited(xlsx, txt));
            // Rows become tab-separated lines: the date turns into M/d/yyyy text and the number
            // keeps its short form.
            Assert.Equal(new[] { "Well\tDate\tValue", "MW-1\t3/4/2021\t0.25" }, File.ReadAllLines(txt));

            // The text file is not a workbook, so the export shows an error, answered with OK, and
            // returns false.
            answer("OK");
            Assert.False(Util.ExportExcelSingleSheetAsTabDelimited(txt, txt + "2"));
        }

        [Fact]
        public void Stats_MedianAndPositiveInteger()
        {
            float[] af = { 5f, 1f, 3f, 2f };
            // With an even count, the two middle values, 2 and 3, are averaged to give 2.5.
            Assert.Equal(2.5f, Stats.median(af));
            // The input array keeps its original order.
            Assert.Equal(5f, af[0]);
            Assert.Equal(3d, Stats.median(new double[] { 4, 3, 1 }));
            Assert.True(Stats.isPositiveInteger("10", false));
            // Zero, decimals and empty text all fail.
            Assert.False(Stats.isPositiveInteger("0", false));
            Assert.False(Stats.isPositiveInteger("1.5", false));
            Assert.False(Stats.isPositiveInteger("", false));
        }
    }
}
