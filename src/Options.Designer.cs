namespace Belrilin
{
    partial class Options
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tabOptions = new System.Windows.Forms.TabControl();
            this.tabDat = new System.Windows.Forms.TabPage();
            this.lblExcludeFlags = new System.Windows.Forms.Label();
            this.tbxExcludeFlags = new System.Windows.Forms.TextBox();
            this.cbxAutomaticallyProcessResamples = new System.Windows.Forms.CheckBox();
            this.lblRetest = new System.Windows.Forms.Label();
            this.dat_tbxRetest = new System.Windows.Forms.TextBox();
            this.lblRetestPlans = new System.Windows.Forms.Label();
            this.grpDuplicates = new System.Windows.Forms.GroupBox();
            this.rbtnIndividualObservations = new System.Windows.Forms.RadioButton();
            this.rbtnMeanOfEach = new System.Windows.Forms.RadioButton();
            this.rbtnMedianOfEach = new System.Windows.Forms.RadioButton();
            this.grpStability = new System.Windows.Forms.GroupBox();
            this.rbtnMonth = new System.Windows.Forms.RadioButton();
            this.rbtnSeason = new System.Windows.Forms.RadioButton();
            this.tbxSeasons = new System.Windows.Forms.TextBox();
            this.btnARL = new System.Windows.Forms.Button();
            this.tabPl = new System.Windows.Forms.TabPage();
            this.pl_cbx2Tail = new System.Windows.Forms.CheckBox();
            this.lblPlAlpha = new System.Windows.Forms.Label();
            this.pl_tbxAlpha = new System.Windows.Forms.TextBox();
            this.lblPlBackgroundN = new System.Windows.Forms.Label();
            this.pl_mtbxBackgroundN = new System.Windows.Forms.MaskedTextBox();
            this.lblPlWells = new System.Windows.Forms.Label();
            this.pl_mtbxNComplianceWells = new System.Windows.Forms.MaskedTextBox();
            this.lblPlConstituents = new System.Windows.Forms.Label();
            this.pl_mtbxNConstituents = new System.Windows.Forms.MaskedTextBox();
            this.lblPlEvaluations = new System.Windows.Forms.Label();
            this.pl_mtbxEvaluationsPerYear = new System.Windows.Forms.MaskedTextBox();
            this.pl_btnCA_Alpha = new System.Windows.Forms.Button();
            this.lblPlNote = new System.Windows.Forms.Label();
            this.tabAn = new System.Windows.Forms.TabPage();
            this.an_cbx2Tail = new System.Windows.Forms.CheckBox();
            this.tabConf = new System.Windows.Forms.TabPage();
            this.conf_cbx2Tail = new System.Windows.Forms.CheckBox();
            this.conf_cbxLimitEachWellTo = new System.Windows.Forms.CheckBox();
            this.conf_cmbxLimitEachWellToThis = new System.Windows.Forms.ComboBox();
            this.lblConfValues = new System.Windows.Forms.Label();
            this.tabCc = new System.Windows.Forms.TabPage();
            this.cc_cbx2Tail = new System.Windows.Forms.CheckBox();
            this.tabTr = new System.Windows.Forms.TabPage();
            this.tr_cbxLimitEachWellTo = new System.Windows.Forms.CheckBox();
            this.tr_cmbxLimitEachWellToThis = new System.Windows.Forms.ComboBox();
            this.lblTrValues = new System.Windows.Forms.Label();
            this.tabOt = new System.Windows.Forms.TabPage();
            this.ot_cbxOutliersCombineBackgroundWells = new System.Windows.Forms.CheckBox();
            this.tabOutput = new System.Windows.Forms.TabPage();
            this.cbxRoundLimits = new System.Windows.Forms.CheckBox();
            this.tbxDigits = new System.Windows.Forms.TextBox();
            this.lblDigits = new System.Windows.Forms.Label();
            this.cbxTruncate = new System.Windows.Forms.CheckBox();
            this.tbxTruncate = new System.Windows.Forms.TextBox();
            this.lblTruncate = new System.Windows.Forms.Label();
            this.cbxUseCAS = new System.Windows.Forms.CheckBox();
            this.cbxLabelUpgradient = new System.Windows.Forms.CheckBox();
            this.cbxBlackAndWhiteOutput = new System.Windows.Forms.CheckBox();
            this.cbxBorderAroundDataPage = new System.Windows.Forms.CheckBox();
            this.cbxWideMargins = new System.Windows.Forms.CheckBox();
            this.cbxFourPlotsPerPage = new System.Windows.Forms.CheckBox();
            this.cbxShowDeselectedValuesTS = new System.Windows.Forms.CheckBox();
            this.cbxShowDeselectedValuesDataPages = new System.Windows.Forms.CheckBox();
            this.lblFontScale = new System.Windows.Forms.Label();
            this.nudFontScale = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabOptions.SuspendLayout();
            this.tabDat.SuspendLayout();
            this.grpDuplicates.SuspendLayout();
            this.grpStability.SuspendLayout();
            this.tabPl.SuspendLayout();
            this.tabAn.SuspendLayout();
            this.tabConf.SuspendLayout();
            this.tabCc.SuspendLayout();
            this.tabTr.SuspendLayout();
            this.tabOt.SuspendLayout();
            this.tabOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.tabDat);
            this.tabOptions.Controls.Add(this.tabPl);
            this.tabOptions.Controls.Add(this.tabAn);
            this.tabOptions.Controls.Add(this.tabConf);
            this.tabOptions.Controls.Add(this.tabCc);
            this.tabOptions.Controls.Add(this.tabTr);
            this.tabOptions.Controls.Add(this.tabOt);
            this.tabOptions.Controls.Add(this.tabOutput);
            this.tabOptions.Location = new System.Drawing.Point(12, 12);
            this.tabOptions.Size = new System.Drawing.Size(616, 380);
            this.tabOptions.Name = "tabOptions";
            // 
            // tabDat
            // 
            this.tabDat.Controls.Add(this.lblExcludeFlags);
            this.tabDat.Controls.Add(this.tbxExcludeFlags);
            this.tabDat.Controls.Add(this.cbxAutomaticallyProcessResamples);
            this.tabDat.Controls.Add(this.lblRetest);
            this.tabDat.Controls.Add(this.dat_tbxRetest);
            this.tabDat.Controls.Add(this.lblRetestPlans);
            this.tabDat.Controls.Add(this.grpDuplicates);
            this.tabDat.Controls.Add(this.grpStability);
            this.tabDat.Controls.Add(this.btnARL);
            this.tabDat.Location = new System.Drawing.Point(4, 22);
            this.tabDat.Size = new System.Drawing.Size(608, 354);
            this.tabDat.Padding = new System.Windows.Forms.Padding(3);
            this.tabDat.Text = "Data";
            this.tabDat.UseVisualStyleBackColor = true;
            this.tabDat.Name = "tabDat";
            // 
            // lblExcludeFlags
            // 
            this.lblExcludeFlags.Location = new System.Drawing.Point(12, 14);
            this.lblExcludeFlags.Text = "Exclude values carrying these flags (a leading - keeps only the values carrying them):";
            this.lblExcludeFlags.Name = "lblExcludeFlags";
            this.lblExcludeFlags.AutoSize = true;
            // 
            // tbxExcludeFlags
            // 
            this.tbxExcludeFlags.Location = new System.Drawing.Point(12, 34);
            this.tbxExcludeFlags.Size = new System.Drawing.Size(120, 20);
            this.tbxExcludeFlags.Name = "tbxExcludeFlags";
            // 
            // cbxAutomaticallyProcessResamples
            // 
            this.cbxAutomaticallyProcessResamples.Location = new System.Drawing.Point(12, 66);
            this.cbxAutomaticallyProcessResamples.Text = "Automatically process resamples (values flagged R)";
            this.cbxAutomaticallyProcessResamples.Name = "cbxAutomaticallyProcessResamples";
            this.cbxAutomaticallyProcessResamples.AutoSize = true;
            // 
            // lblRetest
            // 
            this.lblRetest.Location = new System.Drawing.Point(30, 93);
            this.lblRetest.Text = "Retest plan:";
            this.lblRetest.Name = "lblRetest";
            this.lblRetest.AutoSize = true;
            // 
            // dat_tbxRetest
            // 
            this.dat_tbxRetest.Location = new System.Drawing.Point(110, 90);
            this.dat_tbxRetest.Size = new System.Drawing.Size(60, 20);
            this.dat_tbxRetest.Text = "1 of 2";
            this.dat_tbxRetest.Name = "dat_tbxRetest";
            // 
            // lblRetestPlans
            // 
            this.lblRetestPlans.Location = new System.Drawing.Point(176, 93);
            this.lblRetestPlans.Text = "1 of 2, 1 of 3, 2 of 3, 1 of 4 or 2 of 4";
            this.lblRetestPlans.Name = "lblRetestPlans";
            this.lblRetestPlans.AutoSize = true;
            // 
            // grpDuplicates
            // 
            this.grpDuplicates.Controls.Add(this.rbtnIndividualObservations);
            this.grpDuplicates.Controls.Add(this.rbtnMeanOfEach);
            this.grpDuplicates.Controls.Add(this.rbtnMedianOfEach);
            this.grpDuplicates.Location = new System.Drawing.Point(12, 124);
            this.grpDuplicates.Size = new System.Drawing.Size(280, 96);
            this.grpDuplicates.Text = "Duplicate samples on one date";
            this.grpDuplicates.Name = "grpDuplicates";
            // 
            // rbtnIndividualObservations
            // 
            this.rbtnIndividualObservations.Location = new System.Drawing.Point(12, 20);
            this.rbtnIndividualObservations.Text = "Individual observations";
            this.rbtnIndividualObservations.Name = "rbtnIndividualObservations";
            this.rbtnIndividualObservations.AutoSize = true;
            // 
            // rbtnMeanOfEach
            // 
            this.rbtnMeanOfEach.Location = new System.Drawing.Point(12, 44);
            this.rbtnMeanOfEach.Text = "Mean of each date's values";
            this.rbtnMeanOfEach.Checked = true;
            this.rbtnMeanOfEach.TabStop = true;
            this.rbtnMeanOfEach.Name = "rbtnMeanOfEach";
            this.rbtnMeanOfEach.AutoSize = true;
            // 
            // rbtnMedianOfEach
            // 
            this.rbtnMedianOfEach.Location = new System.Drawing.Point(12, 68);
            this.rbtnMedianOfEach.Text = "Median of each date's values";
            this.rbtnMedianOfEach.Name = "rbtnMedianOfEach";
            this.rbtnMedianOfEach.AutoSize = true;
            // 
            // grpStability
            // 
            this.grpStability.Controls.Add(this.rbtnMonth);
            this.grpStability.Controls.Add(this.rbtnSeason);
            this.grpStability.Controls.Add(this.tbxSeasons);
            this.grpStability.Location = new System.Drawing.Point(304, 124);
            this.grpStability.Size = new System.Drawing.Size(296, 96);
            this.grpStability.Text = "Stability tests: group values by";
            this.grpStability.Name = "grpStability";
            // 
            // rbtnMonth
            // 
            this.rbtnMonth.Location = new System.Drawing.Point(12, 20);
            this.rbtnMonth.Text = "Month";
            this.rbtnMonth.Checked = true;
            this.rbtnMonth.TabStop = true;
            this.rbtnMonth.Enabled = false;
            this.rbtnMonth.Name = "rbtnMonth";
            this.rbtnMonth.AutoSize = true;
            // 
            // rbtnSeason
            // 
            this.rbtnSeason.Location = new System.Drawing.Point(12, 44);
            this.rbtnSeason.Text = "Season, starting on (month/day):";
            this.rbtnSeason.Enabled = false;
            this.rbtnSeason.Name = "rbtnSeason";
            this.rbtnSeason.AutoSize = true;
            // 
            // tbxSeasons
            // 
            this.tbxSeasons.Location = new System.Drawing.Point(30, 68);
            this.tbxSeasons.Size = new System.Drawing.Size(200, 20);
            this.tbxSeasons.Text = "1/1, 4/1, 7/1, 10/1";
            this.tbxSeasons.TextChanged += new System.EventHandler(this.tbxSeasons_TextChanged);
            this.tbxSeasons.Name = "tbxSeasons";
            // 
            // btnARL
            // 
            this.btnARL.Location = new System.Drawing.Point(12, 236);
            this.btnARL.Size = new System.Drawing.Size(320, 23);
            this.btnARL.Text = "Reporting Limits for Non-Detects and Trace Values...";
            this.btnARL.UseVisualStyleBackColor = true;
            this.btnARL.Click += new System.EventHandler(this.btnARL_Click);
            this.btnARL.Name = "btnARL";
            // 
            // tabPl
            // 
            this.tabPl.Controls.Add(this.pl_cbx2Tail);
            this.tabPl.Controls.Add(this.lblPlAlpha);
            this.tabPl.Controls.Add(this.pl_tbxAlpha);
            this.tabPl.Controls.Add(this.lblPlBackgroundN);
            this.tabPl.Controls.Add(this.pl_mtbxBackgroundN);
            this.tabPl.Controls.Add(this.lblPlWells);
            this.tabPl.Controls.Add(this.pl_mtbxNComplianceWells);
            this.tabPl.Controls.Add(this.lblPlConstituents);
            this.tabPl.Controls.Add(this.pl_mtbxNConstituents);
            this.tabPl.Controls.Add(this.lblPlEvaluations);
            this.tabPl.Controls.Add(this.pl_mtbxEvaluationsPerYear);
            this.tabPl.Controls.Add(this.pl_btnCA_Alpha);
            this.tabPl.Controls.Add(this.lblPlNote);
            this.tabPl.Location = new System.Drawing.Point(4, 22);
            this.tabPl.Size = new System.Drawing.Size(608, 354);
            this.tabPl.Padding = new System.Windows.Forms.Padding(3);
            this.tabPl.Text = "Prediction Limits";
            this.tabPl.UseVisualStyleBackColor = true;
            this.tabPl.Name = "tabPl";
            // 
            // pl_cbx2Tail
            // 
            this.pl_cbx2Tail.Location = new System.Drawing.Point(12, 14);
            this.pl_cbx2Tail.Text = "Two-tailed prediction limits";
            this.pl_cbx2Tail.Name = "pl_cbx2Tail";
            this.pl_cbx2Tail.AutoSize = true;
            // 
            // lblPlAlpha
            // 
            this.lblPlAlpha.Location = new System.Drawing.Point(12, 47);
            this.lblPlAlpha.Text = "Alpha (false-positive rate) per test:";
            this.lblPlAlpha.Name = "lblPlAlpha";
            this.lblPlAlpha.AutoSize = true;
            // 
            // pl_tbxAlpha
            // 
            this.pl_tbxAlpha.Location = new System.Drawing.Point(220, 44);
            this.pl_tbxAlpha.Size = new System.Drawing.Size(90, 20);
            this.pl_tbxAlpha.Text = "0.01";
            this.pl_tbxAlpha.Name = "pl_tbxAlpha";
            // 
            // lblPlBackgroundN
            // 
            this.lblPlBackgroundN.Location = new System.Drawing.Point(12, 77);
            this.lblPlBackgroundN.Text = "Background samples:";
            this.lblPlBackgroundN.Name = "lblPlBackgroundN";
            this.lblPlBackgroundN.AutoSize = true;
            // 
            // pl_mtbxBackgroundN
            // 
            this.pl_mtbxBackgroundN.Location = new System.Drawing.Point(220, 74);
            this.pl_mtbxBackgroundN.Size = new System.Drawing.Size(50, 20);
            this.pl_mtbxBackgroundN.Mask = "9999";
            this.pl_mtbxBackgroundN.PromptChar = ' ';
            this.pl_mtbxBackgroundN.Text = "8";
            this.pl_mtbxBackgroundN.Name = "pl_mtbxBackgroundN";
            // 
            // lblPlWells
            // 
            this.lblPlWells.Location = new System.Drawing.Point(12, 103);
            this.lblPlWells.Text = "Compliance wells:";
            this.lblPlWells.Name = "lblPlWells";
            this.lblPlWells.AutoSize = true;
            // 
            // pl_mtbxNComplianceWells
            // 
            this.pl_mtbxNComplianceWells.Location = new System.Drawing.Point(220, 100);
            this.pl_mtbxNComplianceWells.Size = new System.Drawing.Size(50, 20);
            this.pl_mtbxNComplianceWells.Mask = "9999";
            this.pl_mtbxNComplianceWells.PromptChar = ' ';
            this.pl_mtbxNComplianceWells.Text = "10";
            this.pl_mtbxNComplianceWells.Name = "pl_mtbxNComplianceWells";
            // 
            // lblPlConstituents
            // 
            this.lblPlConstituents.Location = new System.Drawing.Point(12, 129);
            this.lblPlConstituents.Text = "Constituents:";
            this.lblPlConstituents.Name = "lblPlConstituents";
            this.lblPlConstituents.AutoSize = true;
            // 
            // pl_mtbxNConstituents
            // 
            this.pl_mtbxNConstituents.Location = new System.Drawing.Point(220, 126);
            this.pl_mtbxNConstituents.Size = new System.Drawing.Size(50, 20);
            this.pl_mtbxNConstituents.Mask = "9999";
            this.pl_mtbxNConstituents.PromptChar = ' ';
            this.pl_mtbxNConstituents.Text = "10";
            this.pl_mtbxNConstituents.Name = "pl_mtbxNConstituents";
            // 
            // lblPlEvaluations
            // 
            this.lblPlEvaluations.Location = new System.Drawing.Point(12, 155);
            this.lblPlEvaluations.Text = "Evaluations per year:";
            this.lblPlEvaluations.Name = "lblPlEvaluations";
            this.lblPlEvaluations.AutoSize = true;
            // 
            // pl_mtbxEvaluationsPerYear
            // 
            this.pl_mtbxEvaluationsPerYear.Location = new System.Drawing.Point(220, 152);
            this.pl_mtbxEvaluationsPerYear.Size = new System.Drawing.Size(50, 20);
            this.pl_mtbxEvaluationsPerYear.Mask = "9999";
            this.pl_mtbxEvaluationsPerYear.PromptChar = ' ';
            this.pl_mtbxEvaluationsPerYear.Text = "2";
            this.pl_mtbxEvaluationsPerYear.Name = "pl_mtbxEvaluationsPerYear";
            // 
            // pl_btnCA_Alpha
            // 
            this.pl_btnCA_Alpha.Location = new System.Drawing.Point(12, 186);
            this.pl_btnCA_Alpha.Size = new System.Drawing.Size(380, 23);
            this.pl_btnCA_Alpha.Text = "Set Alpha for a 10% Site-Wide False-Positive Rate a Year";
            this.pl_btnCA_Alpha.UseVisualStyleBackColor = true;
            this.pl_btnCA_Alpha.Click += new System.EventHandler(this.pl_btnCA_Alpha_Click);
            this.pl_btnCA_Alpha.Name = "pl_btnCA_Alpha";
            // 
            // lblPlNote
            // 
            this.lblPlNote.Location = new System.Drawing.Point(12, 220);
            this.lblPlNote.Text = "The counts and the retest plan are also used by Options > Power Curves.";
            this.lblPlNote.Name = "lblPlNote";
            this.lblPlNote.AutoSize = true;
            // 
            // tabAn
            // 
            this.tabAn.Controls.Add(this.an_cbx2Tail);
            this.tabAn.Location = new System.Drawing.Point(4, 22);
            this.tabAn.Size = new System.Drawing.Size(608, 354);
            this.tabAn.Padding = new System.Windows.Forms.Padding(3);
            this.tabAn.Text = "ANOVA";
            this.tabAn.UseVisualStyleBackColor = true;
            this.tabAn.Name = "tabAn";
            // 
            // an_cbx2Tail
            // 
            this.an_cbx2Tail.Location = new System.Drawing.Point(12, 14);
            this.an_cbx2Tail.Text = "Two-tailed ANOVA";
            this.an_cbx2Tail.Name = "an_cbx2Tail";
            this.an_cbx2Tail.AutoSize = true;
            // 
            // tabConf
            // 
            this.tabConf.Controls.Add(this.conf_cbx2Tail);
            this.tabConf.Controls.Add(this.conf_cbxLimitEachWellTo);
            this.tabConf.Controls.Add(this.conf_cmbxLimitEachWellToThis);
            this.tabConf.Controls.Add(this.lblConfValues);
            this.tabConf.Location = new System.Drawing.Point(4, 22);
            this.tabConf.Size = new System.Drawing.Size(608, 354);
            this.tabConf.Padding = new System.Windows.Forms.Padding(3);
            this.tabConf.Text = "Intervals";
            this.tabConf.UseVisualStyleBackColor = true;
            this.tabConf.Name = "tabConf";
            // 
            // conf_cbx2Tail
            // 
            this.conf_cbx2Tail.Location = new System.Drawing.Point(12, 14);
            this.conf_cbx2Tail.Text = "Two-tailed confidence and tolerance intervals";
            this.conf_cbx2Tail.Name = "conf_cbx2Tail";
            this.conf_cbx2Tail.AutoSize = true;
            // 
            // conf_cbxLimitEachWellTo
            // 
            this.conf_cbxLimitEachWellTo.Location = new System.Drawing.Point(12, 42);
            this.conf_cbxLimitEachWellTo.Text = "Use only the most recent";
            this.conf_cbxLimitEachWellTo.Name = "conf_cbxLimitEachWellTo";
            this.conf_cbxLimitEachWellTo.AutoSize = true;
            // 
            // conf_cmbxLimitEachWellToThis
            // 
            this.conf_cmbxLimitEachWellToThis.Location = new System.Drawing.Point(180, 40);
            this.conf_cmbxLimitEachWellToThis.Size = new System.Drawing.Size(50, 21);
            this.conf_cmbxLimitEachWellToThis.Items.AddRange(new object[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20" });
            this.conf_cmbxLimitEachWellToThis.Text = "8";
            this.conf_cmbxLimitEachWellToThis.Name = "conf_cmbxLimitEachWellToThis";
            // 
            // lblConfValues
            // 
            this.lblConfValues.Location = new System.Drawing.Point(236, 44);
            this.lblConfValues.Text = "values of each well";
            this.lblConfValues.Name = "lblConfValues";
            this.lblConfValues.AutoSize = true;
            // 
            // tabCc
            // 
            this.tabCc.Controls.Add(this.cc_cbx2Tail);
            this.tabCc.Location = new System.Drawing.Point(4, 22);
            this.tabCc.Size = new System.Drawing.Size(608, 354);
            this.tabCc.Padding = new System.Windows.Forms.Padding(3);
            this.tabCc.Text = "Control Charts";
            this.tabCc.UseVisualStyleBackColor = true;
            this.tabCc.Name = "tabCc";
            // 
            // cc_cbx2Tail
            // 
            this.cc_cbx2Tail.Location = new System.Drawing.Point(12, 14);
            this.cc_cbx2Tail.Text = "Two-tailed control charts and rank tests";
            this.cc_cbx2Tail.Name = "cc_cbx2Tail";
            this.cc_cbx2Tail.AutoSize = true;
            // 
            // tabTr
            // 
            this.tabTr.Controls.Add(this.tr_cbxLimitEachWellTo);
            this.tabTr.Controls.Add(this.tr_cmbxLimitEachWellToThis);
            this.tabTr.Controls.Add(this.lblTrValues);
            this.tabTr.Location = new System.Drawing.Point(4, 22);
            this.tabTr.Size = new System.Drawing.Size(608, 354);
            this.tabTr.Padding = new System.Windows.Forms.Padding(3);
            this.tabTr.Text = "Trend";
            this.tabTr.UseVisualStyleBackColor = true;
            this.tabTr.Name = "tabTr";
            // 
            // tr_cbxLimitEachWellTo
            // 
            this.tr_cbxLimitEachWellTo.Location = new System.Drawing.Point(12, 14);
            this.tr_cbxLimitEachWellTo.Text = "Use only the most recent";
            this.tr_cbxLimitEachWellTo.Name = "tr_cbxLimitEachWellTo";
            this.tr_cbxLimitEachWellTo.AutoSize = true;
            // 
            // tr_cmbxLimitEachWellToThis
            // 
            this.tr_cmbxLimitEachWellToThis.Location = new System.Drawing.Point(180, 12);
            this.tr_cmbxLimitEachWellToThis.Size = new System.Drawing.Size(50, 21);
            this.tr_cmbxLimitEachWellToThis.Items.AddRange(new object[] { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20" });
            this.tr_cmbxLimitEachWellToThis.Text = "8";
            this.tr_cmbxLimitEachWellToThis.Name = "tr_cmbxLimitEachWellToThis";
            // 
            // lblTrValues
            // 
            this.lblTrValues.Location = new System.Drawing.Point(236, 16);
            this.lblTrValues.Text = "values of each well";
            this.lblTrValues.Name = "lblTrValues";
            this.lblTrValues.AutoSize = true;
            // 
            // tabOt
            // 
            this.tabOt.Controls.Add(this.ot_cbxOutliersCombineBackgroundWells);
            this.tabOt.Location = new System.Drawing.Point(4, 22);
            this.tabOt.Size = new System.Drawing.Size(608, 354);
            this.tabOt.Padding = new System.Windows.Forms.Padding(3);
            this.tabOt.Text = "Outliers";
            this.tabOt.UseVisualStyleBackColor = true;
            this.tabOt.Name = "tabOt";
            // 
            // ot_cbxOutliersCombineBackgroundWells
            // 
            this.ot_cbxOutliersCombineBackgroundWells.Location = new System.Drawing.Point(12, 14);
            this.ot_cbxOutliersCombineBackgroundWells.Text = "Combine background wells in outlier tests";
            this.ot_cbxOutliersCombineBackgroundWells.Name = "ot_cbxOutliersCombineBackgroundWells";
            this.ot_cbxOutliersCombineBackgroundWells.AutoSize = true;
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.cbxRoundLimits);
            this.tabOutput.Controls.Add(this.tbxDigits);
            this.tabOutput.Controls.Add(this.lblDigits);
            this.tabOutput.Controls.Add(this.cbxTruncate);
            this.tabOutput.Controls.Add(this.tbxTruncate);
            this.tabOutput.Controls.Add(this.lblTruncate);
            this.tabOutput.Controls.Add(this.cbxUseCAS);
            this.tabOutput.Controls.Add(this.cbxLabelUpgradient);
            this.tabOutput.Controls.Add(this.cbxBlackAndWhiteOutput);
            this.tabOutput.Controls.Add(this.cbxBorderAroundDataPage);
            this.tabOutput.Controls.Add(this.cbxWideMargins);
            this.tabOutput.Controls.Add(this.cbxFourPlotsPerPage);
            this.tabOutput.Controls.Add(this.cbxShowDeselectedValuesTS);
            this.tabOutput.Controls.Add(this.cbxShowDeselectedValuesDataPages);
            this.tabOutput.Controls.Add(this.lblFontScale);
            this.tabOutput.Controls.Add(this.nudFontScale);
            this.tabOutput.Location = new System.Drawing.Point(4, 22);
            this.tabOutput.Size = new System.Drawing.Size(608, 354);
            this.tabOutput.Padding = new System.Windows.Forms.Padding(3);
            this.tabOutput.Text = "Output";
            this.tabOutput.UseVisualStyleBackColor = true;
            this.tabOutput.Name = "tabOutput";
            // 
            // cbxRoundLimits
            // 
            this.cbxRoundLimits.Location = new System.Drawing.Point(12, 14);
            this.cbxRoundLimits.Text = "Round limits to";
            this.cbxRoundLimits.Checked = true;
            this.cbxRoundLimits.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxRoundLimits.Name = "cbxRoundLimits";
            this.cbxRoundLimits.AutoSize = true;
            // 
            // tbxDigits
            // 
            this.tbxDigits.Location = new System.Drawing.Point(130, 12);
            this.tbxDigits.Size = new System.Drawing.Size(30, 20);
            this.tbxDigits.Text = "3";
            this.tbxDigits.Name = "tbxDigits";
            // 
            // lblDigits
            // 
            this.lblDigits.Location = new System.Drawing.Point(166, 15);
            this.lblDigits.Text = "significant digits (when the data file gives none)";
            this.lblDigits.Name = "lblDigits";
            this.lblDigits.AutoSize = true;
            // 
            // cbxTruncate
            // 
            this.cbxTruncate.Location = new System.Drawing.Point(12, 42);
            this.cbxTruncate.Text = "Shorten the data file name in titles to";
            this.cbxTruncate.Name = "cbxTruncate";
            this.cbxTruncate.AutoSize = true;
            // 
            // tbxTruncate
            // 
            this.tbxTruncate.Location = new System.Drawing.Point(250, 40);
            this.tbxTruncate.Size = new System.Drawing.Size(30, 20);
            this.tbxTruncate.Text = "20";
            this.tbxTruncate.Name = "tbxTruncate";
            // 
            // lblTruncate
            // 
            this.lblTruncate.Location = new System.Drawing.Point(286, 43);
            this.lblTruncate.Text = "characters";
            this.lblTruncate.Name = "lblTruncate";
            this.lblTruncate.AutoSize = true;
            // 
            // cbxUseCAS
            // 
            this.cbxUseCAS.Location = new System.Drawing.Point(12, 70);
            this.cbxUseCAS.Text = "Show CAS numbers in place of constituent names";
            this.cbxUseCAS.Name = "cbxUseCAS";
            this.cbxUseCAS.AutoSize = true;
            // 
            // cbxLabelUpgradient
            // 
            this.cbxLabelUpgradient.Location = new System.Drawing.Point(12, 94);
            this.cbxLabelUpgradient.Text = "Label background (upgradient) wells (Bg)";
            this.cbxLabelUpgradient.Checked = true;
            this.cbxLabelUpgradient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxLabelUpgradient.Name = "cbxLabelUpgradient";
            this.cbxLabelUpgradient.AutoSize = true;
            // 
            // cbxBlackAndWhiteOutput
            // 
            this.cbxBlackAndWhiteOutput.Location = new System.Drawing.Point(12, 118);
            this.cbxBlackAndWhiteOutput.Text = "Black and white output";
            this.cbxBlackAndWhiteOutput.Name = "cbxBlackAndWhiteOutput";
            this.cbxBlackAndWhiteOutput.AutoSize = true;
            // 
            // cbxBorderAroundDataPage
            // 
            this.cbxBorderAroundDataPage.Location = new System.Drawing.Point(12, 142);
            this.cbxBorderAroundDataPage.Text = "Border around data pages";
            this.cbxBorderAroundDataPage.Name = "cbxBorderAroundDataPage";
            this.cbxBorderAroundDataPage.AutoSize = true;
            // 
            // cbxWideMargins
            // 
            this.cbxWideMargins.Location = new System.Drawing.Point(12, 166);
            this.cbxWideMargins.Text = "Wide margins";
            this.cbxWideMargins.Name = "cbxWideMargins";
            this.cbxWideMargins.AutoSize = true;
            // 
            // cbxFourPlotsPerPage
            // 
            this.cbxFourPlotsPerPage.Location = new System.Drawing.Point(12, 190);
            this.cbxFourPlotsPerPage.Text = "Four plots per page";
            this.cbxFourPlotsPerPage.Name = "cbxFourPlotsPerPage";
            this.cbxFourPlotsPerPage.AutoSize = true;
            // 
            // cbxShowDeselectedValuesTS
            // 
            this.cbxShowDeselectedValuesTS.Location = new System.Drawing.Point(12, 214);
            this.cbxShowDeselectedValuesTS.Text = "Show deselected values on time series in batch runs";
            this.cbxShowDeselectedValuesTS.Name = "cbxShowDeselectedValuesTS";
            this.cbxShowDeselectedValuesTS.AutoSize = true;
            // 
            // cbxShowDeselectedValuesDataPages
            // 
            this.cbxShowDeselectedValuesDataPages.Location = new System.Drawing.Point(12, 238);
            this.cbxShowDeselectedValuesDataPages.Text = "Show deselected values on data pages in batch runs";
            this.cbxShowDeselectedValuesDataPages.Name = "cbxShowDeselectedValuesDataPages";
            this.cbxShowDeselectedValuesDataPages.AutoSize = true;
            // 
            // lblFontScale
            // 
            this.lblFontScale.Location = new System.Drawing.Point(12, 270);
            this.lblFontScale.Text = "Report font size (%):";
            this.lblFontScale.Name = "lblFontScale";
            this.lblFontScale.AutoSize = true;
            // 
            // nudFontScale
            // 
            this.nudFontScale.Location = new System.Drawing.Point(140, 267);
            this.nudFontScale.Size = new System.Drawing.Size(60, 20);
            this.nudFontScale.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.nudFontScale.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudFontScale.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudFontScale.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudFontScale.Name = "nudFontScale";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(472, 402);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(553, 402);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Name = "btnCancel";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 437);
            this.Controls.Add(this.tabOptions);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.VisibleChanged += new System.EventHandler(this.Options_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Options_FormClosing);
            this.Name = "Options";
            this.Text = "Configure Belrilin";
            this.tabOutput.ResumeLayout(false);
            this.tabOutput.PerformLayout();
            this.tabOt.ResumeLayout(false);
            this.tabOt.PerformLayout();
            this.tabTr.ResumeLayout(false);
            this.tabTr.PerformLayout();
            this.tabCc.ResumeLayout(false);
            this.tabCc.PerformLayout();
            this.tabConf.ResumeLayout(false);
            this.tabConf.PerformLayout();
            this.tabAn.ResumeLayout(false);
            this.tabAn.PerformLayout();
            this.tabPl.ResumeLayout(false);
            this.tabPl.PerformLayout();
            this.grpStability.ResumeLayout(false);
            this.grpStability.PerformLayout();
            this.grpDuplicates.ResumeLayout(false);
            this.grpDuplicates.PerformLayout();
            this.tabDat.ResumeLayout(false);
            this.tabDat.PerformLayout();
            this.tabOptions.ResumeLayout(false);
            this.tabOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tabOptions;
        private System.Windows.Forms.TabPage tabDat;
        private System.Windows.Forms.Label lblExcludeFlags;
        public System.Windows.Forms.TextBox tbxExcludeFlags;
        public System.Windows.Forms.CheckBox cbxAutomaticallyProcessResamples;
        private System.Windows.Forms.Label lblRetest;
        public System.Windows.Forms.TextBox dat_tbxRetest;
        private System.Windows.Forms.Label lblRetestPlans;
        private System.Windows.Forms.GroupBox grpDuplicates;
        public System.Windows.Forms.RadioButton rbtnIndividualObservations;
        public System.Windows.Forms.RadioButton rbtnMeanOfEach;
        public System.Windows.Forms.RadioButton rbtnMedianOfEach;
        private System.Windows.Forms.GroupBox grpStability;
        public System.Windows.Forms.RadioButton rbtnMonth;
        public System.Windows.Forms.RadioButton rbtnSeason;
        public System.Windows.Forms.TextBox tbxSeasons;
        private System.Windows.Forms.Button btnARL;
        private System.Windows.Forms.TabPage tabPl;
        public System.Windows.Forms.CheckBox pl_cbx2Tail;
        private System.Windows.Forms.Label lblPlAlpha;
        public System.Windows.Forms.TextBox pl_tbxAlpha;
        private System.Windows.Forms.Label lblPlBackgroundN;
        public System.Windows.Forms.MaskedTextBox pl_mtbxBackgroundN;
        private System.Windows.Forms.Label lblPlWells;
        public System.Windows.Forms.MaskedTextBox pl_mtbxNComplianceWells;
        private System.Windows.Forms.Label lblPlConstituents;
        public System.Windows.Forms.MaskedTextBox pl_mtbxNConstituents;
        private System.Windows.Forms.Label lblPlEvaluations;
        public System.Windows.Forms.MaskedTextBox pl_mtbxEvaluationsPerYear;
        private System.Windows.Forms.Button pl_btnCA_Alpha;
        private System.Windows.Forms.Label lblPlNote;
        private System.Windows.Forms.TabPage tabAn;
        public System.Windows.Forms.CheckBox an_cbx2Tail;
        private System.Windows.Forms.TabPage tabConf;
        public System.Windows.Forms.CheckBox conf_cbx2Tail;
        public System.Windows.Forms.CheckBox conf_cbxLimitEachWellTo;
        public System.Windows.Forms.ComboBox conf_cmbxLimitEachWellToThis;
        private System.Windows.Forms.Label lblConfValues;
        private System.Windows.Forms.TabPage tabCc;
        public System.Windows.Forms.CheckBox cc_cbx2Tail;
        private System.Windows.Forms.TabPage tabTr;
        public System.Windows.Forms.CheckBox tr_cbxLimitEachWellTo;
        public System.Windows.Forms.ComboBox tr_cmbxLimitEachWellToThis;
        private System.Windows.Forms.Label lblTrValues;
        private System.Windows.Forms.TabPage tabOt;
        public System.Windows.Forms.CheckBox ot_cbxOutliersCombineBackgroundWells;
        private System.Windows.Forms.TabPage tabOutput;
        public System.Windows.Forms.CheckBox cbxRoundLimits;
        public System.Windows.Forms.TextBox tbxDigits;
        private System.Windows.Forms.Label lblDigits;
        public System.Windows.Forms.CheckBox cbxTruncate;
        public System.Windows.Forms.TextBox tbxTruncate;
        private System.Windows.Forms.Label lblTruncate;
        public System.Windows.Forms.CheckBox cbxUseCAS;
        public System.Windows.Forms.CheckBox cbxLabelUpgradient;
        public System.Windows.Forms.CheckBox cbxBlackAndWhiteOutput;
        public System.Windows.Forms.CheckBox cbxBorderAroundDataPage;
        public System.Windows.Forms.CheckBox cbxWideMargins;
        public System.Windows.Forms.CheckBox cbxFourPlotsPerPage;
        public System.Windows.Forms.CheckBox cbxShowDeselectedValuesTS;
        public System.Windows.Forms.CheckBox cbxShowDeselectedValuesDataPages;
        private System.Windows.Forms.Label lblFontScale;
        public System.Windows.Forms.NumericUpDown nudFontScale;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
    }
}
