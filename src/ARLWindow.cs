using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// Reporting-limit choices for non-detects and trace values: alternate limits from the data
    /// file, replacement of each point's limits by the highest, median or most recent limit, and
    /// what is substituted for a non-detect or trace value. Opened from the Data tab of Options,
    /// whose files hold these settings too. util\ARLDEFLT.dat and util\ASTM_ARL.dat hold the
    /// defaults in the same "name=value" lines.
    /// </summary>
    public partial class ARLWindow : Form
    {
        /// <summary>
        /// Settings as they were when the dialog opened, restored on Cancel.
        /// </summary>
        private List<string> alstSettingsWhenShown;

        public ARLWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the choices from a file of "name=value" lines such as util\ARLDEFLT.dat.
        /// </summary>
        public void restoreSettings(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int iEquals = line.IndexOf('=');
                if (iEquals > 0)
                {
                    applySetting(line.Substring(0, iEquals).Trim(), line.Substring(iEquals + 1));
                }
            }
            Log.log("Reporting limit settings restored from " + path);
        }

        /// <summary>
        /// Sets one choice by its control name; other names are passed over.
        /// </summary>
        internal void applySetting(string name, string value)
        {
            Control[] ac = Controls.Find(name, true);
            if (ac.Length == 1 && (ac[0] is CheckBox || ac[0] is RadioButton))
            {
                Options.setValue(ac[0], value);
            }
        }

        private void ARLWindow_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                alstSettingsWhenShown = Options.settingsLines(this);
            }
        }

        private void ARLWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                foreach (string line in alstSettingsWhenShown)
                {
                    int iEquals = line.IndexOf('=');
                    applySetting(line.Substring(0, iEquals), line.Substring(iEquals + 1));
                }
            }
        }
    }
}
