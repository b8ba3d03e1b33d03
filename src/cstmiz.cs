/*
 * A Windows Forms tool that writes and reads two encoded list files and checks a site list against
 * a customer table exported as CSV. The multiline tbxSiteList box is the shared state:
 * btnCreate_Click encodes it into sites.lst beside the executable, btnReadExistingSitesLst_Click
 * decodes such a file back into it, and the three process handlers replace its lines with lookup
 * results. tbxDraft and tbxFinePrint go into msdlin.lst as bytes shifted down by 3 between 0xfe
 * separators, and btnReadExistingMSD_Click shifts them back up. lookup does all table matching and
 * returns "Stopped" when the table can't be read; each process handler ends its run on that value.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;


namespace Belrilin
{
    /// <summary>
    /// InitializeComponent wires each button's Click to one handler below; apart from the designer
    /// fields, the handlers share only the text boxes' contents.
    /// </summary>
    public class cstmiz : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its label asks for at most 14 characters; btnCreate_Click stores each character's low
        /// byte minus 3 in msdlin.lst.
        /// </summary>
        private System.Windows.Forms.TextBox tbxDraft;
        /// <summary>
        /// Its label asks for at most 150 characters; InitializeComponent gives it a starting text.
        /// </summary>
        private System.Windows.Forms.TextBox tbxFinePrint;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// One entry per line, with the facility name before any '/'. It is both the input and the
        /// output of the process handlers, which overwrite it with their report.
        /// </summary>
        private System.Windows.Forms.TextBox tbxSiteList;
        private System.Windows.Forms.Button btnReadExisting;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnReadExistingMSDLIN;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.Button btnFTLProcess;
        private System.Windows.Forms.Button btnUsageProcess;

        public cstmiz()
        {
            InitializeComponent();
        }
        private void btnReadExistingSitesLst_Click(object sender, EventArgs e)
        {
            // Only existing .lst files can be picked; cancelling returns before any file is
            // opened.
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "Existing:";
            ofd.Filter = "*.lst Files (*.lst)|*.lst";
            ofd.DefaultExt = ".lst";
            ofd.AddExtension = false;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            int iSitIndex;
            // This starting buffer is replaced by bl.ToArray below, so its size sets no limit.
            byte[] bytes = new byte[2000];
            System.Collections.ArrayList bl = new System.Collections.ArrayList();
            byte b;
            System.IO.FileStream fs = null;
            System.IO.BinaryReader bits = null;
            fs = new System.IO.FileStream(ofd.FileName, System.IO.FileMode.Open);
            bits = new System.IO.BinaryReader(fs);
            try
            {
                // Reads the UTF-8 bytes written by btnCreate_Click up to the first 0xaa, which is
                // the second byte of char 170 appended after every site character, so the trailer
                // after it is never read. Each marker char 160-169 is encoded as 0xc2 followed by
                // 0xa0-0xa9, and those bytes, like every 0xc2 lead byte, are at least 0xa0 and are
                // dropped by the b < 0xa0 test.
                iSitIndex = 0;
                //S is c8 from this side
                while ((b = bits.ReadByte()) != 0xaa)
                {
                    // Undoes the writer's substitutions: '«' (0xab) back to 'a', '¾' (0xbe) back
                    // to 'i', and 'i' (0x69, written for each space) back to a space. The 0xbe
                    // test must stay after the 0x69 test, or a restored 'i' would turn into a
                    // space. '®' (0xae), written for each '\r', fails the b < 0xa0 test and is
                    // dropped.
                    if (b == 0xab) b = (byte)'a';
                    if (b == 0xc8) b = (byte)'S';
                    if (b == 0xae) { iSitIndex -= 1; }
                    if (b == 0xab) b = (byte)'a';
                    if (b == 0x69) b = (byte)' ';
                    if (b == 0xbe) b = (byte)'i';
                    if (b < 0xa0) bl.Add((byte)b);
                    iSitIndex += 1;
                }
                // The writer stored the characters last to first, so reversing restores their
                // order. Example: the line "ab" is saved as " ab", substituted to "i«b" and
                // written as C2 A2 62 C2 A1 C2 AB C2 A0 69 C2 AA; the loop keeps 62, 61, 20, and
                // the reversal gives " ab".
                bl.Reverse();
                bytes = (byte[])bl.ToArray(typeof(byte));
                // '\n' passes the loop unchanged and is widened to "\r\n" for the text box;
                // apostrophes are shown as backticks.
                tbxSiteList.Text = System.Text.Encoding.UTF8.GetString(bytes).Replace("'", "`").Replace("\n", "\r\n");
            }
            catch (Exception ex)
            {
                Util.request("Unable to read file.  " + ex.ToString());
            }
            finally
            {
                // Both the stream and the reader are closed whether decoding succeeded or was
                // reported as an error.
                fs.Close();
                bits.Close();
            }
        }
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // On one particular machine name only, the name before '/' on each line is cleaned
            // with Util.cleanUpFName and searched for as a substring of Program.strValidLs. Each
            // miss asks whether to go on, and any answer but Continue leaves before a file is
            // written. A null or very short strValidLs is only reported, and writing goes ahead.
            if (System.Environment.MachineName == "DESKTOP-QOES4FE")
            {
                if (Program.strValidLs == null) { Util.request("strValidLs == null"); }
                else if (Program.strValidLs.Length<10) { Util.request("strValidLs == " + Program.strValidLs); }
                else
                {
                    for (int ii = 0; ii < tbxSiteList.Lines.Length; ii++)
                    {
                        string strShort = Util.cleanUpFName(tbxSiteList.Lines[ii].Split('/')[0]);
                        if (!Program.strValidLs.Contains(strShort))
                        {
                            if (Util.request("Not in strValidLs: '" + strShort + "' (short for " + tbxSiteList.Lines[ii] + ")", System.Windows.Forms.MessageBoxIcon.Asterisk, new string[] { "Cancel", "Continue" }) != "Continue") return; 
                        }
                    }
                }
            }
            

            // Prefixes every non-empty line with one space, which the process handlers trim off
            // again. The box itself is rewritten because the encoding below reads
            // tbxSiteList.Text, not lines2.
            string[] lines2 = tbxSiteList.Lines;
            for (int i=0;i<lines2.Length;i++)
            {
                if (lines2[i] != "" && !lines2[i].StartsWith(" ")) lines2[i] = " " + lines2[i];
            }
            tbxSiteList.Lines = lines2;


            string sSites = "";
            // '\r' becomes '®', 'a' becomes '«' and 'i' becomes '¾' before each space becomes 'i';
            // doing the space step first would turn those new 'i' characters into '¾'. '\n' is
            // left as it is.
            char[] sitesChars = tbxSiteList.Text.Replace("\r", "®").Replace("a", "«").Replace("i", "¾").Replace(" ", "i").ToCharArray();
            // Walks the characters last to first and puts a marker char (xx % 10) + 160 before
            // each, so markers cycle through 160-169 and never reach 170, where the reader stops.
            // Example: the character at index 12 is preceded by char 162.
            for (int xx = sitesChars.Length - 1; xx >= 0; xx--)
            {
                sSites += (char)((xx % 10) + 160);
                sSites += sitesChars[xx];

            }

            // Char 170 ends the part that btnReadExistingSitesLst_Click decodes; everything after
            // it is a fixed trailer.
            sSites += (char)(170);
            sSites += "10";
            sSites += (char)(165);
            sSites += "®¥g¤n£¾¢r¡\u00A0©n¨¾§g¦n¥E¤i£s¢r¡";

            // sites.lst goes beside the executable and is overwritten each time.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + "\\sites.lst", false, System.Text.Encoding.UTF8);
            sw.Write(sSites);
            sw.Close();
            // msdlin.lst layout: 0xfe, draft bytes, 0xfe, fine print bytes, ten 0xfe, then the
            // zero bytes left in the 1000-byte buffer, since the whole array is written. Each
            // character keeps only its low byte, minus 3; for example 'R' (82) is stored as 79.
            byte[] bytes = new byte[1000];
            int pos = 0;
            bytes[pos++] = 0xfe;
            foreach (char x in tbxDraft.Text.ToCharArray()) bytes[pos++] =  (byte)((byte)x - 3);
            bytes[pos++] = 0xfe;
            foreach (char x in tbxFinePrint.Text.ToCharArray()) bytes[pos++] = (byte)((byte)x - 3);
            for (int i = 0; i < 10; i++)  bytes[pos++] = 0xfe;
            
            // BinaryWriter.Write(byte[]) writes the array's bytes as they are; the UTF-8 encodings
            // given here are not applied to them.
            System.IO.BinaryWriter msd = new System.IO.BinaryWriter(new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + "\\msdlin.lst", false, System.Text.Encoding.UTF8).BaseStream, System.Text.Encoding.UTF8);
            msd.Write(bytes);
            msd.Close();
            Util.request("Created " + System.Windows.Forms.Application.StartupPath + "\\sites.lst && msdlin.lst.");
            return;

        }
        /// <summary>
        /// Reads msdlin.lst back into tbxDraft and tbxFinePrint by splitting it at 0xfe bytes and
        /// adding 3 to every byte in between.
        /// </summary>
        private void btnReadExistingMSD_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "Existing:";
            ofd.Filter = "*.lst Files (*.lst)|*.lst";
            ofd.DefaultExt = ".lst";
            ofd.AddExtension = false;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            int iSitIndex;
            // Each segment gets a fresh 200-byte buffer and is read up to its 0xfe terminator.
            byte[] bytes = new byte[200];
            System.Collections.ArrayList bl = new System.Collections.ArrayList();
            byte b;
            System.IO.FileStream fs = null;
            System.IO.BinaryReader bits = null;
            try
            {
                // Opening has its own catch; if it fails, bits stays null, the first ReadByte
                // below throws, and that exception is shown by the second catch.
                fs = new System.IO.FileStream(ofd.FileName, System.IO.FileMode.Open);
                bits = new System.IO.BinaryReader(fs);
            }
            catch (Exception ex)
            {
                Util.request("unable to open file");
            }
            try
            {
                // The first segment, before the first 0xfe, is read and not shown; files from
                // btnCreate_Click start with 0xfe, so it is normally empty. The second and third
                // segments are the draft and fine print texts.
                iSitIndex = 0;
                while ((b = bits.ReadByte()) != 0xfe)
                {
                    bytes[iSitIndex] = (byte)(b + 3);
                    iSitIndex += 1;
                }
                string str1 = System.Text.Encoding.UTF8.GetString(bytes, 0, iSitIndex);

                bytes = new byte[200]; iSitIndex = 0;
                while ((b = bits.ReadByte()) != 0xfe)
                {
                    bytes[iSitIndex] = (byte)(b + 3);
                    iSitIndex += 1;
                }
                string str2 = System.Text.Encoding.UTF8.GetString(bytes, 0, iSitIndex);

                bytes = new byte[200]; iSitIndex = 0;
                while ((b = bits.ReadByte()) != 0xfe)
                {
                    bytes[iSitIndex] = (byte)(b + 3);
                    iSitIndex += 1;
                }
                string str3 = System.Text.Encoding.UTF8.GetString(bytes, 0, iSitIndex);


                tbxDraft.Text = str2;
                tbxFinePrint.Text = str3;
            }
            catch (Exception ex)
            {
                Util.request(ex.ToString());
            }
            finally
            {
                // Null checks are needed because opening may have failed.
                if (fs != null) fs.Close();
                if (bits != null) bits.Close();
            }
            

        }
        /// <summary>
        /// Keeps only the list lines whose exact lookup reports an active match that is not
        /// overdue, each followed by the lookup text; every other line is dropped from the box. The
        /// lookup key is the line with leading ';' removed, cut at the first ':'.
        /// </summary>
        private void btnFTLProcess_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "customers table as comma-delimited file:";
            ofd.Filter = "*.csv Files (*.csv)|*.csv";
            ofd.DefaultExt = ".csv";
            ofd.AddExtension = false;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            // The original lines are kept so they can be restored when lookup returns "Stopped".
            string[] lines = tbxSiteList.Lines;
            tbxSiteList.Text = "";
            foreach (string s in lines)
            {
                if (s == "") continue;
                string res1 = lookup(s.TrimStart(';').Split(':')[0], ofd.FileName, true);
                if (res1.Contains("EXACT MATCH: ACTIVE") && !res1.Contains("OVERDUE"))
                {
                    tbxSiteList.Text += s + " " + res1;
                    tbxSiteList.Text += "\r\n";
                }
                // "Stopped" comes from lookup when the table fails. Stopping here avoids repeating
                // the error for every remaining line; the list is put back as it was.
                if (res1 == "Stopped") { tbxSiteList.Lines = lines; return; }
            }
            return;
                
        }
        /// <summary>
        /// Rebuilds tbxSiteList as a report, keyed by the text before '/' with the leading spaces
        /// from btnCreate_Click trimmed. Lines with a current active exact match are dropped; the
        /// others get their exact results and, when the exact match is missing, inactive or
        /// overdue, the partial results of lookup with bExactMatchOnly false. NEW and other
        /// non-inactive exact results skip the partial lookup.
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "customers table as comma-delimited file:";
            ofd.Filter = "*.csv Files (*.csv)|*.csv";
            ofd.DefaultExt = ".csv";
            ofd.AddExtension = false;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            string[] lines = tbxSiteList.Lines;
            tbxSiteList.Text = "";
            foreach (string s in lines)
            {
                if (s == "") continue;
                string res1 = lookup(s.TrimStart(' ').Split('/')[0], ofd.FileName, true);
                // An empty result means no row matched; the line still goes on to the partial
                // lookup below.
                if (string.IsNullOrWhiteSpace(res1 ))
                {
                    tbxSiteList.Text += s + "\r\n";

                    tbxSiteList.Text += "Exact match not found\r\n";
                }
                else if (!res1.Contains("EXACT MATCH: ACTIVE"))
                {
                    tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += res1;
                    // NEW and other non-inactive results end the entry here, and "Stopped" ends
                    // the run. INACTIVE ones go on to the partial lookup below.
                    if (res1.Contains("INACTIVE")) { } else { tbxSiteList.Text += "\r\n"; if (res1 == "Stopped") return; continue; }
                }
                else if (res1.Contains("EXACT MATCH: ACTIVE"))
                {
                    // Only an overdue active match is written, on the same line as s; a current
                    // one drops the line from the report.
                    if (res1.Contains("OVERDUE"))
                    {
                        tbxSiteList.Text += s + " " + res1;
                    }
                    else continue;
                }

                // The partial lookup uses the untrimmed text before '/'. A header is added only if
                // s is not already there, either as s + "\r\n" or, after an overdue match, as s +
                // " >>>".
                string res2 = lookup(s.Split('/')[0], ofd.FileName, false);
                if (res2 != "")
                {
                    if (!tbxSiteList.Text.Contains(s + "\r\n")
                        && !tbxSiteList.Text.Contains(s + " >>>"))
                        tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += res2;
                }

                // Example: with no exact or partial match the report holds s, "Exact match not
                // found", then "NOT FOUND"; the header test stops s from being written twice.
                if (res1 == "" && res2 == "")
                {
                    if (!tbxSiteList.Text.Contains(s + "\r\n"))
                        tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += "NOT FOUND\r\n";
                }

                tbxSiteList.Text += "\r\n";
                // Checks the whole box, so it catches a "Stopped" from the partial lookup as well
                // as any result text containing that word.
                if (tbxSiteList.Text.Contains("Stopped")) return;
            }
            return;
        }
        /// <summary>
        /// retrieve lines matching full or partial, depending on boolean parameter
        /// </summary>
        private string lookup(string pSite, string pTxtFilePath, bool bExactMatchOnly)
        {
            // Returns one "\r\n"-ended line per matching row, "" when pSite is empty or nothing
            // matches, and "Stopped" if the file can't be opened or reading fails; callers test
            // for each of these.
            string sAccum = "";

            Microsoft.VisualBasic.FileIO.TextFieldParser csvReader = null;
            try
            {
                csvReader = new Microsoft.VisualBasic.FileIO.TextFieldParser(@pTxtFilePath);
                csvReader.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
                csvReader.SetDelimiters(new string[] { "," });
            }
            catch (Exception ex) { Util.request(ex.Message, "Unable to open db dump file"); return "Stopped"; }

            // An empty site closes the parser and returns before any row is read.
            if (pSite == "") { csvReader.Close(); return ""; }
            pSite = Util.cleanUpFName(pSite);
            // strWf, the first word of the cleaned site, feeds the first-word test in the partial
            // modes.
            string strWf = pSite.Split(' ')[0];

            try
            {
                while (!csvReader.EndOfData)
                {
                    // Set on every row; the finally block restores the default cursor.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string[] data = csvReader.ReadFields();
                    try
                    {
						// Columns used: 9 status, 10 name, 13 review month, 15-17 copied as they
						// are. A row with at least 8 but fewer than 18 fields passes this test and
						// then throws on a later index, as does a month that can't be parsed; the
						// empty catch swallows it and reading goes on with the next row.
						if (data.Length < 8) continue;
						if (data[10] == "") continue;
						DateTime dtLastReview;
						string sOverdue = "";
						string sShortName = data[10].Split(' ')[0];

						// Exact mode tests containment, so a row whose cleaned name includes the
						// cleaned site as part of a longer name also matches. Every matching row
						// adds its own line.
						if (bExactMatchOnly && Util.cleanUpFName(data[10]).Contains(pSite))
						{


							// Column 13 holds the last review month as "Mmm?YY" and is read as the
							// first of that month. For example "Mar-21" gives 01-Mar-2021 and
							// becomes overdue on 21 May 2021, 81 days later. Values starting with
							// "I" are no month, here and in the partial modes below.
							if (data[13] != null && data[13] != "" && !data[13].StartsWith("I"))
							{
								string s = "01-" + data[13].Substring(0, 3) + "-20" + data[13].Substring(4, 2);
								dtLastReview = Convert.ToDateTime(s);
								sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ? ("OVERDUE: " + data[13]) : "";
							}
							else sOverdue = "NO MONTH SET";

							sAccum += ">>>EXACT MATCH: ";
							// "A" gives ACTIVE and "N" gives NEW, both with the overdue text; any
							// other status gives INACTIVE! with none. Callers search for "EXACT
							// MATCH: ACTIVE" and "INACTIVE".
							if (data[9] == "A") sAccum += "ACTIVE, " + data[15] + ", " + data[16]
								+ ", " + data[17] + ", " + sOverdue;
							else if (data[9] == "N") sAccum += "NEW, " + data[15] + ", " + data[16]
								+ ", " + data[17] + ", " + sOverdue;
							else sAccum += "INACTIVE!, " + data[15] + ", " + data[16] + ", " + data[17];
							sAccum += "\r\n";
							continue;
						}
						// Partial modes skip rows whose cleaned name equals the site. An Overlap
						// line is written when the lowercased row name contains the site or the
						// site contains it; continue keeps a row from also getting a first-word
						// line.
						if (!bExactMatchOnly && Util.cleanUpFName(data[10]) != pSite)
						{
							if (data[10].ToLower().Contains(pSite) || pSite.Contains(data[10].ToLower()))
							{
								if (data[13] != null && data[13] != "" && !data[13].StartsWith("I"))
								{
									string s = "01-" + data[13].Substring(0, 3) + "-20" + data[13].Substring(4, 2);
									dtLastReview = Convert.ToDateTime(s);
									sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ? ("OVERDUE: " + data[13]) : "";
								}
								else sOverdue = "NO MONTH SET";
								sAccum += "Overlap '" + data[10] + "',";

								// In partial modes only "A" counts as ACTIVE; "N" and every other
								// status is written as INACTIVE.
								if (data[9] == "A") sAccum += "ACTIVE, " + data[15] + ", " + data[16]
									+ ", " + data[17] + ", " + sOverdue;
								else sAccum += " INACTIVE, " + data[15] + ", " + data[16] + ", " + data[17];
								sAccum += "\r\n";
								continue;
							}
						}
						if (!bExactMatchOnly && Util.cleanUpFName(data[10]) != pSite)
						{
							// A first-word match needs either the site's first word (over 2
							// characters and containing none of city, plant, county, landfill) to
							// appear in the row name, or the row's first word (over 2 characters
							// and containing none of city, county, land, plant) to appear in the
							// site.
							if ((strWf.Length>2 && !strWf.ToLower().Contains("city")
								 && !strWf.ToLower().Contains("plant")
								 && !strWf.ToLower().Contains("county")
								 && !strWf.ToLower().Contains("landfill")
								 && data[10].Contains(pSite.Split(' ')[0]))
								|| (sShortName.Length > 2
								 && !sShortName.ToLower().Contains("city")
								 && !sShortName.ToLower().Contains("county")
								 && !sShortName.ToLower().Contains("land")
								 && !sShortName.ToLower().Contains("plant")
								 && pSite.Contains(data[10].ToLower().Split(' ')[0])))
							{
								if (data[13] != null && data[13] != "" && !data[13].StartsWith("I"))
								{
									string s = "01-" + data[13].Substring(0, 3) + "-20" + data[13].Substring(4, 2);
									dtLastReview = Convert.ToDateTime(s);
									sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ?
										("OVERDUE: " + data[13]) : "";
								}
								else sOverdue = "NO MONTH SET";
								sAccum += "First word match '" + data[10] + "',";
								if (data[9] == "A") sAccum += "ACTIVE, " + data[15] + ", " + data[16]
									+ ", " + data[17] + ", " + sOverdue;
								else sAccum += " INACTIVE, " + data[15] + ", " + data[16] + ", " + data[17];
								sAccum += "\r\n";
							}
						}
					}
					catch (Exception ex) { }
				} // while
			} // try
            catch (Exception ex) { Util.request(ex.Message, "Error while processing file"); return "Stopped"; }
			finally { csvReader.Close(); System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; }
            
            return sAccum;
        }
        /// <summary>
        /// Matches like lookup, but reads tab-separated lines with a StreamReader and every column
        /// one index lower (8 status, 9 name, 12 month, 14-16 copied). In its partial modes a month
        /// starting with "I" is not set aside and goes to the date parse like any other value.
        /// </summary>
        private string lookupOLD(string pSite, string pTxtFilePath, bool bExactMatchOnly)
        {
            System.IO.StreamReader sr = null;
            try { sr = new System.IO.StreamReader(pTxtFilePath); }
            catch (Exception ex) { Util.request(ex.Message, "Unable to open db dump file"); return "Stopped"; }

            if (pSite == "") return "";
            pSite = Util.cleanUpFName(pSite);
            string strWf = pSite.Split(' ')[0];
            string sAccum = "";
            try
            {
                // The do-while reads one line before testing EndOfStream; on an empty file that
                // line is null, its Split throws, and the empty catch swallows it.
                do
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string sLine = sr.ReadLine();
                    // bandaid: for some reason getting error once in a while
                    try
                    {
						string[] words = sLine.Split('\t');
						if (words.Length < 8) continue;
						if (words[9] == "") continue;
						DateTime dtLastReview;
						string sOverdue = "";
						string sShortName = words[9].Split(' ')[0];

						if (bExactMatchOnly && Util.cleanUpFName(words[9]).Contains(pSite))
						{


							if (words[12] != null && words[12] != "" && !words[12].StartsWith("I"))
							{
								string s = "01-" + words[12].Substring(0, 3) + "-20" + words[12].Substring(4, 2);
								dtLastReview = Convert.ToDateTime(s);
								sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ? ("OVERDUE: " + words[12]) : "";
							}
							else sOverdue = "NO MONTH SET";

							sAccum += ">>>EXACT MATCH: ";
							if (words[8] == "A") sAccum += "ACTIVE, " + words[14] + ", " + words[15]
								+ ", " + words[16] + ", " + sOverdue;
							else if (words[8] == "N") sAccum += "NEW, " + words[14] + ", " + words[15]
								+ ", " + words[16] + ", " + sOverdue;
							else sAccum += "INACTIVE!, " + words[14] + ", " + words[15] + ", " + words[16];
							sAccum += "\r\n";
							continue;
						}
						if (!bExactMatchOnly && Util.cleanUpFName(words[9]) != pSite)
						{
							if (words[9].ToLower().Contains(pSite) || pSite.Contains(words[9].ToLower()))
							{
								if (words[12] != null && words[12] != "")
								{
									string s = "01-" + words[12].Substring(0, 3) + "-20" + words[12].Substring(4, 2);
									dtLastReview = Convert.ToDateTime(s);
									sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ? ("OVERDUE: " + words[12]) : "";
								}
								else sOverdue = "NO MONTH SET";
								sAccum += "Overlap '" + words[9] + "',";

								if (words[8] == "A") sAccum += "ACTIVE, " + words[14] + ", " + words[15]
									+ ", " + words[16] + ", " + sOverdue;
								else sAccum += " INACTIVE, " + words[14] + ", " + words[15] + ", " + words[16];
								sAccum += "\r\n";
								continue;
							}
						}
						if (!bExactMatchOnly && Util.cleanUpFName(words[9]) != pSite)
						{
							if ((strWf.Length>2 && !strWf.ToLower().Contains("city")
								 && !strWf.ToLower().Contains("plant")
								 && !strWf.ToLower().Contains("county")
								 && !strWf.ToLower().Contains("landfill")
								 && words[9].Contains(pSite.Split(' ')[0]))
								|| (sShortName.Length > 2
								 && !sShortName.ToLower().Contains("city")
								 && !sShortName.ToLower().Contains("county")
								 && !sShortName.ToLower().Contains("land")
								 && !sShortName.ToLower().Contains("plant")
								 && pSite.Contains(words[9].ToLower().Split(' ')[0])))
							{
								if (words[12] != null && words[12] != "")
								{
									string s = "01-" + words[12].Substring(0, 3) + "-20" + words[12].Substring(4, 2);
									dtLastReview = Convert.ToDateTime(s);
									sOverdue = ((DateTime.Now - dtLastReview).Days > 80) ?
										("OVERDUE: " + words[12]) : "";
								}
								else sOverdue = "NO MONTH SET";
								sAccum += "First word match '" + words[9] + "',";
								if (words[8] == "A") sAccum += "ACTIVE, " + words[14] + ", " + words[15]
									+ ", " + words[16] + ", " + sOverdue;
								else sAccum += " INACTIVE, " + words[14] + ", " + words[15] + ", " + words[16];
								sAccum += "\r\n";
							}
						}
                    }
                    catch (Exception ex) { }
                } while (!sr.EndOfStream);
                // After the loop EndOfStream is true, so the normal path closes the reader and
                // returns here.
                if (sr.EndOfStream) { sr.Close(); return sAccum; }
            }// try
            catch (Exception ex) { Util.request(ex.Message, "Unable to read db file"); }
            // Reached after a read error has been reported; returns the lines gathered before it.
            sr.Close();
            return sAccum;
        }

        /// <summary>
        /// Builds the same report as btnProcess_Click, except that an active exact match is always
        /// written, overdue or not, and is followed by the partial lookup.
        /// </summary>
        private void btnUsageProcess_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.Title = "customers table as comma-delimited file:";
            ofd.Filter = "*.csv Files (*.csv)|*.csv";
            ofd.DefaultExt = ".csv";
            ofd.AddExtension = false;
            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            string[] lines = tbxSiteList.Lines;
            tbxSiteList.Text = "";
            foreach (string s in lines)
            {
                if (s == "") continue;
                string res1 = lookup(s.TrimStart(' ').Split('/')[0], ofd.FileName, true);
                if (string.IsNullOrWhiteSpace(res1))
                {
                    tbxSiteList.Text += s + "\r\n";

                    tbxSiteList.Text += "Exact match not found\r\n";
                }
                else if (!res1.Contains("EXACT MATCH: ACTIVE"))
                {
                    tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += res1;
                    if (res1.Contains("INACTIVE")) { } else { tbxSiteList.Text += "\r\n"; if (res1 == "Stopped") return; continue; }
                }
                else if (res1.Contains("EXACT MATCH: ACTIVE"))
                {
                    // The header and the result share one line as s + " >>>", which the header
                    // test below recognizes.
                    tbxSiteList.Text += s + " " + res1;
                }
                string res2 = lookup(s.Split('/')[0], ofd.FileName, false);
                if (res2 != "")
                {
                    if (!tbxSiteList.Text.Contains(s + "\r\n")
                        && !tbxSiteList.Text.Contains(s + " >>>"))
                        tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += res2;
                }

                if (res1 == "" && res2 == "")
                {
                    if (!tbxSiteList.Text.Contains(s + "\r\n"))
                        tbxSiteList.Text += s + "\r\n";
                    tbxSiteList.Text += "NOT FOUND\r\n";
                }

                tbxSiteList.Text += "\r\n";
                if (tbxSiteList.Text.Contains("Stopped")) return;
            }
            return;
        }
		/// <summary>
		/// Disposes the designer's component container only when called from Dispose();
		/// base.Dispose then disposes the form and its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.tbxDraft = new System.Windows.Forms.TextBox();
            this.tbxFinePrint = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxSiteList = new System.Windows.Forms.TextBox();
            this.btnReadExisting = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnReadExistingMSDLIN = new System.Windows.Forms.Button();
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnFTLProcess = new System.Windows.Forms.Button();
            this.btnUsageProcess = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(387, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "The large gray words behind all printouts (max 14 chars, example REGULATOR):";
            // 
            // tbxDraft
            // 
            this.tbxDraft.Location = new System.Drawing.Point(396, 3);
            this.tbxDraft.Name = "tbxDraft";
            this.tbxDraft.Size = new System.Drawing.Size(118, 20);
            this.tbxDraft.TabIndex = 1;
            // 
            // tbxFinePrint
            // 
            this.tbxFinePrint.Location = new System.Drawing.Point(5, 50);
            this.tbxFinePrint.Name = "tbxFinePrint";
            this.tbxFinePrint.Size = new System.Drawing.Size(509, 20);
            this.tbxFinePrint.TabIndex = 3;
            this.tbxFinePrint.Text = "Software licensed to ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(498, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "The fine print at the margin of all printouts (max 150 chars, example Software li" +
    "censed to Flintstone, Inc.):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(222, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Facility name/Client name (one each per line):";
            // 
            // tbxSiteList
            // 
            this.tbxSiteList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxSiteList.Location = new System.Drawing.Point(5, 94);
            this.tbxSiteList.Multiline = true;
            this.tbxSiteList.Name = "tbxSiteList";
            this.tbxSiteList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbxSiteList.Size = new System.Drawing.Size(581, 330);
            this.tbxSiteList.TabIndex = 5;
            // 
            // btnReadExisting
            // 
            this.btnReadExisting.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnReadExisting.Location = new System.Drawing.Point(6, 430);
            this.btnReadExisting.Name = "btnReadExisting";
            this.btnReadExisting.Size = new System.Drawing.Size(120, 23);
            this.btnReadExisting.TabIndex = 6;
            this.btnReadExisting.Text = "Read existing sites.lst";
            this.btnReadExisting.UseVisualStyleBackColor = true;
            this.btnReadExisting.Click += new System.EventHandler(this.btnReadExistingSitesLst_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCreate.Location = new System.Drawing.Point(453, 430);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(137, 23);
            this.btnCreate.TabIndex = 7;
            this.btnCreate.Text = "Create sites.lst/msdlin.lst";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnReadExistingMSDLIN
            // 
            this.btnReadExistingMSDLIN.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnReadExistingMSDLIN.Location = new System.Drawing.Point(323, 430);
            this.btnReadExistingMSDLIN.Name = "btnReadExistingMSDLIN";
            this.btnReadExistingMSDLIN.Size = new System.Drawing.Size(127, 23);
            this.btnReadExistingMSDLIN.TabIndex = 8;
            this.btnReadExistingMSDLIN.Text = "Read existing msdlin.lst";
            this.btnReadExistingMSDLIN.UseVisualStyleBackColor = true;
            this.btnReadExistingMSDLIN.Click += new System.EventHandler(this.btnReadExistingMSD_Click);
            // 
            // btnProcess
            // 
            this.btnProcess.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnProcess.Location = new System.Drawing.Point(129, 430);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(100, 21);
            this.btnProcess.TabIndex = 9;
            this.btnProcess.Text = "^Process this list";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnFTLProcess
            // 
            this.btnFTLProcess.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFTLProcess.Location = new System.Drawing.Point(233, 423);
            this.btnFTLProcess.Name = "btnFTLProcess";
            this.btnFTLProcess.Size = new System.Drawing.Size(82, 21);
            this.btnFTLProcess.TabIndex = 10;
            this.btnFTLProcess.Text = "^FTL process";
            this.btnFTLProcess.UseVisualStyleBackColor = true;
            this.btnFTLProcess.Click += new System.EventHandler(this.btnFTLProcess_Click);
            // 
            // btnUsageProcess
            // 
            this.btnUsageProcess.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnUsageProcess.Location = new System.Drawing.Point(231, 438);
            this.btnUsageProcess.Name = "btnUsageProcess";
            this.btnUsageProcess.Size = new System.Drawing.Size(92, 21);
            this.btnUsageProcess.TabIndex = 11;
            this.btnUsageProcess.Text = "^Usage process";
            this.btnUsageProcess.UseVisualStyleBackColor = true;
            this.btnUsageProcess.Click += new System.EventHandler(this.btnUsageProcess_Click);
            // 
            // cstmiz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 456);
            this.Controls.Add(this.btnUsageProcess);
            this.Controls.Add(this.btnFTLProcess);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.btnReadExistingMSDLIN);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnReadExisting);
            this.Controls.Add(this.tbxSiteList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxFinePrint);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxDraft);
            this.Controls.Add(this.label1);
            this.Name = "cstmiz";
            this.Text = "cstmiz";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }// class
}// ns
