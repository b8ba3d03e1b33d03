namespace Belrilin
{
    partial class powerCurve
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
            this.lblBackgroundN = new System.Windows.Forms.Label();
            this.tbxBackgroundN = new System.Windows.Forms.TextBox();
            this.lblComplianceWells = new System.Windows.Forms.Label();
            this.tbxComplianceWells = new System.Windows.Forms.TextBox();
            this.lblConstituents = new System.Windows.Forms.Label();
            this.tbxConstituents = new System.Windows.Forms.TextBox();
            this.lblEvaluationsPerYear = new System.Windows.Forms.Label();
            this.tbxEvaluationsPerYear = new System.Windows.Forms.TextBox();
            this.lblRetestPlan = new System.Windows.Forms.Label();
            this.cmbxRetestPlan = new System.Windows.Forms.ComboBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnShowCurve = new System.Windows.Forms.Button();
            this.btnAddToComparison = new System.Windows.Forms.Button();
            this.lbxComparison = new System.Windows.Forms.ListBox();
            this.btnCompare = new System.Windows.Forms.Button();
            this.btnClearComparison = new System.Windows.Forms.Button();
            this.lblBlackAndWhite = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();

            this.SuspendLayout();
            // 
            // lblBackgroundN
            // 
            this.lblBackgroundN.Location = new System.Drawing.Point(12, 15);
            this.lblBackgroundN.Text = "Background samples:";
            this.lblBackgroundN.Name = "lblBackgroundN";
            this.lblBackgroundN.AutoSize = true;
            // 
            // tbxBackgroundN
            // 
            this.tbxBackgroundN.Location = new System.Drawing.Point(150, 12);
            this.tbxBackgroundN.Size = new System.Drawing.Size(50, 20);
            this.tbxBackgroundN.TextChanged += new System.EventHandler(this.inputs_Changed);
            this.tbxBackgroundN.Name = "tbxBackgroundN";
            // 
            // lblComplianceWells
            // 
            this.lblComplianceWells.Location = new System.Drawing.Point(12, 41);
            this.lblComplianceWells.Text = "Compliance wells:";
            this.lblComplianceWells.Name = "lblComplianceWells";
            this.lblComplianceWells.AutoSize = true;
            // 
            // tbxComplianceWells
            // 
            this.tbxComplianceWells.Location = new System.Drawing.Point(150, 38);
            this.tbxComplianceWells.Size = new System.Drawing.Size(50, 20);
            this.tbxComplianceWells.TextChanged += new System.EventHandler(this.inputs_Changed);
            this.tbxComplianceWells.Name = "tbxComplianceWells";
            // 
            // lblConstituents
            // 
            this.lblConstituents.Location = new System.Drawing.Point(12, 67);
            this.lblConstituents.Text = "Constituents:";
            this.lblConstituents.Name = "lblConstituents";
            this.lblConstituents.AutoSize = true;
            // 
            // tbxConstituents
            // 
            this.tbxConstituents.Location = new System.Drawing.Point(150, 64);
            this.tbxConstituents.Size = new System.Drawing.Size(50, 20);
            this.tbxConstituents.TextChanged += new System.EventHandler(this.inputs_Changed);
            this.tbxConstituents.Name = "tbxConstituents";
            // 
            // lblEvaluationsPerYear
            // 
            this.lblEvaluationsPerYear.Location = new System.Drawing.Point(12, 93);
            this.lblEvaluationsPerYear.Text = "Evaluations per year:";
            this.lblEvaluationsPerYear.Name = "lblEvaluationsPerYear";
            this.lblEvaluationsPerYear.AutoSize = true;
            // 
            // tbxEvaluationsPerYear
            // 
            this.tbxEvaluationsPerYear.Location = new System.Drawing.Point(150, 90);
            this.tbxEvaluationsPerYear.Size = new System.Drawing.Size(50, 20);
            this.tbxEvaluationsPerYear.TextChanged += new System.EventHandler(this.inputs_Changed);
            this.tbxEvaluationsPerYear.Name = "tbxEvaluationsPerYear";
            // 
            // lblRetestPlan
            // 
            this.lblRetestPlan.Location = new System.Drawing.Point(12, 119);
            this.lblRetestPlan.Text = "Retest plan:";
            this.lblRetestPlan.Name = "lblRetestPlan";
            this.lblRetestPlan.AutoSize = true;
            // 
            // cmbxRetestPlan
            // 
            this.cmbxRetestPlan.Location = new System.Drawing.Point(150, 116);
            this.cmbxRetestPlan.Size = new System.Drawing.Size(70, 21);
            this.cmbxRetestPlan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxRetestPlan.SelectedIndexChanged += new System.EventHandler(this.inputs_Changed);
            this.cmbxRetestPlan.Name = "cmbxRetestPlan";
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(12, 150);
            this.lblResult.Size = new System.Drawing.Size(330, 90);
            this.lblResult.Name = "lblResult";
            // 
            // btnShowCurve
            // 
            this.btnShowCurve.Location = new System.Drawing.Point(12, 248);
            this.btnShowCurve.Size = new System.Drawing.Size(150, 23);
            this.btnShowCurve.Text = "Show Curve";
            this.btnShowCurve.UseVisualStyleBackColor = true;
            this.btnShowCurve.Click += new System.EventHandler(this.btnShowCurve_Click);
            this.btnShowCurve.Name = "btnShowCurve";
            // 
            // btnAddToComparison
            // 
            this.btnAddToComparison.Location = new System.Drawing.Point(360, 12);
            this.btnAddToComparison.Size = new System.Drawing.Size(150, 23);
            this.btnAddToComparison.Text = "Add to Comparison";
            this.btnAddToComparison.UseVisualStyleBackColor = true;
            this.btnAddToComparison.Click += new System.EventHandler(this.btnAddToComparison_Click);
            this.btnAddToComparison.Name = "btnAddToComparison";
            // 
            // lbxComparison
            // 
            this.lbxComparison.Location = new System.Drawing.Point(360, 41);
            this.lbxComparison.Size = new System.Drawing.Size(330, 160);
            this.lbxComparison.HorizontalScrollbar = true;
            this.lbxComparison.Name = "lbxComparison";
            // 
            // btnCompare
            // 
            this.btnCompare.Location = new System.Drawing.Point(360, 207);
            this.btnCompare.Size = new System.Drawing.Size(150, 23);
            this.btnCompare.Text = "Compare Curves";
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            this.btnCompare.Name = "btnCompare";
            // 
            // btnClearComparison
            // 
            this.btnClearComparison.Location = new System.Drawing.Point(516, 207);
            this.btnClearComparison.Size = new System.Drawing.Size(75, 23);
            this.btnClearComparison.Text = "Clear";
            this.btnClearComparison.UseVisualStyleBackColor = true;
            this.btnClearComparison.Click += new System.EventHandler(this.btnClearComparison_Click);
            this.btnClearComparison.Name = "btnClearComparison";
            // 
            // lblBlackAndWhite
            // 
            this.lblBlackAndWhite.Location = new System.Drawing.Point(360, 236);
            this.lblBlackAndWhite.Size = new System.Drawing.Size(330, 30);
            this.lblBlackAndWhite.Text = "Comparing curves needs colour: Black and White Output is checked on the Output tab of Configure.";
            this.lblBlackAndWhite.Visible = false;
            this.lblBlackAndWhite.Name = "lblBlackAndWhite";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(615, 278);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Name = "btnClose";
            // 
            // powerCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 313);
            this.Controls.Add(this.lblBackgroundN);
            this.Controls.Add(this.tbxBackgroundN);
            this.Controls.Add(this.lblComplianceWells);
            this.Controls.Add(this.tbxComplianceWells);
            this.Controls.Add(this.lblConstituents);
            this.Controls.Add(this.tbxConstituents);
            this.Controls.Add(this.lblEvaluationsPerYear);
            this.Controls.Add(this.tbxEvaluationsPerYear);
            this.Controls.Add(this.lblRetestPlan);
            this.Controls.Add(this.cmbxRetestPlan);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnShowCurve);
            this.Controls.Add(this.btnAddToComparison);
            this.Controls.Add(this.lbxComparison);
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.btnClearComparison);
            this.Controls.Add(this.lblBlackAndWhite);
            this.Controls.Add(this.btnClose);
            this.CancelButton = this.btnClose;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "powerCurve";
            this.Text = "Power Curves and Site-Wide False Positives";

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBackgroundN;
        private System.Windows.Forms.TextBox tbxBackgroundN;
        private System.Windows.Forms.Label lblComplianceWells;
        private System.Windows.Forms.TextBox tbxComplianceWells;
        private System.Windows.Forms.Label lblConstituents;
        private System.Windows.Forms.TextBox tbxConstituents;
        private System.Windows.Forms.Label lblEvaluationsPerYear;
        private System.Windows.Forms.TextBox tbxEvaluationsPerYear;
        private System.Windows.Forms.Label lblRetestPlan;
        private System.Windows.Forms.ComboBox cmbxRetestPlan;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnShowCurve;
        private System.Windows.Forms.Button btnAddToComparison;
        private System.Windows.Forms.ListBox lbxComparison;
        private System.Windows.Forms.Button btnCompare;
        private System.Windows.Forms.Button btnClearComparison;
        private System.Windows.Forms.Label lblBlackAndWhite;
        private System.Windows.Forms.Button btnClose;
    }
}
