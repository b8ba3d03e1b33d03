/*
 * Holds the program's shared state and its entry point. Main checks the install folder, allows
 * only one instance, reads the license files, may check for updates, restores the last window and
 * data file from startup.txt, and runs the main View. openThisFile unpacks a zipped .Belrilin
 * file, or copies an .mdb, into util\<name>\working.mdb, and dbConnectString points every OleDb
 * query at that database. createDotBelrilinFile zips the folder back next to the original and
 * keeps rotating backups. Analysis goes readDataFile, then getViewInformation (which fills
 * gValues), then the ARL, resample and intrawell helpers; they share the static fields below, so
 * their call order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Belrilin
{
    class Program
    {
        public const string ADDL_FINE_PRINT = "";
        /// <summary>
        /// checkForUpdates compares this exact text with the version line downloaded from the
        /// server. A trailing letter a through k marks a test build; that letter is appended to the
        /// server version before the comparison. uploadTrackingInfo sends it with the "v." prefix
        /// removed, so "v.10.1.01" is sent as "10.1.01".
        /// </summary>
        public const string VERSION = "v.10.1.01";
        /// <summary>
        /// When util\enforce.bin exists, readSFile compares the first two characters of this string
        /// with the two characters stored after the terminator byte of sites.lst. It must therefore
        /// have at least two characters.
        /// </summary>
        public const string SHORT_VERSION = "10";
        public const string COPYRIGHT = "(c) 2025 Belrilin Technologies";

        /// <summary>
        /// The test is a plain Contains on Application.StartupPath, so any install path that
        /// contains this text counts as a workshop copy. Main then applies WORKSHOP_EXP_DATE, and
        /// tracking, list reading and the failed-internet counter all skip such installs.
        /// </summary>
        public const string WORKSHOP_FOLDER_FRAGMENT = "10wks"; // used to restrict workshop versions
        /// <summary>
        /// Main parses this with DateTime.Parse after it has set the en-US culture, so the text is
        /// read as month/day/year.
        /// </summary>
        public const string WORKSHOP_EXP_DATE = "12/15/2026";   // used to restrict workshop versions
        public const string DEFAULT_INSTALL_FOLDER = "Belrilin10";
        public const string K_FN = "key.lst";
        /// <summary>
        /// Main compares this with Environment.MachineName to skip the warning about running from a
        /// non-default folder.
        /// </summary>
        public const string DEV_MACHINE_NAME = "DEVPC.example";
        public const bool NEW_BELRILIN_VERSION_EXISTS = false;
        public const string DEFAULT_VIEW_NAME = "Default View";

        /// <summary>
        /// Created in Main before checkForUpdates runs, which shows its DownloadingAnUpdate label
        /// during a download; creating it later would leave that call with a null reference.
        /// </summary>
        public static SplashScreen ss = null;
        /// <summary>
        /// The full path of the opened data file as the user chose it. For an .mdb it is rewritten
        /// to the .Belrilin name of the same root. currentDataFile derives the util\&lt;name&gt;
        /// working folder from it, so changing this value changes which working.mdb every query
        /// opens.
        /// </summary>
        public static string strOriginalFileName = "";
        public static bool bSlowWrites = false;

        // on startup:
        public static bool bDVersion = true;
        /// <summary>
        /// When set, Main skips reading license files, setClientAndFacility takes the facility name
        /// from the data file instead of sites.lst, and switchToD gates the restricted features.
        /// </summary>
        public static bool bWQStat = false;
        /// <summary>
        /// Set in Main when util\isr.bin exists. The program then skips the license lists and
        /// tracking, and takes the facility from the data file as bWQStat does.
        /// </summary>
        public static bool bRegulator = false;
        /// <summary>
        /// The facility name for the open file. It is set by setClientAndFacility, setAsD and
        /// HANDLEBADLIC. "UNLICENSED" marks that no licensed facility is chosen, and
        /// uploadTrackingInfo skips names that contain "unlicensed".
        /// </summary>
        public static string strFName = null;
        /// <summary>
        /// The stamp read from msdlin.lst by readMFile, or "DEMO" from setAsD. Any non-empty value
        /// is drawn across printed text pages and stops checkForUpdates. openThisFile turns a
        /// single space into an empty string.
        /// </summary>
        public static string strDraft = null;
        /// <summary>
        /// The license line read by readMFile. finePrint appends it and adds a period when it lacks
        /// one.
        /// </summary>
        public static string strL = null;
        /// <summary>
        /// Also names the util\&lt;standards&gt;.std template that openThisFile copies as the main
        /// options file when the data file has none.
        /// </summary>
        public static string strStandards = "EPA";

        public static int iBatchPercentage = 0;
        public static BatchStart bsMain = null;
        public static bool bCloseAlways = false;
        public static bool bBringStatusWindowToFront = false;
        public static bool bOKAlwaysToMultipleLinkedPages = false;

        /// <summary>
        /// Set through setCurrentOutputWindow; openThisFile resets it to null for each newly opened
        /// file.
        /// </summary>
        public static object oCurrentOutputWindow = null;
        /// <summary>
        /// A shared slot whose meaning depends on the caller. printGenericHandler casts it to an
        /// ArrayList of strings to print. setClientAndFacility treats the string "no prompt" as a
        /// request to skip facility selection.
        /// </summary>
        public static object genericObject = null;
        public static object genericObject2 = null;
        public static object genericObject3 = null;

        /// <summary>
        /// The main form. readDataFile reads its clbWells, clbDates and clbDates2 checklists, and
        /// beginD and the save code write to it, so it must exist before any data is read.
        /// </summary>
        public static View vwCurrentView = null;
        private static string strCurrentViewName = DEFAULT_VIEW_NAME;
        /// <summary>
        /// getViewInformation rebuilds this with every inactive point. adjustDataForIntra adds the
        /// points it drops and then narrows it to a single MP.
        /// </summary>
        public static DataStore dsInactiveData = null;
        /// <summary>
        /// The data read for the current View. It is the only input to getViewInformation, which
        /// logs and returns at once when it is null.
        /// </summary>
        public static DataStore viewDataSet = null;
        /// <summary>
        /// The working data set for the current analysis. getViewInformation rebuilds it; ARL_ND,
        /// ARL_Trace, autoResampleHandling, the per-well limit methods and the intrawell helpers
        /// then change it in place.
        /// </summary>
        public static DataStore gValues = null;
        public static DataStore gOutliers = new DataStore();

        public static int iZoomFactor = 150;

        public static SummaryTable currentSummaryTable = null;
        public static Status status = null;
        public static SummaryTablePrint stp = null;
        public static CoolPrintPreviewDialog printPreview = null;

        /// <summary>
        /// DateTime.MinValue means no cutoff has been chosen: getMannWhitneyCombinedBG prompts for
        /// one. DateTime.MaxValue means background and compliance are split by the fixed counts
        /// below rather than by date. Any other value is the last background date.
        /// </summary>
        public static DateTime dtLastBackgroundDate = DateTime.MinValue;
        /// <summary>
        /// Used only when dtLastBackgroundDate is MaxValue: the first this-many points by date
        /// become background.
        /// </summary>
        public static int iFixedBackgroundN = 0;
        /// <summary>
        /// int.MinValue means no compliance count. The data is then not trimmed, and every point
        /// after the first iFixedBackgroundN becomes compliance.
        /// </summary>
        public static int iFixedComplianceN = 0;
        public static int iBackgroundN = 0; // for stability test, # of background values for each MP

        public static DataStore dsCombinedDataPages = null;
        public static DataStore dsCombinedDataPagesDeselected = null;
        public static MonitoringPoint[] awMPsForCombinedDataPages = null;
        public static string strConstForCombinedDataPage = null;
        public static string strTestForCombinedDataPage = null;

        public static ASTM astmCurrentASTM = null;

        /// <summary>
        /// "*" means no list has been read, and uploadTrackingInfo then does nothing.
        /// readValidAndInvalidLLists sets "NONE!" when fl.005 cannot be read. Otherwise the value
        /// holds the reversed, space-stripped text of fl.005, searched with Contains for the
        /// cleaned facility name.
        /// </summary>
        public static string strValidLs = "*";
        /// <summary>
        /// The reversed text of fl.006. It is null when that file could not be read.
        /// uploadTrackingInfo calls HANDLEBADLIC when it contains the cleaned facility name or
        /// "just_do_it".
        /// </summary>
        public static string strInvalidLs = null;
        public static string strBgIndicator = " (Bg)";
        private static bool bAltValsChecked = false;
        /// <summary>
        /// The getter returns false in batch mode whatever was stored, so batch runs never use
        /// alternate values. The setter keeps the raw state, which returns as soon as batch mode
        /// ends.
        /// </summary>
        public static bool bUsingAltValues
        {
            get
            {
                return bAltValsChecked && !bBatchMode;
            }
            set
            {
                bAltValsChecked = value;
            }
        }
        public static bool bAutoTwoTail_pH = false;
        public static bool bAutoTwoTail_Alk = false;
        public static ArrayList alstExtraRows = new System.Collections.ArrayList(5);
        /// <summary>
        /// Loaded from util\sym.tt in Main. Main refuses to start when that file is missing.
        /// </summary>
        public static PrivateFontCollection pfc = null;

        /// <summary>
        /// checkForUpdates also uses this as a status text: "INTERNET OKAY", "NO INTERNET", or the
        /// reason it did not check.
        /// </summary>
        public static string strRecentLimitLabel = "";
        public static string strRecentLimitValue = "";
        public static string strRecentVerticalLineDate = "";
        public static double fCoolPrintPreviewZoomLevel = 1d;
        public static ZoomMode zCoolPrintPreviewZoomMode = ZoomMode.Custom;
        public static string strDText = "";
        public static string strMP = "Well";
        public static Color clrDefaultIntraColor = Color.DarkBlue;
        public static Color clrBarColor = Color.Cyan;
        public static GraphicsServer.GSNet.Charting.SymbolShape ssDefaultSymbol = GraphicsServer.GSNet.Charting.SymbolShape.FilledDiamond;
        public static GraphicsServer.GSNet.Charting.SymbolShape ssDefaultSymbolTurned = GraphicsServer.GSNet.Charting.SymbolShape.Asterisk;
        public static string menuItemNameLowerCase = "";
        /// <summary>
        /// The significant digits for the current constituent; 0 means none is set. The
        /// currentConstituent setter fills it from the database, or from the Output tab when
        /// rounding is on.
        /// </summary>
        public static byte numSigDigits = 0;

        /// <summary>
        /// Example: with strL "Not for commercial use." (as set by setAsD) and strStandards "EPA",
        /// the result is the product mark, "v.10.1.01", "Not for commercial use." and "EPA", joined
        /// by single spaces. A null strL leaves two spaces between the version and the standards.
        /// </summary>
        public static string finePrint
        {
            get
            {
                return "Belrilin™ " + VERSION + " " + (strL == null ? "" : strL + (strL.EndsWith(".") ? "" : ".")) + " " + strStandards;
            }
        }
        public const int MAX_MPS = 256;
        public const int MAX_WELL_NAME_LENGTH = 16;
        /// <summary>
        /// The client name. setClientAndFacility sets it to null and then searches astrFacilities;
        /// it stays null only until the SelectClient dialog fills it.
        /// </summary>
        public static string strCName;
        /// <summary>
        /// The Options form, created in Main after licensing. Almost every setting is read from its
        /// controls, so it must exist before any data is read or any file is opened.
        /// </summary>
        public static Options optionsInUse = null;
        /// <summary>
        /// The lines decoded from sites.lst, each of the form "facility/client".
        /// setClientAndFacility picks the client from the last line whose text starts with the
        /// facility name.
        /// </summary>
        public static string[] astrFacilities = null;

        public static bool bBatchMode = false;
        public static bool bBatchModePaused = false;
        public static bool bMessageReceived = false;

        /// <summary>
        /// The title of the current report. getViewInformation and autoResampleHandling search it
        /// for words such as "Interval" or "prediction limit" to choose test-specific options.
        /// printGenericHandler prints it and uses the proportional font only when it contains
        /// "Screening".
        /// </summary>
        public static string header = "";
        public static ArrayList alstQuadrants = null;

        public static string currentConstituent
        {
            get
            {
                // With the CAS option on, the getter looks up the constituent's CAS number and
                // returns it instead of the name. Every other path returns the stored name.
                if (optionsInUse.cbxUseCAS.Checked)
                {
                    try
                    {
                        using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                        {
                            myConnection.Open();
                            OleDbCommand cmd2 = myConnection.CreateCommand();
                            cmd2.CommandText = "SELECT cas from constituent where name = ?";
                            cmd2.Parameters.AddWithValue("?", strCurrentConstituent ?? "");
                            // ExecuteScalar returns null when no row matches. A non-string column
                            // value makes the cast throw, and the catch below then returns the
                            // name.
                            string strCAS = (string)cmd2.ExecuteScalar();
                            // An empty cas value, or "n/a", falls through to the plain name.
                            if (strCAS != null && strCAS != "" && strCAS != "n/a")
                            {
                                return strCAS;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        return strCurrentConstituent;
                    }
                }
                return strCurrentConstituent;
            }
            set
            {
                // A null value is ignored, so the previous constituent and its numSigDigits stay
                // in place.
                if(value == null)
                {
                    return;
                }
                if(value.Contains("("))     // i.e. constituent name/gradient follows, as in "Name (u)"
                {
                    // Example: "Arsenic (u)" splits at the "(" into "Arsenic ", and the Remove on
                    // the next line drops the final character, the space, to leave "Arsenic".
                    value = value.Split('(')[0];    // replace value with presumed constituent
                    value = value.Remove(value.Length - 1); // remove final space
                }
                strCurrentConstituent = value;
                // Reset first, so a constituent with no stored digit count does not inherit the
                // previous constituent's value.
                numSigDigits = 0;
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd2 = myConnection.CreateCommand();
                        cmd2.CommandText = "SELECT numSigDigits from constituent where name = ?";
                        cmd2.Parameters.AddWithValue("?", strCurrentConstituent ?? "");
                        // The cast to byte below succeeds only for a Byte column. A DBNull value
                        // or any other type throws, the empty catch swallows it, and numSigDigits
                        // stays 0.
                        object o = cmd2.ExecuteScalar();
                        if (o != null)
                        {
                            numSigDigits = (byte)o;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Only when the database gives no count: if rounding is on and the Output-tab box
                // is not empty, that box supplies the count. Example: "3" sets numSigDigits to 3,
                // while "12" reports the range error and leaves it at 0.
                if (numSigDigits == 0 && optionsInUse.cbxRoundLimits.Checked && optionsInUse.tbxDigits.Text != "")
                {
                    if (!Stats.isPositiveInteger(optionsInUse.tbxDigits.Text, false) || int.Parse(optionsInUse.tbxDigits.Text) > 9)
                    {
                        Util.error("Invalid number of significant digits set on Output Tab of Configure " + (Program.bWQStat ? "WQStat Plus" : "Belrilin") + " (must be between 1 and 9).");
                        return;
                    }
                    numSigDigits = byte.Parse(optionsInUse.tbxDigits.Text);
                }
            }
        }
        /// <summary>
        /// The bare name used directly by every SQL lookup here. Assigning this field skips both
        /// the gradient stripping and the digit lookup that the currentConstituent setter performs.
        /// </summary>
        public static string strCurrentConstituent;

        public static string currentMDBFilePath
        {
            get
            {
                return strCurrentMDBFilePath;
            }
            set
            {
                // Null is accepted and means no file. Any other value must end in ".mdb", in any
                // letter case, or a FileLoadException is thrown and the old path is kept.
                if (value != null && !value.ToLower().EndsWith(".mdb"))
                {
                    throw new FileLoadException("File name must end in .mdb.");
                }
                strCurrentMDBFilePath = value;
            }
        }
        private static string strCurrentMDBFilePath;

        public static string currentViewName
        {
            get
            {
                return strCurrentViewName;
            }
            set
            {
                strCurrentViewName = value;
            }
        }

        public static string currentDataFileTruncated
        {
            get
            {
                // Empty output for no file, so titles and printed lines can join it without null
                // checks.
                if (strOriginalFileName == null || strOriginalFileName == "")
                {
                    return "";
                }
                string s = Util.fnRootNoPath(strOriginalFileName);
                if (optionsInUse.cbxTruncate.Checked)
                {
                    try
                    {
                        // Example: a root name "SiteReport" with 4 in the truncate box gives
                        // "Site". A length longer than the name, or text that is not a number,
                        // throws; the exception is swallowed and the full root name is kept.
                        s = s.Substring(0, int.Parse(optionsInUse.tbxTruncate.Text));
                    }
                    catch (Exception)
                    {
                    }
                }
                return s;
            }
        }

        public static string currentDataFile
        {
            get
            {
                // Null and empty mean different things to callers: null means no name was ever
                // set, and empty means no data file. getFromINI and copyStatsLog test for null.
                if(strOriginalFileName == null)
                {
                    return null;
                }
                if(strOriginalFileName == "")
                {
                    return "";
                }
                return Util.fnRootNoPath(strOriginalFileName);
            }
        }

        public static string dbConnectString
        {
            get
            {
                // Every read makes sure util\<data file>\working.mdb exists, copying empty.mdb
                // when it does not. A query made before any file is opened therefore gets an empty
                // database rather than a missing-file error.
                if (!File.Exists(Application.StartupPath + "\\util\\" + currentDataFile + "\\working.mdb"))
                {
                    File.Copy(Application.StartupPath + "\\empty.mdb", Application.StartupPath + "\\util\\" + currentDataFile + "\\working.mdb");
                }
                // Uses the Jet 4.0 OLE DB provider, which exists only for 32-bit processes.
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\util\\" + currentDataFile + "\\working.mdb";
            }
        }
        public static void connectToDatabase()
        {
            // Checks that the working database has a monitoringpoint table before anything else
            // reads it.
            Cursor.Current = Cursors.WaitCursor;
            using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
            {
                myConnection.Open();
                OleDbCommand cmd = myConnection.CreateCommand();
                cmd.CommandText = "SELECT Count(*) FROM monitoringpoint";
                try
                {
                    // The count itself is discarded; only whether the query runs matters.
                    cmd.ExecuteScalar();
                }
                catch (Exception e)
                {
                    Log.log(e.ToString());
                    Util.errorWithEmailOption("The file does not appear to be a Belrilin data file.");
                    // On failure the path is cleared and the method returns before
                    // setClientAndFacility, so the facility and client names keep their earlier
                    // values.
                    strCurrentMDBFilePath = null;
                    return;
                }
            }
            // Runs only after the table check passes. It may open the SelectClient dialog or close
            // the file.
            setClientAndFacility();
        }

        public static void uploadTrackingInfo()
        {
            // Runs only for a licensed, non-demo, non-workshop, non-regulator install whose valid
            // list was read ("*" means it was not) and whose cleaned facility name is not already
            // in that list, and never for unlicensed names. It refreshes both lists and checks
            // again before sending anything.
            if (!bDVersion &&
                !Application.StartupPath.Contains(WORKSHOP_FOLDER_FRAGMENT) &&
                !bRegulator &&
                strValidLs != null &&
                strFName != null &&
                strValidLs != "*" &&
                !strValidLs.Contains(Util.cleanUpFName(strFName)) &&
                !strFName.ToLower().Contains("unlicensed"))
            {
                WebClient w = null;
                try
                {
                    Log.log(finePrint + " trac " + strFName);
                    // The lists are refreshed and re-read here, so a facility added to the valid
                    // list on the server stops the report during the same run.
                    downloadValidAndInvalidLLists();
                    readValidAndInvalidLLists();
                    if (strValidLs.Contains(Util.cleanUpFName(strFName)))
                    {
                        Log.log("after download fac found: dropping out of uploadTrackingInfo");
                        return;
                    }
                    string s = "";
                    // Builds a short "un" value from the words after "by", "of" or "to" in
                    // finePrint. Example: a license line "Licensed to Site A only." becomes
                    // "Licensed to Site A " once "only" and the periods are removed, so s collects
                    // "Site", "A", an empty word and "EPA", giving "Site A  EPA ".
                    string[] astring = finePrint.Replace("only", "").Replace(".", "").Split(' ');
                    bool bGetNextWord = false;
                    foreach (string t in astring)
                    {
                        if (bGetNextWord)
                        {
                            s = s + t + " ";
                        }
                        if (t == "by" || t == "of" || t == "to")
                        {
                            bGetNextWord = true;
                        }
                    }
                    // No "by", "of" or "to" word was found, so the whole finePrint is used.
                    if (!bGetNextWord)
                    {
                        s = finePrint;
                    }
                    // Values over 98 characters are cut to 97; the serial below is cut to 98.
                    if (s.Length > 98)
                    {
                        s = s.Substring(0, 97);
                    }
                    // The serial tells builds apart: a "WQStat/" or "Regulator/" prefix with the
                    // facility, or "facility/client" for the main build.
                    string serial;
                    if (Program.bWQStat)
                    {
                        serial = "WQStat/" + strFName;
                    }
                    else if (Program.bRegulator)
                    {
                        serial = "Regulator/" + strFName;
                    }
                    else
                    {
                        serial = strFName + "/" + strCName;
                    }
                    if (serial.Length > 98)
                    {
                        serial = serial.Substring(0, 98);
                    }
                    Log.log(serial);
                    // "&" would start a new query parameter in the URL built below, so it is
                    // replaced in the serial.
                    serial = serial.Replace("&", "a");
                    // util\nsrtr.bin suppresses the request. It is checked only after the lists
                    // have been refreshed, so the refresh still happens.
                    if (File.Exists(Application.StartupPath + "\\util\\nsrtr.bin"))
                    {
                        Log.log("nsrtr.bin found, dropping out of uploadTrackingInfo");
                        return;
                    }
                    Uri baseUri = new Uri("http://www.stats-vendor.example/cgi-bin/usagetrk.php?k=YOUR_TRACKING_KEY&un=" + Util.cleanUpFName(strFName) + "&sn=" + serial + "&v=" + VERSION.Replace("v.", "") + "&param2=YOUR_PARAM2_TOKEN");
                    w = new WebClient();
                    // If strInvalidLs is null, as readValidAndInvalidLLists leaves it when fl.006
                    // cannot be read, Contains throws, and the catch below logs it without sending
                    // anything.
                    if (strInvalidLs.Contains("just_do_it") || strInvalidLs.Contains(Util.cleanUpFName(strFName)))
                    {
                        // A facility on the invalid list is reported under the finePrint-derived
                        // name with "_NOTIFYING" appended to the serial, and HANDLEBADLIC then
                        // starts or checks its grace period.
                        baseUri = new Uri("http://www.stats-vendor.example/cgi-bin/usagetrk.php?k=YOUR_TRACKING_KEY&un=" + s + "&sn=" + serial + "_NOTIFYING&v=" + VERSION.Replace("v.", "") + "&param2=YOUR_PARAM2_TOKEN");
                        w.DownloadString(baseUri);
                        HANDLEBADLIC();
                    }
                    else
                    {
                        // The normal case: the cleaned facility name and the serial are reported.
                        // DownloadString waits for the reply.
                        baseUri = new Uri("http://www.stats-vendor.example/cgi-bin/usagetrk.php?k=YOUR_TRACKING_KEY&un=" + Util.cleanUpFName(strFName) + "&sn=" + serial + "&v=" + VERSION.Replace("v.", "") + "&param2=YOUR_PARAM2_TOKEN");
                        w.DownloadString(baseUri);
                    }
                }
                catch (Exception e)
                {
                    Log.log("In uploadTrackingInfo(): " + e.ToString());
                }
            }
        }

        private static void HANDLEBADLIC()
        {
            // The marker file lives in %AppData%\AQWIN20 and takes its name from Util.Reverse of
            // the file-safe, cleaned facility name, so each facility has its own marker.
            string newLocationStub = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\" + Util.Reverse(ToSafeFileName(Util.cleanUpFName(strFName)));
            // Util.folderFromFileName gives the marker's folder, which is created on the first run
            // so the write below can succeed.
            if (!Directory.Exists(Util.folderFromFileName(newLocationStub)))
            {
                Directory.CreateDirectory(Util.folderFromFileName(newLocationStub));
            }
            try
            { 
                // The marker's last-write time starts a 90-day grace period. It is written only
                // when it is missing, so the countdown runs from the first time the facility was
                // flagged.
                if (File.Exists(newLocationStub))
                {
                    // Example: a marker written 30 whole days ago gives 90 - 30 = 60 days left.
                    // TimeSpan.Days drops partial days.
                    int daysLeft = 90 - (DateTime.Today - File.GetLastWriteTime(newLocationStub)).Days;
                    // Past 90 days, the names fall back to UNLICENSED and the facility selection
                    // handler is run again.
                    if (daysLeft < 0)
                    {
                        Util.error(strFName + " does not match an active account in our system. Please email support@stats-vendor.example with the license name (" + strFName + ") and we will work with you to resolve the issue. We apologize for the inconvenience. Please select a different license.");
                        strCName = "UNLICENSED";
                        strFName = "UNLICENSED";
                        DB.btnFacility_Click(null, null);
                    }
                    else
                    {
                        Util.error(strFName + " does not match an active account in our system. If you have recently made a payment on this account, or if this is a new license, please allow two weeks for our system to update. Otherwise, please email support@stats-vendor.example with the license name (" + strFName + ") and we will work with you to resolve the issue. We apologize for the inconvenience. You will have unrestricted use of this license for another " + daysLeft + " days.");
                    }
                }
                else
                {
                    Util.error(strFName + " does not match an active account in our system. If you have recently made a payment on this account, or if this is a new license, please allow two weeks for our system to update. Otherwise, please email support@stats-vendor.example with the license name (" + strFName + ") and we will work with you to resolve the issue. We apologize for the inconvenience. You will have unrestricted use of this license for another 90 days.");
                    // Only the file's timestamp matters later; its text is never read.
                    StreamWriter sw = new StreamWriter(newLocationStub);
                    sw.WriteLine("asdf");
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                Log.log("Error in HANDLEBADLIC(): " + e.ToString());
            }
        }

        public static string ToSafeFileName(string input)
        {
            // Example: "A/B:C" becomes "A_B_C" because "/" and ":" are among the characters
            // Windows rejects in file names.
            char[] invalidChars = Path.GetInvalidFileNameChars();
            return new string(input.Select(ch => invalidChars.Contains(ch) ? '_' : ch).ToArray());
        }

        public static int constID
        {
            get
            {
                return iConstID;
            }
            set
            {
                iConstID = value;
            }
        }
        private static int iConstID;
        public static bool setLastBackgroundDateForIntra()
        {
            // In batch mode the caller has already chosen the data, so gValues is used as it
            // stands.
            if (!bBatchMode)
            {
                if (gValues == null)
                {
                    return false;
                }
                // The intrawell cutoff applies to a single MP, so a selection of more or fewer
                // than one MP is narrowed by asking the user.
                if (gValues.selectedMPIndices().Count != 1)
                {
                    // A null result is treated as a cancel by the check that follows.
                    gValues = gValues.getUserSpecifiedMP();
                }
                if (gValues == null)
                {
                    return false;
                }
            }
            // When the second date list is visible, background and compliance already come from
            // the gradient-based date lists. The user is told that the intrawell cutoff must still
            // be set, and may cancel.
            if (vwCurrentView.clbDates2.Visible && Util.request("Note: the background/compliance date lists in the View control what values are used for each " + Program.strMP.ToLower() + ", based on gradient.  You will still be expected to define the cutoff for intra" + Program.strMP.ToLower() + " tests.", MessageBoxIcon.Information, "Continue", "Cancel") != "Continue")
            {
                return false;
            }
            IntraDates IntraDatesDialog = new IntraDates();
            // batch mode: preset dates have been set in the IntraDates constructor (only), based on checkboxes in the Options window
            // which are only checkable in batch mode.
            if (IntraDatesDialog.IsDisposed)
            {
                // A dialog that is already disposed straight after construction counts as a
                // cancel.
                return false;
            }
            IntraDatesDialog.ShowDialog();
            // MinValue from the dialog means it was cancelled, and the stored cutoff is left as it
            // was.
            if (IntraDatesDialog.lastBackgroundDate == DateTime.MinValue)
            {
                return false;
            }
            else if (IntraDatesDialog.lastBackgroundDate == DateTime.MaxValue)
            {
                // MaxValue means split by counts. With the first-values-as-background option only
                // a background count is read, and int.MinValue marks that there is no compliance
                // count, so adjustDataForIntra trims nothing. Otherwise both counts are read.
                if (IntraDatesDialog.rbtnFirstValsBG.Checked)
                {
                    iFixedBackgroundN = Util.safeIntParse(IntraDatesDialog.tbxFixedBackgroundN.Text, "Fixed background n", 8);
                    iFixedComplianceN = int.MinValue;
                }
                else
                {
                    iFixedComplianceN = Util.safeIntParse(IntraDatesDialog.tbxCompliance.Text, "Fixed compliance n", 1);
                    iFixedBackgroundN = Util.safeIntParse(IntraDatesDialog.tbxPrior.Text, "Fixed background n", 8);
                }
            }
            // Stored even when it is MaxValue, because adjustDataForIntra reads that value as
            // "split by fixed counts".
            dtLastBackgroundDate = IntraDatesDialog.lastBackgroundDate;
            return true;
        }

        /// <summary>
        /// Static and never reset here, so the reserved-'O' warning appears at most once per run.
        /// </summary>
        private static bool bWarnedAboutOFlag = false;
        public static void getViewInformation()
        {
            // Rebuilds gValues from viewDataSet for one analysis. It copies or re-parses the
            // points, sets inactive points aside, sorts by MP, then applies ND and trace
            // replacement, picks the substitution rule, handles resamples and applies per-well
            // limits. readDataFile must already have filled viewDataSet.
            Cursor.Current = Cursors.WaitCursor;
            if(viewDataSet == null)
            {
                Log.log("getViewInformation called with Program.viewDataSet == null");
                return;
            }
            // Alternate values are used only when chosen in the View, when the group tree is
            // hidden, and outside batch mode.
            bUsingAltValues = vwCurrentView.rbtnAltVals.Checked && !vwCurrentView.treeviewGroup.Visible && !bBatchMode;
            // New stores every call, so results of an earlier analysis never leak into this one.
            gValues = new DataStore();
            gOutliers = new DataStore();

            // The MP array is set up before any code reads ampMPs by index or asks a point for its
            // MP.
            MonitoringPoint.setupMPArray(false);

            if (bUsingAltValues)
            {
                foreach (DataPoint p2 in viewDataSet)
                {
                    DataPoint p;
                    // In alternate-values mode each point is rebuilt from its full text with "
                    // (exclude)" removed. MP, date and active state are copied back explicitly
                    // from the original point.
                    String s = p2.ToStringComplete().Replace(" (exclude)", "");
                    DataPoint.processVal(s, out p);
                    p.MPIndex = p2.MPIndex;
                    p.date = p2.date;
                    p.active = p2.active;
                    gValues.Add(p);
                    // The check is case-insensitive, so a lowercase "o" also triggers the warning.
                    if (!Program.bWarnedAboutOFlag && p2.userFlags.ToUpper().Contains("O"))
                    {
                        Log.log("Note: the flag 'O' is reserved for Outliers.  If it has any other meaning in your data file, another character should be substituted", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                        Program.bWarnedAboutOFlag = true;
                    }
                }
                Log.log("Using Alternate Values");
            }
            else
            {
                foreach (DataPoint p in viewDataSet)
                {
                    if (!Program.bWarnedAboutOFlag && p.userFlags.ToUpper().Contains("O"))
                    {
                        Log.log("Note: the flag 'O' is reserved for Outliers.  If it has any other meaning in your data file, another character should be substituted", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                        Program.bWarnedAboutOFlag = true;
                    }
                    // Cloned rather than shared, so edits made to gValues points by the
                    // replacement and resample steps are made on copies.
                    gValues.Add(p.clone());
                }
            }

            // Inactive points go to dsInactiveData, so they stay available after gValues is
            // narrowed to active points.
            dsInactiveData = new DataStore();
            foreach (DataPoint p in gValues)
            {
                if (!p.active)
                {
                    dsInactiveData.Add(p);
                }
            }
            // getActiveData runs only when something is inactive; otherwise gValues is kept as it
            // is.
            if (dsInactiveData.Count > 0)
            {
                gValues = gValues.getActiveData();
            }
            // Sorted by MP because autoResampleHandling and processGValuesForConfTolInt walk each
            // MP's points as one consecutive run.
            gValues.sort(DataPointComparer.SortOrder.MP);

            // Interactive runs log the selected values; batch runs skip this to keep the log
            // short.
            if (!bBatchMode)
            {
                Log.log("");
                Log.log("Data Selected:");
                Log.log(Program.currentConstituent + " ");
                Log.writeValuesToLog(gValues);
            }

            // Replacement and substitution settings matter only when some values are non-detects,
            // so the whole block is skipped otherwise.
            if (gValues.percentNDs(true, false) > 0.0)
            {
                // ND replacement runs when the database alternates are requested or any mode other
                // than "no replacement" is chosen; ARL_ND itself chooses between the two.
                if (optionsInUse.ARLWindow.cbxUseND_DB_ARLs.Checked || !optionsInUse.ARLWindow.rbtnNDNoReplacement.Checked)
                {
                    ARL_ND();
                }
                else
                {
                    Log.log("No ARL for NDs");
                }
                // The same rule for trace values, using the PQL settings.
                if (optionsInUse.ARLWindow.cbxUsePQL_DB_ARLs.Checked || !optionsInUse.ARLWindow.rbtnTraceNoReplacement.Checked)
                {
                    ARL_Trace(); // puts in PQLs too...
                }
                else
                {
                    Log.log("No ARL for trace values");
                }
                // The substitution rule for non-detects: RL, RL/2, or, when neither button is
                // checked, a choice made from the ND percentage.
                if (optionsInUse.ARLWindow.rbtnNDMDL.Checked)
                {
                    Log.log("Non-detect substitution = RL (i.e. not RL/2)");
                }
                else if (optionsInUse.ARLWindow.rbtnNDMDL2.Checked)
                {
                    Log.log("Non-detect substitution = RL/2");
                }
                else
                {
                    // Menu names with "mnuinter_", and outlier tests that pool more than one
                    // background MP, take the pooled-background rule below. Every other test lets
                    // MonitoringPoint decide per MP.
                    if ((!menuItemNameLowerCase.Contains("mnuinter_") &&
                         !(menuItemNameLowerCase.Contains("outlier") && optionsInUse.ot_cbxOutliersCombineBackgroundWells.Checked && gValues.backgroundDataSharedMemory().selectedMPIndices().Count > 1)))
                    {
                        MonitoringPoint.SetupbUsingSimpleSubstitutionForIntrawell();
                    }
                    else
                    {
                        // Example: 10% NDs in the pooled background sets simple substitution
                        // (RL/2) for every selected MP; 20% clears it, so RL is used.
                        double percentNDsInBackground = gValues.backgroundDataSharedMemory().percentNDs(true, false);
                        Log.log("%NDs in background = " + percentNDsInBackground);
                        if (percentNDsInBackground < 15)
                        {
                            // Overall and Matrix (or BG-only outlier) with <15% now substitute RL/2 for non-detects.
                            Log.log("NDs >= 0% and < 15%; using simple substitution (RL/2) for Non-detects");
                            foreach (int i in gValues.selectedMPIndices())
                            {
                                MonitoringPoint.ampMPs[i].bUsingSimpleSubstitution = true;
                            }
                        }
                        else
                        {
                            // Overall and Matrix with >=15% keep using RL.
                            Log.log("NDs >= 15%; Non-detect substitution = RL");
                            foreach (int i in gValues.selectedMPIndices())
                            {
                                MonitoringPoint.ampMPs[i].bUsingSimpleSubstitution = false;
                            }
                        }
                    }
                }
                // Logging only: reports which PQL substitution for traces is configured.
                if (optionsInUse.ARLWindow.rbtnTracePQL.Checked)
                {
                    Log.log("<MDL+PQL PQL substitution = PQL");
                }
                else if (optionsInUse.ARLWindow.rbtnTracePQL2.Checked)
                {
                    Log.log("<MDL+PQL PQL substitution = PQL/2");
                }
                else
                {
                    Log.log("<MDL+PQL PQL substitution = MDL+PQL/2");
                }
                if (optionsInUse.ARLWindow.rbtnFlaggedTracePQL.Checked)
                {
                    Log.log("Flagged trace PQL substitution = PQL");
                }
                else
                {
                    Log.log("Flagged trace PQL substitution = PQL/2");
                }
            }
            // Runs after replacement, so removed resamples do not count toward the MDL or PQL that
            // replacement chose.
            if (optionsInUse.cbxAutomaticallyProcessResamples.Checked)
            {
                autoResampleHandling();
            }
            // Interval tests may cap the values per well. This needs the MP order set above.
            if (header.Contains("Interval"))
            {
                processGValuesForConfTolInt();
            }
        }

        public static void processGValuesForConfTolInt()
        {
            // Walks gValues from the end and keeps at most this many active values per MP. The
            // later points in each MP's run stay active, and the earlier ones beyond the cap are
            // made inactive.
            int iLimitEachWellTo = Util.safeIntParse(optionsInUse.conf_cmbxLimitEachWellToThis.Text, "", 8);
            if (optionsInUse.conf_cbxLimitEachWellTo.Checked)
            {
                int iActivesThisMP = 1;
                // -1 matches no MP, so the first point always starts a new run and resets the
                // counter.
                int iThisMPIndex = -1;
                for (int i = gValues.Count - 1; i >= 0; i--)
                {
                    if (iThisMPIndex != gValues[i].MPIndex)
                    {
                        iThisMPIndex = gValues[i].MPIndex;
                        // The count restarts for each MP. The last point of the run is counted
                        // first, and it always stays active.
                        iActivesThisMP = 0;
                        if (gValues[i].active)
                        {
                            iActivesThisMP++;
                        }
                    }
                    else
                    {
                        if (gValues[i].active)
                        {
                            iActivesThisMP++;
                            // Example: a cap of 8 and 10 active points for one MP in date order:
                            // counting back from the newest, counts 9 and 10 belong to the two
                            // oldest points, which are made inactive.
                            if (iActivesThisMP > iLimitEachWellTo)
                            {
                                Log.log("Inactivating " + gValues[i].MP.strNameNoGradient + " " + gValues[i].date.ToShortDateString() + " " + gValues[i].ToStringComplete() + " because user has chosen to limit n per well to " + iLimitEachWellTo);
                                // Only the active flag changes; the point stays in gValues.
                                gValues[i].active = false;
                            }
                        }
                    }
                }
            }
        }

        public static void processGValuesForTrendTest()
        {
            // The same backward walk as processGValuesForConfTolInt, driven by the trend-tab cap
            // instead.
            int iLimitEachWellTo = Util.safeIntParse(optionsInUse.tr_cmbxLimitEachWellToThis.Text, "", 8);
            if (optionsInUse.tr_cbxLimitEachWellTo.Checked)
            {
                int iActivesThisMP = 1;
                int iThisMPIndex = -1;
                for (int i = gValues.Count - 1; i >= 0; i--)
                {
                    if (iThisMPIndex != gValues[i].MPIndex)
                    {
                        iThisMPIndex = gValues[i].MPIndex;
                        iActivesThisMP = 0;
                        if (gValues[i].active)
                        {
                            iActivesThisMP++;
                        }
                    }
                    else
                    {
                        if (gValues[i].active)
                        {
                            iActivesThisMP++;
                            if (iActivesThisMP > iLimitEachWellTo)
                            {
                                Log.log("Inactivating " + gValues[i].MP.strNameNoGradient + " " + gValues[i].date.ToShortDateString() + " " + gValues[i].ToStringComplete() + " because user has chosen to limit n per well to " + iLimitEachWellTo);
                                gValues[i].active = false;
                            }
                        }
                    }
                }
            }
        }

        public static void ARL_ND()
        {
            // Replaces the limit of non-detects and traces in gValues. A value in the database's
            // alternateMDL column wins and is applied to plain non-detects only. Otherwise, unless
            // "no replacement" is chosen, each MP, or the pooled background, gets its highest,
            // median or most recent MDL. -999 marks "no value" throughout.
            float fMDLForReplacement = -999;
            if (optionsInUse.ARLWindow.cbxUseND_DB_ARLs.Checked)
            {
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd2 = myConnection.CreateCommand();
                        cmd2.CommandText = "Select alternateMDL from constituent where name = ?";
                        cmd2.Parameters.AddWithValue("?", strCurrentConstituent ?? "");
                        // The cast needs a Single column. A missing row (null) or a DBNull value
                        // throws, which is logged, and -999 is kept, so the per-MP rules below
                        // apply instead.
                        fMDLForReplacement = (float)cmd2.ExecuteScalar();
                    }
                }
                catch (Exception e)
                {
                    Log.log("Unable to check for " + strCurrentConstituent + " alternate MDL in data file: " + e.ToString()); ;
                }
            }
            if (fMDLForReplacement != -999)
            {
                Log.log("Alternate RL exists in database: " + fMDLForReplacement);
                // The database value goes to every matching point in gValues, whatever its MP.
                foreach (DataPoint dp in gValues)
                {
                    // Trace points are not changed in this branch, and non-detects for which
                    // isTrace(true) is true are skipped.
                    if (dp is NonDetect && !dp.isTrace(true))
                    {
                        // Code 1F: avoids an issue with method='y' .mdb files, and with this class hierarchy in general (see Code 0)
                        ((NonDetect)dp).MDL = fMDLForReplacement;
                    }
                }
            }
            else
            {
                // "No replacement" ends the method here, so the after-replacement log is not
                // written.
                if (optionsInUse.ARLWindow.rbtnNDNoReplacement.Checked)
                {
                    Log.log("No replacement of RLs.");
                    return;
                }
                else
                {
                    // The same test as in getViewInformation: every test except menu names with
                    // "mnuinter_", and outlier tests pooling more than one background MP, works
                    // per MP.
                    if ((!menuItemNameLowerCase.Contains("mnuinter_") && !(menuItemNameLowerCase.Contains("outlier") && optionsInUse.ot_cbxOutliersCombineBackgroundWells.Checked && gValues.backgroundDataSharedMemory().selectedMPIndices().Count > 1)))
                    {
                        // all tests but Intrawell and 1v1st, plus Outliers as an exception
                        // process all MPs in the list...
                        foreach (int i in gValues.selectedMPIndices())
                        {
                            // Reset per MP, so one MP's value cannot carry over to the next.
                            fMDLForReplacement = -999;
                            MonitoringPoint m = MonitoringPoint.ampMPs[i];
                            Log.log("Processing " + m.strName + " for ARL replacement.");
                            // Only this MP's active points choose the value.
                            DataStore ds = gValues.getThisMP(i);
                            ds = ds.getActiveData();
                            // An MP with no active points gets no value and is left unchanged.
                            if (ds.Count != 0)
                            {
                                // Example of the highest rule: MDLs 0.5, 1.0 and 0.2 give 1.0.
                                // Traces and plain non-detects both count.
                                if (optionsInUse.ARLWindow.rbtnNDHighestMDL.Checked)
                                {
                                    foreach (DataPoint dp in ds)
                                    {
                                        if (dp is Trace)
                                        {
                                            if (((Trace)dp).MDL > fMDLForReplacement)
                                            {
                                                fMDLForReplacement = ((Trace)dp).MDL;
                                            }
                                        }
                                        else if (dp is NonDetect && !dp.isTrace(true)) // Code 0
                                        {
                                            if (((NonDetect)dp).MDL > fMDLForReplacement)
                                            {
                                                fMDLForReplacement = ((NonDetect)dp).MDL;
                                            }
                                        }
                                    }
                                    Log.log("Highest MDL = " + fMDLForReplacement);
                                }
                                else if (optionsInUse.ARLWindow.rbtnNDMedianMDL.Checked)
                                {
                                    // The MDLs are boxed floats, so ToArray(typeof(float)) can
                                    // build the float[] that Stats.median takes.
                                    ArrayList values = new ArrayList(ds.Count);
                                    foreach (DataPoint dp in ds)
                                    {
                                        if (dp is Trace)
                                        {
                                            values.Add(((Trace)dp).MDL);
                                        }
                                        else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                        {
                                            values.Add(((NonDetect)dp).MDL);
                                        }
                                    }
                                    // With no traces or non-detects the value stays -999, and this
                                    // MP is left unchanged.
                                    if (values.Count > 0)
                                    {
                                        fMDLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                                        Log.log("Median MDL = " + fMDLForReplacement);
                                    }
                                }
                                else if (optionsInUse.ARLWindow.rbtnNDMostRecentMDL.Checked)
                                {
                                    DataStore dsTmp = new DataStore();
                                    foreach (DataPoint dp in ds)
                                    {
                                        if (dp is Trace)
                                        {
                                            dsTmp.Add(dp);
                                        }
                                        else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                        {
                                            dsTmp.Add(dp);
                                        }
                                    }
                                    if (dsTmp.Count > 0)
                                    {
                                        // After sorting by date the last entry is the most recent,
                                        // and its MDL is used.
                                        dsTmp.sort(DataPointComparer.SortOrder.Date);
                                        fMDLForReplacement = ((NonDetect)dsTmp[dsTmp.Count - 1]).MDL;
                                        Log.log("Most recent MDL = " + fMDLForReplacement);
                                    } 
                                }
                                // do replacement for this MP
                                foreach (DataPoint dp in gValues)
                                {
                                    // Only this MP's points are written, so each MP keeps its own
                                    // replacement value.
                                    if (dp.MPIndex == i)
                                    {
                                        // When no value was found the points keep their original
                                        // limits.
                                        if (fMDLForReplacement != -999)     // no need to even check...
                                        {
                                            if (dp is Trace)
                                            {
                                                ((Trace)dp).MDL = fMDLForReplacement;
                                            }
                                            else if (dp is NonDetect && !dp.isTrace(true))  // Code 0
                                            {
                                                ((NonDetect)dp).MDL = fMDLForReplacement;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Intrawell and Outlier
                        if (optionsInUse.ARLWindow.rbtnNDHighestMDL.Checked)
                        {
                            // Interwell and pooled-outlier cases use a single value for every MP,
                            // taken from the combined background.
                            foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                            {
                                if (dp is Trace)
                                {
                                    if (((Trace)dp).MDL > fMDLForReplacement)
                                    {
                                        fMDLForReplacement = ((Trace)dp).MDL;
                                    }
                                }
                                else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                {
                                    if (((NonDetect)dp).MDL > fMDLForReplacement)
                                    {
                                        fMDLForReplacement = ((NonDetect)dp).MDL;
                                    }
                                }
                            }
                            Log.log("Highest MDL = " + fMDLForReplacement);
                            // The background had no traces or non-detects, so the highest limit is
                            // taken from all of gValues, which in this case comes down to the
                            // compliance values.
                            if (fMDLForReplacement == -999)
                            {
                                Log.log("No NDs in background: ARLs will be based on highest MDL in compliance data");
                                foreach (DataPoint dp in gValues)
                                {
                                    if (dp is Trace)
                                    {
                                        if (((Trace)dp).MDL > fMDLForReplacement)
                                        {
                                            fMDLForReplacement = ((Trace)dp).MDL;
                                        }
                                    }
                                    else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                    {
                                        if (((NonDetect)dp).MDL > fMDLForReplacement)
                                        {
                                            fMDLForReplacement = ((NonDetect)dp).MDL;
                                        }
                                    }
                                }
                                Log.log("Highest MDL = " + fMDLForReplacement);
                            }
                        }
                        else if (optionsInUse.ARLWindow.rbtnNDMedianMDL.Checked)
                        {
                            ArrayList values = new ArrayList();
                            foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                            {
                                if (dp is Trace)
                                {
                                    values.Add(((Trace)dp).MDL);
                                }
                                else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                {
                                    values.Add(((NonDetect)dp).MDL);
                                }
                            }
                            // The pooled median uses Stats.median over every background limit.
                            if (values.Count > 0)
                            {
                                fMDLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                                Log.log("Median MDL = " + fMDLForReplacement);
                            }
                            // The fallback adds the compliance limits to the same list. That list
                            // is empty at this point, because a non-empty one would have set a
                            // value.
                            if (fMDLForReplacement == -999)
                            {
                                Log.log("No NDs in background: ARLs will be based on median MDL in compliance data");
                                foreach (DataPoint dp in gValues)
                                {
                                    if (dp is Trace)
                                    {
                                        values.Add(((Trace)dp).MDL);
                                    }
                                    else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                    {
                                        values.Add(((NonDetect)dp).MDL);
                                    }
                                }
                                if (values.Count > 0)
                                {
                                    fMDLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                                    Log.log("Median MDL = " + fMDLForReplacement);
                                }
                            }
                        }
                        else if (optionsInUse.ARLWindow.rbtnNDMostRecentMDL.Checked)
                        {
                            DataStore dsTmp = new DataStore();
                            foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                            {
                                if (dp is Trace)
                                {
                                    dsTmp.Add(dp);
                                }
                                else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                {
                                    dsTmp.Add(dp);
                                }
                            }
                            if (dsTmp.Count > 0)
                            {
                                dsTmp.sort(DataPointComparer.SortOrder.Date);
                                fMDLForReplacement = ((NonDetect)dsTmp[dsTmp.Count - 1]).MDL;
                                Log.log("Most recent MDL = " + fMDLForReplacement);
                            } 
                            // As above, the fallback adds compliance points to the same empty list
                            // before sorting by date.
                            if (fMDLForReplacement == -999)
                            {
                                Log.log("No NDs in background: ARLs will be based on most recent MDL in compliance data");
                                foreach (DataPoint dp in gValues)
                                {
                                    if (dp is Trace)
                                    {
                                        dsTmp.Add(dp);
                                    }
                                    else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                    {
                                        dsTmp.Add(dp);
                                    }
                                }
                                if (dsTmp.Count > 0)
                                {
                                    dsTmp.sort(DataPointComparer.SortOrder.Date);
                                    fMDLForReplacement = ((NonDetect)dsTmp[dsTmp.Count - 1]).MDL;
                                    Log.log("Most recent MDL = " + fMDLForReplacement);
                                }
                                Log.log("Most recent MDL = " + fMDLForReplacement);
                            }
                        }
                        // One value for all MPs: every trace and plain non-detect in gValues
                        // receives it.
                        foreach (DataPoint dp in gValues)
                        {
                            if (fMDLForReplacement != -999)
                            {
                                if (dp is Trace)
                                {
                                    ((Trace)dp).MDL = fMDLForReplacement;
                                }
                                else if (dp is NonDetect && !dp.isTrace(true))      // Code 0
                                {
                                    ((NonDetect)dp).MDL = fMDLForReplacement;
                                }
                            }
                        }
                    }
                }
            }
            // Logged only in interactive mode, after any replacement.
            if (!bBatchMode)
            {
                Log.log("");
                Log.log("Data After MDL Replacement:");
                Log.writeValuesToLog(gValues);
            }
        }

        public static void ARL_Trace()
        {
            // The same scheme as ARL_ND, applied to the PQL of trace values. A non-detect that
            // counts as a trace (isTrace(true)) keeps its limit in MDL, so the replacement PQL is
            // written there instead.
            float fPQLForReplacement = -999;
            if (optionsInUse.ARLWindow.cbxUsePQL_DB_ARLs.Checked)
            {
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd2 = myConnection.CreateCommand();
                        cmd2.CommandText = "Select alternatePQL from constituent where name = ?";
                        cmd2.Parameters.AddWithValue("?", strCurrentConstituent ?? "");
                        // The same cast rule as for alternateMDL: a missing row or a null value
                        // throws and leaves -999.
                        fPQLForReplacement = (float)cmd2.ExecuteScalar();
                    }
                }
                catch (Exception e)
                {
                    Log.log("Unable to check for alternate PQL in data file: " + e.ToString()); ;
                }

            }
            // The database alternate goes to every trace-like point, whatever its MP.
            if (fPQLForReplacement != -999)
            {
                Log.log("Alternate PQL exists in database: " + fPQLForReplacement);
                foreach (DataPoint dp in gValues)
                {
                    if (dp.isTrace(true))       // consider all types of trace values, even user flagged
                    {
                        if (dp is Trace)
                        {
                            ((Trace)dp).PQL = fPQLForReplacement;
                        }
                        else
                        {
                            ((NonDetect)dp).MDL = fPQLForReplacement;
                        }
                    }
                }
            }
            else
            {
                // "No replacement" returns early, so the after-replacement log below is skipped.
                if (optionsInUse.ARLWindow.rbtnTraceNoReplacement.Checked)
                {
                    Log.log("No replacement of PQLs.");
                    return;
                }

                // process all MPs...
                if (!menuItemNameLowerCase.Contains("inter"))
                {
                    // The pooled branch below is chosen whenever the menu name contains "inter".
                    // This test is different from the one ARL_ND uses.
                    foreach (int i in gValues.selectedMPIndices())
                    {
                        fPQLForReplacement = -999;
                        MonitoringPoint m = MonitoringPoint.ampMPs[i];
                        Log.log("Processing " + m.strName + " for PQL replacement.");
                        DataStore ds = gValues.getThisMP(i);
                        // Only active points of this MP choose the PQL.
                        ds = ds.getActiveData();
                        if (ds.Count != 0)
                        {
                            if (optionsInUse.ARLWindow.rbtnTraceHighestPQL.Checked)
                            {
                                foreach (DataPoint dp in ds)
                                {
                                    // dp.PQL is read through the base DataPoint, so non-detects
                                    // that count as traces take part as well.
                                    if (dp.isTrace(true))
                                    {
                                        if (dp.PQL > fPQLForReplacement)
                                        {
                                            fPQLForReplacement = dp.PQL;
                                        }
                                    }
                                }
                                Log.log("Highest PQL = " + fPQLForReplacement);
                            }
                            else if (optionsInUse.ARLWindow.rbtnTraceMedianPQL.Checked)
                            {
                                ArrayList values = new ArrayList(ds.Count);
                                foreach (DataPoint dp in ds)
                                {
                                    if (dp.isTrace(true))
                                    {
                                        values.Add(dp.PQL);
                                    }
                                }
                                if (values.Count > 0)
                                {
                                    fPQLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                                    Log.log("Median PQL = " + fPQLForReplacement);
                                }
                            }
                            else if (optionsInUse.ARLWindow.rbtnTraceMostRecentPQL.Checked)
                            {
                                DataStore dsTmp = new DataStore();
                                foreach (DataPoint dp in ds)
                                {
                                    if (dp.isTrace(true))
                                    {
                                        dsTmp.Add(dp);
                                    }
                                }
                                if (dsTmp.Count > 0)
                                {
                                    dsTmp.sort(DataPointComparer.SortOrder.Date);
                                    // The most recent trace-like point after sorting by date gives
                                    // the PQL.
                                    fPQLForReplacement = dsTmp[dsTmp.Count - 1].PQL;
                                    Log.log("Most recent PQL = " + fPQLForReplacement);
                                }
                            }
                            // do replacement for this MP
                            foreach (DataPoint dp in gValues)
                            {
                                // Replacement stays within this MP.
                                if (dp.MPIndex == i)
                                {
                                    if (dp.isTrace(true))
                                    {
                                        if (fPQLForReplacement != -999)
                                        {
                                            if (dp is Trace)
                                            {
                                                ((Trace)dp).PQL = fPQLForReplacement;
                                            }
                                            else
                                            {
                                                ((NonDetect)dp).MDL = fPQLForReplacement;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Intrawell and 1v1st tests
                    if (optionsInUse.ARLWindow.rbtnTraceHighestPQL.Checked)
                    {
                        // The pooled case takes one PQL from the combined background.
                        foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                        {
                            if (dp.isTrace(true))
                            {
                                if (dp.PQL > fPQLForReplacement)
                                {
                                    fPQLForReplacement = dp.PQL;
                                }
                            }
                        }
                        Log.log("Highest PQL = " + fPQLForReplacement);
                        // No trace-like values in the background, so the PQL is taken from all of
                        // gValues.
                        if (fPQLForReplacement == -999)
                        {
                            Log.log("No trace values in background: ARLs will be based on highest PQL in compliance data");
                            foreach (DataPoint dp in gValues)
                            {
                                if (dp.isTrace(true))
                                {
                                    if (dp.PQL > fPQLForReplacement)
                                    {
                                        fPQLForReplacement = dp.PQL;
                                    }
                                }
                            }
                            Log.log("Highest PQL = " + fPQLForReplacement);
                        }
                    }
                    else if (optionsInUse.ARLWindow.rbtnTraceMedianPQL.Checked)
                    {
                        ArrayList values = new ArrayList();
                        foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                        {
                            if (dp.isTrace(true))
                            {
                                values.Add(dp.PQL);
                            }
                        }
                        if (values.Count > 0)
                        {
                            fPQLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                            Log.log("Median PQL = " + fPQLForReplacement);
                        }
                        // The fallback reuses the list, which is still empty here.
                        if (fPQLForReplacement == -999)
                        {
                            Log.log("No trace values in background: ARLs will be based on median PQL in compliance data");
                            foreach (DataPoint dp in gValues)
                            {
                                if (dp.isTrace(true))
                                {
                                    values.Add(dp.PQL);
                                }
                            }
                            if (values.Count > 0)
                            {
                                fPQLForReplacement = Stats.median((float[])values.ToArray(typeof(float)));
                                Log.log("Median PQL = " + fPQLForReplacement);
                            }
                        }
                    }
                    else if (optionsInUse.ARLWindow.rbtnTraceMostRecentPQL.Checked)
                    {
                        DataStore dsTmp = new DataStore();
                        foreach (DataPoint dp in gValues.backgroundDataSharedMemory())
                        {
                            if (dp.isTrace(true))
                            {
                                dsTmp.Add(dp);
                            }
                        }
                        if (dsTmp.Count > 0)
                        {
                            dsTmp.sort(DataPointComparer.SortOrder.Date);
                            fPQLForReplacement = dsTmp[dsTmp.Count - 1].PQL;
                            Log.log("Most recent PQL = " + fPQLForReplacement);
                        }
                        // The same fallback for the most-recent rule, reusing the empty temporary
                        // store.
                        if (fPQLForReplacement == -999)
                        {
                            Log.log("No trace values in background: ARLs will be based on most recent PQL in compliance data");
                            foreach (DataPoint dp in gValues)
                            {
                                if (dp.isTrace(true))
                                {
                                    dsTmp.Add(dp);
                                }
                            }
                            if (dsTmp.Count > 0)
                            {
                                dsTmp.sort(DataPointComparer.SortOrder.Date);
                                fPQLForReplacement = dsTmp[dsTmp.Count - 1].PQL;
                                Log.log("Most recent PQL = " + fPQLForReplacement);
                            }
                        } 
                    }
                    // One PQL is written to every trace-like point in gValues.
                    foreach (DataPoint dp in gValues)
                    {
                        if (dp.isTrace(true))
                        {
                            if (fPQLForReplacement != -999)
                            {
                                if (dp is Trace)
                                {
                                    ((Trace)dp).PQL = fPQLForReplacement;
                                }
                                else
                                {
                                    ((NonDetect)dp).MDL = fPQLForReplacement;
                                }
                            }
                        }
                    }
                }
                // This log sits inside the non-database branch, so it is not written when the
                // database alternate was applied.
                if (!bBatchMode)
                {
                    Log.log("");
                    Log.log("Data After PQL Replacement:");
                    Log.writeValuesToLog(gValues);
                }
            }
        }

        public static void autoResampleHandling()
        {
            // Resamples are points whose userFlags contain "R". Indices to drop are collected
            // first and removed only at the end, so any early return leaves gValues untouched. The
            // original sample is always taken to be the point just before the first resample.
            ArrayList alstRemove = new ArrayList();
            // dat_tbxRetest.Text holds the plan text, and the switch below compares it exactly.
            Log.log("Automatic resample handling is enabled, plan is " + optionsInUse.dat_tbxRetest.Text, Log.LogPriority.b_blankLineBefore);
            // check for 1-tail vs 2-tail
            if (Util.autoTwoTail() || (header.ToLower().Contains("prediction limit") && optionsInUse.pl_cbx2Tail.Checked) ||
                (header.ToLower().Contains("anova") && optionsInUse.an_cbx2Tail.Checked) ||
                (header.ToLower().Contains("interval") && optionsInUse.conf_cbx2Tail.Checked) ||
                (header.ToLower().Contains("control") && optionsInUse.cc_cbx2Tail.Checked) || (header.ToLower().Contains("rank") && optionsInUse.cc_cbx2Tail.Checked))
            {
                // The two-tailed check uses optionsInUse.RetestPlan: any plan containing "3" or
                // "4" stops here, before anything changes.
                if (optionsInUse.RetestPlan.Contains("3") || optionsInUse.RetestPlan.Contains("4"))
                {
                    Log.log("Automatic handling of resamples is not available for 'x of 3' or 'x of 4' resample plans in two-tailed mode.");
                    return;
                }
            }
            // MP order puts each MP's points in one run, so a resample follows its original sample
            // directly.
            gValues.sort(DataPointComparer.SortOrder.MP);   // just in case...
            int iMPIndex;
            int prevMP = -1;
            // i moves past resamples already handled, so each group is seen once.
            for (int i = 0; i < gValues.Count; i++)
            {
                iMPIndex = gValues[i].MPIndex;
                // The check is case-insensitive, so "r" also marks a resample.
                if (gValues[i].userFlags.ToUpper().Contains("R"))
                {
                    // A resample that opens an MP's run has no original sample before it, so all
                    // resample handling for the constituent is cancelled.
                    if (iMPIndex != prevMP)     // This is a resample only (first of multiple valid resamples ok)
                    {
                        Log.log("First sample for " + gValues[i].MP.strName + " is a resample?  Resample processing for this constituent cancelled.");
                        return;
                    }
                    switch (optionsInUse.dat_tbxRetest.Text)
                    {
                        // 1 of 2: the original is dropped and the single resample is kept.
                        // Example: original 12 and resample 5 remove the 12. A second resample
                        // right after cancels.
                        case "1 of 2":
                            // next must not be a resample
                            if (i < gValues.Count - 1 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R"))
                            {
                                Log.log("Two consecutive resamples found for " + gValues[i].MP.strName + " but resample plan is 1 of 2.  Resample processing for this constituent cancelled.");
                                return;
                            }
                            // i-1 is the original sample; the check above guarantees it belongs to
                            // the same MP.
                            Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ")");
                            alstRemove.Add(i - 1);
                            break;
                        // 1 of 3: three resamples in a row cancel. Two resamples drop the original
                        // and the higher resample, keeping the lower. Example: 12 followed by 7
                        // and 5 removes 12 and 7. On a tie the later one is removed.
                        case "1 of 3":
                            // check for next too:
                            if (i < gValues.Count - 2 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R"))
                            {
                                Log.log("Three consecutive resamples found for " + gValues[i].MP.strName + " but resample plan is 1 of 3.  Resample processing for this constituent cancelled.");
                                return;
                            }
                            else if (i < gValues.Count - 1 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R"))
                            {
                                alstRemove.Add(i - 1);
                                if (gValues[i].ToDouble() > gValues[i + 1].ToDouble())
                                {
                                    Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher resample = " + gValues[i].ToDouble() + " (" + gValues[i].date.ToShortDateString() + ")");
                                    alstRemove.Add(i);
                                }
                                else
                                {
                                    Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher resample = " + gValues[i + 1].ToDouble() + " (" + gValues[i + 1].date.ToShortDateString() + ")");
                                    alstRemove.Add(i + 1);
                                }
                                // Skips the second resample so that the next pass does not treat
                                // it as a new one.
                                i++;    // skip extra resamples
                            }
                            else
                            {
                                Log.log(gValues[i].MP.strName + ": found 1 resample.  Automatic handling of resamples (1 of 3 plan) will remove the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and keep the resample.");
                                alstRemove.Add(i - 1);
                            }
                            break;
                        // 2 of 3: with two resamples the higher is kept and the lower removed,
                        // along with the original. Example: 12 followed by 7 and 5 removes 12 and
                        // 5.
                        case "2 of 3":
                            // check for next too:
                            if (i < gValues.Count - 2 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R"))
                            {
                                Log.log("Three consecutive resamples found for " + gValues[i].MP.strName + " but resample plan is 2 of 3.  Resample processing for this constituent cancelled.");
                                return;
                            }
                            else if (i < gValues.Count - 1 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R"))
                            {
                                alstRemove.Add(i - 1);
                                if (gValues[i].ToDouble() > gValues[i + 1].ToDouble())
                                {
                                    Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the lower resample = " + gValues[i + 1].ToDouble() + " (" + gValues[i + 1].date.ToShortDateString() + ")");
                                    alstRemove.Add(i + 1);
                                }
                                else
                                {
                                    Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the lower resample = " + gValues[i].ToDouble() + " (" + gValues[i].date.ToShortDateString() + ")");
                                    alstRemove.Add(i);
                                }
                                i++;    // skip extra resamples
                            }
                            else
                            {
                                Log.log(gValues[i].MP.strName + ": found 1 resample.  Automatic handling of resamples (2 of 3 plan) will remove the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and keep the resample.");
                                alstRemove.Add(i - 1);
                            }
                            break;
                        // 1 of 4: four resamples in a row cancel. Three resamples keep only the
                        // lowest.
                        case "1 of 4":
                            if (i < gValues.Count - 3 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 3].MPIndex == iMPIndex && gValues[i + 3].userFlags.ToUpper().Contains("R"))
                            {
                                Log.log("Four consecutive resamples found for " + gValues[i].MP.strName + ", expected 3.  Resample processing for this constituent cancelled.");
                                return;
                            }
                            // Both flags start true and are cleared for whichever of the first two
                            // resamples is the lowest.
                            bool bRemoveTheFirst = true;
                            bool bRemoveTheMiddle = true;
                            if (i < gValues.Count - 2 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                                         gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R"))
                            {
                                if (gValues[i].ToDouble() <= gValues[i + 1].ToDouble() && gValues[i].ToDouble() <= gValues[i + 2].ToDouble())
                                {
                                    bRemoveTheFirst = false;
                                }
                                if (gValues[i + 1].ToDouble() <= gValues[i].ToDouble() && gValues[i + 1].ToDouble() <= gValues[i + 2].ToDouble())
                                {
                                    bRemoveTheMiddle = false;
                                }
                                // When the first two tie for the lowest, the first is still
                                // removed, so exactly one resample survives.
                                if (!bRemoveTheFirst && !bRemoveTheMiddle)
                                {
                                    bRemoveTheFirst = true;
                                }
                                // The third resample is removed whenever one of the first two is
                                // kept. Example: 4, 9, 6 keeps the 4 and removes 9 and 6; 8, 9, 3
                                // keeps the 3.
                                bool bRemoveTheTop = !bRemoveTheFirst || !bRemoveTheMiddle;
                                Log.log(gValues[i].MP.strName + ": automatic handling of resamples (1 of 4 plan) removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher two resamples = " + (bRemoveTheFirst ? gValues[i].ToDouble() + " (" + gValues[i].date.ToShortDateString() + ")" : "") + (bRemoveTheMiddle ? (bRemoveTheFirst ? ", " : "") + gValues[i + 1].ToDouble() + " (" + gValues[i + 1].date.ToShortDateString() + ")" : "") + (bRemoveTheTop ? ", " + gValues[i + 2].ToDouble() + " (" + gValues[i + 2].date.ToShortDateString() + ")" : ""));
                                alstRemove.Add(i - 1);
                                if (bRemoveTheFirst)
                                {
                                    alstRemove.Add(i);
                                }
                                if (bRemoveTheMiddle)
                                {
                                    alstRemove.Add(i + 1);
                                }
                                if (bRemoveTheTop)
                                {
                                    alstRemove.Add(i + 2);
                                }
                                // Skips the other two resamples of this group.
                                i += 2;
                            }
                            else
                            {
                                // With two resamples the 1-of-4 plan falls back to keeping the
                                // lower one, as 1 of 3 does.
                                if (i < gValues.Count - 1 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R"))
                                {
                                    alstRemove.Add(i - 1);
                                    if (gValues[i].ToDouble() > gValues[i + 1].ToDouble())
                                    {
                                        Log.log(gValues[i].MP.strName + ": found 2 resamples.  Automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher resample = " + gValues[i].ToDouble() + " (" + gValues[i].date.ToShortDateString() + ")");
                                        alstRemove.Add(i);
                                    }
                                    else
                                    {
                                        Log.log(gValues[i].MP.strName + ": fount 2 resamples.  Automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher resample = " + gValues[i + 1].ToDouble() + " (" + gValues[i + 1].date.ToShortDateString() + ")");
                                        alstRemove.Add(i + 1);
                                    }
                                    i++;    // skip the second resample
                                }
                                else
                                {
                                    Log.log(gValues[i].MP.strName + ": found 1 resample.  Automatic handling of resamples (1 of 4 plan) will remove the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and keep the resample.");
                                    alstRemove.Add(i - 1);
                                }
                            }
                            break;
                        // 2 of 4: four resamples in a row cancel.
                        case "2 of 4":
                            if (i < gValues.Count - 3 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 3].MPIndex == iMPIndex && gValues[i + 3].userFlags.ToUpper().Contains("R"))
                            {
                                Log.log("Four consecutive resamples found for " + gValues[i].MP.strName + ", expected 3.  Resample processing for this constituent cancelled.");
                                return;
                            }
                            // 2 of 4 keeps the median of three resamples and drops the original.
                            // Each flag marks the highest or the lowest resample, and the
                            // flagged ones are removed. For example, resamples 2, 5 and 3 keep 3.
                            bool bFirstIsExtreme = false;
                            bool bMiddleIsExtreme = false;
                            bool bTopIsExtreme = false;
                            if (i < gValues.Count - 2 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R") &&
                                gValues[i + 2].MPIndex == iMPIndex && gValues[i + 2].userFlags.ToUpper().Contains("R"))
                            {
                                if (gValues[i].ToDouble() >= gValues[i + 1].ToDouble() && gValues[i].ToDouble() >= gValues[i + 2].ToDouble())
                                {
                                    bFirstIsExtreme = true;
                                }
                                if (gValues[i].ToDouble() <= gValues[i + 1].ToDouble() && gValues[i].ToDouble() <= gValues[i + 2].ToDouble())
                                {
                                    bFirstIsExtreme = true;
                                }
                                if (gValues[i + 1].ToDouble() > gValues[i].ToDouble() && gValues[i + 1].ToDouble() >= gValues[i + 2].ToDouble())
                                {
                                    bMiddleIsExtreme = true;
                                }
                                if (gValues[i + 1].ToDouble() < gValues[i].ToDouble() && gValues[i + 1].ToDouble() <= gValues[i + 2].ToDouble())
                                {
                                    bMiddleIsExtreme = true;
                                }
                                if (gValues[i + 2].ToDouble() > gValues[i].ToDouble() && gValues[i + 2].ToDouble() > gValues[i + 1].ToDouble())
                                {
                                    bTopIsExtreme = true;
                                }
                                if (gValues[i + 2].ToDouble() < gValues[i].ToDouble() && gValues[i + 2].ToDouble() < gValues[i + 1].ToDouble())
                                {
                                    bTopIsExtreme = true;
                                }
                                Log.log(gValues[i].MP.strName + ": automatic handling of resamples removing the original sample = " + gValues[i - 1].ToDouble() + " (" + gValues[i - 1].date.ToShortDateString() + ") and the higher and lower resamples = " + (bFirstIsExtreme ? gValues[i].ToDouble() + " (" + gValues[i].date.ToShortDateString() + ")" : "") + (bMiddleIsExtreme ? (bFirstIsExtreme ? ", " : "") + gValues[i + 1].ToDouble() + " (" + gValues[i + 1].date.ToShortDateString() + ")" : "") + (bTopIsExtreme ? ", " + gValues[i + 2].ToDouble() + " (" + gValues[i + 2].date.ToShortDateString() + ")" : ""));
                                alstRemove.Add(i - 1);
                                if (bFirstIsExtreme)
                                {
                                    alstRemove.Add(i);
                                }
                                if (bMiddleIsExtreme)
                                {
                                    alstRemove.Add(i + 1);
                                }
                                if (bTopIsExtreme)
                                {
                                    alstRemove.Add(i + 2);
                                }
                                // Skips the other two resamples of this group.
                                i += 2;
                            }
                            else
                            {
                                // With fewer than three resamples under 2 of 4, nothing for this
                                // point is removed; a second resample is skipped.
                                Log.log("Expected 3 consecutive resamples but found fewer.  Not handling resamples for " + gValues[i].MP.strName + ".");
                                if (i < gValues.Count - 1 && gValues[i + 1].MPIndex == iMPIndex && gValues[i + 1].userFlags.ToUpper().Contains("R"))
                                {
                                    i++;
                                }
                            }
                            break;
                        // Any plan text not listed above cancels handling for this constituent
                        // without removing anything.
                        default:
                            Log.log("Retest plan " + optionsInUse.dat_tbxRetest.Text + " not implemented");
                            return;
                    }
                }
                // Records the MP just seen, so the next point can tell whether it is the first of
                // a new MP.
                prevMP = iMPIndex;
            }
            // Indices were added in ascending order, because i only grows and each case adds i-1,
            // i, i+1 and i+2 in that order. Removing from the highest index down keeps the lower
            // indices valid.
            alstRemove.Reverse();   // remove highest indices first
            foreach (int j in alstRemove)
            {
                gValues.RemoveAt(j);
            }

            if (!bBatchMode)
            {
                Log.log("");
                Log.log("Data After Retest Handling:");
                Log.writeValuesToLog(gValues);
            }
        }

        private static void addSQLParameters(OleDbCommand cmd, List<object> values)
        {
            // Rebuilds the parameters in list order. OLE DB binds "?" markers by position, so the
            // list order must match the order of the markers in CommandText. DateTime values are
            // bound as Date and everything else as VarWChar.
            cmd.Parameters.Clear();
            foreach (object o in values)
            {
                OleDbParameter prm = cmd.CreateParameter();
                prm.OleDbType = o is DateTime ? OleDbType.Date : OleDbType.VarWChar;
                prm.Value = o;
                cmd.Parameters.Add(prm);
            }
        }

        public static DataStore readDataFile()
        {
            // int.MinValue means "use the constituent selected in the View".
            return readDataFile(int.MinValue);
        }

        public static DataStore readDataFile(int pConstID)
        {
            // Reads one constituent for the checked wells and dates into a new DataStore. When
            // clbDates2 is visible, upgradient ("u") wells are read with clbDates and all other
            // wells with clbDates2. Rows with the same MP and date are merged by combineDups.
            // Stored overall date ranges and exclude flags then deactivate points without removing
            // them.
            DataStore dsToReturn = new DataStore();
            OleDbCommand cmd;
            string strMPIDCritSel = "";
            string strDatCritSel = "";
            List<object> alstWellParams = new List<object>();
            List<object> alstDateParams = new List<object>();
            List<object> alstFlagParams = new List<object>();
            DataStore dupList = new DataStore();        // temp only: for combining dup dates
            int iTempYear = 0;      // again, temp only
            // A single connection serves both queries; it closes when the block ends.
            using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
            {
                myConnection.Open();
                cmd = myConnection.CreateCommand();

                CheckedListBox clbThisWell = vwCurrentView.clbWells;
                CheckedListBox clbThisDate = vwCurrentView.clbDates;

                // An explicit ID skips the name lookup and leaves the current constituent name as
                // it is.
                if (pConstID != int.MinValue)
                {
                    constID = pConstID;
                }
                else
                {
                    if (!bBatchMode)
                    {
                        // Assigning through the property strips a gradient suffix such as " (u)"
                        // and loads the digit count.
                        currentConstituent = vwCurrentView.Controls["cmbxConstituent"].Text;
                        // Placeholder entries and the multiple-constituent marker yield an empty
                        // store without touching the database.
                        if (strCurrentConstituent == null || strCurrentConstituent == "- PLEASE SELECT CONSTITUENT -" ||
                         strCurrentConstituent == View.multConsts || strCurrentConstituent == "")
                        {
                            return dsToReturn;
                        }
                    }

                    cmd.CommandText = "Select constituentID from constituent where name = ?";
                    cmd.Parameters.AddWithValue("?", strCurrentConstituent ?? "");
                    try
                    {
                        // ExecuteScalar returns null for an unknown name, so the cast throws and
                        // constID becomes -1, which matches no data rows.
                        constID = (int)cmd.ExecuteScalar();
                    }
                    catch(Exception e)
                    {
                        // Only a missing constituent table is rethrown, after the connection
                        // details are logged.
                        if(e.Message.Contains("The Microsoft Jet database engine cannot find the input table or query 'constituent'"))
                        {
                            Log.log("in new error handling code: cannot find the input table or query 'constituent'");
                            Log.log("cmd.Connection.ConnectionString = " + cmd.Connection.ConnectionString);
                            Log.log("cmd.Connection.DataSource = " + cmd.Connection.DataSource);
                            Log.log("cmd.Connection.State = " + cmd.Connection.State);
                            Log.log("cmd.Connection.CommandText = " + cmd.CommandText);
                            // Only the missing-table error is rethrown, with diagnostic detail
                            // logged; other lookup failures set constID to -1, which matches no rows.
                            throw new Exception("Code 8A12", new Exception(""));
                        }
                        constID = -1;
                    }
                }

                // A well filter is added only when some, but not all, wells are checked; all
                // checked means no restriction. The name is the item text before its first space.
                if (clbThisWell.CheckedItems.Count != clbThisWell.Items.Count)
                {
                    strMPIDCritSel = " AND monitoringPoint.monitoringPointID IN (SELECT monitoringPointID FROM monitoringPoint WHERE name IN (";
                    foreach (object oTS in clbThisWell.CheckedItems)
                    {
                        strMPIDCritSel = strMPIDCritSel + "?,";
                        alstWellParams.Add(oTS.ToString().Split(' ')[0]);
                    }
                    strMPIDCritSel = strMPIDCritSel.Remove(strMPIDCritSel.Length - 1);
                    strMPIDCritSel += ")) ";
                }
                // No wells checked gives "AND False", so no rows return. The parameter list is
                // cleared so its count matches the markers.
                if (clbThisWell.CheckedItems.Count == 0)
                {
                    strMPIDCritSel = "AND False ";
                    alstWellParams.Clear();
                }

                // Uses whichever list is shorter: IN over the checked dates, or NOT IN over the
                // unchecked ones. Example: 100 dates with 95 checked gives NOT IN with 5
                // parameters; a tie also uses NOT IN.
                if (clbThisDate.CheckedItems.Count != clbThisDate.Items.Count)
                {
                    String strInclusive = "";
                    String strExclusive = "";
                    List<object> alstInclusiveParams = new List<object>();
                    List<object> alstExclusiveParams = new List<object>();
                    strInclusive = " AND sampledate IN (";
                    foreach (object oTS in clbThisDate.CheckedItems)
                    {
                        strInclusive = strInclusive + "?,";
                        // The date is the item text before its first space, parsed under the en-US
                        // culture that Main sets.
                        alstInclusiveParams.Add(DateTime.Parse(oTS.ToString().Split(' ')[0]));
                    }
                    strExclusive = " AND sampledate NOT IN (";
                    for (int i = 0; i < clbThisDate.Items.Count; i++)
                    {
                        if(!clbThisDate.GetItemChecked(i))
                        {
                        strExclusive = strExclusive + "?,";
                        alstExclusiveParams.Add(DateTime.Parse(clbThisDate.Items[i].ToString().Split(' ')[0]));
                        }
                    }
                    if(alstExclusiveParams.Count > alstInclusiveParams.Count)
                    {
                        strDatCritSel = strInclusive;
                        alstDateParams = alstInclusiveParams;
                    }
                    else
                    {
                    strDatCritSel = strExclusive;
                    alstDateParams = alstExclusiveParams;
                    }
                    // Drops the trailing comma left by the last "?,".
                    strDatCritSel = strDatCritSel.Remove(strDatCritSel.Length - 1);
                    strDatCritSel += ") ";
                }
                // No dates checked gives "AND False" with no date parameters.
                if (clbThisDate.CheckedItems.Count == 0)
                {
                    strDatCritSel = "AND False ";
                    alstDateParams = new List<object>();
                }

                bool bCalledFromDateRanges = false;
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // Inspects the calling frame to detect a call from DateRanges.mnuOther_Click. Only
                // then, or in batch mode without any "show deselected values" option, are exclude
                // flags applied in SQL, dropping rows instead of deactivating them.
                if (st.GetFrame(1).GetMethod().ReflectedType.AssemblyQualifiedName.Contains("Belrilin.DateRanges") &&
                    st.GetFrame(1).GetMethod().Name == "mnuOther_Click")
                {
                    bCalledFromDateRanges = true;
                }
                if (optionsInUse.tbxExcludeFlags.Text != "")
                {
                    if (bCalledFromDateRanges || (bBatchMode && !optionsInUse.cbxShowDeselectedValuesTS.Checked && !optionsInUse.cbxShowDeselectedValuesDataPages.Checked))
                    {
                        // A leading "-" inverts the flags: each listed character adds its own LIKE
                        // condition joined by AND, so a row must contain every listed flag.
                        // Example: "-AB" requires both A and B.
                        if (optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                        {
                            Log.log("Adding text to SQL to include only " + optionsInUse.tbxExcludeFlags.Text.Substring(1) + " flags");
                            foreach (char c in optionsInUse.tbxExcludeFlags.Text.Substring(1).ToUpper())
                            {
                                strDatCritSel += " AND userFlags LIKE ?";
                                alstFlagParams.Add("%" + c.ToString() + "%");
                            }
                        }
                        else
                        {
                            Log.log("Adding text to SQL to exclude " + optionsInUse.tbxExcludeFlags.Text + " flags");
                            // Without the minus, each character adds a NOT LIKE, so a row
                            // containing any listed flag is left out. Example: "AB" drops rows
                            // flagged A or B.
                            foreach (char c in optionsInUse.tbxExcludeFlags.Text.ToUpper())
                            {
                                strDatCritSel += " AND NOT userFlags LIKE ?";
                                alstFlagParams.Add("%" + c.ToString() + "%");
                            }
                        }
                    }
                }
                // When the second date list is in use, this first query reads upgradient wells
                // only; the value is a literal, not a parameter.
                if (vwCurrentView.clbDates2.Visible)
                {
                    strDatCritSel += " AND monitoringPoint.gradient = 'u'";
                }
                // constID is joined into the text as an integer, and every other value is bound
                // through "?". The order of fragments (wells, then dates, then flags) matches the
                // parameter order on the next line.
                cmd.CommandText = "SELECT data.monitoringPointID, sampledate, observed, mdl, pql, userflags, systemflags FROM data, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituentID = " + constID + strMPIDCritSel + strDatCritSel + " ORDER BY data.monitoringPointID, data.sampledate";
                addSQLParameters(cmd, alstWellParams.Concat(alstDateParams).Concat(alstFlagParams).ToList());

                using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                {
                    // A fresh DataPoint matches no real row, so the first row never counts as a
                    // duplicate.
                    DataPoint dpLast = new DataPoint();
                    while (sqlReader.Read())
                    {
                        DataPoint dpThis = null;
                        // Column 6, systemflags, picks the point type: 0 is a plain value, 1 a
                        // non-detect with an MDL, 2 a trace with MDL and PQL. openThisFile lowers
                        // any systemFlags above 9 by 10 when a file is opened.
                        if (sqlReader.GetByte(6) == 0)
                        {
                            dpThis = new DataPoint();
                        }
                        else if (sqlReader.GetByte(6) == 1)
                        {
                            dpThis = new NonDetect();
                            ((NonDetect)dpThis).MDL = (float)sqlReader.GetDouble(3);
                        }
                        else if (sqlReader.GetByte(6) == 2)
                        {
                            dpThis = new Trace();
                            ((Trace)dpThis).MDL = (float)sqlReader.GetDouble(3);
                            ((Trace)dpThis).PQL = (float)sqlReader.GetDouble(4);
                        }
                        dpThis.MPIndex = sqlReader.GetInt32(0);
                        dpThis.date = sqlReader.GetDateTime(1);
                        // Stability test by month: every date moves to the first of its month.
                        // Example: 3/17/2020 becomes 3/1/2020.
                        if (optionsInUse.rbtnMonth.Checked && optionsInUse.rbtnMonth.Enabled)     // rbtnMonth.Enabled means it's a stability test
                        {
                            dpThis.date = new DateTime(dpThis.date.Year, dpThis.date.Month, 1);
                        }
                        // Stability test by season: the date moves to the start of its season in
                        // alstSeasons, in the previous year when it falls before that start in its
                        // own year. Example: a season starting Dec 1 and a sample on Jan 15, 2021
                        // give Dec 1, 2020.
                        if (optionsInUse.rbtnSeason.Checked && optionsInUse.rbtnSeason.Enabled)     // rbtnSeason.Enabled means it's a stability test
                        {
                            if (dpThis.date < new DateTime(dpThis.date.Year, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Month, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Day))
                            {
                                iTempYear = dpThis.date.Year - 1;
                            }
                            else
                            {
                                iTempYear = dpThis.date.Year;
                            }
                            dpThis.date = new DateTime(iTempYear, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Month, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Day);
                        }
                        dpThis.observed = sqlReader.GetDouble(2);
                        try
                        {
                            // GetString throws on a null column, and the catch then substitutes
                            // "!" as the flag.
                            dpThis.userFlags = sqlReader.GetString(5);
                        }
                        catch (Exception)
                        {
                            dpThis.userFlags = "!";
                            Log.log("Corrupted data flag found.  Inserting ! as the flag.  Import will continue, but this error should not be ignored: please contact tech support.", Log.LogPriority.f_alsoBatchLogOrDialog);
                            // currently, this can be caused by "" or " " in the userflag field inside the data file.  The fix is to fix the flags in the data file (e.g. with a
                            // SQL query).
                        }

                        // The ORDER BY puts rows with the same MP and date next to each other. The
                        // month and season snapping above also makes every sample in the same
                        // period look like a duplicate, so those are merged here too.
                        if (dpThis.date == dpLast.date && dpThis.MPIndex == dpLast.MPIndex)
                        {
                            // The first duplicate means the point already added was the start of a
                            // group, so it is taken back out of dsToReturn into dupList.
                            if (dupList.Count == 0)
                            {
                                dupList.Add(dsToReturn[dsToReturn.Count - 1]);
                                dsToReturn.RemoveAt(dsToReturn.Count - 1);
                            }
                            dupList.Add(dpThis);
                        }
                        else
                        {
                            // The next new MP/date ends the group, and the merged point goes in
                            // where the group was.
                            if(dupList.Count != 0)
                            {
                                dsToReturn.Add(combineDups(dupList));       // add the combo instead
                                dupList = new DataStore();      // reset dupList
                            }
                            dsToReturn.Add(dpThis);
                            // Stored as a clone, so later changes combineDups makes to the
                            // original do not affect this comparison.
                            dpLast = dpThis.clone();
                        }
                    }
                    // Flushes a group that ends on the last row.
                    if(dupList.Count != 0)
                    {
                        dsToReturn.Add(combineDups(dupList));       // add the combo instead
                        dupList = new DataStore();      // reset dupList
                    }
                }

                // Code 5
                // Repeat for MP's marked do-not-select...
                if (vwCurrentView.clbDates2.Visible)
                {
                    // Second pass for wells that are not upgradient, using the second date list.
                    // Every filter and parameter list is rebuilt from scratch.
                    strMPIDCritSel = "";
                    strDatCritSel = "";
                    alstWellParams = new List<object>();
                    alstDateParams = new List<object>();
                    alstFlagParams = new List<object>();
                    dupList.Clear();
                    CheckedListBox clbThisWell2 = vwCurrentView.clbWells;
                    CheckedListBox clbThisDate2 = vwCurrentView.clbDates2;

                    // The same well filter as the first query, built from the same well list.
                    if (clbThisWell2.CheckedItems.Count != clbThisWell2.Items.Count)
                    {
                        strMPIDCritSel = " AND monitoringPoint.monitoringPointID IN (SELECT monitoringPointID FROM monitoringPoint WHERE name IN (";
                        foreach (object oTS in clbThisWell2.CheckedItems)
                        {
                            strMPIDCritSel = strMPIDCritSel + "?,";
                            alstWellParams.Add(oTS.ToString().Split(' ')[0]);
                        }
                        strMPIDCritSel = strMPIDCritSel.Remove(strMPIDCritSel.Length - 1);
                        strMPIDCritSel += ")) ";
                    }
                    if (clbThisWell2.CheckedItems.Count == 0)
                    {
                        strMPIDCritSel = "AND False ";
                        alstWellParams.Clear();
                    }
                    // The same shorter-list choice between IN and NOT IN, applied to clbDates2.
                    if (clbThisDate2.CheckedItems.Count != clbThisDate2.Items.Count)
                    {
                        String strInclusive = "";
                        String strExclusive = "";
                        List<object> alstInclusiveParams = new List<object>();
                        List<object> alstExclusiveParams = new List<object>();
                        strInclusive = " AND sampledate IN (";
                        foreach (object oTS in clbThisDate2.CheckedItems)
                        {
                            strInclusive = strInclusive + "?,";
                            alstInclusiveParams.Add(DateTime.Parse(oTS.ToString().Split(' ')[0]));
                        }
                        strExclusive = " AND sampledate NOT IN (";
                        for (int i = 0; i < clbThisDate2.Items.Count; i++)
                        {
                            if (!clbThisDate2.GetItemChecked(i))
                            {
                                strExclusive = strExclusive + "?,";
                                alstExclusiveParams.Add(DateTime.Parse(clbThisDate2.Items[i].ToString().Split(' ')[0]));
                            }
                        }
                        if (alstExclusiveParams.Count > alstInclusiveParams.Count)
                        {
                            strDatCritSel = strInclusive;
                            alstDateParams = alstInclusiveParams;
                        }
                        else
                        {
                            strDatCritSel = strExclusive;
                            alstDateParams = alstExclusiveParams;
                        }
                        strDatCritSel = strDatCritSel.Remove(strDatCritSel.Length - 1);
                        strDatCritSel += ") ";
                    }
                    if (clbThisDate2.CheckedItems.Count == 0)
                    {
                        strDatCritSel = "AND False ";
                        alstDateParams = new List<object>();
                    }
                    // The same condition as the first query's SQL flag filter. TrimStart removes
                    // the leading "-" before the characters are listed, and each character then
                    // gets LIKE or NOT LIKE according to that minus.
                    if (optionsInUse.tbxExcludeFlags.Text != "" && (bCalledFromDateRanges || (bBatchMode && !optionsInUse.cbxShowDeselectedValuesTS.Checked && !optionsInUse.cbxShowDeselectedValuesDataPages.Checked)))
                    {
                        foreach (char c in optionsInUse.tbxExcludeFlags.Text.TrimStart('-').ToUpper())
                        {
                            strDatCritSel += optionsInUse.tbxExcludeFlags.Text.StartsWith("-") ? " AND userFlags LIKE ?" : " AND NOT userFlags LIKE ?";
                            alstFlagParams.Add("%" + c.ToString() + "%");
                        }
                    }
                    // This query takes every well except upgradient ones. Its rows are appended
                    // after the first query's rows, so the result is grouped with upgradient wells
                    // first.
                    cmd.CommandText = "SELECT monitoringPoint.monitoringPointID, sampledate, observed, mdl, pql, userflags, systemflags FROM data, monitoringPoint WHERE monitoringPoint.monitoringPointID = data.monitoringPointID AND constituentID = " + constID + strMPIDCritSel + strDatCritSel + "AND monitoringPoint.gradient <> 'u' ORDER BY data.monitoringPointID, data.sampledate";
                    // Parameters are bound in the same order of wells, dates and flags.
                    addSQLParameters(cmd, alstWellParams.Concat(alstDateParams).Concat(alstFlagParams).ToList());

                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        DataPoint dpLast = new DataPoint();
                        while (sqlReader.Read())
                        {
                            DataPoint dpThis = null;
                            if (sqlReader.GetByte(6) == 0)
                            {
                                dpThis = new DataPoint();
                            }
                            else if (sqlReader.GetByte(6) == 1)
                            {
                                dpThis = new NonDetect();
                                ((NonDetect)dpThis).MDL = (float)sqlReader.GetDouble(3);
                            }
                            else if (sqlReader.GetByte(6) == 2)
                            {
                                dpThis = new Trace();
                                ((Trace)dpThis).MDL = (float)sqlReader.GetDouble(3);
                                ((Trace)dpThis).PQL = (float)sqlReader.GetDouble(4);
                            }
                            dpThis.MPIndex = sqlReader.GetInt32(0);
                            dpThis.date = sqlReader.GetDateTime(1);
                            if (optionsInUse.rbtnMonth.Checked && optionsInUse.rbtnMonth.Enabled)     // rbtnMonth.Enabled means it's a stability test
                            {
                                dpThis.date = new DateTime(dpThis.date.Year, dpThis.date.Month, 1);
                            }
                            if (optionsInUse.rbtnSeason.Checked && optionsInUse.rbtnSeason.Enabled)     // rbtnSeason.Enabled means it's a stability test
                            {
                                if (dpThis.date < new DateTime(dpThis.date.Year, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Month, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Day))
                                {
                                    iTempYear = dpThis.date.Year - 1;
                                }
                                else
                                {
                                    iTempYear = dpThis.date.Year;
                                }
                                dpThis.date = new DateTime(iTempYear, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Month, ((DateTime)optionsInUse.alstSeasons[dpThis.season]).Day);
                            }
                            dpThis.observed = sqlReader.GetDouble(2);
                            // Unlike the first pass, a null flag column is read without the "!"
                            // substitution.
                            dpThis.userFlags = sqlReader.GetString(5);

                            // The same duplicate merging as the first pass, within this query's
                            // rows.
                            if (dpThis.date == dpLast.date && dpThis.MPIndex == dpLast.MPIndex)
                            {
                                if (dupList.Count == 0)
                                {
                                    dupList.Add(dsToReturn[dsToReturn.Count - 1]);
                                    dsToReturn.RemoveAt(dsToReturn.Count - 1);
                                }
                                dupList.Add(dpThis);
                            }
                            else
                            {
                                if (dupList.Count != 0)
                                {
                                    dsToReturn.Add(combineDups(dupList));       // add the combo instead
                                    dupList = new DataStore();      // reset dupList
                                }
                                dsToReturn.Add(dpThis);
                                dpLast = dpThis.clone();
                            }
                        }
                        if (dupList.Count != 0)
                        {
                            dsToReturn.Add(combineDups(dupList));       // add the combo instead
                            dupList = new DataStore();      // reset dupList
                        }
                    }
                }
            }
            // Only the last position is checked for a null left by combineDups.
            if (dsToReturn.Count != 0 && dsToReturn[dsToReturn.Count - 1] == null)
            {
                dsToReturn.RemoveAt(dsToReturn.Count - 1);
            }
            // Stored overall date ranges deactivate points outside their MP's range instead of
            // removing them.
            if (DateRanges.overallDateRangesExist(DateRanges.strDateRangesFileName))
            {
                bool bReducedData = false;
                // The MP array is set up before dp.MP is read below.
                MonitoringPoint.setupMPArray(false);
                // The defaults 1/1/1000 to 1/1/3000 cover any real sample date, so an MP with no
                // range loses nothing.
                DateTime dtStart = DateTime.Parse("1/1/1000");
                DateTime dtEnd = DateTime.Parse("1/1/3000");
                int iLastValuesMPIndex = -1;
                foreach (DataPoint dp in dsToReturn)     // note redundancy with TTestSupport.cs TTest_Prep(), TTestOverall(), etc.
                {
                    // The range is looked up once per run of points with the same MP.
                    if (dp.MPIndex != iLastValuesMPIndex)
                    {
                        string strRange = DateRanges.extractDateRange(DateRanges.getThisLine(strCurrentConstituent, dp.MP.strNameNoGradient, DateRanges.strDateRangesFileName), false);

                        if (strRange == "")
                        {
                            dtStart = DateTime.Parse("1/1/1000");
                            dtEnd = DateTime.Parse("1/1/3000");
                        }
                        else
                        {
                            // Example: the range "1/1/2015-12/31/2020" splits at "-" into its
                            // start and end, and a 2021 sample is then deactivated. An unparseable
                            // part falls back to its default bound.
                            if (!DateTime.TryParse(strRange.Split('-')[0], out dtStart))
                            {
                                dtStart = DateTime.Parse("1/1/1000");
                            }
                            if (!DateTime.TryParse(strRange.Split('-')[1], out dtEnd))
                            {
                                dtEnd = DateTime.Parse("1/1/3000");
                            }
                        }

                        iLastValuesMPIndex = dp.MPIndex;
                    }
                    if (dp.date < dtStart || dp.date > dtEnd)
                    {
                        bReducedData = true;
                        dp.active = false;
                    }
                }
                if (bReducedData)
                {
                    Log.log("Reading data file.  Note: data deselected based on stored Overall date ranges.", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                }
            }

            // Flag deactivation for the cases where the SQL filter above was not applied.
            if (optionsInUse.tbxExcludeFlags.Text != "")        // note this gets checked elsewhere, and would be null @ DB.cs load...
            {
                // This condition is the negation of the batch part of the SQL filter's condition.
                // In batch mode exactly one of the two applies; a call from DateRanges in
                // interactive mode gets both.
                if (!Program.bBatchMode || optionsInUse.cbxShowDeselectedValuesTS.Checked || optionsInUse.cbxShowDeselectedValuesDataPages.Checked)
                {
                    if (optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                    {
                        // flip: deselect if any values are NOT equal and log it
                        Log.log("Because first character of 'exclude flags' is a minus sign (-), the behavior is inverted and only those values containing the flags will be active.");
                        // Flags are compared in lowercase against lowercased point flags.
                        string strFlags = optionsInUse.tbxExcludeFlags.Text.ToLower();
                        // In inverted mode each active value is made inactive and is reactivated
                        // if its flags contain any listed character.
                        foreach (DataPoint dp in dsToReturn)
                        {
                            // Points already inactive, for example because of a date range, stay
                            // inactive.
                            if (!dp.active) continue;
                            dp.active = false;
                            foreach (char c in strFlags)
                            {
                                // The "-" itself is skipped. Example: "-J" keeps active only the
                                // points whose flags contain j or J.
                                if (c != '-')
                                {
                                    if (dp.userFlags.ToLower().Contains(c.ToString()))
                                    {
                                        dp.active = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Tracks whether anything changed, so the note is logged only when needed.
                        bool bOneOrMoreValuesDeselected = false;     // to avoid logging if not necessary
                        string strFlags = optionsInUse.tbxExcludeFlags.Text.ToLower();
                        // Any one matching character is enough to deactivate a point. Example:
                        // setting "AB" deactivates a point flagged "B".
                        foreach (DataPoint dp in dsToReturn)
                        {
                            foreach (char c in strFlags)
                            {
                                if (dp.userFlags.ToLower().Contains(c.ToString()))
                                {
                                    bOneOrMoreValuesDeselected = true;
                                    dp.active = false;
                                }
                            }
                        }
                        if (bOneOrMoreValuesDeselected)
                        {
                            Log.log("Reading data file.  Note: data deselected based on exclude flags set in options window.", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                        }
                    }
                }
            }
            return dsToReturn;
        }
        private static DataPoint combineDups(DataStore dups)
        {
            // Merges the rows for one MP and date into one DataPoint. All plain non-detects give
            // the first row, carrying the largest MDL. Non-detects and traces only give the last
            // trace, carrying the largest MDL, PQL and observed value. Any detect gives the last
            // detect, with the mean or median as its value. The flags are combined, with "D"
            // added.
            bool bNDsOnly = true;
            bool bNDsOrTracesOnly = true;
            float fLargestMDL = -999;
            float fLargestPQL = -999;
            double dLargestObserved = -999;
            double dRunningTotal = 0;
            Trace tLargestObservedTrace = null;
            DataPoint dpLastDetect = null;
            String strUserFlags = "";
            // Lowercased once, for the case-insensitive comparisons below.
            string exclF = optionsInUse.tbxExcludeFlags.Text.ToLower();
            bool bGoodValueExists = false;
            bool bExcludeBadValuesNow = false;
            // First pass: note whether some rows match an exclude flag and some do not.
            if (optionsInUse.tbxExcludeFlags.Text != "")
            {
                foreach (DataPoint dp in dups)
                {
                    bool bFlagMatch = false;
                    foreach (Char c in exclF)
                    {
                        // With a leading "-" no row counts as matching, so nothing is dropped in
                        // inverted mode.
                        if (!optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                        {
                            if (dp.userFlags.ToLower().Contains(c.ToString()) || dp.userFlags.ToLower().Contains(c.ToString()))
                            {
                                bFlagMatch = true;
                            }
                        }
                    }
                    if (bFlagMatch)
                    {
                        bExcludeBadValuesNow = true;
                    }
                    else
                    {
                        bGoodValueExists = true;
                    }
                }
            }
            if (bExcludeBadValuesNow && bGoodValueExists)       // if no good values exist, we can leave in the bad values (this is how exclude flags replicates
            {                                                   // the Belrilin 7 "after duptest, ot, and outlier" behavior - albeit in a destructive manner)
                // Runs backwards so that RemoveAt does not shift rows not yet checked.
                for (int i = dups.Count - 1; i >= 0; i--)
                {
                    foreach (Char c in exclF)
                    {
                        if (!optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                        {
                            if (dups[i].userFlags.ToLower().Contains(c.ToString()) || dups[i].userFlags.ToLower().Contains(c.ToString()))
                            {
                                dups.RemoveAt(i);
                                // Stops at the first matching character, so a row is removed only
                                // once.
                                break;  // only need to delete it once
                            }
                        }
                    }
                }
            }
            // An empty group yields null; readDataFile drops a null only when it is the last item.
            if (dups.Count == 0)
            {
                return null;
            }
            foreach (DataPoint dp in dups)
            {
                bool bFlagMatch = false;
                // A second guard, tested per row, against rows still matching an exclude flag.
                if (bExcludeBadValuesNow && bGoodValueExists)
                {
                    foreach (Char c in exclF)
                    {
                        if (!optionsInUse.tbxExcludeFlags.Text.StartsWith("-"))
                        {
                            if (dp.userFlags.ToLower().Contains(c.ToString()) || dp.userFlags.ToLower().Contains(c.ToString()))
                            {
                                bFlagMatch = true;
                            }
                        }
                    }
                }
                if (!bFlagMatch)
                {
                    // Builds the union of all flag characters in first-seen order. Example: "R"
                    // and "JR" give "RJ".
                    foreach (Char c in dp.userFlags)
                    {
                        if (!strUserFlags.Contains(c.ToString()))
                        {
                            strUserFlags = strUserFlags + c.ToString();
                        }
                    }
                    dRunningTotal += dp.ToDouble();
                    // Any row that is not a NonDetect clears both only-flags and becomes the
                    // detect that is returned.
                    if (!(dp is NonDetect))
                    {
                        bNDsOrTracesOnly = false;
                        dpLastDetect = dp;
                    }
                    if (dp.GetType() == typeof(NonDetect))      // must be NonDetect and not Trace
                    {
                        if (((NonDetect)dp).MDL > fLargestMDL)
                        {
                            fLargestMDL = ((NonDetect)dp).MDL;
                        }
                    }
                    else
                    {
                        bNDsOnly = false;
                    }
                    if (dp is Trace)
                    {
                        if (((Trace)dp).MDL > fLargestMDL)
                        {
                            fLargestMDL = ((Trace)dp).MDL;
                        }
                        if (((Trace)dp).PQL > fLargestPQL)      // fLargestPQL only used when bNDsOrTracesOnly
                        {
                            fLargestPQL = ((Trace)dp).PQL;
                        }
                        if (dp.observed > dLargestObserved)     // dLargestObserved only when bNDsOrTracesOnly
                        {
                            dLargestObserved = dp.observed;
                        }
                        // Reassigned for every trace, so the last trace in the group is the one
                        // returned.
                        tLargestObservedTrace = ((Trace)dp);
                    }
                }
            }
            // Example: two rows flagged "R" and "" give "RD". A "d" or "D" already present is not
            // doubled.
            if (dups.Count > 1 && !strUserFlags.Contains("D") && !strUserFlags.Contains("d"))
            {
                strUserFlags = strUserFlags + "D";  // adds flag but doesn't write to db (good)
            }

            // The first row is reused and carries the largest MDL and the combined flags.
            if (bNDsOnly)
            {
                ((NonDetect)dups[0]).MDL = fLargestMDL;
                ((NonDetect)dups[0]).userFlags = strUserFlags;
                return dups[0];
            }
            // Only non-detects and traces: the last trace gets the largest limits and observed
            // value, which need not come from one row.
            if (bNDsOrTracesOnly)
            {
                tLargestObservedTrace.MDL = fLargestMDL;
                tLargestObservedTrace.PQL = fLargestPQL;
                tLargestObservedTrace.observed = dLargestObserved;
                tLargestObservedTrace.userFlags = strUserFlags;
                return tLargestObservedTrace;
            }
            // The median is used only when "individual observations" is off and "median of each"
            // is on; every other combination uses the mean. Example: detects 4 and 6 give a mean
            // of 5.
            if (!optionsInUse.rbtnIndividualObservations.Checked && optionsInUse.rbtnMedianOfEach.Checked)     // not individual, so mean or median
            {
                dpLastDetect.observed = Stats.median(dups.toDoubleArray(false));
            }
            else     // user wants mean
            {
                // The mean divides by the row count, non-detects included.
                dpLastDetect.observed = dRunningTotal / dups.Count;
            }
            // The merged flags are set on the returned point only.
            dpLastDetect.userFlags = strUserFlags;
            return dpLastDetect;
        }

        public static string adjustDataForIntra(ref DataStore p)
        {
            // Note these methods are different from the analogous stabilityTest code
            // because for intra, separate background dates are supported, and for
            // stability test they are not.

            DateTime dtLastBackgroundDateTemp = dtLastBackgroundDate;       // need to preserve this value for batch mode to work properly (otherwise preexisting values would continue to be used)
            // Splits one MP's data p into a two-MP set for intrawell tests. p must hold at least
            // one point, and all of them from one MP.
            MonitoringPoint mp = p[0].MP;
            int iMPIndex = p[0].MPIndex;
            string strOWMPName = mp.strName;
            // The global ampMPs array is replaced by two clones of this MP: index 0 marked "u" for
            // background, index 1 marked "d" for compliance. Code using the earlier indices must
            // call setupMPArray again.
            MonitoringPoint.ampMPs = new MonitoringPoint[2];
            MonitoringPoint.ampMPs[0] = mp.Clone();
            MonitoringPoint.ampMPs[0].strGradient = "u";
            MonitoringPoint.ampMPs[1] = mp.Clone();
            // Index 1 also takes the name without its gradient suffix.
            MonitoringPoint.ampMPs[1].strName = mp.strNameNoGradient;
            MonitoringPoint.ampMPs[1].strGradient = "d";

            // A stored background date range overrides the cutoff: points before its start are set
            // aside, and its end becomes the last background date.
            if(DateRanges.bUsing)
            {
                string strRange = DateRanges.extractDateRange(DateRanges.getThisLine(Program.strCurrentConstituent, mp.strNameNoGradient, DateRanges.strDateRangesFileName), true);
                if (strRange != "")
                {
                    // Example: "1/1/2015-12/31/2019," gives the start 1/1/2015 and the end
                    // 12/31/2019 once the comma is removed.
                    string strStart = strRange.Split('-')[0];
                    string strEnd = strRange.Split('-')[1].Replace(",", "");

                    DateTime dtRangeStart = DateTime.MaxValue;
                    DateTime dtRangeEnd;
                    // The range end becomes the background cutoff; values before the range start
                    // are dropped.
                    if (!DateTime.TryParse(strEnd, out dtRangeEnd) || !DateTime.TryParse(strStart, out dtRangeStart))
                    {
                        Util.errorWithEmailOption("Invalid date(s) found in stored background date ranges!");
                    }

                    Log.log("Using background date range " + strStart + "-" + strEnd);
                    // Runs backwards so that RemoveAt does not skip points. Dropped points are
                    // marked inactive and kept in dsInactiveData.
                    for (int i = p.Count; i > 0; i--)
                    {
                        if (p[i - 1].date < dtRangeStart)
                        {
                            p[i - 1].active = false;
                            dsInactiveData.Add(p[i - 1]);
                            p.RemoveAt(i - 1);
                        }

                    }
                    if (p.Count == 0)
                    {
                        Log.log("ERROR: all data are prior to start date of intrawell background date range.", Log.LogPriority.f_alsoBatchLogOrDialog);
                    }
                    // Changed only for this call; it is restored before the method returns.
                    dtLastBackgroundDate = dtRangeEnd;
                }
            }
            // Date order, so the fixed counts below take the earliest points as background.
            p.sort(DataPointComparer.SortOrder.Date);
            // MaxValue means split by counts rather than by date.
            if (dtLastBackgroundDate == DateTime.MaxValue)
            {
                // this wouldn't happen in interactive mode (see following else block), but batch mode allows it for "first half of data" or "second half"
                if (iFixedComplianceN > int.MinValue)
                {
                    // With too few points the data is not trimmed; the first iFixedBackgroundN
                    // points still become background.
                    if (p.Count < iFixedComplianceN + iFixedBackgroundN)
                    {
                        Log.log("Insufficient data for fixed n of" + iFixedBackgroundN + " background and " + iFixedComplianceN + " compliance");
                    }
                    else if (iFixedComplianceN + iFixedBackgroundN < p.Count)     // else nothing to do
                    {
                        DataStore dsTemp = new DataStore();
                        // Example: 12 points with 8 background and 1 compliance: the first 3 are
                        // dropped, indices 3 to 10 become background, and index 11 becomes
                        // compliance.
                        int iDeleteFirstNValues = p.Count - (iFixedBackgroundN + iFixedComplianceN);
                        Log.log("Removing first " + iDeleteFirstNValues + " values to have " + iFixedBackgroundN + " background and " + iFixedComplianceN + " compliance values");
                        for (int i = iDeleteFirstNValues; i < p.Count; i++)
                        {
                            dsTemp.Add(p[i]);
                        }
                        // p is passed by ref, so the caller gets the trimmed store.
                        p = dsTemp;
                    }
                }
                // Without a compliance count nothing is trimmed, and every point after the first
                // iFixedBackgroundN becomes compliance.
                for (int i = 0; i < p.Count; i++)
                {
                    if (i < iFixedBackgroundN)
                    {
                        p[i].MPIndex = 0;
                    }
                    else
                    {
                        p[i].MPIndex = 1;
                    }
                }
            }
            else
            {
                // Points dated after the cutoff are compliance; points on or before it are
                // background.
                foreach (DataPoint dp2 in p)
                {
                    if (dp2.date > dtLastBackgroundDate)
                    {
                        dp2.MPIndex = 1;
                    }
                    else
                    {
                        dp2.MPIndex = 0;
                    }
                }
            }
            // Narrowed to the original MP's inactive points, which are relabelled as index 0
            // (background).
            dsInactiveData = dsInactiveData.getThisMP(iMPIndex);
            foreach (object ow in dsInactiveData)
            {
                ((DataPoint)ow).MPIndex = 0;
            }

            dtLastBackgroundDate = dtLastBackgroundDateTemp;        // restoration
            // The original MP name, used for labels, since ampMPs no longer holds it.
            return strOWMPName;
        }

        /// <summary>
        /// The same range and cutoff rules as adjustDataForIntra, but MPIndex and ampMPs are left
        /// alone: background points become active and compliance points inactive. Points before a
        /// range start are removed without being added to dsInactiveData.
        /// </summary>
        public static string adjustDataForIntraSAFE(ref DataStore p)
        {
            // this one leaves "use value T/F" the same based on background dates, etc. so that the SAFE
            // test can use the same logic as intra/1v1st/comparison etc.
            DateTime dtLastBackgroundDateTemp = dtLastBackgroundDate;       // need to preserve this value for batch mode to work properly (otherwise preexisting values would continue to be used)

            // The range start and end are read exactly as in adjustDataForIntra.
            if(DateRanges.bUsing)
            {
                string strRange = DateRanges.extractDateRange(DateRanges.getThisLine(Program.strCurrentConstituent, p[0].MP.strNameNoGradient, DateRanges.strDateRangesFileName), true);
                if (strRange != "")
                {
                    string strStart = strRange.Split('-')[0];
                    string strEnd = strRange.Split('-')[1].Replace(",", "");

                    DateTime dtRangeStart = DateTime.MaxValue;
                    DateTime dtRangeEnd;
                    if (!DateTime.TryParse(strEnd, out dtRangeEnd) || !DateTime.TryParse(strStart, out dtRangeStart))
                    {
                        Util.errorWithEmailOption("Invalid date(s) found in stored background date ranges!");
                    }

                    Log.log("Using background date range " + strStart + "-" + strEnd);
                    // Every point at or after the range start is set active here; the cutoff below
                    // then decides which stay active.
                    for (int i = p.Count; i > 0; i--)
                    {
                        if (p[i - 1].date < dtRangeStart)
                        {
                            p[i - 1].active = false;
                            p.RemoveAt(i - 1);
                        }
                        else
                        {
                            p[i - 1].active = true;
                        }
                    }
                    if (p.Count == 0)
                    {
                        Log.log("ERROR: all data are prior to start date of intrawell background date range.", Log.LogPriority.f_alsoBatchLogOrDialog);
                    }
                    dtLastBackgroundDate = dtRangeEnd;
                }
            }

            p.sort(DataPointComparer.SortOrder.Date);
            // With fixed counts, the first iFixedBackgroundN points by date are active and the
            // rest inactive.
            if (dtLastBackgroundDate == DateTime.MaxValue)
            {
                // this wouldn't happen in interactive mode (see following else block), but batch mode allows it for "first half of data" or "second half"
                if (iFixedComplianceN > int.MinValue)
                {
                    if (p.Count < iFixedComplianceN + iFixedBackgroundN)
                    {
                        Log.log("Insufficient data for fixed n of" + iFixedBackgroundN + " background and " + iFixedComplianceN + " compliance");
                    }
                    else if (iFixedComplianceN + iFixedBackgroundN < p.Count)     // else nothing to do
                    {
                        DataStore dsTemp = new DataStore();
                        int iDeleteFirstNValues = p.Count - (iFixedBackgroundN + iFixedComplianceN);
                        Log.log("Removing first " + iDeleteFirstNValues + " values to have " + iFixedBackgroundN + " background and " + iFixedComplianceN + " compliance values");
                        for (int i = iDeleteFirstNValues; i < p.Count; i++)
                        {
                            dsTemp.Add(p[i]);
                        }
                        p = dsTemp;
                    }
                }
                for (int i = 0; i < p.Count; i++)
                {
                    if (i < iFixedBackgroundN)
                    {
                        p[i].active = true;
                    }
                    else
                    {
                        p[i].active = false;
                    }
                }
            }
            else
            {
                // Points after the cutoff are made inactive, and points on or before it active.
                foreach (DataPoint dp2 in p)
                {
                    if (dp2.date > dtLastBackgroundDate)
                    {
                        dp2.active = false;
                    }
                    else
                    {
                        dp2.active = true;
                    }
                }
            }
            dtLastBackgroundDate = dtLastBackgroundDateTemp;        // restoration
            // Returns an empty string; there is no MP name to hand back.
            return "";
        }

        public static bool getMannWhitneyCombinedBG()
        {
            // Pools the background wells: each MP gets an extra compliance copy in ampMPs, and its
            // points after the cutoff move to that copy's index.
            Log.log("Combining background data", Log.LogPriority.d_alsoBatchLog);
            // When a downgradient well is selected, gValues is cut to background data; with
            // nothing left it stops.
            if (gValues.selectedMPGradients().Contains("d"))
            {
                Log.log("downgradient well(s) found...");
                gValues = gValues.backgroundData();
                if (gValues.selectedMPIndices().Count == 0)
                {
                    Log.log("No background well data selected, unable to continue", Log.LogPriority.d_alsoBatchLog);
                    return false;
                }
            }
            // Prompts only when no cutoff is set; a cancel (MinValue) stops the pooling.
            if (dtLastBackgroundDate == DateTime.MinValue)
            {
                dtLastBackgroundDate = Util.askDate("Enter the last (most recent) date to be included in background:", "mm/dd/yyyy");
                if (dtLastBackgroundDate == DateTime.MinValue)
                {
                    return false;
                }
                Log.log("Last (most recent) date to be included in background: " + dtLastBackgroundDate.ToShortDateString());
            }
            // MP order gives each MP one run, so one clone is added per MP.
            gValues.sort(DataPointComparer.SortOrder.MP);
            int lastMP = -1;
            int iNewMPIndex = -1;
            int nCombined = 0;
            int nCompliance = 0;
            for (int i = 0; i < gValues.Count; i++)
            {
                // Example: with 3 MPs in ampMPs and two background MPs in gValues, indices 3 and 4
                // are added, one per MP.
                if (gValues[i].MPIndex != lastMP)
                {
                    lastMP = gValues[i].MPIndex;
                    MonitoringPoint[] combo = new MonitoringPoint[MonitoringPoint.ampMPs.Length + 1];
                    MonitoringPoint.ampMPs.CopyTo(combo, 0);
                    combo[MonitoringPoint.ampMPs.Length] = gValues[i].MP.Clone();
                    combo[MonitoringPoint.ampMPs.Length].strGradient = "d";
                    MonitoringPoint.ampMPs = combo;
                    iNewMPIndex = MonitoringPoint.ampMPs.Length - 1;
                }
                // Points on or before the cutoff keep their original index and form the pooled
                // background.
                if (gValues[i].date > dtLastBackgroundDate)
                {
                    gValues[i].MPIndex = iNewMPIndex;
                    nCompliance++;
                }
                else
                {
                    nCombined++;
                }
            }
            return true;
        }

        static string getDefaultBrowserPathname()
        {
            string browserPathname = string.Empty;
            RegistryKey httpKey = null;
            try
            {
                // Reads the open command for HTTP from HKEY_CLASSES_ROOT.
                httpKey = Registry.ClassesRoot.OpenSubKey("HTTP\\shell\\open\\command", false);

                // trim off quotes:
                browserPathname = httpKey.GetValue(null).ToString().ToLower().Replace("\"", "");
                // Example: "\"c:\\x\\browser.exe\" -osint -url \"%1\"" loses its quotes and is cut
                // after the last ".exe", giving "c:\\x\\browser.exe".
                if (!browserPathname.EndsWith("exe"))
                {
                    // get rid of everything after the ".exe" extension 
                    // (e.g. IE quotes it's path with some odd URL)
                    browserPathname = browserPathname.Substring(0,
                      browserPathname.LastIndexOf(".exe") + 4);
                }
            }
            catch (Exception ex)
            {
                Log.log("Exception in getDefaultBrowserPathname(): " + ex.ToString());
                // Any failure gives "", which Main's File.Exists check treats as no browser.
                return "";
            }
            finally
            {
                if (httpKey != null) httpKey.Close();
            }
            return browserPathname; // example: "c:\\program files\\Internet Explorer\\IExplore.exe"
        }

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // sym.tt is the font loaded later; without it nothing else runs.
                if (!System.IO.File.Exists(Application.StartupPath + @"\util\sym.tt"))
                {
                    MessageBox.Show("Missing system file or " + Util.fnWithExtNoPath(Application.ExecutablePath) + " is in the wrong folder - cannot continue.");
                    return;
                }
                bool createdNew;
                // The named mutex lasts until this using block ends, which is after
                // Application.Run returns, so a second launch sees createdNew false and stops.
                using (new System.Threading.Mutex(true, "Belrilin", out createdNew))
                {
                    if (!createdNew)
                    {
                        // A second launch with arguments usually comes from opening a file, so the
                        // message explains how to open it in the running copy.
                        if (args != null && args.Length > 0)
                        {
                            MessageBox.Show("Belrilin is already running.  Please return to Belrilin and use File->Select Data File...");
                        }
                        else
                        {
                            MessageBox.Show("Sorry, the Belrilin engine is already running on this machine.  Multiple instances are not allowed.");
                        }
                        return; //should not allow multiple instances...
                    }

                    if (Util.hasBadCharacters(Application.StartupPath))
                    {
                        MessageBox.Show("Sorry, Belrilin cannot operate on/from pathnames containing the single quote or pound sign characters.");
                        return;
                    }
                    Cursor.Current = Cursors.WaitCursor;
                    // Handlers are attached before any form exists, so errors during startup reach
                    // Application_ThreadException.
                    Application.ApplicationExit += new EventHandler(application_ApplicationExit);
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                    // en-US culture makes every later DateTime.Parse and number parse use
                    // month/day order and "." as the decimal point.
                    Application.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // The splash shows during the slow startup, and checkForUpdates uses it later.
                    ss = new SplashScreen();
                    ss.bIsWQStat = Program.bWQStat;
                    ss.Show();
                    ss.Update();
                    Cursor.Current = Cursors.WaitCursor;

                    // Clears the Hidden attribute on each ancestor folder of the install path.
                    // Example: for C:\ProgramData\Belrilin10 it checks C:\ProgramData\ and then
                    // the install folder itself. The drive root is skipped (i > 0), and errors are
                    // ignored.
                    string[] path = Application.StartupPath.Split('\\');
                    for (int i = 0; i < path.Length; i++)
                    {
                        string s = "";
                        for (int j = 0; j <= i; j++)
                        {
                            s = s + path[j] + "\\";
                        }
                        if (i > 0)
                        {
                            try
                            {
                                DirectoryInfo dirInfo = new DirectoryInfo(s);
                                if ((dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                                {
                                    dirInfo.Attributes &= ~FileAttributes.Hidden;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // A workshop install stops after its expiry date.
                    if (Application.StartupPath.Contains(WORKSHOP_FOLDER_FRAGMENT) && DateTime.Now > DateTime.Parse(WORKSHOP_EXP_DATE))
                    {
                        Util.error("Workshop version has expired.");
                        System.Environment.Exit(0);
                    }

                    Util.RegisterForFileExtension(".Belrilin", Application.StartupPath + "\\Lanlaren.exe");     // may create entry for Lanlaren.exe even if Belrilin is installed in places other than the default location
                    // Each of these reports its own failure, so Main just stops when one returns
                    // false.
                    if (!Log.initStatsLog())
                    {
                        return;
                    }
                    if (!Log.initBatchLog())
                    {
                        return;
                    }
                    if (!ini.readIniFile())
                    {
                        return;
                    }

                    // Only a warning; the program still runs from any folder.
                    if (!bWQStat && !Application.StartupPath.Contains(@"C:\ProgramData\Belrilin10") && !Application.StartupPath.Contains(WORKSHOP_FOLDER_FRAGMENT) && System.Environment.MachineName != DEV_MACHINE_NAME)
                    {
                        Log.log("Belrilin is not running from its default folder (C:\\ProgramData\\Belrilin10). This will cause the auto-update feature to fail.  Note: Belrilin runs best on the local C: drive, and is licensed for installation on an unlimited number of PCs.", Log.LogPriority.f_alsoBatchLogOrDialog);
                    }
                    try
                    {
                        if (!Directory.Exists(Application.StartupPath + @"\tmp"))
                        {
                            Directory.CreateDirectory(Application.StartupPath + @"\tmp");
                        }
                    }
                    catch (System.Exception e)
                    {
                        Util.errorWithEmailOption("error creating tmp folder" + e.ToString());
                    }


                    // util\isr.bin switches on regulator mode and a fixed license text.
                    if (File.Exists(Application.StartupPath + @"\util\isr.bin"))
                    {
                        bRegulator = true;
                        strL = "Software for use by regulators in official oversight duties.";
                        strCName = "GOVT. USE ONLY";
                        Log.log(strL, Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                    }

                    try
                    {
                        // License files found in the install root are copied into util once, and
                        // never overwrite files already there.
                        if (!File.Exists(Application.StartupPath + @"\util\key.lst") && File.Exists(Application.StartupPath + @"\key.lst"))
                        {
                            File.Copy(Application.StartupPath + @"\key.lst", Application.StartupPath + @"\util\key.lst");
                        }
                        if (!File.Exists(Application.StartupPath + @"\util\msdlin.lst") && File.Exists(Application.StartupPath + @"\msdlin.lst"))
                        {
                            File.Copy(Application.StartupPath + @"\msdlin.lst", Application.StartupPath + @"\util\msdlin.lst");
                        }
                        if (!File.Exists(Application.StartupPath + @"\util\sites.lst") && File.Exists(Application.StartupPath + @"\sites.lst"))
                        {
                            File.Copy(Application.StartupPath + @"\sites.lst", Application.StartupPath + @"\util\sites.lst");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.log("Copy licensing files operation failed: " + e.ToString(), Log.LogPriority.f_alsoBatchLogOrDialog);
                    }

                    // Without key.lst the program runs as a demo. With it, the other license files
                    // are read unless bWQStat or regulator mode applies.
                    if (!File.Exists(Application.StartupPath + @"\util\key.lst"))
                    {
                        Log.log("no key");
                        bDVersion = true;
                        writeLInfoFile();
                        setAsD();
                    }
                    else
                    {
                        bDVersion = false;
                        if (!bWQStat && !bRegulator)
                        {
                            if (!getLInfo())
                            {
                                setAsD();
                            };
                        }
                    }
                    // Options and the View are created only after licensing, because they read the
                    // license state.
                    optionsInUse = new Options();
                    StreamReader sr = null;

                    vwCurrentView = new View();
                    if (vwCurrentView.menuStrip1.Size.Width > 280)   // scaled at 125%
                    {
                        Util.request("Warning: Non-standard Windows settings detected (Display and/or Ease of Access). If screens do not render properly, try restoring defaults.");
                    }
                    // tmp is emptied at every start; openThisFile and createDotBelrilinFile use it
                    // as scratch space.
                    Util.deleteAllFilesInFolder(Application.StartupPath + @"\tmp");

                    // The lists are refreshed at startup only for licensed, non-demo runs.
                    if (strDraft != "DEMO" && !bDVersion)
                    {
                        downloadValidAndInvalidLLists();
                        readValidAndInvalidLLists();
                    }
                    try
                    {
                        // startup.txt, as written by writeStartupDotTxt, holds: data file path,
                        // window state, X, Y, width, height. Any read or parse error falls to the
                        // catch, which leaves no data file open and centres the form.
                        sr = new StreamReader(Application.StartupPath + @"\util\startup.txt");
                        string strStart = sr.ReadLine();
                        if(args != null && args.Length > 0)
                        {
                            // process must've been started by opening a file from Windows Explorer, etc.
                            // the desire here is to have args override the startup.txt file (since the user reasonably would expect
                            // whatever file they clicked on to be the one that is opened)
                            strStart = args[0];
                        }
                        string sWindowState = sr.ReadLine();
                        vwCurrentView.Location = new Point(Int32.Parse(sr.ReadLine()), Int32.Parse(sr.ReadLine()));
                        Log.log("Util.PointIsOnAConnectedScreen(vwCurrentView.Location) = " + Util.PointIsOnAConnectedScreen(vwCurrentView.Location));
                        // A saved position far off-screen, or not on any connected screen, is
                        // replaced by a fixed default.
                        if (vwCurrentView.Location.X < -500 || vwCurrentView.Location.Y < -500 || !Util.PointIsOnAConnectedScreen(vwCurrentView.Location))
                        {
                            vwCurrentView.Location = new Point(307, 103);
                        }
                        vwCurrentView.Size = new Size(Int32.Parse(sr.ReadLine()), Int32.Parse(sr.ReadLine()));
                        if (sWindowState == "Maximized")
                        {
                            vwCurrentView.WindowState = FormWindowState.Maximized;
                        }
                        // The file is opened when it exists under its plain name or either in-use
                        // name. A failed open throws into the catch below.
                        if (File.Exists(strStart) || File.Exists(Util.SetDotBelrilinFileIsInUse(strStart, false)) || File.Exists(Util.SetDotBelrilinFileIsInUse(strStart, true)))
                        {
                            if (!openThisFile(strStart))
                            {
                                throw new Exception("Unable to open file " + strStart, new Exception(""));
                            }
                        }
                        else
                        {
                            Log.log("unable to find startup data file " + strStart + ": setting to no data file selected");
                            vwCurrentView.setNoDataFile();
                        }
                        sr.Close();
                    }
                    catch (Exception)
                    {
                        Log.log("exception reading startup.txt");
                        vwCurrentView.setNoDataFile();
                        vwCurrentView.StartPosition = FormStartPosition.CenterScreen;
                    }
                    finally
                    {
                        if (sr != null) sr.Close();
                    }

                    try
                    {
                        // Each data file remembers its last View name in whatview.txt; without one
                        // the default View is used.
                        sr = new StreamReader(Application.StartupPath + @"\util\" + currentDataFile + @"\whatview.txt");
                        currentViewName = sr.ReadLine();
                    }
                    catch (Exception)
                    {
                        currentViewName = Program.DEFAULT_VIEW_NAME;
                    }
                    finally
                    {
                        if (sr != null) sr.Close();
                    }
                    // Only a log note; help pages need a default browser.
                    if (!File.Exists(getDefaultBrowserPathname()))
                    {
                        Log.log("The system may not have a default internet browser.  If the Belrilin help pages are unavailable, please go to your Windows settings and select a default browser.");
                    }
                    alstQuadrants = new ArrayList(4);
                    vwCurrentView.setStandardsCheckmark();
                    currentSummaryTable = new SummaryTable(SummaryTable.reportType.None, false, true);
                    astmCurrentASTM = new ASTM();
                    Util.shorten("", 0);
                    // A demo that has expired ends startup here.
                    if (strDraft == "DEMO")
                    {
                        if (!beginD())
                        {
                            return;
                        }
                    }
                    if (strDraft != "DEMO" && !bDVersion)
                    {
                        // Blocks this thread until the check finishes; the awaits inside use
                        // ConfigureAwait(false), so their continuations do not need this thread.
                        // True means the update path wants the program closed, so the file is
                        // saved and Main returns.
                        if (checkForUpdates().GetAwaiter().GetResult())
                        {
                            closeThisFile();
                            return;
                        }
                        if (bRegulator)
                        {
                            strRecentLimitLabel = "";
                        }
                        else
                        {
                            strRecentLimitLabel = "";       // limited functionality no longer exists in v10
                            // The license files are read again after the update check.
                            if (!getLInfo())
                            {
                                setAsD();
                            }
                        }
                    }
                    pfc = new PrivateFontCollection();
                    pfc.AddFontFile(Application.StartupPath + @"\util\sym.tt");
                    // util\ssscr.bin suppresses the startup dialog.
                    if (!File.Exists(Application.StartupPath + @"\util\ssscr.bin"))
                    {
                        Startup sd = new Startup();
                        sd.ShowDialog();
                    }
                    Log.log("No analysis has been run.", Log.LogPriority.d_alsoBatchLog);
                    // Runs the message loop; the mutex above is released only after this returns.
                    Application.Run(vwCurrentView);
                    
                }
            }
            catch (System.Exception e)
            {
                Log.log("Exception " + e.Message + " in Main()");
                // The log is copied to error.txt first, since sendEmail reads that file.
                copyStatsLog();
                // An inner exception carrying this marker text means the user already chose to
                // email, so the question is skipped.
                if (e.InnerException != null && e.InnerException.Message == " USER CLICKED EMAIL ")
                {
                    sendEmail("fatal", e);
                    return;
                }
                if (Util.request("Error: " + e.Message + "\n" + (bWQStat ? "WQStat Plus" : "Belrilin") + " will terminate.  Would you like to submit error details to technical support?  (Unless you know what caused this, we recommend clicking Yes.)", MessageBoxIcon.Error, "Yes", "No") == "Yes")
                {
                    sendEmail("fatal", e);
                    return;
                }
                else
                {
                    Util.error("Please report the information below to technical support (use a screen capture if possible).\n\n" + e.Message + "\n\n" + e.StackTrace);
                }
            }

        }

        public static void setClientAndFacility()
        {
            // No file, or genericObject set to "no prompt": placeholder names, without touching
            // the database.
            if ((strCurrentMDBFilePath == null || (genericObject != null && genericObject.GetType() == typeof(string) && (string)genericObject == "no prompt")))
            {
                if (bWQStat || bRegulator)
                {
                    strFName = "Unknown";
                }
                else
                {
                    strCName = "UNLICENSED";
                    strFName = "UNLICENSED";
                }
                return;
            }
            else if (Program.bWQStat || Program.bRegulator)
            {
                // bWQStat and regulator builds take the facility from the data file's "other"
                // table, and ask for a name when it reads "UNLICENSED".
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd = myConnection.CreateCommand();
                        cmd.CommandText = "SELECT facilityName from other";
                        using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                        {
                            if (sqlReader.Read())
                            {
                                strFName = sqlReader.GetString(0);
                            }
                            else
                            {
                                strFName = "Unnamed";
                            }
                        }
                    }
                    if (strFName == "UNLICENSED")
                    {
                        strFName = Util.ask("Enter a facility name, 40 characters or less:");
                        // Names longer than 42 characters are cut to 40.
                        if (strFName.Length > 42)
                        {
                            strFName = strFName.Substring(0, 40);
                        }
                        if (strFName == "")
                        {
                            strFName = "Unnamed";
                        }
                        else
                        {
                            try
                            {
                                using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                                {
                                    myConnection.Open();
                                    OleDbCommand cmd = myConnection.CreateCommand();
                                    cmd.CommandText = "UPDATE other SET facilityName = ?";
                                    cmd.Parameters.AddWithValue("?", strFName ?? "");
                                    cmd.ExecuteNonQuery();
                                }
                            }
                            catch (Exception e)
                            {
                                Log.log("Unable to set facility name in data file: " + e.ToString());
                                strFName = "";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    strFName = "Unknown";
                }
                return;
            }
            else
            {
                // The licensed build takes the facility from the data file, then finds its client
                // in astrFacilities.
                if (astrFacilities != null)
                {
                    if(astrFacilities.Length == 1 || astrFacilities[1] == "x")
                    {
                        strFName = astrFacilities[0].Split('/')[0];
                    }
                }
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd = myConnection.CreateCommand();
                        cmd.CommandText = "SELECT facilityName from other";
                        using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                        {
                            if (sqlReader.Read())
                            {
                                strFName = sqlReader.GetString(0);
                            }
                            else
                            {
                                strFName = "UNLICENSED";
                            }
                        }

                    }
                }
                catch (Exception)
                {
                    // A missing table or a read error counts as unlicensed.
                    strFName = "UNLICENSED";
                }
                strCName = null;
                if (astrFacilities != null)
                {
                    foreach (string s in astrFacilities)
                    {
                        // Case-insensitive prefix match, and the last match wins. Example: "Site
                        // A/Client 1" matches the facility "site a" and gives "Client 1"; a
                        // facility "Site" would match it too.
                        if (s.ToLower().StartsWith(strFName.ToLower()))
                        {
                            strCName = s.Split('/')[1];
                        }
                    }
                }
                if (strCName == null)
                {
                    SelectClient temp = new SelectClient();
                    // View events are off while the dialog is open, so its handlers do not fire
                    // during the selection.
                    bool bTemp = vwCurrentView.bEvents;
                    vwCurrentView.bEvents = false;
                    DialogResult d = temp.ShowDialog();
                    vwCurrentView.bEvents = bTemp;
                    if (d != DialogResult.OK)
                    {
                        strCName = "UNLICENSED";
                        if (Program.bRegulator)
                        {
                            strFName = "Unknown";
                        }
                        else
                        {
                            strFName = "UNLICENSED";
                        }
                        // Cancel also closes the file; any other non-OK result keeps it open as
                        // unlicensed.
                        if(d == DialogResult.Cancel)
                        {
                            closeThisFile();
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // The choice has the form "facility/client"; without a "/" the client
                            // is empty.
                            strCName = temp.userChoice.Split('/')[1];
                        }
                        catch (Exception)
                        {
                            strCName = "";
                        }
                        strFName = temp.userChoice.Split('/')[0];
                    }
                }
                // The chosen facility is written back, so the next open finds it in the data file.
                try
                {
                    using (OleDbConnection myConnection = new OleDbConnection(dbConnectString))
                    {
                        myConnection.Open();
                        OleDbCommand cmd = myConnection.CreateCommand();
                        cmd.CommandText = "UPDATE other SET facilityName = ?";
                        cmd.Parameters.AddWithValue("?", strFName ?? "");
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    Log.log("Unable to set facility name in data file: " + e.ToString());
                    strFName = "";
                }
            }
        }

        public static bool sendEmail(string remark, Exception e)
        {
            // Reads error.txt, which copyStatsLog writes. Over 100,000 characters, the text keeps
            // its first 40,000 and last 40,000 with 1,000 dots between them.
            string emSrc = System.IO.File.ReadAllText(Application.StartupPath + @"\util\error.txt");
            if (emSrc.Length > 1000 * 100) // trim middle out of anything above 100K
            {
                string dots = new string('.', 1000);
                emSrc = "[MIDDLE REMOVED, ORIGINALLY " + emSrc.Length + " CHARACTERS] " + emSrc.Substring(0, 1000 * 40) + dots + emSrc.Substring(emSrc.Length - 40 * 1000);
            }
            // The clipboard needs an STA thread, which Main's [STAThread] gives.
            Clipboard.SetText(emSrc);
            // The dialog repeats for as long as the user asks to see the error.
            while (Util.request("Please email SUPPORT@STATS-VENDOR.EXAMPLE. In the body of your email please press CTRL+V to paste in the error description file, which has been copied to your Windows clipboard.\n\nWe will get back to you soon.  Alternately, please feel free to call (555) 010-0100.", MessageBoxIcon.Information, "Close", "Show Error Message") == "Show Error Message")
            {
                Util.request(e.Message + "\n\n" + e.StackTrace + "\n\nMore details in " + Application.StartupPath + @"\util\error.txt.");
            }
            // "fatal" ends the process here. Otherwise the method always returns true.
            if (remark == "fatal")
            {
                System.Environment.Exit(0);
            }
            return true;
        }

        private async static Task<bool> checkForUpdates()
        {            
            // Running as update.exe, both kinds of hash file are deleted, so every file is checked
            // again below.
            if (Application.ExecutablePath.ToLower().EndsWith("update.exe"))   // remove old hash files (see below: if this doesn't happen w/ update.exe, later hash may not match)
            {
                string[] fileListToDelete = System.IO.Directory.GetFiles(Application.StartupPath, "*.sha256");
                for (int i = 0; i < fileListToDelete.Length; i++)
                {
                    try
                    {
                        File.Delete(fileListToDelete[i]);
                    }
                    catch(Exception e)
                    {
                        Log.log("Error deleting *.sha256: " + e.ToString());
                    }
                }
                fileListToDelete = System.IO.Directory.GetFiles(Application.StartupPath, "*.SERVERsha256");
                for (int i = 0; i < fileListToDelete.Length; i++)
                {
                    try
                    {
                        File.Delete(fileListToDelete[i]);
                    }
                    catch(Exception e)
                    {
                        Log.log("Error deleting *.SERVERsha256: " + e.ToString());
                    }
                }
            }

            // Compares VERSION with the version line in two separately downloaded files. When they
            // differ, it downloads each file named in a directory file, checks its SHA-256, and
            // swaps it in. On success the process exits with code 1; on failure the browser opens
            // the installer and true tells Main to close.
            strRecentLimitLabel = "INTERNET OKAY";
            bool bBetaVersion = false;

            StreamWriter swLog;
            string udLogFN = Application.StartupPath + @"\util\udLog.txt";
            // The previous run's log is archived before a new one starts.
            if (System.IO.File.Exists(udLogFN))
            {
                System.IO.File.Copy(udLogFN, Application.StartupPath + @"\util\archive\udLog.txt", true);
            }

            StreamReader sr = null;
            swLog = new StreamWriter(udLogFN);

            string strLocalUpdateFile = Application.StartupPath + @"\util\u10.txt";
            string strUpdateFile2 = Application.StartupPath + @"\util\u10_2.txt";
            string strVersionOnServer = null;
            string strServerVersionCheck = null;
            WebClient c = null;
            string strUrl = "unset";
            try
            {
                swLog.WriteLine("Log of Belrilin Update Manager run " + DateTime.Now.ToLongDateString() + ", " + DateTime.Now.ToLongTimeString());
                // A trailing a through k marks a test build.
                if (Program.VERSION.EndsWith("a") || Program.VERSION.EndsWith("b")
                                                  || Program.VERSION.EndsWith("c")
                                                  || Program.VERSION.EndsWith("d")
                                                  || Program.VERSION.EndsWith("e")
                                                  || Program.VERSION.EndsWith("f")
                                                  || Program.VERSION.EndsWith("g")
                                                  || Program.VERSION.EndsWith("h")
                                                  || Program.VERSION.EndsWith("i")
                                                  || Program.VERSION.EndsWith("j")
                                                  || Program.VERSION.EndsWith("k"))
                {
                    swLog.WriteLine("Version is in testing: " + Program.VERSION);
                    bBetaVersion = true;
                }

                // Stamped and demo builds never check for updates.
                if (strDraft != null && strDraft != "")
                {
                    swLog.WriteLine("Not checking for updates because this version is stamped " + strDraft);
                    swLog.Close();
                    strRecentLimitLabel = "Not checking for updates because this version is stamped " + strDraft;
                    return false;
                }
                if (bDVersion)
                {
                    swLog.WriteLine("Not checking for updates because demo");
                    swLog.Close();
                    strRecentLimitLabel = "Not checking for updates because demo";
                    return false;
                }
                c = new WebClient();
                Random rnd = new Random();
                // The random query value makes each URL distinct, so caches do not serve an old
                // copy.
                Uri theURL = new Uri("https://www.stats-vendor.example/other/u10.txt" + "?p=" + rnd.Next(99999999));
                System.Net.ServicePointManager.Expect100Continue = true;
                // TLS 1.2 is set before each download.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                swLog.WriteLine("Downloading " + theURL.ToString() + " to " + strLocalUpdateFile);
                c.DownloadFile(theURL, strLocalUpdateFile);

                sr = new StreamReader(strLocalUpdateFile);
                strVersionOnServer = sr.ReadLine();
                sr.Close();

                theURL = new Uri("https://www.stats-vendor.example/other/u10_2.txt" + "?p=" + rnd.Next(99999999));
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                swLog.WriteLine("Downloading " + theURL.ToString() + " to " + strUpdateFile2);
                c.DownloadFile(theURL, strUpdateFile2);
                sr = new StreamReader(strUpdateFile2);
                strServerVersionCheck = sr.ReadLine();
                sr.Close();
                // Both files must agree, and the version text must be 4 to 12 characters long, or
                // the update is skipped this time.
                if (strVersionOnServer == strServerVersionCheck)
                {
                    swLog.WriteLine("Consistency check on version info passed.");
                    if(strVersionOnServer.Length < 4 || strVersionOnServer.Length > 12)
                    {
                        swLog.WriteLine("strVersionOnServer length < 4 || > 12, aborting");
                        swLog.Close();
                        return false;
                    }
                }
                else
                {
                    swLog.WriteLine("Consistency check on version info failed (version on server = " + strVersionOnServer + " & " + strServerVersionCheck + ").  Will try again next time.");
                    swLog.Close();
                    return false;
                }

                swLog.WriteLine("version on server is " + strVersionOnServer + "; local version is " + Program.VERSION);
            }
            catch (Exception e)
            {
                Util.request("Unable to check for updates. There may have been an internet error, or your IT policies are blocking internet access. If you continue to receive this message, please contact Belrilin Tech Support.", MessageBoxIcon.Warning, "OK");
                swLog.WriteLine(e.ToString());
                swLog.Close();
                strRecentLimitLabel = "NO INTERNET";
                return false;
            }
            // A test build compares with the server version plus its own letter. Example: a server
            // "v.10.1.02" and a local "v.10.1.02b" give "v.10.1.02b", which matches, so nothing is
            // updated.
            if (bBetaVersion)
            {
                strVersionOnServer = strVersionOnServer + Program.VERSION.Substring(Program.VERSION.Length - 1);
                swLog.WriteLine("adjusting to " + strVersionOnServer + " and comparing to " + Program.VERSION);
            }
            try
            {
                if (strVersionOnServer != Program.VERSION)
                {
                    // With DISABLE_AUTO_UPDATE left at "false" the update runs without asking;
                    // only "true" brings up the question.
                    if (getFromINI("GENERAL", "DISABLE_AUTO_UPDATE", "false").ToLower() == "false" || System.Windows.Forms.MessageBox.Show("An update to this version is available.  Do you want to download and install it now?", "Belrilin Update Manager", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        
                        bool bNewMethodSucceeded = true;
                        Program.ss.DownloadingAnUpdate.Visible = true;
                        Program.ss.Update();
                        try
                        {
                            // The old version file is deleted so its name can hold the directory
                            // file.
                            System.IO.File.Delete(strLocalUpdateFile);
                        }
                        catch (System.Exception e)
                        {
                            swLog.WriteLine("Attempting to delete " + strLocalUpdateFile + ", exception " + e.ToString());
                            bNewMethodSucceeded = false;
                        }

                        Random rnd = new Random();
                        Uri theURL = null;
                        try
                        {
                            theURL = new Uri("https://www.stats-vendor.example/other/upt-dir10.txt" + "?p=" + rnd.Next(99999999));
                        }
                        catch (System.Exception e)
                        {
                            swLog.WriteLine("Attempting to create uri, exception " + e.ToString());
                            bNewMethodSucceeded = false;
                        }
                        swLog.WriteLine("Downloading directory file " + theURL.ToString() + " to " + strLocalUpdateFile);
                        try
                        {
                            c.DownloadFile(theURL, strLocalUpdateFile);
                        }
                        catch (System.Exception e)
                        {
                            swLog.WriteLine("Attempting to download directory file " + theURL.ToString() + ", exception " + e.ToString());
                            bNewMethodSucceeded = false;
                        }
                        Thread.Sleep(100);
                        // Any failure so far skips the download loop and leads to the browser
                        // fallback.
                        if (bNewMethodSucceeded)
                        {
                            string strFileToDownload;
                            string strTargetFileWithFolderIfNotRoot;
                            try
                            {
                                sr = new StreamReader(strLocalUpdateFile);

                                using (sr)
                                {
                                    while (!sr.EndOfStream)
                                    {
                                        string strServerSHA = "";
                                        string strLocalSHA = "";
                                        // The directory file holds line pairs: a source URL, then
                                        // a target path relative to the install folder.
                                        strFileToDownload = sr.ReadLine();
                                        strTargetFileWithFolderIfNotRoot = Application.StartupPath + sr.ReadLine();
                                        strUrl = strFileToDownload + ".sha256" + "?p=" + rnd.Next(99999999);
                                        swLog.WriteLine("Downloading server hash " + strUrl + " to " + strTargetFileWithFolderIfNotRoot + ".SERVERsha256");
                                        if (!await Util.DownloadFileAsync(strUrl, strTargetFileWithFolderIfNotRoot + ".SERVERsha256", swLog).ConfigureAwait(false))
                                        {
                                            swLog.WriteLine("Download failed.");
                                        }
                                        using (StreamReader srServerHash = new StreamReader(strTargetFileWithFolderIfNotRoot + ".SERVERsha256"))
                                        {
                                            strServerSHA = srServerHash.ReadToEnd().Trim().ToLowerInvariant();
                                        }
                                        // A matching stored hash from an earlier run means the
                                        // file is already current; it is moved to the X name so
                                        // that the rename pass below handles it like a fresh
                                        // download. Lanlaren.exe is always downloaded again.
                                        if (System.IO.File.Exists(strTargetFileWithFolderIfNotRoot + ".sha256") && !strTargetFileWithFolderIfNotRoot.EndsWith("Lanlaren.exe"))
                                        {
                                            using (StreamReader srLocalHash = new StreamReader(strTargetFileWithFolderIfNotRoot + ".sha256"))
                                            {
                                                strLocalSHA = srLocalHash.ReadToEnd().Trim().ToLowerInvariant();
                                            }
                                            if (strLocalSHA == strServerSHA)
                                            {
                                                if (System.IO.File.Exists(strTargetFileWithFolderIfNotRoot))
                                                {
                                                    swLog.WriteLine("Local hash of " + strTargetFileWithFolderIfNotRoot + " from prior run matches server hash: file will not be downloaded.");
                                                    Util.SafeReplace(strTargetFileWithFolderIfNotRoot, strTargetFileWithFolderIfNotRoot + "X", 5);
                                                    continue;
                                                }
                                                else
                                                {
                                                    swLog.WriteLine("Local hash of " + strTargetFileWithFolderIfNotRoot + " from prior run matches server hash, but " + strTargetFileWithFolderIfNotRoot + " doesn't exist?");
                                                }
                                            }
                                        }

                                        // Each file is first saved as <target>X, so the running
                                        // copy is untouched until every hash matches.
                                        strUrl = strFileToDownload + "?p=" + rnd.Next(99999999);
                                        swLog.WriteLine("Downloading " + strUrl + " to " + strTargetFileWithFolderIfNotRoot + "X");
                                        await Util.DownloadFileAsync(strUrl, strTargetFileWithFolderIfNotRoot + "X", swLog).ConfigureAwait(false);
                                        strLocalSHA = Util.ComputeSHA256(strTargetFileWithFolderIfNotRoot + "X");
                                        // A matching hash replaces the stored .sha256, so the next
                                        // run can skip this file.
                                        if (strLocalSHA == strServerSHA)
                                        {
                                            swLog.WriteLine("Hashes match.  Renaming " + strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256");
                                            Util.SafeReplace(strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256", 5);
                                        }
                                        else
                                        {
                                            // Up to three downloads are tried; a third mismatch
                                            // fails the whole update.
                                            swLog.WriteLine("hash of downloaded version doesn't match server version!");
                                            swLog.WriteLine(strServerSHA);
                                            swLog.WriteLine(strLocalSHA);
                                            strUrl = strFileToDownload + "?p=" + rnd.Next(99999999);
                                            swLog.WriteLine("Downloading second attempt " + strUrl + " to " + strTargetFileWithFolderIfNotRoot + "X");
                                            await Util.DownloadFileAsync(strUrl, strTargetFileWithFolderIfNotRoot + "X", swLog).ConfigureAwait(false);
                                            strLocalSHA = Util.ComputeSHA256(strTargetFileWithFolderIfNotRoot + "X");
                                            if (strLocalSHA == strServerSHA)
                                            {
                                                swLog.WriteLine("Hashes match on second attempt.  Renaming " + strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256");
                                                Util.SafeReplace(strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256", 5);
                                            }
                                            else
                                            {
                                                swLog.WriteLine("hash of downloaded version doesn't match server version on second attempt!");
                                                swLog.WriteLine(strServerSHA);
                                                swLog.WriteLine(strLocalSHA);
                                                strUrl = strFileToDownload + "?p=" + rnd.Next(99999999);
                                                swLog.WriteLine("Downloading " + strUrl + " to " + strTargetFileWithFolderIfNotRoot + "X");
                                                await Util.DownloadFileAsync(strUrl, strTargetFileWithFolderIfNotRoot + "X", swLog).ConfigureAwait(false);
                                                strLocalSHA = Util.ComputeSHA256(strTargetFileWithFolderIfNotRoot + "X");
                                                if (strLocalSHA == strServerSHA)
                                                {
                                                    swLog.WriteLine("Hashes match on third attempt.  Renaming " + strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256");
                                                    Util.SafeReplace(strTargetFileWithFolderIfNotRoot + ".SERVERsha256", strTargetFileWithFolderIfNotRoot + ".sha256", 5);
                                                }
                                                else
                                                {
                                                    swLog.WriteLine("hashes still don't match!");
                                                    bNewMethodSucceeded = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    swLog.WriteLine("Done downloading.");
                                }
                            }
                            catch (System.Exception e)
                            {
                                swLog.WriteLine("Attempting to download " + strUrl + ", exception: " + e.ToString());
                                bNewMethodSucceeded = false;
                            }
                            if (bNewMethodSucceeded)
                            {
                                try
                                {
                                    sr = new StreamReader(strLocalUpdateFile);
                                    while (!sr.EndOfStream)
                                    {
                                        // Rename pass: a stale Z is deleted, the current target
                                        // moves to Z, and X moves to the target name.
                                        strFileToDownload = sr.ReadLine();
                                        strTargetFileWithFolderIfNotRoot = Application.StartupPath + sr.ReadLine();
                                        if (File.Exists(strTargetFileWithFolderIfNotRoot + "Z"))
                                        {
                                            swLog.WriteLine("Deleting " + strTargetFileWithFolderIfNotRoot + "Z");
                                            File.Delete(strTargetFileWithFolderIfNotRoot + "Z");
                                        }
                                        if (File.Exists(strTargetFileWithFolderIfNotRoot))
                                        {
                                            swLog.WriteLine("Renaming " + strTargetFileWithFolderIfNotRoot + " to " + strTargetFileWithFolderIfNotRoot + "Z (to get it out of the way - can't delete if it's in use but can rename!)");
                                            Util.SafeReplace(strTargetFileWithFolderIfNotRoot, strTargetFileWithFolderIfNotRoot + "Z", 5);
                                        }
                                        if (File.Exists(strTargetFileWithFolderIfNotRoot + "X"))
                                        {
                                            swLog.WriteLine("Renaming " + strTargetFileWithFolderIfNotRoot + "X to " + strTargetFileWithFolderIfNotRoot);
                                            Util.SafeReplace(strTargetFileWithFolderIfNotRoot + "X", strTargetFileWithFolderIfNotRoot, 5);
                                        }
                                    }
                                    swLog.WriteLine("Done renaming.");
                                    sr.Close();
                                }
                                catch (System.Exception e)
                                {
                                    swLog.WriteLine("Attempting to rename, exception: " + e.ToString());
                                    bNewMethodSucceeded = false;
                                }
                            }
                        }
                        // A missing San10.exe after the swap marks the update as failed.
                        if (!File.Exists(Application.StartupPath + @"\San10.exe"))      // Sometimes exception is not thrown...
                        {
                            swLog.WriteLine("Lanlaren.exe doesn't exist!");
                            bNewMethodSucceeded = false;
                        }
                        if (bNewMethodSucceeded)
                        {
                            swLog.WriteLine("New method succeeded.");
                            swLog.WriteLine();
                            try
                            {
                                // The old executable, left as San10.exeZ, becomes update.exe.
                                if (File.Exists(Application.StartupPath + @"\San10.exeZ"))
                                {
                                    Util.SafeReplace(Application.StartupPath + @"\San10.exeZ", Application.StartupPath + @"\update.exe", 5);
                                }
                            }
                            catch (System.Exception e)
                            {
                                swLog.WriteLine("Attempting to rename Lanlaren.exeZ to update.exe, exception: " + e.ToString());
                            }

                            swLog.WriteLine("Normal termination " + System.DateTime.Now.ToLongDateString() + ", " + System.DateTime.Now.ToLongTimeString());
                            swLog.Close();
                            if (sr != null)
                            {
                                sr.Close();
                            }
                            Util.request("The software has been updated to " + strVersionOnServer + ". Please restart Belrilin.");
                            // The update.new and update.old marker files record which path was
                            // taken.
                            File.Delete(Application.StartupPath + @"\util\update.old");
                            StreamWriter sw = new StreamWriter(Application.StartupPath + @"\util\update.new");
                            sw.WriteLine("asdf");
                            sw.Close();
                            System.Environment.Exit(1);        // update.exe checks for this code
                        }
                        else
                        {
                            swLog.WriteLine("New method failed: trying old method.");
                        }

                        System.Windows.Forms.MessageBox.Show("Unable to auto update. Belrilin will close. Please Run the downloaded file to install the update to " + strVersionOnServer + ".");
                        // Example: "v.10.1.02" gives "v10102.exe". In a test build the letter is
                        // then stripped, so "v10102b.exe" becomes "v10102.exe".
                        string url = "https://www.stats-vendor.example/other/" + strVersionOnServer.Replace(".", "") + ".exe";
                        if (bBetaVersion)
                        {
                            swLog.WriteLine("Now replacing " + Program.VERSION.Substring(Program.VERSION.Length - 1) + ".exe with .exe in update file");
                            url = url.Replace(Program.VERSION.Substring(Program.VERSION.Length - 1) + ".exe", ".exe");
                        }
                        swLog.WriteLine("Update file is " + url);
                        System.Diagnostics.Process.Start(url);
                        swLog.WriteLine("Passing off download process to default Web browser.");
                        swLog.WriteLine("Belrilin will close.  Normal termination " + System.DateTime.Now.ToLongDateString() + ", " + System.DateTime.Now.ToLongTimeString());
                        swLog.Close();
                        File.Delete(Application.StartupPath + @"\util\update.new");
                        StreamWriter sw2 = new StreamWriter(Application.StartupPath + @"\util\update.old");
                        sw2.WriteLine("asdf");
                        sw2.Close();
                        // True tells Main to save and close.
                        return true;
                    }
                    else
                    {
                        swLog.WriteLine("User declined update");
                    }
                }
                else
                {
                    swLog.WriteLine("Not downloading update because its version matches the installed version.");
                }
            }
            catch (Exception e)
            {
                // Errors during the swap are shown, and false lets the program run on.
                Util.error("Unable to download update.");
                swLog.WriteLine(e.ToString());
            }
            swLog.WriteLine();
            swLog.WriteLine("Normal termination " + System.DateTime.Now.ToLongDateString() + ", " + System.DateTime.Now.ToLongTimeString());
            swLog.Close();
            if (sr != null)
                sr.Close();
            return false;
        }

        private static bool getLInfo()
        {
            // Writes a diagnostic listing first, then needs both license files; without them the
            // caller switches to demo.
            writeLInfoFile();
            Cursor.Current = Cursors.WaitCursor;

            if (!File.Exists(Application.StartupPath + @"\util\sites.lst") ||
                !File.Exists(Application.StartupPath + @"\util\msdlin.lst"))
            {
                Util.request("Licensing files not found. The software will run in demo mode.");
                return false;
            }

            string fn = Application.StartupPath + @"\util\sites.lst";
            // Clears the read-only attribute on both files; a failure is reported but reading
            // continues.
            if ((File.GetAttributes(fn) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                Log.log("The file " + fn + " is marked read-only. Belrilin will attempt to remove this attribute.");
                try
                {
                    File.SetAttributes(fn, FileAttributes.Normal);
                }
                catch (Exception)
                {
                    Util.errorWithEmailOption("The file " + fn + " is marked read-only and Belrilin is unable to remove the read-only attribute.");
                }
            }
            fn = Application.StartupPath + @"\util\msdlin.lst";
            if ((File.GetAttributes(fn) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                Log.log("The file " + fn + " is marked read-only. Belrilin will attempt to remove this attribute.");
                try
                {
                    File.SetAttributes(fn, FileAttributes.Normal);
                }
                catch (Exception)
                {
                    Util.errorWithEmailOption("The file " + fn + " is marked read-only and Belrilin is unable to remove the read-only attribute.");
                }
            }

            // readMFile runs before readSFile and sets strDraft, strCName and strL; each of the
            // two switches to demo itself when it fails.
            readMFile();
            if (finePrint != null)
            {
                Log.log(finePrint);
            }
            readSFile();
            if (astrFacilities != null)
            {
                foreach (string i in astrFacilities)
                {
                    Log.log(i);
                }
            }
            // Returns true even when one of the readers fell back to demo.
            return true;
        }

        private static void writeLInfoFile()
        {
            // Writes a diagnostic list of the util folder (times and attributes) to util\dir.txt;
            // errors while listing are ignored.
            System.IO.StreamWriter sw = new StreamWriter(Application.StartupPath + @"\util\dir.txt");
            sw.WriteLine(DateTime.Now);
            sw.WriteLine(Application.ExecutablePath);
            sw.WriteLine(VERSION);
            sw.WriteLine(Application.StartupPath + @"\util\sites.lst " +
                System.IO.File.Exists(Application.StartupPath + @"\util\sites.lst") + " " +
                System.IO.File.GetCreationTime(Application.StartupPath + @"\util\sites.lst") + " " +
                System.IO.File.GetLastWriteTime(Application.StartupPath + @"\util\sites.lst"));
            try
            {
                var files = System.IO.Directory.GetFiles(Application.StartupPath + "\\util", "*.*");
                foreach (var s in files)
                {
                    string ss = Application.StartupPath + "\\util" + "\\" + s;
                    sw.WriteLine(s + " " +
                        System.IO.File.GetLastAccessTime(s) + " " +
                        System.IO.File.GetLastWriteTime(s) + " " +
                        System.IO.File.GetCreationTime(s) + " " + System.IO.File.GetAttributes(s));
                }
            }
            catch (Exception)
            {
            }
            sw.Close();
        }

        public static void ShowHelp(string fn)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Opens the help page through the shell, which hands it to the default browser.
            System.Diagnostics.Process.Start("\"http:\\\\www.stats-vendor.example\\help\\lanlaren\\" + fn + "\"");
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Logs every available part of the exception before anything else.
            Log.log("in Application_ThreadException()");
            if (e != null && e.Exception != null && e.Exception.Message != null)
            {
                Log.log("e.Exception.Message = " + e.Exception.Message);
            }
            if (e != null && e.Exception != null && e.Exception.StackTrace != null)
            {
                Log.log("e.Exception.StackTrace = " + e.Exception.StackTrace);
            }
            if (e != null && e.Exception != null && e.Exception.InnerException != null && e.Exception.InnerException.Message != null)
            {
                Log.log("e.Exception.InnerException.Message = " + e.Exception.InnerException.Message);
            }
            if (e != null && e.Exception != null && e.Exception.InnerException != null && e.Exception.InnerException.StackTrace != null)
            {
                Log.log("e.Exception.InnerException.StackTrace = " + e.Exception.InnerException.StackTrace);
            }
            // Access-violation messages are only logged, and no dialog is shown.
            if (e.Exception.Message.StartsWith("Attempted to read or write protected memory."))
            {
                Log.log("the MS error, attempted to read or write protected memory...");
                return;
            }

            copyStatsLog();
            // A batch job stops at the first unhandled error.
            if (bBatchMode)
            {
                Log.log("ERROR: stopping batch job", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
            }
            bBatchMode = false;
            // && binds tighter than ||, so the question appears only when the inner exception does
            // not already carry the email marker.
            if (e.Exception.InnerException != null && e.Exception.InnerException.Message.Contains(" USER CLICKED EMAIL ") ||
                Util.request("Error: " + e.Exception.Message + "\n\nWould you like to submit error details to technical support?  (Unless you know what caused this, we recommend clicking Yes.)", MessageBoxIcon.Error, "Yes", "No") == "Yes")
            {
                if (!sendEmail("non-fatal", e.Exception))
                {
                    Util.error("Unable to send email.  Please report the information below to technical support (use a screen capture if possible).\n\n" + e.Exception.Message + "\n\n" + e.Exception.StackTrace);
                }
            }
            else {
                Log.log("Not sending email");
                if (e != null && e.Exception != null && e.Exception.InnerException != null && e.Exception.InnerException.Message != null && !e.Exception.InnerException.Message.Contains(" USER CLICKED EMAIL "))
                {
                    Util.request("Please report the information below to technical support (use a screen capture if possible).\n\n" + e.Exception.Message + "\n\n" + e.Exception.StackTrace);
                }
            }
        }

        public static void copyStatsLog()
        {
            try
            {
                // Copies the log to util\error.txt for sendEmail, and into the data file's folder.
                // The original data file is copied once to util\<name>_error_Belrilin_ext; an
                // existing copy makes that step throw, which is ignored with every other error.
                Util.deleteAllFilesInFolder(Application.StartupPath + @"\util\error");
                System.IO.File.Copy(Application.StartupPath + @"\util\statslog.txt", Application.StartupPath + @"\util\error.txt", true);
                if (currentDataFile != null)
                {
                    System.IO.File.Copy(Application.StartupPath + @"\util\statslog.txt", Application.StartupPath + @"\util\" + currentDataFile + @"\error.txt", true);
                    System.IO.File.Copy(strOriginalFileName, Application.StartupPath + @"\util\" + currentDataFile + @"_error_Belrilin_ext");
                }
            }
            catch (Exception)
            {
            }
        }

        static void application_ApplicationExit(object sender, EventArgs e)
        {
            // Saving a file on exit also rezips it, before startup.txt is written.
            if (currentMDBFilePath != null && currentMDBFilePath != "")
            {
                closeThisFile();
            }
            writeStartupDotTxt();
        }

        public static void writeStartupDotTxt()
        {
            try
            {
                // Writes the lines Main reads back: the file, the state, then position and size.
                if (currentMDBFilePath != null && vwCurrentView != null)
                {
                    StreamWriter sw;
                    sw = new StreamWriter(Application.StartupPath + @"\util\startup.txt");
                    sw.WriteLine(strOriginalFileName);
                    sw.WriteLine(vwCurrentView.WindowState);
                    // When maximized or minimized, RestoreBounds is written, so the next start
                    // restores the normal size.
                    if (vwCurrentView.WindowState != FormWindowState.Normal)
                    {
                        sw.WriteLine(vwCurrentView.RestoreBounds.Location.X);
                        sw.WriteLine(vwCurrentView.RestoreBounds.Location.Y);
                        sw.WriteLine(vwCurrentView.RestoreBounds.Size.Width);
                        sw.WriteLine(vwCurrentView.RestoreBounds.Size.Height);
                    }
                    else
                    {
                        sw.WriteLine(vwCurrentView.Location.X);
                        sw.WriteLine(vwCurrentView.Location.Y);
                        sw.WriteLine(vwCurrentView.Size.Width);
                        sw.WriteLine(vwCurrentView.Size.Height);
                    }
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                Log.log("Exception (ignoring) in writeStarupDotText(): " + e.ToString());
            }
        }
        public static void setAsD()
        {
            // Demo mode: fixed names, the DEMO stamp, and a single demo facility entry.
            Log.log("set as demo");
            strCName = "Evaluation Only";
            strDraft = "DEMO";
            strL = "Not for commercial use.";
            astrFacilities = new string[] { "Demo/Demo" };
            strFName = "Demo";
        }

        private static bool readSFile()
        {
            // Reads sites.lst byte by byte until a terminator byte. Some byte values are replaced,
            // one adjusts the length counter, and bytes of 160 or above are dropped. The collected
            // bytes are reversed, decoded as UTF-8 and split on newlines into astrFacilities.
            int LengthC;
            byte[] objByteArray = new byte[2000];
            ArrayList alst = new ArrayList();
            byte objByte;

            FileStream objFileStream = null;
            BinaryReader objBinaryReader = null;

            try
            {
                objFileStream = new FileStream(Application.StartupPath + "\\util\\sites.lst", FileMode.Open);
                objBinaryReader = new BinaryReader(objFileStream);
            }
            catch (Exception)
            {
                // An unreadable file means demo mode.
                setAsD();
                return false;
            }
            
            try
            {
                LengthC = 0;
                while (true)
                {
                    objByte = objBinaryReader.ReadByte();
                    // Running past the end of the file before the terminator makes ReadByte throw
                    // EndOfStreamException, which is caught below and switches to demo.
                    if (objByte == 170) // OK if caught at end of file
                    {
                        if (File.Exists(Application.StartupPath + @"\util\enforce.bin"))
                        {
                            // With util\enforce.bin present, the two characters after the
                            // terminator must equal SHORT_VERSION.
                            if (!(objBinaryReader.ReadChar() == Program.SHORT_VERSION.ToCharArray()[0] && objBinaryReader.ReadChar() == Program.SHORT_VERSION.ToCharArray()[1]))
                            {
                                MessageBox.Show("Invalid sites.lst.  Setting as Demo.");
                                setAsD();
                                return false;
                            }
                        }
                        break;
                    }
                    if (objByte == 171)
                    {
                        objByte = 97;       // a
                    }
                    if (objByte == 200)
                    {
                        objByte = 83;       // S
                    }
                    if (objByte == 174)
                    {
                        LengthC--;
                    }
                    if (objByte == 171)     // a
                    {
                        objByte = 97;
                    }
                    if (objByte == 105)     // space
                    {
                        objByte = 32;
                    }
                    if (objByte == 190)     // i
                    {
                        objByte = 105;
                    }
                    if (objByte < 160)
                    {
                        alst.Add(objByte);
                    }
                    LengthC++;
                }
                alst.Reverse();
                objByteArray = (byte[])alst.ToArray(typeof(byte));
                // Single quotes become backticks in every line.
                astrFacilities = (Encoding.UTF8.GetString(objByteArray)).Replace("'", "`").Split('\n');
                for (int ii = 0; ii < astrFacilities.Length; ii++)
                {
                    if (astrFacilities[ii].StartsWith(" "))
                    {
                        astrFacilities[ii] = astrFacilities[ii].TrimStart(' ');
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read license file.  " + e.Message);
                MessageBox.Show("sites.lst appears to be corrupt.  Setting as Demo.  Please contact support@stats-vendor.example or (555) 010-0100.");
                setAsD();
            }
            finally
            {
                objFileStream.Close();
                objBinaryReader.Close();
            }
            try
            {
                // A file last written before 2014, but after 1980, ends the program.
                if (File.GetLastWriteTime(Application.StartupPath + @"\util\sites.lst").Year < 2014)        // yes this code is correct
                {
                    if (File.GetLastWriteTime(Application.StartupPath + @"\util\sites.lst").Year > 1980)    // because we don't want to complain if the time isn't set properly...
                    {
                        Util.request("Unable to find licensing compatible with this version. Please contact support@stats-vendor.example. Belrilin will close.");
                        System.Environment.Exit(0);
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("Error in readSFile(): " + e.ToString(), e);
            }
            return true;
        }

        private static void readMFile()
        {
            int LengthC;
            byte[] objByteArray = new byte[200];
            byte objByte;

            FileStream objFileStream = null;
            BinaryReader objBinaryReader = null;

            // Cleared first: setAsD sets "DEMO" when the open fails, so a non-null value below
            // shows the file could not be opened.
            strDraft = null;        // leave this in temporarily to deal with possibility of file error
            try
            {
                objFileStream = new FileStream(Application.StartupPath + "\\util\\msdlin.lst", FileMode.Open);
                objBinaryReader = new BinaryReader(objFileStream);
            }
            catch (Exception)
            {
                setAsD();
            }
            // Reads three fields, each ended by a terminator byte and each byte shifted by a
            // constant: client, stamp and license line. A field longer than 200 bytes overruns the
            // buffer, and that error is caught.
            if (strDraft == null)
            {
                try
                {
                    LengthC = 0;
                    // This first loop is the client.
                    while (true)
                    {
                        objByte = objBinaryReader.ReadByte();
                        if (objByte == 254)
                        {
                            break;
                        }
                        objByteArray[LengthC] = (byte)(objByte + 3);
                        LengthC++;
                    }
                    // The client is taken only when it is non-empty, unless DISABLE_CLIENT_FIX is
                    // "true".
                    if (Encoding.UTF8.GetString(objByteArray, 0, LengthC) != "" || getFromINI("GENERAL", "DISABLE_CLIENT_FIX", "false").ToLower() == "true")
                    {
                         strCName = Encoding.UTF8.GetString(objByteArray, 0, LengthC);
                    }
                    objByteArray = new byte[200];
                    LengthC = 0;
                    while (true)
                    {
                        objByte = objBinaryReader.ReadByte();
                        if (objByte == 254)
                        {
                            break;
                        }
                        objByteArray[LengthC] = (byte)(objByte + 3);
                        LengthC++;
                    }
                    strDraft = Encoding.UTF8.GetString(objByteArray, 0, LengthC);
                    objByteArray = new byte[200];
                    LengthC = 0;
                    while (true)
                    {
                        objByte = objBinaryReader.ReadByte();
                        if (objByte == 254)
                        {
                            break;
                        }
                        objByteArray[LengthC] = (byte)(objByte + 3);
                        LengthC++;
                    }
                    strL = Encoding.UTF8.GetString(objByteArray, 0, LengthC);
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    MessageBox.Show("msdlin.lst appears to be corrupt.  Setting as Demo.  Please contact tech support.");
                    setAsD();
                }
                finally
                {
                    if (objFileStream != null)
                    {
                        objFileStream.Close();
                    }
                    if (objBinaryReader != null)
                    {
                        objBinaryReader.Close();
                    }
                }
            }
        }
        private static void clearAllFailedInternetAttempts()
        {
            try
            {
                // Deletes the four failure markers fl.001 to fl.004; any error is ignored.
                string newLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\" + @"fl.004";
                string newLocation2 = newLocation.Replace(".004", ".003");
                string newLocation3 = newLocation2.Replace(".003", ".002");
                string newLocation4 = newLocation3.Replace(".002", ".001");
                System.IO.File.Delete(newLocation4);
                System.IO.File.Delete(newLocation3);
                System.IO.File.Delete(newLocation2);
                System.IO.File.Delete(newLocation);
            }
            catch
            {
            }
        }

        private static void addFailedInternetAttempt()
        {
            string newLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\" + @"fl.004";
            string newLocation2 = newLocation.Replace(".004", ".003");
            string newLocation3 = newLocation2.Replace(".003", ".002");
            string newLocation4 = newLocation3.Replace(".002", ".001");
            // util\inxwfykc.bin disables the failure count.
            if (File.Exists(Application.StartupPath + @"\util\inxwfykc.bin"))
            {
                Log.log("inxwfykc.bin found");
                return;
            }
            // Regulator, demo and workshop installs clear the markers and stop.
            if (File.Exists(Application.StartupPath + @"\util\isr.bin"))         // ISR version - don't worry about internet
            {
                Log.log("regulator version: exiting addFailedInternetAttempt");
                clearAllFailedInternetAttempts();
                return;
            }
            if (bDVersion || Application.StartupPath.Contains(Program.WORKSHOP_FOLDER_FRAGMENT))
            {
                Log.log("demo or workshop version: exiting addFailedInternetAttempt");
                clearAllFailedInternetAttempts();
                return;
            }
            if (!Directory.Exists(Util.folderFromFileName(newLocation4)))
            {
                Directory.CreateDirectory(Util.folderFromFileName(newLocation4));
            }
            // Escalating markers: each call advances one step when the highest existing marker is
            // two or more whole days old. Example: fl.001 written 2 days ago leads to fl.002. Past
            // fl.004 and 55 days, a support key is asked for.
            try
            {
                if (File.Exists(newLocation))
                {
                    long t = File.GetLastWriteTime(newLocation).Ticks;
                    if ((DateTime.Now - new DateTime(t)).Days > 55)
                    {
                        if(Util.request("Belrilin has been unable to access our servers for too long. If you have a key provided by tech support, you may enter it now. Otherwise the software will revert to demo mode.", "No Internet", MessageBoxIcon.Warning, "Demo", "Enter Key") == "Enter Key")
                        {
                            // The key is compared with a number computed from today's date.
                            if(Util.ask("Enter key provided by Belrilin tech support:") == ( (DateTime.Now.Day + 1) * (DateTime.Now.Month + 1) * (DateTime.Now.Year - 1000)).ToString())
                            {
                                clearAllFailedInternetAttempts();
                                return;
                            }
                        }
                        Log.log("Over two months with no internet access and missing or invalid key; reverting to Demo mode.", Log.LogPriority.e_alsoBatchLogWithBlankLineBefore);
                        // Falls back to the demo timer; an expired demo exits.
                        if (!beginD())      // may return true because of cached data
                        {
                            System.Environment.Exit(0);
                        }
                    }
                    else
                    {
                        Log.log("Belrilin has been unable to access our servers for some time. You must allow Belrilin to access the internet soon.", Log.LogPriority.f_alsoBatchLogOrDialog);
                    }
                }
                else if (File.Exists(newLocation2))
                {
                    long t = File.GetLastWriteTime(newLocation2).Ticks;
                    if ((DateTime.Now - new DateTime(t)).Days > 1)
                    {
                        Log.log("Belrilin has been unable to access our servers for some time. You must allow Belrilin to access the internet soon.", Log.LogPriority.f_alsoBatchLogOrDialog);
                        StreamWriter sw = new StreamWriter(newLocation);
                        sw.WriteLine("TRUE");
                        sw.Close();
                    }
                }
                else if (File.Exists(newLocation3))
                {
                    long t = File.GetLastWriteTime(newLocation3).Ticks;
                    if ((DateTime.Now - new DateTime(t)).Days > 1)
                    {
                        Log.log("Unable to check for updates. This software requires access to our internet servers at least monthly. Please ask your IT Department to allow Belrilin to access the internet.", Log.LogPriority.f_alsoBatchLogOrDialog);
                        StreamWriter sw = new StreamWriter(newLocation2);
                        sw.WriteLine("TRUE");
                        sw.Close();
                    }
                }
                else if (File.Exists(newLocation4))
                {
                    long t = File.GetLastWriteTime(newLocation4).Ticks;
                    if ((DateTime.Now - new DateTime(t)).Days > 1)
                    {
                        StreamWriter sw = new StreamWriter(newLocation3);
                        sw.WriteLine("TRUE");
                        sw.Close();
                    }
                }
                else
                {
                    StreamWriter sw = new StreamWriter(newLocation4);
                    sw.WriteLine("TRUE");
                    sw.Close();
                }
            }
            catch (Exception e)
            {
               Log.log("Exception WIN20: " + e.ToString() + "; reverting to Demo mode.", Log.LogPriority.g_error);
                if (!beginD())      // may return true because of cached data
                {
                    System.Environment.Exit(0);
                }
            }
        }

        public static void readValidAndInvalidLLists()
        {
            // Defaults that mean "no list read": "*" stops tracking.
            strValidLs = "*";
            strInvalidLs = "";
            // Bypass files, regulator, demo and workshop installs keep the defaults.
            if (File.Exists(Application.StartupPath + @"\util\inxwfykd.bin"))
            {
                Log.log("inxwfykd.bin found");
                return;
            }
            if (File.Exists(Application.StartupPath + @"\util\isr.bin"))         // ISR version - don't worry about internet
            {
                Log.log("regulator version: exiting readValidAndInvalidLLists");
                return;
            }
            if (bDVersion)
            {
                Log.log("demo version: exiting readValidAndInvalidLLists");
                return;
            }
            if (Application.StartupPath.Contains(Program.WORKSHOP_FOLDER_FRAGMENT))
            {
                Log.log("workshop version: exiting readVal...");
                return;
            }
            try
            {
                // The valid list is stored reversed; certain substrings and all spaces are removed
                // after reversing.
                StreamReader sr1 = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\fl.005");        // list of valid licenses to avoid tracking
                char[] charArray = sr1.ReadToEnd().ToCharArray();
                Array.Reverse(charArray);
                strValidLs = (new string(charArray));
                strValidLs = strValidLs.Replace("su s", "").Replace("$", "").Replace(" ", "");
                Log.log("WIN20 r succeeded");
            }
            catch (Exception)
            {
                if (File.Exists(Application.StartupPath + @"\util\inxwfykc.bin"))         // file indicating that no tracking should be done
                {
                    Log.log("inxwfykc.bin found");
                }
                else
                {
                    // A failed read counts as a failed internet attempt unless util\inxwfykc.bin
                    // exists.
                    strValidLs = "NONE!";
                    Log.log("WIN20 error reading fl.005");
                    addFailedInternetAttempt();
                }
            }
            try
            {
                StreamReader sr1 = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\fl.006");        // list of invalid licenses to suppress actions taken
                char[] charArray = sr1.ReadToEnd().ToCharArray();
                Array.Reverse(charArray);
                strInvalidLs = (new string(charArray));
                Log.log("WIN20 r2 succeeded");
            }
            catch (Exception)
            {
                if (File.Exists(Application.StartupPath + @"\util\inxwfyke.bin"))         // file that indicates the no nsrtr action 
                {
                    Log.log("inxwfyke.bin found");
                }
                else
                {
                    // null, rather than "", marks an unreadable invalid list.
                    strInvalidLs = null;
                    Log.log("WIN20 error reading fl.006");
                    addFailedInternetAttempt();
                }
            }
        }

        public static void downloadValidAndInvalidLLists()
        {
            // Downloads each list twice from two names; it is kept only when both copies are
            // byte-equal and non-empty. A kept list clears the failure markers.
            string newLocation5 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\" + @"fl.005";      // list of valid licenses
            string newLocation6 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\AQWIN20\" + @"fl.006";      // list of invalid licenses
            if (!Directory.Exists(Util.folderFromFileName(newLocation5)))
            {
                Directory.CreateDirectory(Util.folderFromFileName(newLocation5));
            }
            WebClient c = new WebClient();
            c.Credentials = new NetworkCredential("YOUR_FTP_USER", "YOUR_FTP_PASSWORD");
            Uri theURL;
            try
            {
                string s1 = Application.StartupPath + @"\util\" + @"win20_1.txt";
                string s2 = Application.StartupPath + @"\util\" + @"win20_2.txt";
                Random rnd = new Random();
                theURL = new Uri("https://www.stats-vendor.example/other/win20_1.me" + "?p=" + rnd.Next(99999999));    // valid license list
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                c.DownloadFile(theURL, s1);
                theURL = new Uri("https://www.stats-vendor.example/other/win20_2.me" + "?p=" + rnd.Next(99999999));
                c.DownloadFile(theURL, s2);
                // Files that differ or are empty are left alone and logged;
                // readValidAndInvalidLLists then reads the older copy.
                if (Util.FileEquals(s1, s2) && (new System.IO.FileInfo(s1).Length > 0))
                {
                    System.IO.File.Copy(s1, newLocation5, true);
                    System.IO.File.Delete(s1);
                    System.IO.File.Delete(s2);
                    clearAllFailedInternetAttempts();
                    Log.log("WIN20 d succeeded.");
                }
                else
                {
                    Log.log("Consistency check on v info failed (1).  Will try again next time.");
                }
            }
            catch (Exception e)
            {
                Log.log("Exception in WIN20: " + e.ToString());
            }
            try
            {
                string s3 = Application.StartupPath + @"\util\" + @"win20_3.txt";
                string s4 = Application.StartupPath + @"\util\" + @"win20_4.txt";
                Random rnd = new Random();
                theURL = new Uri("https://www.stats-vendor.example/other/win20_3.me" + "?p=" + rnd.Next(99999999));    // removed license list
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                c.DownloadFile(theURL, s3);
                theURL = new Uri("https://www.stats-vendor.example/other/win20_4.me" + "?p=" + rnd.Next(99999999));
                c.DownloadFile(theURL, s4);
                if (Util.FileEquals(s3, s4) && (new System.IO.FileInfo(s3).Length > 0))
                {
                    System.IO.File.Copy(s3, newLocation6, true);
                    System.IO.File.Delete(s3);
                    System.IO.File.Delete(s4);
                    clearAllFailedInternetAttempts();
                    Log.log("WIN20 d2 succeeded.");
                }
                else
                {
                    Log.log("Consistency check on v info failed (2).  Will try again next time.");
                }
            }
            catch (Exception e)
            {
                Log.log("Exception 2 in WIN20: " + e.ToString());
            }
        }

        private static bool beginD()
        {
            // The demo timer is a marker file whose last-write time marks the start of the demo.
            // util\2nddemo.bin switches to a second marker name.
            string newLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\msdlin\msdlim.005";
            if (File.Exists(Application.StartupPath + @"\util\2nddemo.bin"))
            {
                newLocation = newLocation.Replace("005", "050");
            }
            long t;
            try
            {
                if (File.Exists(newLocation))
                {
                    t = File.GetLastWriteTime(newLocation).Ticks;
                }
                else
                {
                    System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\msdlin");
                    System.IO.StreamWriter sw = new StreamWriter(newLocation);
                    sw.WriteLine("TRUE");
                    sw.Close();
                    t = System.DateTime.Now.Ticks;
                }
            }
            catch (Exception)
            {
                // Any error counts the demo as starting now.
                t = System.DateTime.Now.Ticks;
            }
            // Example: a marker 12 whole days old gives diff 12 and strDText "18"; 30 or more ends
            // the demo.
            int diff = (System.DateTime.Now - new DateTime(t)).Days;
            if (diff >= 30)
            {
                MessageBox.Show(@"Thank you for trying us out!  The demo period has expired.  To find out more or to order your copy, please contact us at:

Belrilin Technologies
Post Office Box 100
Anytown, ST 00000
Phone:  (555) 010-0100
E-mail: support@stats-vendor.example
www.stats-vendor.example");
                return false;

            }
            else
            {
                strDText = (30 - diff).ToString();
                // vwCurrentView must already exist; Main creates it before calling this.
                vwCurrentView.setViewTitle(Program.currentDataFile == null);
            }
            return true;
        }

        /// <summary>
        /// Reads from the open data file's Belrilin.ini, renaming Belrilin9.ini to it when needed.
        /// The default is returned when no file is open, no INI exists, or any error occurs. The
        /// buffer holds at most 255 characters.
        /// </summary>
        public static string getFromINI(string Section, string Key, string Default)
        {
            try
            {
                // No open data file means no INI file, so the default is returned.
                if (Program.currentDataFile == null)
                {
                    return Default;
                }
                if (!File.Exists(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\Belrilin.ini"))
                {
                    if (File.Exists(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\Belrilin9.ini"))
                    {
                        File.Move(Application.StartupPath + @"\util\" + Program.currentDataFile + @"\Belrilin9.ini", Application.StartupPath + @"\util\" + Program.currentDataFile + @"\Belrilin.ini");
                    }
                    else
                    {
                        Log.log("INI file not found.");
                    }
                    return Default;
                }
                // Values longer than the 255-character buffer are cut short by the API.
                int SIZE = 255;
                StringBuilder temp = new StringBuilder(SIZE);
                GetPrivateProfileString(Section, Key, Default, temp, SIZE, Application.StartupPath + @"\util\" + Program.currentDataFile + @"\Belrilin.ini");
                // Non-default values are logged, compared without letter case.
                if (temp.ToString().ToLower() != Default.ToLower())
                {
                    Log.log("Non-default " + Section + " " + Key + " entry in .ini file (" + (temp.ToString() == "" ? "[none entered]" : temp.ToString()) + ", default is " + Default + ")");
                }
                return temp.ToString();
            }
            catch
            {
                return Default;
            }
        }

        public static int getIntFromINI(string Section, string Key, int Default)
        {
            try
            {
                // The default is passed as text, so a missing key parses back to it. Bad text logs
                // and returns the default.
                return Int32.Parse(getFromINI(Section, Key, Default.ToString()));
            }
            catch
            {
                Log.log("Invalid " + Section + " " + Key + " entry in .ini file, using default");
                return Default;
            }
        }

        public static float getFloatFromINI(string Section, string Key, float Default)
        {
            try
            {
                // Parsed under the en-US culture set in Main, so "." is the decimal point.
                return float.Parse(getFromINI(Section, Key, Default.ToString()));
            }
            catch
            {
                Log.log("Invalid " + Section + " " + Key + " entry in .ini file, using default");
                return Default;
            }
        }

        public static double getDoubleFromINI(string Section, string Key, double Default)
        {
            try
            {
                return double.Parse(getFromINI(Section, Key, Default.ToString()));
            }
            catch
            {
                Log.log("Invalid " + Section + " " + Key + " entry in .ini file, using default");
                return Default;
            }
        }
        /// <summary>
        /// Writes to util\Belrilin.ini, a different file from the per-file Belrilin.ini that
        /// getFromINI reads.
        /// </summary>
        public static bool writeToINI(string Section, string Key, string Value)
        {
            try
            {
                // The API creates the file and section when they are missing.
                WritePrivateProfileString(Section, Key, Value, Application.StartupPath + @"\util\Belrilin.ini");
            }
            catch
            {
                return false;
            }
            return true;
        }
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        internal static bool switchToD()
        {
            // Only the bWQStat build restricts features; every other build may proceed.
            if (!bWQStat)
            {
                return true;
            }
            // Already in demo: the user is informed and the call proceeds.
            if (bDVersion)
            {
                Util.request("A purchased copy of WQStat Plus would prompt you at this time to switch to Demo mode for the remainder of the session, in order to access this functionality.\n\nYou are already in Demo mode, but we wanted you to be aware that this feature is restricted (it is a feature of the more comprehensive Belrilin program, from which WQStat is derived).", MessageBoxIcon.Information, "Continue");
                setAsD();
                return true;
            }
            else
            {
                // A stamped build may proceed without asking.
                if (strDraft != null && strDraft != "")
                {
                    return true;
                }
                else
                {
                    if (Util.request("This functionality is restricted in WQStat Plus (it is a feature of the more comprehensive Belrilin program, from which WQStat is derived).  To use it you must switch to Demo mode for the rest of this session.  Switch to Demo mode now?", MessageBoxIcon.Error, "Yes", "No") == "Yes")
                    {
                        setAsD();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public static bool filesIdentical(string path1, string path2)
        {
            // Reads both files fully into memory.
            byte[] file1 = File.ReadAllBytes(path1);
            byte[] file2 = File.ReadAllBytes(path2);
            return file1.SequenceEqual(file2);
        }

        public static bool createDotBelrilinFile(bool bInUse)
        {
            // Saves the open file: zips util\<name> through a copy in tmp, rotates backups, then
            // copies the zip over the original and checks the bytes.
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Without an original file there is nothing to save.
            if (strOriginalFileName == null || strOriginalFileName == "")
            {
                return false;
            }
            string strTitle = vwCurrentView.Text;
            vwCurrentView.Text = "Saving...";
            vwCurrentView.lblSaving.Visible = true;
            vwCurrentView.lblSaving.Show();
            vwCurrentView.lblSaving.BringToFront();
            vwCurrentView.Refresh();
            vwCurrentView.Update();

            // delete the current...
            try
            {
                // Both the plain and the in-use names are deleted first, so only the new copy
                // remains afterwards.
                if (File.Exists(Util.SetDotBelrilinFileIsInUse(strOriginalFileName, true)))     // file is in use
                {
                    File.Delete(Util.SetDotBelrilinFileIsInUse(strOriginalFileName, true));
                }
            }
            catch (Exception e)
            {
                Log.log("Unable to delete " + Util.SetDotBelrilinFileIsInUse(strOriginalFileName, true) + ": " + e.ToString());
            }
            try
            {
                if (File.Exists(Util.SetDotBelrilinFileIsInUse(strOriginalFileName, false)))
                {
                    File.Delete(Util.SetDotBelrilinFileIsInUse(strOriginalFileName, false));
                }
            }
            catch (Exception e)
            {
                Log.log("Unable to delete " + Util.SetDotBelrilinFileIsInUse(strOriginalFileName, false) + ": " + e.ToString());
            }

            Log.log("Creating file " + Path.GetFileNameWithoutExtension(strOriginalFileName) + ".Belrilin from " + Application.StartupPath + @"\util\" + currentDataFile);
            string tmpFN = Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(strOriginalFileName) + ".Belrilin";
            if (!Directory.Exists(Application.StartupPath + @"\backup"))
            {
                Directory.CreateDirectory(Application.StartupPath + @"\backup");
            }

            Util.deleteAllFilesInFolder(Application.StartupPath + @"\tmp\" + currentDataFile);
            // The working folder is copied into tmp and zipped from there.
            Util.copyFolder(Application.StartupPath + @"\util\" + currentDataFile, Application.StartupPath + @"\tmp\" + currentDataFile);
            try
            {
                // ZipFile.CreateFromDirectory throws when the destination exists, so any old zip
                // is deleted first, with one retry after a second.
                File.Delete(tmpFN);
            }
            catch (Exception e)
            {
                Log.log("Unable to delete " + tmpFN + ": " + e.ToString() + " - Sleep(1000) and trying again");
                Thread.Sleep(1000);
                File.Delete(tmpFN);
            }
            
            ZipFile.CreateFromDirectory(Application.StartupPath + @"\tmp\" + currentDataFile, tmpFN);
            Log.log(tmpFN + " successfully created");

            // The backup copy takes the same name in the backup folder.
            string s = tmpFN.Replace(Application.StartupPath + @"\tmp" + @"\", Application.StartupPath + @"\backup" + @"\");

            // keep three rotating backups
            string bckupFN1 = Util.folderFromFileName(s) + @"\" + Util.fnRootNoPath(s) + "2.Belrilin";
            string bckupFN2 = Util.folderFromFileName(s) + @"\" + Util.fnRootNoPath(s) + "3.Belrilin";
            string bckupFN3 = Util.folderFromFileName(s) + @"\" + Util.fnRootNoPath(s) + "4.Belrilin";
            try
            {
                // Rotation runs from the oldest down so nothing is overwritten. Example: after a
                // save, the old backup moves to 2, the old 2 to 3, the old 3 to 4, and 4 is
                // deleted.
                if (File.Exists(bckupFN2))
                {
                    File.Delete(bckupFN3);
                    File.Move(bckupFN2, bckupFN3);
                }
                if (File.Exists(bckupFN1))
                {
                    File.Delete(bckupFN2);
                    File.Move(bckupFN1, bckupFN2);
                }
                if (File.Exists(s))
                {
                    File.Delete(bckupFN1);
                    File.Move(s, bckupFN1);
                }
                File.Copy(tmpFN, s, true);
            }
            catch(Exception e)
            {
                Log.log("Copy " + tmpFN + " to " + s + " failed: " + e.ToString());
            }

            int iTriesAllowed = 4;
            // Five attempts (i from 0 to 4): copy, compare, stop on a match. The upper bound of
            // the loop is never reached before attempt 4.
            for (int i = 0; i < 99999; i++)
            {
                try
                {
                    // bInUse true writes the in-use name, which keeps the file locked; false
                    // writes the plain name.
                    File.Copy(tmpFN, Util.SetDotBelrilinFileIsInUse(strOriginalFileName, bInUse), true);
                    if(filesIdentical(tmpFN, Util.SetDotBelrilinFileIsInUse(strOriginalFileName, bInUse)))
                    {
                        Log.log(tmpFN + " is identical with " + Util.SetDotBelrilinFileIsInUse(strOriginalFileName, bInUse) + ", createDotBelrilinFile terminates normally");
                        // A good save also records the window and file in startup.txt.
                        writeStartupDotTxt();
                        Cursor.Current = c;
                        vwCurrentView.Text = strTitle;
                        vwCurrentView.lblSaving.Visible = false;
                        return true;
                    }
                    else
                    {
                        Log.log("createDotBelrilinFile fails on interation " + i + ": filesIdentical returns FALSE");
                        if(i == iTriesAllowed)
                        {
                            Cursor.Current = c;
                            vwCurrentView.lblSaving.Visible = false;
                            vwCurrentView.Text = strTitle;
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.log("createDotBelrilinFile fails on interation " + i + ": " + e.ToString());
                    if(i == iTriesAllowed)
                    {
                        Util.error("Unable to save file: " + e.ToString());
                        Cursor.Current = c;
                        vwCurrentView.Text = strTitle;
                        vwCurrentView.lblSaving.Visible = false;
                        return false;
                    }
                }
            }
            vwCurrentView.Text = strTitle;
            vwCurrentView.lblSaving.Visible = false;
            Cursor.Current = c;
            return false;
        }

        public static void closeThisFile()
        {
            try
            {

                // Snapshots the options, which openThisFile copies into a file that lacks its own.
                File.Copy(Program.optionsInUse.strMainOptionsFN, Application.StartupPath + @"\util\last_opt.snn", true);
                File.Copy(Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini", Application.StartupPath + @"\util\last_opt.ini", true);
            }
            catch (Exception)
            {
                Log.log("Unable to copy options settings to " + Application.StartupPath + @"\util\last_opt.*");
            }
            // false writes the plain name, so the file is released.
            createDotBelrilinFile(false);
            vwCurrentView.setNoDataFile();
        }

        /// <summary>
        /// Opening a .mdb converts it to a .Belrilin file beside it; opening a .Belrilin extracts it
        /// into util\&lt;name&gt; and renames the original to its in-use name as a lock. Both end
        /// with working.mdb as the active database.
        /// </summary>
        public static bool openThisFile(string fn)
        {
            // An empty name is rejected before anything is touched.
            if (fn == "")
            {
                return false;
            }
            bool bWasMDB = fn.ToLower().EndsWith(".mdb");       // used to be a big source of confusion...

            // Reserved system names, .mdb.mdb, and anything under tmp are refused.
            if (bWasMDB)
            {
                if(fn.Replace('/', '\\').ToLower().EndsWith("\\empty.mdb"))
                {
                    Util.error("This is a reserved system file.");
                    return false;
                }
                if (fn.Replace('/', '\\').ToLower().EndsWith("\\sumtab2.mdb"))
                {
                    Util.error("This is a reserved system file name.");
                    return false;
                }
                if (fn.ToLower().EndsWith(".mdb.mdb"))
                {
                    Util.error("Unable to open a file with name ending in .mdb.mdb.  Please rename the file and try again.");
                    return false;
                }
                if (fn.Replace('/', '\\').ToLower().StartsWith((Application.StartupPath.Replace('/', '\\') + @"\tmp\").ToLower()))
                {
                    Util.error("This is a reserved system folder.");
                    return false;
                }
            }
            // Both set early, because currentDataFile, which names the working folder, comes from
            // strOriginalFileName.
            strOriginalFileName = fn;
            strCurrentMDBFilePath = fn;
            Cursor.Current = Cursors.WaitCursor;
            Log.log("Opening data file " + fn, Log.LogPriority.d_alsoBatchLog);

            // clear out this folder
            if (Directory.Exists(Application.StartupPath + @"\util\" + Util.fnRootNoPath(fn)))
            {
                // The working folder is emptied, or created, and tmp is cleared.
                Util.deleteAllFilesInFolder(Application.StartupPath + @"\util\" + Util.fnRootNoPath(fn));
            }
            else
            {
                Directory.CreateDirectory(Application.StartupPath + @"\util\" + Util.fnRootNoPath(fn));
            }
            Util.deleteAllFilesInFolder(Application.StartupPath + @"\tmp");

            
            if (bWasMDB)
            {
                // An .mdb left with an "(in use by Belrilin on …)" suffix is renamed back to its
                // plain name before it is used.
                if (fn.ToLower().Contains("(in use by belrilin on ") && fn.IndexOf("(in use by Belrilin on ") >= 0)
                {
                    // Example: "C:\d\Site.mdb(in use by Belrilin on X)" becomes
                    // "C:\d\Site.mdb.mdb", which is collapsed to "C:\d\Site.mdb".
                    string fnNew = fn.Remove(fn.IndexOf("(in use by Belrilin on ")) + ".mdb";
                    if (fnNew.ToLower().EndsWith(".mdb.mdb"))
                    {
                        fnNew = fnNew.Remove(fnNew.ToLower().IndexOf(".mdb.mdb")) + ".mdb";
                    }
                    try
                    {
                        File.Move(fn, fnNew);
                    }
                    catch (Exception e)
                    {
                        Util.errorWithEmailOption("Unable to rename file " + fn + ". Error received from Windows: " + e.ToString());
                    }
                    fn = fnNew;
                    // The file is read from its plain name, into the folder of that name.
                    strOriginalFileName = fn;
                    Util.deleteAllFilesInFolder(Application.StartupPath + @"\util\" + currentDataFile);
                    Directory.CreateDirectory(Application.StartupPath + @"\util\" + currentDataFile);
                }
                if (Directory.Exists(fn + " Belrilin Files"))
                {
                    Util.copyFolder(fn + " Belrilin Files", Application.StartupPath + @"\util\" + currentDataFile);       // in case it's corrupt or deleted, copy over to ensure ref material and pref window info is
                                                                                                                   // there
                }
            }

            // if a Belrilin file, extract all to the util\datafilename folder
            if (fn.ToLower().EndsWith(".belrilin"))
            {
                // A missing plain file is looked up under its in-use name, then the other.
                if(!File.Exists(fn))
                {
                    // find whichever we can
                    if(File.Exists(Util.SetDotBelrilinFileIsInUse(fn, true)))
                    {
                        fn = Util.SetDotBelrilinFileIsInUse(fn, true);
                    }
                    else
                    {
                        fn = Util.SetDotBelrilinFileIsInUse(fn, false);
                    }
                }
                Log.log("Copying to tmp and extracting to " + Application.StartupPath + @"\util\" + currentDataFile, Log.LogPriority.c_blankLineBeforeAndAfter);
                int iTriesAllowed = 4;
                // Up to five attempts: copy to tmp under the plain root name, compare, and
                // extract. ExtractToDirectory throws on existing files, so the working folder was
                // emptied above.
                for (int i = 0; i < 99999; i++)
                {
                    try
                    {
                        File.Copy(fn, Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(Util.SetDotBelrilinFileIsInUse(fn, false)) + ".belrilin", true);
                        if (filesIdentical(fn, Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(Util.SetDotBelrilinFileIsInUse(fn, false)) + ".belrilin"))
                        {
                            ZipFile.ExtractToDirectory(Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(Util.SetDotBelrilinFileIsInUse(fn, false)) + ".belrilin", Application.StartupPath + @"\util\" + currentDataFile);
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.log("openThisFile fails on interation " + i + ": " + e.ToString());
                        if (i == iTriesAllowed)
                        {
                            Util.errorWithEmailOption("Unrecognized or corrupt data file.");
                            return false;
                        }
                    }
                }
                try
                {
                    // Renaming to the in-use name marks the file as open; failure is only logged.
                    File.Move(strOriginalFileName, Util.SetDotBelrilinFileIsInUse(strOriginalFileName, true));
                }
                catch (Exception e)
                {
                    Log.log("exception trying to lock " + strOriginalFileName + ": " + e.ToString());
                }
                // From here on, fn is the extracted working.mdb.
                fn = Application.StartupPath + @"\util\" + currentDataFile + @"\working.mdb";
            }
            else if (File.Exists(strOriginalFileName))   // for .mdb
            {
                // An .mdb is copied to working.mdb.
                System.IO.File.Copy(strOriginalFileName, Application.StartupPath + @"\util\" + currentDataFile + @"\working.mdb", true);
            }
            // for both:
            if (bWasMDB)
            {
                // Example: "C:\d\Site.mdb" becomes "C:\d\Site.Belrilin".
                strOriginalFileName = strOriginalFileName.Replace(".mdb", "") + ".Belrilin";
            }
 
            currentViewName = DEFAULT_VIEW_NAME;
            // first copy over last_opt.snn or last_opt.ini if they exist...
            if (System.IO.File.Exists(Application.StartupPath + @"\util\last_opt.snn") && !System.IO.File.Exists(Program.optionsInUse.strMainOptionsFN))
            {
                System.IO.File.Copy(Application.StartupPath + @"\util\last_opt.snn", Program.optionsInUse.strMainOptionsFN, true);
            }
            if (System.IO.File.Exists(Application.StartupPath + @"\util\last_opt.ini") && !System.IO.File.Exists(Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini"))
            {
                System.IO.File.Copy(Application.StartupPath + @"\util\last_opt.ini", Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini", true);
            }
            if (strDraft == " ")
            {
                strDraft = "";
            }
            // Through the setter, which checks the .mdb ending.
            currentMDBFilePath = Application.StartupPath + @"\util\" + currentDataFile + @"\working.mdb";
            if (currentMDBFilePath == null)
            {
                return false;
            }
            // Checks the database and sets the client and facility.
            connectToDatabase();

            try
            {
                ArrayList alstTemp = new ArrayList();
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd2 = myConnection.CreateCommand();
                    cmd2.CommandText = "SELECT name FROM monitoringpoint";
                    using (OleDbDataReader sqlReader = cmd2.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            alstTemp.Add(sqlReader.GetString(0));
                        }
                    }
                }
                foreach (string s in alstTemp)
                {
                    // Parentheses in MP names become square brackets. Stored date-range files are
                    // deleted, because they refer to the old names.
                    if (s.Contains("(") || s.Contains(")"))
                    {
                        Log.log("Replacing " + s + " in data file with " + s.Replace("(", "[").Replace(")", "]"));
                        using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                        {
                            myConnection.Open();
                            OleDbCommand cmd2 = myConnection.CreateCommand();
                            cmd2.CommandText = "UPDATE monitoringPoint SET name = ? WHERE name = ?";
                            cmd2.Parameters.AddWithValue("?", s.Replace("(", "[").Replace(")", "]"));
                            cmd2.Parameters.AddWithValue("?", s);
                            cmd2.ExecuteNonQuery();
                        }
                        if (System.IO.File.Exists(DateRanges.strDateRangesFileName))
                        {
                            Log.log("Replacing parentheses in " + strMP.ToLower() + " names with square brackets.  Date ranges created using a prior version will not be accessible with this version.  They can still be used with the version that created them.", Log.LogPriority.f_alsoBatchLogOrDialog);
                            File.Delete(DateRanges.strDateRangesFileName);
                            File.Delete(DateRanges.strBGChecksFileName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Util.request("Unable to replace parentheses in MP name with square brackets: " + e.ToString());
                return true;    // Return true because we want other buttons to work, etc.
            }

            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(Program.dbConnectString))
                {
                    myConnection.Open();
                    OleDbCommand cmd2 = myConnection.CreateCommand();
                    // systemFlags above 9 are lowered by 10.
                    cmd2.CommandText = "UPDATE data SET systemFlags = (systemFlags - 10) WHERE systemFlags > 9";
                    cmd2.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Log.log("Unable to execute UPDATE data SET systemFlags = (systemFlags - 10) WHERE systemFlags > 9: " + e.ToString());
            }

            // Each file gets its own sumtab2.mdb.
            if (!File.Exists(Application.StartupPath + @"\util\" + currentDataFile + @"\sumtab2.mdb"))
            {
                System.IO.File.Copy(Application.StartupPath + @"\util\sumtab2.mdb", Application.StartupPath + @"\util\" + currentDataFile + @"\sumtab2.mdb");
            }
            // A tmp\<root>.mdb overrides working.mdb when present.
            if (File.Exists(Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(strOriginalFileName) + ".mdb"))
            {
                System.IO.File.Copy(Application.StartupPath + @"\tmp\" + Util.fnRootNoPath(strOriginalFileName) + ".mdb", Application.StartupPath + @"\util\" + currentDataFile + @"\working.mdb", true);
            }

            if (!File.Exists(Application.StartupPath + @"\util\" + currentDataFile + @"\aliases.txt") && File.Exists(Application.StartupPath + @"\util\aliases.txt"))
            {
                File.Copy(Application.StartupPath + @"\util\aliases.txt", Application.StartupPath + @"\util\" + currentDataFile + @"\aliases.txt");
            }
            // INI setup order: rename Belrilin9.ini, else copy default.ini.
            if (!File.Exists(Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini"))
            {
                if (File.Exists(Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin9.ini"))
                {
                    File.Move(Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin9.ini", Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini");
                }
                else if (File.Exists(Application.StartupPath + @"\util\default.ini"))
                {
                    System.IO.File.Copy(Application.StartupPath + @"\util\default.ini", Application.StartupPath + @"\util\" + currentDataFile + @"\Belrilin.ini");
                }
            }
            // The options file comes from the current standards template.
            if (!File.Exists(Program.optionsInUse.strMainOptionsFN))
            {
                System.IO.File.Copy(Application.StartupPath + @"\util\" + strStandards + ".std", Program.optionsInUse.strMainOptionsFN);
            }
            // Settings are read only after every file is in place.
            ini.readIniFile();
            optionsInUse.readSavedSettings(optionsInUse.strMainOptionsFN, false);
            MonitoringPoint.setupMPArray(false);
            currentSummaryTable = new SummaryTable(SummaryTable.reportType.None, false, true);
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(Application.StartupPath + @"\util\" + currentDataFile + @"\whatview.txt");
                currentViewName = sr.ReadLine();
            }
            catch (Exception)
            {
                currentViewName = Program.DEFAULT_VIEW_NAME;
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            // The View is rebuilt unless the temporary view is active.
            if (vwCurrentView != null && Program.currentViewName != View.tmpViewName && optionsInUse != null)
            {
                vwCurrentView.initializeView();
                vwCurrentView.checkViewIsCurrent();
            }
            // Tracking runs after the open.
            uploadTrackingInfo();
            oCurrentOutputWindow = null;        // safety...
            if (bWasMDB && (strOriginalFileName != null && strOriginalFileName != ""))
            {
                // The converted file is written at once under its in-use name, so the new .Belrilin
                // file exists and is locked.
                createDotBelrilinFile(true);     // if file converted lock
                if(Util.request("Belrilin Version 10 uses a new data file type. Your file has been converted.\n\nOld file:\n     " + Util.fnRootNoPath(strOriginalFileName) + ".mdb\n\nNew file:\n     " + Util.fnRootNoPath(strOriginalFileName) + ".Belrilin\n\n.Belrilin files are self-contained, portable and network-ready.", "New data file format", MessageBoxIcon.Information, "Okay", "Show in Folder") == "Show in Folder")
                {
                    vwCurrentView.mnuFile_ShowDataFileInFolder_Click(null, null);
                }
            }

            return true;
        }

        public static void setCurrentOutputWindow(object o)
        {
            // Normal state before printing.
            if (o is Output)
            {
                ((Output)o).WindowState = FormWindowState.Normal;       // must happen to print the form at a reasonable resolution
            }
            oCurrentOutputWindow = o;
            // A shallow copy of ampMPs, so replacing the global array later leaves the window's
            // array unchanged; the MP objects themselves are still shared.
            if (o is Output)
            {
                ((Output)o).ampMPsCurrent = (MonitoringPoint[])MonitoringPoint.ampMPs.Clone();
            }
        }

        /// <summary>
        /// Page and row counters persist across PrintPage calls, and are reset after the last page.
        /// </summary>
        static int iPageNo = 0;
        static int iRowNo = 0;
        public static void printGenericHandler(object obj, PrintPageEventArgs ev)
        {
            // Prints the header, run details, facility line, and the lines from genericObject,
            // which must be an ArrayList of strings.
            float fLineHeight = ini.TEXT_REPORT__LINE_HEIGHT;
            float fLeftMargin = getFloatFromINI("TEXT_REPORT", "LEFT_MARGIN", 0);
            float fTopMargin = getFloatFromINI("TEXT_REPORT", "TOP_MARGIN", 0);
            float fTopMarginBody = getFloatFromINI("TEXT_REPORT", "TOP_MARGIN_BODY", 70);
            float fLeftMarginBody = getFloatFromINI("TEXT_REPORT", "LEFT_MARGIN_BODY", 70);
            int iLinesPerPage = getIntFromINI("TEXT_REPORT", "LINES", 70);
            Graphics g = ev.Graphics;
            g.FillRectangle(new SolidBrush(Color.White), g.VisibleClipBounds);

            // print fine print in very small font, why not?
            g.DrawString(Program.finePrint, new Font(ini.fontFamText, 4, FontStyle.Regular), System.Drawing.Brushes.Black, new PointF(1, 1));
            if (strDraft != null && strDraft != "")
            {
                g.DrawString(strDraft, new Font(FontFamily.GenericSerif, 40, FontStyle.Bold | FontStyle.Italic), Brushes.Gray, new System.Drawing.Point((int)(g.VisibleClipBounds.Width * 0.5 - strDraft.Length * 12), (int)(g.VisibleClipBounds.Height * 0.5)));
            }
            if (optionsInUse.cbxBorderAroundDataPage.Checked)
            {
                g.DrawRectangle(new System.Drawing.Pen(Color.Black), new Rectangle(0, 0, (int)(g.VisibleClipBounds.Width * 0.999), (int)(g.VisibleClipBounds.Height * 0.999)));
            }
            Font fText = new Font(ini.fontFamText, getFloatFromINI("TEXT_REPORT", "BODY_FONT_SIZE", 7) * optionsInUse.fFontScale2, FontStyle.Regular);
            Font fMono = new Font(FontFamily.GenericMonospace, getFloatFromINI("TEXT_REPORT", "BODY_FONT_SIZE", 7) * optionsInUse.fFontScale2);
            Font f;

            if (header.Contains("Screening"))
            {
                f = fText;
            }
            else
            {
                f = fMono;
            }
            g.Clip = new Region(new Rectangle(0, 0, 850, 1100));
            float fMarginPercent;

            // Example: 5% of an 850-unit width adds 42.5 to every margin, and 70 lines drop by 7
            // to 63.
            if (optionsInUse.cbxWideMargins.Checked)
            {
                fMarginPercent = getFloatFromINI("TEXT_REPORT", "MARGIN_WIDTH_PERCENTAGE", 5);
                // Values outside 0 to 50 fall back to 5.
                if (fMarginPercent > 50 || fMarginPercent < 0)
                    fMarginPercent = 5;
                float fMargin = (fMarginPercent * g.VisibleClipBounds.Width) / 100;
                fLeftMargin = fLeftMargin + fMargin;
                fLeftMarginBody = fLeftMarginBody + fMargin;
                fTopMargin = fTopMargin + fMargin;
                fTopMarginBody = fTopMarginBody + fMargin;
                iLinesPerPage -= (int)(iLinesPerPage * fMarginPercent / 50);
            }

            // Print the header - use ini settings to set font type, size, etc.
            StringFormat s = new StringFormat();
            s.Alignment = StringAlignment.Center;
            g.DrawString(header, new Font("Times New Roman", getFloatFromINI("TEXT_REPORT", "TITLE_FONT_SIZE", 14) * optionsInUse.fFontScale2, FontStyle.Bold), Brushes.Black, new Rectangle(0, (int)fTopMargin, 850, 80), s);

            // Print page info below
            g.DrawString((currentConstituent == View.multConsts ? "" : ("Constituent: " + currentConstituent + (bUsingAltValues ? ", Alt. Values " : ""))) + "    Analysis Run " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + (currentViewName == DEFAULT_VIEW_NAME ? "" : "    View: " + currentViewName), fText, System.Drawing.Brushes.Black, new Rectangle(0, 30 + (int)fTopMargin, 850, 40), s);
            g.DrawString(Program.strFName + (Program.strCName == "" ? "" : "     Client: " + Program.strCName) + "     Data: " + Program.currentDataFileTruncated, fText, System.Drawing.Brushes.Black, new Rectangle(0, 45 + (int)fTopMargin, 850, 40), s);
            // The page number appears from page 2 on.
            if (++iPageNo > 1)
            {
                g.DrawString("Page " + iPageNo, fText, System.Drawing.Brushes.Black, new PointF(700, fTopMargin));
            }
            g.DrawString(Program.finePrint, new Font(ini.fontFamText, 4, FontStyle.Regular), System.Drawing.Brushes.Black, new PointF(1, 1));

            g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black, 0.5F), 0, fTopMarginBody - 8, 850, fTopMarginBody - 8);
            int iCounter = 1;
            // iCounter starts at 1, so at most iLinesPerPage - 1 lines fit on a page.
            while (iRowNo < ((ArrayList)genericObject).Count && iCounter < iLinesPerPage)     // also leave for header
            {
                g.DrawString((string)((ArrayList)genericObject)[iRowNo++], f, System.Drawing.Brushes.Black, new PointF(fLeftMargin, iCounter++ * fLineHeight + fTopMarginBody + fLineHeight));
            }

            if (iRowNo < ((ArrayList)genericObject).Count)
            {
                ev.HasMorePages = true;
            }
            else
            {
                // Reset for the next print job.
                iPageNo = iRowNo = 0;
                ev.HasMorePages = false;
            }
        }

        internal static void exit()
        {
            if (vwCurrentView != null)
            {
                // The view is saved before the form closes, which ends Application.Run.
                vwCurrentView.saveView();
                vwCurrentView.Close();
            }
        }
    }
}
