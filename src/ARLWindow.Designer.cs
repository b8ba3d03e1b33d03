namespace Belrilin
{
    partial class ARLWindow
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
            this.grpND = new System.Windows.Forms.GroupBox();
            this.cbxUseND_DB_ARLs = new System.Windows.Forms.CheckBox();
            this.rbtnNDNoReplacement = new System.Windows.Forms.RadioButton();
            this.rbtnNDHighestMDL = new System.Windows.Forms.RadioButton();
            this.rbtnNDMedianMDL = new System.Windows.Forms.RadioButton();
            this.rbtnNDMostRecentMDL = new System.Windows.Forms.RadioButton();
            this.grpNDSubstitution = new System.Windows.Forms.GroupBox();
            this.rbtnNDMDL = new System.Windows.Forms.RadioButton();
            this.rbtnNDMDL2 = new System.Windows.Forms.RadioButton();
            this.rbtnNDMDL_exceptLT15simpleSubstitution = new System.Windows.Forms.RadioButton();
            this.grpTrace = new System.Windows.Forms.GroupBox();
            this.cbxUsePQL_DB_ARLs = new System.Windows.Forms.CheckBox();
            this.rbtnTraceNoReplacement = new System.Windows.Forms.RadioButton();
            this.rbtnTraceHighestPQL = new System.Windows.Forms.RadioButton();
            this.rbtnTraceMedianPQL = new System.Windows.Forms.RadioButton();
            this.rbtnTraceMostRecentPQL = new System.Windows.Forms.RadioButton();
            this.grpTraceSubstitution = new System.Windows.Forms.GroupBox();
            this.rbtnTracePQL = new System.Windows.Forms.RadioButton();
            this.rbtnTracePQL2 = new System.Windows.Forms.RadioButton();
            this.rbtnTraceMDLPQL2 = new System.Windows.Forms.RadioButton();
            this.grpFlaggedTrace = new System.Windows.Forms.GroupBox();
            this.rbtnFlaggedTracePQL = new System.Windows.Forms.RadioButton();
            this.rbtnFlaggedTracePQL2 = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpND.SuspendLayout();
            this.grpNDSubstitution.SuspendLayout();
            this.grpTrace.SuspendLayout();
            this.grpTraceSubstitution.SuspendLayout();
            this.grpFlaggedTrace.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpND
            // 
            this.grpND.Controls.Add(this.cbxUseND_DB_ARLs);
            this.grpND.Controls.Add(this.rbtnNDNoReplacement);
            this.grpND.Controls.Add(this.rbtnNDHighestMDL);
            this.grpND.Controls.Add(this.rbtnNDMedianMDL);
            this.grpND.Controls.Add(this.rbtnNDMostRecentMDL);
            this.grpND.Location = new System.Drawing.Point(12, 12);
            this.grpND.Size = new System.Drawing.Size(500, 96);
            this.grpND.Text = "Non-detects: reporting limits (RL)";
            this.grpND.Name = "grpND";
            // 
            // cbxUseND_DB_ARLs
            // 
            this.cbxUseND_DB_ARLs.Location = new System.Drawing.Point(12, 20);
            this.cbxUseND_DB_ARLs.Text = "Use the alternate RL stored for the constituent in the data file";
            this.cbxUseND_DB_ARLs.Name = "cbxUseND_DB_ARLs";
            this.cbxUseND_DB_ARLs.AutoSize = true;
            // 
            // rbtnNDNoReplacement
            // 
            this.rbtnNDNoReplacement.Location = new System.Drawing.Point(12, 44);
            this.rbtnNDNoReplacement.Text = "Keep each value's own RL";
            this.rbtnNDNoReplacement.Checked = true;
            this.rbtnNDNoReplacement.TabStop = true;
            this.rbtnNDNoReplacement.Name = "rbtnNDNoReplacement";
            this.rbtnNDNoReplacement.AutoSize = true;
            // 
            // rbtnNDHighestMDL
            // 
            this.rbtnNDHighestMDL.Location = new System.Drawing.Point(12, 68);
            this.rbtnNDHighestMDL.Text = "Replace by the highest RL";
            this.rbtnNDHighestMDL.Name = "rbtnNDHighestMDL";
            this.rbtnNDHighestMDL.AutoSize = true;
            // 
            // rbtnNDMedianMDL
            // 
            this.rbtnNDMedianMDL.Location = new System.Drawing.Point(250, 44);
            this.rbtnNDMedianMDL.Text = "Replace by the median RL";
            this.rbtnNDMedianMDL.Name = "rbtnNDMedianMDL";
            this.rbtnNDMedianMDL.AutoSize = true;
            // 
            // rbtnNDMostRecentMDL
            // 
            this.rbtnNDMostRecentMDL.Location = new System.Drawing.Point(250, 68);
            this.rbtnNDMostRecentMDL.Text = "Replace by the most recent RL";
            this.rbtnNDMostRecentMDL.Name = "rbtnNDMostRecentMDL";
            this.rbtnNDMostRecentMDL.AutoSize = true;
            // 
            // grpNDSubstitution
            // 
            this.grpNDSubstitution.Controls.Add(this.rbtnNDMDL);
            this.grpNDSubstitution.Controls.Add(this.rbtnNDMDL2);
            this.grpNDSubstitution.Controls.Add(this.rbtnNDMDL_exceptLT15simpleSubstitution);
            this.grpNDSubstitution.Location = new System.Drawing.Point(12, 114);
            this.grpNDSubstitution.Size = new System.Drawing.Size(500, 72);
            this.grpNDSubstitution.Text = "Non-detects: value substituted";
            this.grpNDSubstitution.Name = "grpNDSubstitution";
            // 
            // rbtnNDMDL
            // 
            this.rbtnNDMDL.Location = new System.Drawing.Point(12, 20);
            this.rbtnNDMDL.Text = "RL";
            this.rbtnNDMDL.Name = "rbtnNDMDL";
            this.rbtnNDMDL.AutoSize = true;
            // 
            // rbtnNDMDL2
            // 
            this.rbtnNDMDL2.Location = new System.Drawing.Point(120, 20);
            this.rbtnNDMDL2.Text = "RL/2";
            this.rbtnNDMDL2.Name = "rbtnNDMDL2";
            this.rbtnNDMDL2.AutoSize = true;
            // 
            // rbtnNDMDL_exceptLT15simpleSubstitution
            // 
            this.rbtnNDMDL_exceptLT15simpleSubstitution.Location = new System.Drawing.Point(12, 44);
            this.rbtnNDMDL_exceptLT15simpleSubstitution.Text = "RL, but RL/2 for a well with fewer than 15% non-detects";
            this.rbtnNDMDL_exceptLT15simpleSubstitution.Checked = true;
            this.rbtnNDMDL_exceptLT15simpleSubstitution.TabStop = true;
            this.rbtnNDMDL_exceptLT15simpleSubstitution.Name = "rbtnNDMDL_exceptLT15simpleSubstitution";
            this.rbtnNDMDL_exceptLT15simpleSubstitution.AutoSize = true;
            // 
            // grpTrace
            // 
            this.grpTrace.Controls.Add(this.cbxUsePQL_DB_ARLs);
            this.grpTrace.Controls.Add(this.rbtnTraceNoReplacement);
            this.grpTrace.Controls.Add(this.rbtnTraceHighestPQL);
            this.grpTrace.Controls.Add(this.rbtnTraceMedianPQL);
            this.grpTrace.Controls.Add(this.rbtnTraceMostRecentPQL);
            this.grpTrace.Location = new System.Drawing.Point(12, 192);
            this.grpTrace.Size = new System.Drawing.Size(500, 96);
            this.grpTrace.Text = "Trace values: practical quantitation limits (PQL)";
            this.grpTrace.Name = "grpTrace";
            // 
            // cbxUsePQL_DB_ARLs
            // 
            this.cbxUsePQL_DB_ARLs.Location = new System.Drawing.Point(12, 20);
            this.cbxUsePQL_DB_ARLs.Text = "Use the alternate PQL stored for the constituent in the data file";
            this.cbxUsePQL_DB_ARLs.Name = "cbxUsePQL_DB_ARLs";
            this.cbxUsePQL_DB_ARLs.AutoSize = true;
            // 
            // rbtnTraceNoReplacement
            // 
            this.rbtnTraceNoReplacement.Location = new System.Drawing.Point(12, 44);
            this.rbtnTraceNoReplacement.Text = "Keep each value's own PQL";
            this.rbtnTraceNoReplacement.Checked = true;
            this.rbtnTraceNoReplacement.TabStop = true;
            this.rbtnTraceNoReplacement.Name = "rbtnTraceNoReplacement";
            this.rbtnTraceNoReplacement.AutoSize = true;
            // 
            // rbtnTraceHighestPQL
            // 
            this.rbtnTraceHighestPQL.Location = new System.Drawing.Point(12, 68);
            this.rbtnTraceHighestPQL.Text = "Replace by the highest PQL";
            this.rbtnTraceHighestPQL.Name = "rbtnTraceHighestPQL";
            this.rbtnTraceHighestPQL.AutoSize = true;
            // 
            // rbtnTraceMedianPQL
            // 
            this.rbtnTraceMedianPQL.Location = new System.Drawing.Point(250, 44);
            this.rbtnTraceMedianPQL.Text = "Replace by the median PQL";
            this.rbtnTraceMedianPQL.Name = "rbtnTraceMedianPQL";
            this.rbtnTraceMedianPQL.AutoSize = true;
            // 
            // rbtnTraceMostRecentPQL
            // 
            this.rbtnTraceMostRecentPQL.Location = new System.Drawing.Point(250, 68);
            this.rbtnTraceMostRecentPQL.Text = "Replace by the most recent PQL";
            this.rbtnTraceMostRecentPQL.Name = "rbtnTraceMostRecentPQL";
            this.rbtnTraceMostRecentPQL.AutoSize = true;
            // 
            // grpTraceSubstitution
            // 
            this.grpTraceSubstitution.Controls.Add(this.rbtnTracePQL);
            this.grpTraceSubstitution.Controls.Add(this.rbtnTracePQL2);
            this.grpTraceSubstitution.Controls.Add(this.rbtnTraceMDLPQL2);
            this.grpTraceSubstitution.Location = new System.Drawing.Point(12, 294);
            this.grpTraceSubstitution.Size = new System.Drawing.Size(500, 48);
            this.grpTraceSubstitution.Text = "Trace values (between MDL and PQL): value substituted";
            this.grpTraceSubstitution.Name = "grpTraceSubstitution";
            // 
            // rbtnTracePQL
            // 
            this.rbtnTracePQL.Location = new System.Drawing.Point(12, 20);
            this.rbtnTracePQL.Text = "PQL";
            this.rbtnTracePQL.Name = "rbtnTracePQL";
            this.rbtnTracePQL.AutoSize = true;
            // 
            // rbtnTracePQL2
            // 
            this.rbtnTracePQL2.Location = new System.Drawing.Point(120, 20);
            this.rbtnTracePQL2.Text = "PQL/2";
            this.rbtnTracePQL2.Checked = true;
            this.rbtnTracePQL2.TabStop = true;
            this.rbtnTracePQL2.Name = "rbtnTracePQL2";
            this.rbtnTracePQL2.AutoSize = true;
            // 
            // rbtnTraceMDLPQL2
            // 
            this.rbtnTraceMDLPQL2.Location = new System.Drawing.Point(250, 20);
            this.rbtnTraceMDLPQL2.Text = "(MDL + PQL)/2";
            this.rbtnTraceMDLPQL2.Name = "rbtnTraceMDLPQL2";
            this.rbtnTraceMDLPQL2.AutoSize = true;
            // 
            // grpFlaggedTrace
            // 
            this.grpFlaggedTrace.Controls.Add(this.rbtnFlaggedTracePQL);
            this.grpFlaggedTrace.Controls.Add(this.rbtnFlaggedTracePQL2);
            this.grpFlaggedTrace.Location = new System.Drawing.Point(12, 348);
            this.grpFlaggedTrace.Size = new System.Drawing.Size(500, 48);
            this.grpFlaggedTrace.Text = "Values the user flagged as trace: value substituted";
            this.grpFlaggedTrace.Name = "grpFlaggedTrace";
            // 
            // rbtnFlaggedTracePQL
            // 
            this.rbtnFlaggedTracePQL.Location = new System.Drawing.Point(12, 20);
            this.rbtnFlaggedTracePQL.Text = "PQL";
            this.rbtnFlaggedTracePQL.Name = "rbtnFlaggedTracePQL";
            this.rbtnFlaggedTracePQL.AutoSize = true;
            // 
            // rbtnFlaggedTracePQL2
            // 
            this.rbtnFlaggedTracePQL2.Location = new System.Drawing.Point(120, 20);
            this.rbtnFlaggedTracePQL2.Text = "PQL/2";
            this.rbtnFlaggedTracePQL2.Checked = true;
            this.rbtnFlaggedTracePQL2.TabStop = true;
            this.rbtnFlaggedTracePQL2.Name = "rbtnFlaggedTracePQL2";
            this.rbtnFlaggedTracePQL2.AutoSize = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(356, 408);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(437, 408);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Name = "btnCancel";
            // 
            // ARLWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 443);
            this.Controls.Add(this.grpND);
            this.Controls.Add(this.grpNDSubstitution);
            this.Controls.Add(this.grpTrace);
            this.Controls.Add(this.grpTraceSubstitution);
            this.Controls.Add(this.grpFlaggedTrace);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.VisibleChanged += new System.EventHandler(this.ARLWindow_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ARLWindow_FormClosing);
            this.Name = "ARLWindow";
            this.Text = "Reporting Limits for Non-Detects and Trace Values";
            this.grpFlaggedTrace.ResumeLayout(false);
            this.grpFlaggedTrace.PerformLayout();
            this.grpTraceSubstitution.ResumeLayout(false);
            this.grpTraceSubstitution.PerformLayout();
            this.grpTrace.ResumeLayout(false);
            this.grpTrace.PerformLayout();
            this.grpNDSubstitution.ResumeLayout(false);
            this.grpNDSubstitution.PerformLayout();
            this.grpND.ResumeLayout(false);
            this.grpND.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpND;
        public System.Windows.Forms.CheckBox cbxUseND_DB_ARLs;
        public System.Windows.Forms.RadioButton rbtnNDNoReplacement;
        public System.Windows.Forms.RadioButton rbtnNDHighestMDL;
        public System.Windows.Forms.RadioButton rbtnNDMedianMDL;
        public System.Windows.Forms.RadioButton rbtnNDMostRecentMDL;
        private System.Windows.Forms.GroupBox grpNDSubstitution;
        public System.Windows.Forms.RadioButton rbtnNDMDL;
        public System.Windows.Forms.RadioButton rbtnNDMDL2;
        public System.Windows.Forms.RadioButton rbtnNDMDL_exceptLT15simpleSubstitution;
        private System.Windows.Forms.GroupBox grpTrace;
        public System.Windows.Forms.CheckBox cbxUsePQL_DB_ARLs;
        public System.Windows.Forms.RadioButton rbtnTraceNoReplacement;
        public System.Windows.Forms.RadioButton rbtnTraceHighestPQL;
        public System.Windows.Forms.RadioButton rbtnTraceMedianPQL;
        public System.Windows.Forms.RadioButton rbtnTraceMostRecentPQL;
        private System.Windows.Forms.GroupBox grpTraceSubstitution;
        public System.Windows.Forms.RadioButton rbtnTracePQL;
        public System.Windows.Forms.RadioButton rbtnTracePQL2;
        public System.Windows.Forms.RadioButton rbtnTraceMDLPQL2;
        private System.Windows.Forms.GroupBox grpFlaggedTrace;
        public System.Windows.Forms.RadioButton rbtnFlaggedTracePQL;
        public System.Windows.Forms.RadioButton rbtnFlaggedTracePQL2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
