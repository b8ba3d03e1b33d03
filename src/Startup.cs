using System;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Welcome dialog shown modally before the main window on every start until the user ticks
    /// "Don't show this again", which writes util\ssscr.bin (Program.Main skips the dialog while
    /// that file exists).
    /// </summary>
    public partial class Startup : Form
    {
        public Startup()
        {
            InitializeComponent();
            string strProduct = Program.bWQStat ? "WQStat Plus" : "Belrilin";
            Text = "Welcome to " + strProduct;
            lblWelcome.Text = "Welcome to " + strProduct + " " + Program.VERSION + ", statistical analysis of groundwater monitoring data." + Environment.NewLine + Environment.NewLine +
                "To get started:" + Environment.NewLine +
                "  - File->Select Data File... opens a data file (.Belrilin, or .mdb from an earlier version)." + Environment.NewLine +
                "  - File->Import creates a data file from a text or Excel file." + Environment.NewLine +
                "  - The Options menu sets the regulatory standard and the statistical and report settings." + Environment.NewLine +
                "  - Check constituents and " + Program.strMP.ToLower() + "s in the tree, then choose a test from the Analysis menu." + Environment.NewLine + Environment.NewLine +
                "Sample data files are in the data folder of the program folder." +
                (Program.strDraft == "DEMO" ? Environment.NewLine + Environment.NewLine + "This is an evaluation copy: printed pages are marked DEMO." : "");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes util\ssscr.bin when "Don't show this again" is ticked, however the dialog is
        /// closed.
        /// </summary>
        private void Startup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!cbxDontShowAgain.Checked)
            {
                return;
            }
            try
            {
                File.WriteAllText(Application.StartupPath + @"\util\ssscr.bin", DateTime.Now.ToString());
            }
            catch (Exception ex)
            {
                Log.log("Unable to write util\\ssscr.bin: " + ex.Message);
            }
        }
    }
}
