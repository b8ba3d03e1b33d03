using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Belrilin
{
    /// <summary>
    /// The Configure dialog: every statistical and output setting the program reads, on tabs named
    /// by the prefixes of their controls. The one instance, Program.optionsInUse, is read
    /// throughout the program. Its settings, with those of its ARLWindow, are kept with the data
    /// file in strMainOptionsFN as plain "name=value" lines, the same format as util\*.std.
    /// </summary>
    public partial class Options : Form
    {
        /// <summary>
        /// The reporting-limit choices for non-detects and trace values. Saved and read with
        /// these options.
        /// </summary>
        public ARLWindow ARLWindow;

        /// <summary>
        /// Season start dates (boxed DateTime; only Month and Day count), ascending. Follows
        /// tbxSeasons.
        /// </summary>
        public ArrayList alstSeasons = new ArrayList();

        /// <summary>
        /// Key of the line that names the standard in an options file.
        /// </summary>
        private const string STANDARD_KEY = "Standard";

        /// <summary>
        /// Settings as they were when the dialog opened, restored when it closes without OK.
        /// </summary>
        private string[] astrSettingsWhenShown;

        public Options()
        {
            InitializeComponent();
            ARLWindow = new ARLWindow();
            Text = "Configure " + (Program.bWQStat ? "WQStat Plus" : "Belrilin");
            tbxSeasons_TextChanged(null, null);
        }

        /// <summary>
        /// The options file of the open data file, in util\&lt;cdf&gt;\.
        /// </summary>
        public string strMainOptionsFN
        {
            get
            {
                return Application.StartupPath + @"\util\" + Program.currentDataFile + @"\options.snn";
            }
        }

        /// <summary>
        /// The retest (resample) plan, as on the Data tab: "1 of 2", "1 of 3", "2 of 3", "1 of 4"
        /// or "2 of 4".
        /// </summary>
        public string RetestPlan
        {
            get
            {
                return dat_tbxRetest.Text;
            }
        }

        /// <summary>
        /// Scale applied to the fonts of printed reports (1 = 100%).
        /// </summary>
        public float fFontScale2
        {
            get
            {
                return (float)nudFontScale.Value / 100f;
            }
        }

        /// <summary>
        /// The per-test false-positive rate that keeps the site-wide rate at 10% a year over
        /// wells × constituents × evaluations independent tests: 1 − 0.9^(1/(w·c·e)).
        /// </summary>
        public static double perTestAlpha(int complianceWells, int constituents, int evaluationsPerYear)
        {
            return 1 - Math.Pow(0.9, 1.0 / ((double)complianceWells * constituents * evaluationsPerYear));
        }

        /// <summary>
        /// Sets the prediction-limit alpha from the three counts on the Prediction Limits tab, so
        /// that the site-wide false-positive rate is 10% a year.
        /// </summary>
        public void pl_btnCA_Alpha_Click(object sender, EventArgs e)
        {
            int complianceWells = Util.safeIntParse(pl_mtbxNComplianceWells.Text, "", 0);
            int constituents = Util.safeIntParse(pl_mtbxNConstituents.Text, "", 0);
            int evaluationsPerYear = Util.safeIntParse(pl_mtbxEvaluationsPerYear.Text, "", 0);
            if (complianceWells < 1 || constituents < 1 || evaluationsPerYear < 1)
            {
                Util.error("Enter the numbers of compliance wells, constituents and evaluations per year (each at least 1) on the Prediction Limits tab of Configure " + (Program.bWQStat ? "WQStat Plus" : "Belrilin") + ".");
                return;
            }
            double alpha = perTestAlpha(complianceWells, constituents, evaluationsPerYear);
            pl_tbxAlpha.Text = formatAlpha(alpha);
            Log.log("Alpha per test set to " + pl_tbxAlpha.Text + " for " + complianceWells + " compliance wells, " + constituents + " constituents, " + evaluationsPerYear + " evaluations a year");
        }

        /// <summary>
        /// An alpha as decimal text with four significant digits, e.g. 0.0002634.
        /// </summary>
        internal static string formatAlpha(double alpha)
        {
            double scale = Math.Pow(10, Math.Floor(Math.Log10(alpha)) - 3);
            return (Math.Round(alpha / scale) * scale).ToString("0.##############", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes every setting, with the standard and the ARLWindow settings, to path. With
        /// show_message_to_restart the user is told that some changes show when the data file is
        /// next opened.
        /// </summary>
        public void save(string path, bool show_message_to_restart)
        {
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                sw.WriteLine(STANDARD_KEY + "=" + Program.strStandards);
                foreach (string line in settingsLines(this))
                {
                    sw.WriteLine(line);
                }
                foreach (string line in settingsLines(ARLWindow))
                {
                    sw.WriteLine(line);
                }
            }
            Log.log("Options saved to " + path);
            if (show_message_to_restart)
            {
                Util.request("Settings saved. The well labels change when the data file is next opened.");
            }
        }

        /// <summary>
        /// Reads settings written by save (an options file or util\*.std). Names not in the file
        /// keep their values; the .std files hold only a standard's statistical settings, so the
        /// Output tab keeps the user's choices across a switch. With standardsAlreadyLoaded the caller has already set the standard
        /// and its reporting-limit defaults, so the file's standard and ARLWindow lines are
        /// passed over; otherwise the file also sets Program.strStandards.
        /// </summary>
        public void readSavedSettings(string path, bool standardsAlreadyLoaded)
        {
            string[] lines = File.ReadAllLines(path);
            applySettings(lines, standardsAlreadyLoaded);
            Log.log("Options read from " + path);
        }

        /// <summary>
        /// Applies "name=value" lines to this form and to ARLWindow.
        /// </summary>
        private void applySettings(string[] lines, bool standardsAlreadyLoaded)
        {
            Dictionary<string, Control> dictMine = settingControls(this);
            foreach (string line in lines)
            {
                int iEquals = line.IndexOf('=');
                if (iEquals < 1)
                {
                    continue;
                }
                string strName = line.Substring(0, iEquals).Trim();
                string strValue = line.Substring(iEquals + 1);
                if (strName == STANDARD_KEY)
                {
                    if (!standardsAlreadyLoaded && strValue != Program.strStandards)
                    {
                        Program.strStandards = strValue;
                        if (Program.vwCurrentView != null)
                        {
                            Program.vwCurrentView.setStandardsCheckmark();
                        }
                    }
                }
                else if (dictMine.ContainsKey(strName))
                {
                    setValue(dictMine[strName], strValue);
                }
                else if (!standardsAlreadyLoaded)
                {
                    ARLWindow.applySetting(strName, strValue);
                }
            }
        }

        /// <summary>
        /// The controls of a form that hold settings (check boxes, radio buttons, text boxes,
        /// combo boxes and number boxes), by name, in tab order.
        /// </summary>
        internal static Dictionary<string, Control> settingControls(Control parent)
        {
            Dictionary<string, Control> dict = new Dictionary<string, Control>();
            addSettingControls(parent, dict);
            return dict;
        }

        private static void addSettingControls(Control parent, Dictionary<string, Control> dict)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.Name != "" && (c is CheckBox || c is RadioButton || c is TextBoxBase || c is ComboBox || c is NumericUpDown))
                {
                    dict[c.Name] = c;
                }
                addSettingControls(c, dict);
            }
        }

        /// <summary>
        /// "name=value" lines for every setting control of a form.
        /// </summary>
        internal static List<string> settingsLines(Control parent)
        {
            List<string> lines = new List<string>();
            foreach (Control c in settingControls(parent).Values)
            {
                lines.Add(c.Name + "=" + valueOf(c));
            }
            return lines;
        }

        private static string valueOf(Control c)
        {
            if (c is CheckBox)
            {
                return ((CheckBox)c).Checked.ToString();
            }
            if (c is RadioButton)
            {
                return ((RadioButton)c).Checked.ToString();
            }
            if (c is NumericUpDown)
            {
                return ((NumericUpDown)c).Value.ToString(CultureInfo.InvariantCulture);
            }
            return c.Text;
        }

        internal static void setValue(Control c, string value)
        {
            if (c is CheckBox)
            {
                ((CheckBox)c).Checked = value == "True";
            }
            else if (c is RadioButton)
            {
                ((RadioButton)c).Checked = value == "True";
            }
            else if (c is NumericUpDown)
            {
                NumericUpDown nud = (NumericUpDown)c;
                nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, decimal.Parse(value, CultureInfo.InvariantCulture)));
            }
            else
            {
                c.Text = value;
            }
        }

        /// <summary>
        /// Keeps alstSeasons in step with the season starts typed as month/day, e.g.
        /// "1/1, 4/1, 7/1, 10/1". Text that does not parse leaves the seasons as they were.
        /// </summary>
        private void tbxSeasons_TextChanged(object sender, EventArgs e)
        {
            ArrayList alst = new ArrayList();
            foreach (string s in tbxSeasons.Text.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DateTime dt;
                if (!DateTime.TryParseExact(s.Trim(), "M/d", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return;
                }
                alst.Add(new DateTime(2000, dt.Month, dt.Day));
            }
            if (alst.Count == 0)
            {
                return;
            }
            alst.Sort();
            alstSeasons = alst;
        }

        private void btnARL_Click(object sender, EventArgs e)
        {
            ARLWindow.ShowDialog(this);
        }

        /// <summary>
        /// Each time the dialog opens, the settings are noted so that Cancel can put them back.
        /// The stability grouping choices are editable while it is open; elsewhere their Enabled
        /// marks a running stability test, so they are disabled when it closes.
        /// </summary>
        private void Options_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                List<string> lines = settingsLines(this);
                lines.AddRange(settingsLines(ARLWindow));
                astrSettingsWhenShown = lines.ToArray();
            }
            rbtnMonth.Enabled = Visible;
            rbtnSeason.Enabled = Visible;
        }

        /// <summary>
        /// OK keeps the changes and saves them with the open data file; any other close puts
        /// back the settings the dialog opened with.
        /// </summary>
        private void Options_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                applySettings(astrSettingsWhenShown, false);
                return;
            }
            Log.log("Configure: OK");
            if (!string.IsNullOrEmpty(Program.currentDataFile))
            {
                bool bLabelChanged = Array.IndexOf(astrSettingsWhenShown, "cbxLabelUpgradient=" + cbxLabelUpgradient.Checked) < 0;
                save(strMainOptionsFN, show_message_to_restart: bLabelChanged);
            }
        }
    }
}
