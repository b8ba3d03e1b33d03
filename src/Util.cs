using System;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ClosedXML.Excel;
using Microsoft.Win32;

namespace Belrilin
{
    /// <summary>
    /// Shared helpers: message boxes and prompts, file-name and folder handling, the in-use tag of
    /// .Belrilin files, print preview creation, Excel conversion and the update downloads.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The lock tag put between a data file's root and its extension while the file is open,
        /// followed by the machine name and ")".
        /// </summary>
        private const string IN_USE_TAG = "(in use by Belrilin on ";

        /// <summary>
        /// Caption of the e-mail button of errorWithEmailOption.
        /// </summary>
        private const string EMAIL_BUTTON = "Email Tech Support";

        private static string strProductName
        {
            get
            {
                return Program.bWQStat ? "WQStat Plus" : "Belrilin";
            }
        }

        /// <summary>
        /// Modal message with an OK button.
        /// </summary>
        public static string request(string msg)
        {
            return request(msg, strProductName, MessageBoxIcon.None, "OK");
        }

        /// <summary>
        /// Modal message with a caption and an OK button.
        /// </summary>
        public static string request(string msg, string title)
        {
            return request(msg, title, MessageBoxIcon.None, "OK");
        }

        /// <summary>
        /// Modal message with the given buttons, left to right in the given order.
        /// </summary>
        public static string request(string msg, MessageBoxIcon icon, params string[] buttons)
        {
            return request(msg, strProductName, icon, buttons);
        }

        /// <summary>
        /// Modal message with a caption, an icon and the given buttons, left to right in the given
        /// order. Returns the exact caption of the clicked button, or "" when the box is closed
        /// without one (close box or Escape). In batch mode no box is shown: the message goes to
        /// the batch log and "" is returned.
        /// </summary>
        public static string request(string msg, string title, MessageBoxIcon icon, params string[] buttons)
        {
            if (Program.bBatchMode)
            {
                Log.log(msg, Log.LogPriority.d_alsoBatchLog);
                return "";
            }
            if (buttons == null || buttons.Length == 0)
            {
                buttons = new string[] { "OK" };
            }
            string strClicked = "";
            using (Form frm = new Form())
            {
                frm.Text = title;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.KeyPreview = true;
                frm.KeyDown += (o, e) =>
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        frm.Close();
                    }
                };

                int iLeft = 16;
                Image imgIcon = iconImage(icon);
                if (imgIcon != null)
                {
                    PictureBox pbxIcon = new PictureBox();
                    pbxIcon.Image = imgIcon;
                    pbxIcon.SizeMode = PictureBoxSizeMode.AutoSize;
                    pbxIcon.Location = new Point(16, 16);
                    frm.Controls.Add(pbxIcon);
                    iLeft = 64;
                }

                // Long texts (stack traces) go into a scrolling read-only box so that the buttons
                // stay on the screen.
                Size szText = TextRenderer.MeasureText(msg ?? "", frm.Font, new Size(560, 10000), TextFormatFlags.WordBreak);
                Control ctlText;
                if (szText.Height > 560)
                {
                    TextBox tbxText = new TextBox();
                    tbxText.Multiline = true;
                    tbxText.ReadOnly = true;
                    tbxText.ScrollBars = ScrollBars.Vertical;
                    tbxText.Text = (msg ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
                    tbxText.Size = new Size(600, 560);
                    ctlText = tbxText;
                }
                else
                {
                    Label lblText = new Label();
                    lblText.AutoSize = false;
                    lblText.Text = msg ?? "";
                    lblText.Size = new Size(Math.Max(szText.Width + 8, 200), Math.Max(szText.Height + 4, 32));
                    ctlText = lblText;
                }
                ctlText.Location = new Point(iLeft, 20);
                frm.Controls.Add(ctlText);

                // Buttons are laid out left to right in the given order, right-aligned.
                Button[] abtn = new Button[buttons.Length];
                int iButtonsWidth = 0;
                for (int i = 0; i < buttons.Length; i++)
                {
                    string strCaption = buttons[i];
                    Button btn = new Button();
                    btn.Text = strCaption;
                    btn.Size = new Size(Math.Max(88, TextRenderer.MeasureText(strCaption, frm.Font).Width + 24), 28);
                    btn.Click += (o, e) =>
                    {
                        strClicked = strCaption;
                        frm.Close();
                    };
                    abtn[i] = btn;
                    iButtonsWidth += btn.Width + (i > 0 ? 8 : 0);
                }
                int iWidth = Math.Max(Math.Max(ctlText.Right + 20, iButtonsWidth + 32), 240);
                int iTop = Math.Max(ctlText.Bottom, imgIcon != null ? 16 + imgIcon.Height : 0) + 20;
                int x = iWidth - 16 - iButtonsWidth;
                foreach (Button btn in abtn)
                {
                    btn.Location = new Point(x, iTop);
                    frm.Controls.Add(btn);
                    x += btn.Width + 8;
                }
                frm.ClientSize = new Size(iWidth, iTop + 28 + 16);
                frm.AcceptButton = abtn[0];
                frm.ActiveControl = abtn[0];
                frm.ShowDialog();
            }
            return strClicked;
        }

        private static Image iconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:      // also Hand and Stop
                    return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Warning:    // also Exclamation
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Information: // also Asterisk
                    return SystemIcons.Information.ToBitmap();
                case MessageBoxIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Modal error box. The message is logged as well.
        /// </summary>
        public static void error(string msg)
        {
            Log.log("Error: " + msg);
            request(msg, strProductName, MessageBoxIcon.Error, "OK");
        }

        /// <summary>
        /// Error box that also offers to e-mail technical support. Choosing e-mail throws an
        /// Exception whose InnerException.Message is " USER CLICKED EMAIL "; Main's catch and
        /// Program.Application_ThreadException recognise it, copy the log and call sendEmail.
        /// Otherwise it returns normally.
        /// </summary>
        public static void errorWithEmailOption(string msg)
        {
            Log.log("Error: " + msg);
            if (request(msg + "\n\nTo send the error details to technical support, click " + EMAIL_BUTTON + ".", strProductName, MessageBoxIcon.Error, "OK", EMAIL_BUTTON) == EMAIL_BUTTON)
            {
                throw new Exception(msg, new Exception(" USER CLICKED EMAIL "));
            }
        }

        /// <summary>
        /// Asks for a line of text. Returns "" when cancelled or left empty.
        /// </summary>
        public static string ask(string prompt)
        {
            string strAnswer = "";
            using (Form frm = new Form())
            {
                frm.Text = strProductName;
                frm.FormBorderStyle = FormBorderStyle.FixedDialog;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.StartPosition = FormStartPosition.CenterScreen;
                Size szPrompt = TextRenderer.MeasureText(prompt ?? "", frm.Font, new Size(400, 10000), TextFormatFlags.WordBreak);
                Label lblPrompt = new Label();
                lblPrompt.AutoSize = false;
                lblPrompt.Text = prompt ?? "";
                lblPrompt.Location = new Point(16, 16);
                lblPrompt.Size = new Size(400, szPrompt.Height + 4);
                TextBox tbxAnswer = new TextBox();
                tbxAnswer.Location = new Point(16, lblPrompt.Bottom + 8);
                tbxAnswer.Width = 400;
                Button btnOK = new Button();
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Size = new Size(88, 28);
                btnOK.Location = new Point(232, tbxAnswer.Bottom + 16);
                Button btnCancel = new Button();
                btnCancel.Text = "Cancel";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Size = new Size(88, 28);
                btnCancel.Location = new Point(328, tbxAnswer.Bottom + 16);
                frm.Controls.AddRange(new Control[] { lblPrompt, tbxAnswer, btnOK, btnCancel });
                frm.AcceptButton = btnOK;
                frm.CancelButton = btnCancel;
                frm.ClientSize = new Size(432, btnOK.Bottom + 16);
                frm.ActiveControl = tbxAnswer;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    strAnswer = tbxAnswer.Text;
                }
            }
            return strAnswer;
        }

        /// <summary>
        /// Asks for a date typed in the format fmt (shown to the user). Text that is not a date is
        /// refused and asked again. Returns DateTime.MinValue when cancelled or left empty.
        /// </summary>
        public static DateTime askDate(string prompt, string fmt)
        {
            while (true)
            {
                string strDate = ask(prompt + " (" + fmt + ")");
                if (strDate.Trim() == "")
                {
                    return DateTime.MinValue;
                }
                DateTime dt;
                if (DateTime.TryParse(strDate.Trim(), new CultureInfo("en-US"), DateTimeStyles.None, out dt))
                {
                    return dt.Date;
                }
                error("\"" + strDate + "\" is not a valid date.  Please use the format " + fmt + ".");
            }
        }

        /// <summary>
        /// Returns the integer in text, or dflt when it is not one. With a field name the user is
        /// told that the default is used.
        /// </summary>
        public static int safeIntParse(string text, string fieldName, int dflt)
        {
            int i;
            if (text != null && int.TryParse(text.Trim(), out i))
            {
                return i;
            }
            Log.log("Invalid integer '" + text + "'" + (fieldName == "" ? "" : " for " + fieldName) + ", using " + dflt);
            if (fieldName != "")
            {
                request("Invalid entry for " + fieldName + " (\"" + text + "\"); using " + dflt + ".", MessageBoxIcon.Exclamation, "OK");
            }
            return dflt;
        }

        /// <summary>
        /// Number text for reports: three significant digits, but never fewer than the integer
        /// part (e.g. 62.5, 66.7, 0.0123, 1235).
        /// </summary>
        public static string autoFormat(double d)
        {
            if (d == 0 || double.IsNaN(d) || double.IsInfinity(d))
            {
                return d.ToString();
            }
            int iDecimals = Math.Min(15, Math.Max(0, 2 - (int)Math.Floor(Math.Log10(Math.Abs(d)))));
            return Math.Round(d, iDecimals).ToString();
        }

        /// <summary>
        /// True when the current constituent is always tested two-tailed: pH when
        /// Program.bAutoTwoTail_pH is set, alkalinity when Program.bAutoTwoTail_Alk is set.
        /// </summary>
        public static bool autoTwoTail()
        {
            string strConst = (Program.strCurrentConstituent ?? "").Trim().ToLower();
            bool bPH = strConst == "ph" || Regex.IsMatch(strConst, @"^ph\b");
            bool bAlk = strConst.Contains("alkalinity");
            return (Program.bAutoTwoTail_pH && bPH) || (Program.bAutoTwoTail_Alk && bAlk);
        }

        /// <summary>
        /// True when the test named by header is an intrawell test that compares each point's
        /// background with its compliance values ("Intra" + Program.strMP in the header), which
        /// trend tests do not. Non-statistical screening headers count only when
        /// bIncludeScreening is set.
        /// </summary>
        public static bool isIntraMPBgCompTest(string header, bool bIncludeScreening)
        {
            string strHeader = (header ?? "").ToLower();
            if (!strHeader.Contains("intra" + Program.strMP.ToLower()))
            {
                return false;
            }
            if (strHeader.Contains("trend"))
            {
                return false;
            }
            return bIncludeScreening || !strHeader.Contains("screening");
        }

        /// <summary>
        /// Units of a constituent from the units column of the open data file's constituent table.
        /// Accepts the node text "Name (units)" or a bare name. When the data file cannot be read,
        /// the units in the node text are returned, or "".
        /// </summary>
        public static string getUnits(string constituent)
        {
            string strName = removeEndParens(constituent ?? "").Trim();
            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd = myConnection.CreateCommand();
                    cmd.CommandText = "SELECT units FROM constituent WHERE name = ?";
                    cmd.Parameters.AddWithValue("?", strName);
                    object o = cmd.ExecuteScalar();
                    if (o != null && o != DBNull.Value)
                    {
                        return ((string)o).Trim();
                    }
                }
            }
            catch (Exception e)
            {
                Log.log("Unable to read units of " + strName + ": " + e.Message);
            }
            string s = (constituent ?? "").TrimEnd();
            if (s.EndsWith(")") && s.Contains("("))
            {
                int i = s.IndexOf('(');
                return s.Substring(i + 1, s.Length - i - 2);
            }
            return "";
        }

        /// <summary>
        /// "Name (units)" → "Name". Text without a closing parenthesis at its end is returned as
        /// it is.
        /// </summary>
        public static string removeEndParens(string s)
        {
            if (s.TrimEnd().EndsWith(")") && s.Contains("("))
            {
                return s.Substring(0, s.IndexOf('(')).TrimEnd();
            }
            return s;
        }

        /// <summary>
        /// Display text for an identifier such as a SummaryTable.reportType name:
        /// "ConfidenceInterval" → "Confidence Interval", "ANOVATest" → "ANOVA Test", '_' → ' '.
        /// </summary>
        public static string expand(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '_')
                {
                    sb.Append(' ');
                    continue;
                }
                if (i > 0 && char.IsUpper(c) && sb.Length > 0 && sb[sb.Length - 1] != ' ' &&
                    (char.IsLower(s[i - 1]) || char.IsDigit(s[i - 1]) || (char.IsUpper(s[i - 1]) && i + 1 < s.Length && char.IsLower(s[i + 1]))))
                {
                    sb.Append(' ');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Index of the last folder separator, '\' or '/' (the code builds paths with '\', Mono
        /// hands back '/').
        /// </summary>
        private static int lastSeparator(string path)
        {
            return Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
        }

        /// <summary>
        /// File name without folder and without the last extension.
        /// </summary>
        public static string fnRootNoPath(string path)
        {
            string strName = fnWithExtNoPath(path);
            int iDot = strName.LastIndexOf('.');
            return iDot < 0 ? strName : strName.Substring(0, iDot);
        }

        /// <summary>
        /// File name with its extension, without folder.
        /// </summary>
        public static string fnWithExtNoPath(string path)
        {
            return path.Substring(lastSeparator(path) + 1);
        }

        /// <summary>
        /// Folder part of a path, with no trailing separator ("" when there is none).
        /// </summary>
        public static string folderFromFileName(string path)
        {
            int i = lastSeparator(path);
            return i < 0 ? "" : path.Substring(0, i);
        }

        /// <summary>
        /// True if the path holds a single quote or a pound sign, which the SQL built from file
        /// names cannot take.
        /// </summary>
        public static bool hasBadCharacters(string path)
        {
            return path.Contains("'") || path.Contains("#");
        }

        /// <summary>
        /// True when the file is not text: a NUL byte in its first 8 KB, unless it starts with a
        /// UTF-16 byte-order mark.
        /// </summary>
        public static bool isBinaryFile(string path)
        {
            byte[] ab = new byte[8192];
            int n;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                n = fs.Read(ab, 0, ab.Length);
            }
            if (n >= 2 && ((ab[0] == 0xFF && ab[1] == 0xFE) || (ab[0] == 0xFE && ab[1] == 0xFF)))
            {
                return false;
            }
            return Array.IndexOf(ab, (byte)0, 0, n) >= 0;
        }

        /// <summary>
        /// Deletes the files (not the subfolders) in a folder. A missing folder is left alone; a
        /// file that cannot be deleted is logged and skipped.
        /// </summary>
        public static void deleteAllFilesInFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string strFile in Directory.GetFiles(folder))
            {
                try
                {
                    File.SetAttributes(strFile, FileAttributes.Normal);
                    File.Delete(strFile);
                }
                catch (Exception e)
                {
                    Log.log("Unable to delete " + strFile + ": " + e.Message);
                }
            }
        }

        /// <summary>
        /// Copies the files of folder src into dst, creating dst and overwriting files there.
        /// </summary>
        public static void copyFolder(string src, string dst)
        {
            if (!Directory.Exists(dst))
            {
                Directory.CreateDirectory(dst);
            }
            foreach (string strFile in Directory.GetFiles(src))
            {
                File.Copy(strFile, dst + "\\" + fnWithExtNoPath(strFile), true);
            }
        }

        /// <summary>
        /// The name of a data file while it is open (inUse true: "root(in use by Belrilin on
        /// MACHINE).ext") or when it is free (false: "root.ext"), in the same folder. Any tag
        /// already on the name is removed first, so both directions are idempotent.
        /// </summary>
        public static string SetDotBelrilinFileIsInUse(string path, bool inUse)
        {
            string strFolder = path.Substring(0, lastSeparator(path) + 1);
            string strName = fnWithExtNoPath(path);
            int iDot = strName.LastIndexOf('.');
            string strRoot = iDot < 0 ? strName : strName.Substring(0, iDot);
            string strExt = iDot < 0 ? "" : strName.Substring(iDot);
            int iTag = strRoot.IndexOf(IN_USE_TAG, StringComparison.OrdinalIgnoreCase);
            if (iTag >= 0)
            {
                strRoot = strRoot.Substring(0, iTag);
            }
            if (inUse)
            {
                // The machine name is kept to characters that are legal in Windows and Linux
                // file names.
                string strMachine = Regex.Replace(Environment.MachineName, @"[<>:""/\\|?*()\x00-\x1F]", "_");
                strRoot = strRoot + IN_USE_TAG + strMachine + ")";
            }
            return strFolder + strRoot + strExt;
        }

        /// <summary>
        /// Replaces every occurrence of old in s, ignoring letter case.
        /// </summary>
        public static string ReplaceCaseInsensitive(string s, string old, string @new)
        {
            return Regex.Replace(s, Regex.Escape(old), @new.Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Associates the extension with the program for the current user (open command
        /// "exe" "%1"). Every failure is logged and swallowed.
        /// </summary>
        public static void RegisterForFileExtension(string ext, string exePath)
        {
            try
            {
                string strProgId = "Belrilin" + ext;
                using (RegistryKey rkExt = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + ext))
                {
                    rkExt.SetValue("", strProgId);
                }
                using (RegistryKey rkProg = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + strProgId))
                {
                    rkProg.SetValue("", "Belrilin data file");
                }
                using (RegistryKey rkCmd = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + strProgId + "\\shell\\open\\command"))
                {
                    rkCmd.SetValue("", "\"" + exePath + "\" \"%1\"");
                }
            }
            catch (Exception e)
            {
                Log.log("Unable to register " + ext + ": " + e.Message);
            }
        }

        /// <summary>
        /// True when the point lies on one of the connected screens.
        /// </summary>
        public static bool PointIsOnAConnectedScreen(Point p)
        {
            foreach (Screen scr in Screen.AllScreens)
            {
                if (scr.Bounds.Contains(p))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Text cut to at most n characters, ending in "..." when it was cut.
        /// </summary>
        public static string shorten(string s, int n)
        {
            if (s == null || s.Length <= n)
            {
                return s;
            }
            if (n <= 3)
            {
                return s.Substring(0, Math.Max(0, n));
            }
            return s.Substring(0, n - 3) + "...";
        }

        /// <summary>
        /// Builds a PrintDocument whose pages are drawn by handler and returns the program's print
        /// preview showing it (also kept in Program.printPreview). The four flags are false at
        /// every caller and change nothing.
        /// </summary>
        public static CoolPrintPreviewDialog getCoolPrintPreviewDialog(string title, PrintPageEventHandler handler, bool b1, bool b2, bool b3, bool b4)
        {
            PrintDocument pd = new PrintDocument();
            pd.DocumentName = title;
            pd.PrintPage += handler;
            CoolPrintPreviewDialog dlg = new CoolPrintPreviewDialog();
            dlg.Text = title;
            dlg.setDocument(pd, handler);
            Program.printPreview = dlg;
            return dlg;
        }

        /// <summary>
        /// Writes the first sheet of an Excel workbook as tab-delimited text: rows 1 to the last
        /// used row, columns A to the last used column. Dates are written as M/d/yyyy. Returns
        /// false after telling the user when the workbook cannot be read or the file written.
        /// </summary>
        public static bool ExportExcelSingleSheetAsTabDelimited(string xlsx, string outPath)
        {
            try
            {
                using (XLWorkbook wb = new XLWorkbook(xlsx))
                using (StreamWriter sw = new StreamWriter(outPath, false))
                {
                    IXLWorksheet ws = wb.Worksheet(1);
                    IXLRow rowLast = ws.LastRowUsed();
                    IXLColumn colLast = ws.LastColumnUsed();
                    int iRows = rowLast == null ? 0 : rowLast.RowNumber();
                    int iCols = colLast == null ? 0 : colLast.ColumnNumber();
                    CultureInfo ci = new CultureInfo("en-US");
                    for (int r = 1; r <= iRows; r++)
                    {
                        string[] astr = new string[iCols];
                        for (int c = 1; c <= iCols; c++)
                        {
                            IXLCell cell = ws.Cell(r, c);
                            string s;
                            switch (cell.DataType)
                            {
                                case XLDataType.DateTime:
                                    DateTime dt = cell.GetDateTime();
                                    s = dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("M/d/yyyy", ci) : dt.ToString("M/d/yyyy H:mm", ci);
                                    break;
                                case XLDataType.Number:
                                    s = cell.GetDouble().ToString("R", ci);
                                    break;
                                case XLDataType.Text:
                                    s = cell.GetString();
                                    break;
                                case XLDataType.Blank:
                                    s = "";
                                    break;
                                default:
                                    s = cell.GetFormattedString();
                                    break;
                            }
                            astr[c - 1] = s.Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
                        }
                        sw.WriteLine(string.Join("\t", astr));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Log.log("ExportExcelSingleSheetAsTabDelimited(" + xlsx + "): " + e.ToString());
                error("Unable to read the Excel file " + xlsx + ":\n\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Licence/facility name reduced to its lower-case letters and digits, for list matching
        /// and URLs.
        /// </summary>
        public static string cleanUpFName(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if (char.IsLetterOrDigit(c))
                {
                    sb.Append(char.ToLowerInvariant(c));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The string reversed.
        /// </summary>
        public static string Reverse(string s)
        {
            char[] ac = s.ToCharArray();
            Array.Reverse(ac);
            return new string(ac);
        }

        /// <summary>
        /// True when the two files hold the same bytes.
        /// </summary>
        public static bool FileEquals(string path1, string path2)
        {
            using (FileStream fs1 = File.OpenRead(path1))
            using (FileStream fs2 = File.OpenRead(path2))
            {
                if (fs1.Length != fs2.Length)
                {
                    return false;
                }
                int b;
                while ((b = fs1.ReadByte()) != -1)
                {
                    if (b != fs2.ReadByte())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Downloads url to dest. Returns false on any failure, which is written to log. It does
        /// not resume on the caller's context, because Main waits for the update check.
        /// </summary>
        public static async Task<bool> DownloadFileAsync(string url, string dest, StreamWriter log)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    using (Stream sIn = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (FileStream fsOut = new FileStream(dest, FileMode.Create, FileAccess.Write))
                    {
                        await sIn.CopyToAsync(fsOut).ConfigureAwait(false);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                {
                    log.WriteLine("Download of " + url + " failed: " + e.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// SHA-256 of a file as lower-case hex.
        /// </summary>
        public static string ComputeSHA256(string path)
        {
            using (SHA256 sha = SHA256.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(fs))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Moves src over dst (replacing it), trying up to tries times half a second apart. The
        /// last failure is thrown.
        /// </summary>
        public static void SafeReplace(string src, string dst, int tries)
        {
            for (int i = 1; ; i++)
            {
                try
                {
                    if (File.Exists(dst))
                    {
                        File.Delete(dst);
                    }
                    File.Move(src, dst);
                    return;
                }
                catch (Exception e)
                {
                    Log.log("SafeReplace " + src + " -> " + dst + " attempt " + i + ": " + e.Message);
                    if (i >= tries)
                    {
                        throw;
                    }
                    Thread.Sleep(500);
                }
            }
        }
    }
}
