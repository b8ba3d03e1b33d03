/*
 * Runs the real program as a separate Mono process and answers its windows through xdotool,
 * checking start-up, the demo countdown and expiry. The constructor copies the build output,
 * without the test and xunit assemblies, together with the util folder into a fresh temp folder
 * that has its own home; Dispose kills any process still running and deletes that folder. Each
 * test calls start once, then waits for windows by title and sends keys, so the order of answers
 * must match the order in which the program shows its windows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// Start-up as a user meets it: Lanlaren.exe started under Mono from a fresh program folder, its windows read and
    /// answered through xdotool on the test's X display.
    /// </summary>
    public class StartupTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance means no test sees another test's marker, log or
        /// settings.
        /// </summary>
        private readonly string strFolder = Path.Combine(Path.GetTempPath(), "belrilin-start-" + Guid.NewGuid().ToString("N"));
        private readonly string strHome;
        private Process pr;

        public StartupTests()
        {
            strHome = Path.Combine(strFolder, "home");
            string strFrom = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(strFolder, "util"));
            Directory.CreateDirectory(strHome);
            foreach (string f in Directory.GetFiles(strFrom))
            {
                // The test and xunit assemblies stay behind, so the program folder holds only the
                // program's own files.
                if (!Path.GetFileName(f).StartsWith("Belrilin.Tests") && !Path.GetFileName(f).StartsWith("xunit"))
                {
                    File.Copy(f, Path.Combine(strFolder, Path.GetFileName(f)));
                }
            }
            foreach (string f in Directory.GetFiles(Path.Combine(strFrom, "util")))
            {
                File.Copy(f, Path.Combine(strFolder, "util", Path.GetFileName(f)));
            }
        }

        public void Dispose()
        {
            // Tests that expect the program to end leave pr already exited, so only a process that
            // is still running is killed.
            if (pr != null && !pr.HasExited)
            {
                pr.Kill();
            }
            Directory.Delete(strFolder, true);
        }

        private void start()
        {
            // The process starts in the copied folder, not the program's default folder, so every
            // test first answers the warning about that.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "Lanlaren.exe") { WorkingDirectory = strFolder, UseShellExecute = false };
            // HOME and XDG_CONFIG_HOME point into the temp folder, so the trial marker is written
            // under home/.config there.
            psi.EnvironmentVariables["HOME"] = strHome;
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(strHome, ".config");
            // MONO_IOMAP=all makes Mono match the program's Windows-style paths regardless of case
            // and separator.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            pr = Process.Start(psi);
        }

        private static string xdotool(string strArgs)
        {
            Process p = Process.Start(new ProcessStartInfo("xdotool", strArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Output is read to the end before waiting, so a full pipe cannot stall the child. An
            // empty trimmed result means no window matched.
            string s = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return s.Trim();
        }

        /// <summary>
        /// Waits for a visible window whose name matches the pattern; true when it came.
        /// </summary>
        private bool waitFor(string strPattern, int iSeconds = 60)
        {
            // Polls every half second until the deadline passes or the program exits, whichever
            // comes first; a program that has ended makes the wait return false.
            for (DateTime end = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < end && !pr.HasExited; Thread.Sleep(500))
            {
                // --name takes a regular expression over window titles, so callers use ^ and .* to
                // anchor and skip parts of a title.
                if (xdotool("search --onlyvisible --name \"" + strPattern + "\"") != "")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Types the keys into the window whose name matches: without a window manager they go to the window under
        /// the pointer, so the pointer is put on it first.
        /// </summary>
        private void keys(string strPattern, string strKeys)
        {
            Assert.True(waitFor(strPattern), "no window " + strPattern);
            // A half-second pause gives the window time to finish appearing before the pointer
            // moves onto it.
            Thread.Sleep(500);
            // %1 is the first window the search found; the pointer goes 10 pixels in from its
            // corner.
            xdotool("search --onlyvisible --name \"" + strPattern + "\" mousemove --window %1 10 10");
            xdotool("key " + strKeys);
        }

        private void answer(string strPattern)
        {
            keys(strPattern, "Return");
        }

        [Fact]
        public void Start_ShowsTheMainWindowInDemoMode_AndClosingEndsTheProgram()
        {
            start();
            answer("not running from its default folder");
            answer("Welcome to Belrilin");
            // Starting the program writes the trial marker under the redirected config folder.
            Assert.True(File.Exists(Path.Combine(strHome, ".config", "msdlin", "msdlim.005")));
            // The title shows no data file and the full 30 days; alt+f followed by x closes the
            // program from its menu.
            keys("^Belrilin - No Data File Selected .*Demo: 30 days left", "alt+f");
            Thread.Sleep(500);
            xdotool("key x");
            // The program must end by itself within 30 seconds with exit code 0, and the log in
            // util must say that no analysis ran.
            Assert.True(pr.WaitForExit(30000));
            Assert.Equal(0, pr.ExitCode);
            Assert.Contains("No analysis has been run.", File.ReadAllText(Path.Combine(strFolder, "util", "statslog.txt")));
        }

        [Fact]
        public void Start_CountsTheTrialDownFromTheMarker_AndSkipsTheWelcomeOnceItsMarkerExists()
        {
            string strMarker = Path.Combine(strHome, ".config", "msdlin", "msdlim.005");
            Directory.CreateDirectory(Path.GetDirectoryName(strMarker));
            File.WriteAllText(strMarker, "TRUE");
            // The marker's write time is taken as the trial start: 10 days back leaves 20 days in
            // the title.
            File.SetLastWriteTime(strMarker, DateTime.Now.AddDays(-10));
            // An ssscr.bin in util, empty here, is what makes the program skip the Welcome window.
            File.WriteAllText(Path.Combine(strFolder, "util", "ssscr.bin"), "");
            start();
            answer("not running from its default folder");
            Assert.True(waitFor("^Belrilin - No Data File Selected .*Demo: 20 days left"));
            Assert.Equal("", xdotool("search --onlyvisible --name \"Welcome to Belrilin\""));
            // The process is killed rather than closed, so Dispose then finds it already exited.
            pr.Kill();
        }

        [Fact]
        public void Start_EndsWithNoWindowAfterThirtyDays()
        {
            string strMarker = Path.Combine(strHome, ".config", "msdlin", "msdlim.005");
            Directory.CreateDirectory(Path.GetDirectoryName(strMarker));
            File.WriteAllText(strMarker, "TRUE");
            // 30 days back ends the trial: the program shows a message and quits without opening a
            // main window.
            File.SetLastWriteTime(strMarker, DateTime.Now.AddDays(-30));
            start();
            answer("not running from its default folder");
            answer("^OK$");     // the expiry message box, drawn by Mono without named text
            // A short wait is enough here, because waitFor also stops as soon as the program
            // exits.
            Assert.False(waitFor("^Belrilin - ", 3));
            Assert.True(pr.WaitForExit(30000));
            // statslog.txt exists but lacks the line that the normal close wrote in the first
            // test.
            Assert.DoesNotContain("No analysis has been run.", File.ReadAllText(Path.Combine(strFolder, "util", "statslog.txt")));
        }
    }
}
