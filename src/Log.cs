using System;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// The program's logs: util\statslog.txt, the running log that Program.copyStatsLog hands to
    /// technical support, and util\batchlog.txt, the summary of the messages a batch run reports.
    /// Logging works before the init methods run and never throws.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// How a line is logged besides being appended to the stats log.
        /// </summary>
        public enum LogPriority
        {
            a_default,
            b_blankLineBefore,
            c_blankLineBeforeAndAfter,
            d_alsoBatchLog,
            e_alsoBatchLogWithBlankLineBefore,
            /// <summary>Batch log in batch mode, a message box otherwise.</summary>
            f_alsoBatchLogOrDialog,
            /// <summary>Marked as an error in the stats log and the batch log.</summary>
            g_error
        }

        /// <summary>
        /// The stats log is cut back to its last MAX_LOG_KEEP characters at start when it has grown
        /// beyond MAX_LOG_LENGTH.
        /// </summary>
        private const long MAX_LOG_LENGTH = 4000000;
        private const int MAX_LOG_KEEP = 1000000;

        private static readonly object oLock = new object();

        private static string strStatsLogFileName
        {
            get
            {
                return Application.StartupPath + @"\util\statslog.txt";
            }
        }

        private static string strBatchLogFileName
        {
            get
            {
                return Application.StartupPath + @"\util\batchlog.txt";
            }
        }

        /// <summary>
        /// Appends a line to util\statslog.txt.
        /// </summary>
        public static void log(string s)
        {
            append(strStatsLogFileName, s);
        }

        /// <summary>
        /// Appends a line to the stats log, with blank lines, the batch log or a message box as
        /// the priority says.
        /// </summary>
        public static void log(string s, LogPriority priority)
        {
            switch (priority)
            {
                case LogPriority.b_blankLineBefore:
                    log("");
                    log(s);
                    break;
                case LogPriority.c_blankLineBeforeAndAfter:
                    log("");
                    log(s);
                    log("");
                    break;
                case LogPriority.d_alsoBatchLog:
                    log(s);
                    append(strBatchLogFileName, s);
                    break;
                case LogPriority.e_alsoBatchLogWithBlankLineBefore:
                    log("");
                    log(s);
                    append(strBatchLogFileName, "");
                    append(strBatchLogFileName, s);
                    break;
                case LogPriority.f_alsoBatchLogOrDialog:
                    log(s);
                    if (Program.bBatchMode)
                    {
                        append(strBatchLogFileName, s);
                    }
                    else
                    {
                        Util.request(s, MessageBoxIcon.Information, "OK");
                    }
                    break;
                case LogPriority.g_error:
                    log("ERROR: " + s);
                    append(strBatchLogFileName, "ERROR: " + s);
                    break;
                default:
                    log(s);
                    break;
            }
        }

        /// <summary>
        /// One line per value: point, date and value text.
        /// </summary>
        internal static void writeValuesToLog(DataStore ds)
        {
            foreach (DataPoint dp in ds)
            {
                log(dp.MP.strName + "\t" + dp.date.ToShortDateString() + "\t" + dp.ToStringComplete());
            }
        }

        /// <summary>
        /// Starts this run's part of the stats log: cuts an overgrown log back to its tail and
        /// writes a header. False (after telling the user) when the log cannot be written.
        /// </summary>
        public static bool initStatsLog()
        {
            try
            {
                lock (oLock)
                {
                    FileInfo fi = new FileInfo(strStatsLogFileName);
                    if (fi.Exists && fi.Length > MAX_LOG_LENGTH)
                    {
                        string strLog = File.ReadAllText(strStatsLogFileName);
                        File.WriteAllText(strStatsLogFileName, strLog.Substring(strLog.Length - MAX_LOG_KEEP));
                    }
                    File.AppendAllText(strStatsLogFileName, Environment.NewLine + "==== " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " +
                        (Program.bWQStat ? "WQStat Plus " : "Belrilin ") + Program.VERSION + " started from " + Application.ExecutablePath + " ====" + Environment.NewLine);
                }
                return true;
            }
            catch (Exception e)
            {
                Util.error("Unable to write the log file " + strStatsLogFileName + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts a new batch log for this run. False (after telling the user) when it cannot be
        /// written.
        /// </summary>
        public static bool initBatchLog()
        {
            try
            {
                lock (oLock)
                {
                    File.WriteAllText(strBatchLogFileName, (Program.bWQStat ? "WQStat Plus " : "Belrilin ") + Program.VERSION + " batch log, " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine);
                }
                return true;
            }
            catch (Exception e)
            {
                Util.error("Unable to write the log file " + strBatchLogFileName + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Appends a time-stamped line (a blank line stays blank); failures are ignored.
        /// </summary>
        private static void append(string fn, string s)
        {
            try
            {
                lock (oLock)
                {
                    File.AppendAllText(fn, (s == "" ? "" : DateTime.Now.ToString("HH:mm:ss ") + s) + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
