using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belrilin;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// Once per run: the program folder and Program's statics as Main leaves them in demo mode before Application.Run.
    /// Under dotnet test, Application.StartupPath is the test host's folder, not the test output; the program reads its
    /// files there, so the program folder that the build laid out in the test output is copied there first.
    /// </summary>
    public class ProgramFolder
    {
        public static View vwMain;

        public ProgramFolder()
        {
            string strFrom = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string strTo = Application.StartupPath;
            if (Path.GetFullPath(strFrom) != Path.GetFullPath(strTo))
            {
                foreach (string strDir in new string[] { "util", "tmp", "data", "backup" })
                {
                    if (Directory.Exists(Path.Combine(strTo, strDir)))
                    {
                        Directory.Delete(Path.Combine(strTo, strDir), true);
                    }
                }
                copy(strFrom, strTo, new string[] { "empty.mdb", "libkernel32.so" });
                foreach (string strDir in new string[] { "util", "data" })
                {
                    Directory.CreateDirectory(Path.Combine(strTo, strDir));
                    copy(Path.Combine(strFrom, strDir), Path.Combine(strTo, strDir), Directory.GetFiles(Path.Combine(strFrom, strDir)));
                }
                Directory.CreateDirectory(Path.Combine(strTo, "util", "archive"));
                Directory.CreateDirectory(Path.Combine(strTo, "tmp"));
            }

            CultureInfo.DefaultThreadCurrentCulture = Application.CurrentCulture = new CultureInfo("en-US");
            Assert.True(Log.initStatsLog() && Log.initBatchLog() && ini.readIniFile());
            Program.bDVersion = true;
            Program.setAsD();
            Program.optionsInUse = new Options();
            Program.vwCurrentView = vwMain = new View();
            Program.vwCurrentView.setNoDataFile();
            Program.currentViewName = Program.DEFAULT_VIEW_NAME;
            Program.alstQuadrants = new ArrayList(4);
            Program.vwCurrentView.setStandardsCheckmark();
            Program.currentSummaryTable = new SummaryTable(SummaryTable.reportType.None, false, true);
            Program.astmCurrentASTM = new ASTM();
            Util.shorten("", 0);
            Program.pfc = new PrivateFontCollection();
            Program.pfc.AddFontFile(Application.StartupPath + @"\util\sym.tt");
        }

        private static void copy(string strFrom, string strTo, string[] astrFiles)
        {
            foreach (string f in astrFiles)
            {
                File.Copy(Path.Combine(strFrom, Path.GetFileName(f)), Path.Combine(strTo, Path.GetFileName(f)), true);
            }
        }
    }

    /// <summary>
    /// The tests share Program's static state and the program folder, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Program statics")]
    public class ProgramStatics : ICollectionFixture<ProgramFolder>
    {
    }

    /// <summary>
    /// A test of the running program: it starts with no data file open and the statics as ProgramFolder set them;
    /// at its end the data file it left open is closed, windows it left up are shut, the main window is hidden and
    /// Program's static fields are put back. Modal windows are answered with answer(); one that nobody answers is
    /// closed after a while and fails the test, so the run does not hang.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        private const int UNANSWERED_SECONDS = 10;
        private static readonly Dictionary<Form, DateTime> dictUp = new Dictionary<Form, DateTime>();
        private static readonly List<string> alstUnanswered = new List<string>();
        private static readonly System.Threading.Timer tmrWatchdog = new System.Threading.Timer(watch, null, 1000, 1000);
        private static readonly FieldInfo[] afiStatics = typeof(Program).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(fi => !fi.IsLiteral && !fi.IsInitOnly).ToArray();

        private readonly object[] aoStatics = afiStatics.Select(fi => fi.GetValue(null)).ToArray();
        private readonly List<Exception> alstErrors = new List<Exception>();
        private Timer tmrAnswers;
        private View vwOwn;

        /// <summary>The label text of each window answer() answered, in turn.</summary>
        protected readonly List<string> seen = new List<string>();

        /// <summary>The last window answer() answered.</summary>
        protected Form lastAnswered;

        protected ProgramTest()
        {
            lock (alstUnanswered)
            {
                alstUnanswered.Clear();
            }
            // Options kept from a file an earlier test closed would be handed to the next file opened.
            File.Delete(Application.StartupPath + @"\util\last_opt.snn");
            File.Delete(Application.StartupPath + @"\util\last_opt.ini");
        }

        /// <summary>A new main window, shown, as Program.vwCurrentView for this test.</summary>
        protected View newView()
        {
            Program.vwCurrentView = vwOwn = new View();
            vwOwn.Show();
            return vwOwn;
        }

        /// <summary>The main window shown, as a file is opened in the running program.</summary>
        protected static void showView()
        {
            Program.vwCurrentView.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Answers the next modal windows in turn, one answer each, from a timer on the test's thread: a button's
        /// caption clicks it, "text:..." types into the window's first text box and clicks OK, "close" closes the
        /// window once it is shown. Answers left over are dropped by the next call, by the end of the test and after
        /// 30 seconds, so none answers a window it was not meant for.
        /// </summary>
        protected void answer(params string[] astrAnswers)
        {
            answer(astrAnswers.Select(a => (Action<Form>)(f => reply(f, a))).ToArray());
        }

        /// <summary>As answer(captions), each window handed to an action that answers it (reply() helps).</summary>
        protected void answer(params Action<Form>[] aActions)
        {
            Queue<Action<Form>> q = new Queue<Action<Form>>(aActions);
            HashSet<Form> done = new HashSet<Form>();
            DateTime dtEnd = DateTime.Now.AddSeconds(30);
            tmrAnswers?.Stop();
            if (q.Count == 0)
            {
                return;
            }
            Timer t = tmrAnswers = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Modal && !done.Contains(x));
                if (f != null)
                {
                    done.Add(f);
                    lastAnswered = f;
                    seen.Add(text(f));
                    try
                    {
                        q.Dequeue()(f);
                    }
                    catch (Exception ex)
                    {
                        alstErrors.Add(ex);
                        f.Close();
                    }
                }
                if (q.Count == 0 || DateTime.Now > dtEnd)
                {
                    t.Stop();
                }
            };
            t.Start();
        }

        /// <summary>Answers a window as answer(captions) does.</summary>
        protected static void reply(Form f, string a)
        {
            if (a == "close")
            {
                f.BeginInvoke((Action)f.Close);
                return;
            }
            if (a.StartsWith("text:"))
            {
                f.Controls.OfType<TextBox>().First().Text = a.Substring(5);
                a = "OK";
            }
            Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == a);
            if (b == null)
            {
                throw new InvalidOperationException("No button " + a + " in the window \"" + f.Text + "\": " + text(f));
            }
            b.PerformClick();
        }

        /// <summary>The texts of a window's labels.</summary>
        protected static string text(Form f)
        {
            return string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text));
        }

        /// <summary>
        /// Closes a modal window of this process that has been up too long (its test would wait for ever) and notes it.
        /// Runs on a thread of its own, as the test's thread is held in the window's loop.
        /// </summary>
        private static void watch(object o)
        {
            Form[] af;
            try
            {
                af = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !f.IsDisposed).ToArray();
            }
            catch (InvalidOperationException)
            {
                return;     // the list changed while it was read
            }
            lock (alstUnanswered)
            {
                foreach (Form f in dictUp.Keys.Except(af).ToList())
                {
                    dictUp.Remove(f);
                }
                foreach (Form f in af)
                {
                    if (!dictUp.ContainsKey(f))
                    {
                        dictUp[f] = DateTime.Now;
                    }
                    else if (DateTime.Now > dictUp[f].AddSeconds(UNANSWERED_SECONDS))
                    {
                        alstUnanswered.Add("\"" + f.Text + "\" (" + f.GetType().Name + "): " + text(f));
                        dictUp[f] = DateTime.Now;
                        f.BeginInvoke((Action)(() =>
                        {
                            f.Close();
                            f.Dispose();
                        }));
                    }
                }
            }
        }

        public void Dispose()
        {
            tmrAnswers?.Stop();
            try
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != ProgramFolder.vwMain && f != vwOwn).ToList())
                {
                    f.Dispose();
                }
                if (Program.currentMDBFilePath != null)
                {
                    Program.closeThisFile();
                }
            }
            finally
            {
                for (int i = 0; i < afiStatics.Length; i++)
                {
                    afiStatics[i].SetValue(null, aoStatics[i]);
                }
                vwOwn?.Dispose();
                ProgramFolder.vwMain.Hide();
                Application.DoEvents();
            }
            lock (alstUnanswered)
            {
                Assert.True(alstUnanswered.Count == 0, "Modal windows left unanswered, closed: " + string.Join("; ", alstUnanswered));
            }
            if (alstErrors.Count > 0)
            {
                throw new AggregateException("Answering a window failed", alstErrors);
            }
        }
    }
}
