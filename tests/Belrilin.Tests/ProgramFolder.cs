using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Belrilin.Tests
{
    /// <summary>
    /// Under dotnet test, Application.StartupPath is the test host's folder, not the test output; the program reads its
    /// files there, so the program folder that the build laid out in the test output is copied there once per run.
    /// </summary>
    public class ProgramFolder
    {
        public ProgramFolder()
        {
            string strFrom = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string strTo = Application.StartupPath;
            if (Path.GetFullPath(strFrom) == Path.GetFullPath(strTo))
            {
                return;
            }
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
}
