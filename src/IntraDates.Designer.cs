namespace Belrilin
{
    partial class IntraDates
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
            this.lblPrompt = new System.Windows.Forms.Label();
            this.rbtnDate = new System.Windows.Forms.RadioButton();
            this.dtpLastBackgroundDate = new System.Windows.Forms.DateTimePicker();
            this.rbtnFirstValsBG = new System.Windows.Forms.RadioButton();
            this.tbxFixedBackgroundN = new System.Windows.Forms.TextBox();
            this.rbtnFixedCounts = new System.Windows.Forms.RadioButton();
            this.tbxCompliance = new System.Windows.Forms.TextBox();
            this.lblPrior = new System.Windows.Forms.Label();
            this.tbxPrior = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(12, 9);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(510, 20);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Background and compliance values for each intrawell test:";
            // 
            // rbtnDate
            // 
            this.rbtnDate.Checked = true;
            this.rbtnDate.Location = new System.Drawing.Point(15, 36);
            this.rbtnDate.Name = "rbtnDate";
            this.rbtnDate.Size = new System.Drawing.Size(380, 22);
            this.rbtnDate.TabIndex = 1;
            this.rbtnDate.TabStop = true;
            this.rbtnDate.Text = "Values on or before this date are background:";
            // 
            // dtpLastBackgroundDate
            // 
            this.dtpLastBackgroundDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLastBackgroundDate.Location = new System.Drawing.Point(400, 36);
            this.dtpLastBackgroundDate.Name = "dtpLastBackgroundDate";
            this.dtpLastBackgroundDate.Size = new System.Drawing.Size(110, 20);
            this.dtpLastBackgroundDate.TabIndex = 2;
            // 
            // rbtnFirstValsBG
            // 
            this.rbtnFirstValsBG.Location = new System.Drawing.Point(15, 66);
            this.rbtnFirstValsBG.Name = "rbtnFirstValsBG";
            this.rbtnFirstValsBG.Size = new System.Drawing.Size(380, 22);
            this.rbtnFirstValsBG.TabIndex = 3;
            this.rbtnFirstValsBG.Text = "The first N values are background, the rest compliance; N =";
            // 
            // tbxFixedBackgroundN
            // 
            this.tbxFixedBackgroundN.Location = new System.Drawing.Point(400, 66);
            this.tbxFixedBackgroundN.Name = "tbxFixedBackgroundN";
            this.tbxFixedBackgroundN.Size = new System.Drawing.Size(40, 20);
            this.tbxFixedBackgroundN.TabIndex = 4;
            this.tbxFixedBackgroundN.Text = "8";
            // 
            // rbtnFixedCounts
            // 
            this.rbtnFixedCounts.Location = new System.Drawing.Point(15, 96);
            this.rbtnFixedCounts.Name = "rbtnFixedCounts";
            this.rbtnFixedCounts.Size = new System.Drawing.Size(380, 22);
            this.rbtnFixedCounts.TabIndex = 5;
            this.rbtnFixedCounts.Text = "The most recent N values are compliance; N =";
            // 
            // tbxCompliance
            // 
            this.tbxCompliance.Location = new System.Drawing.Point(400, 96);
            this.tbxCompliance.Name = "tbxCompliance";
            this.tbxCompliance.Size = new System.Drawing.Size(40, 20);
            this.tbxCompliance.TabIndex = 6;
            this.tbxCompliance.Text = "1";
            // 
            // lblPrior
            // 
            this.lblPrior.Location = new System.Drawing.Point(32, 124);
            this.lblPrior.Name = "lblPrior";
            this.lblPrior.Size = new System.Drawing.Size(365, 20);
            this.lblPrior.TabIndex = 7;
            this.lblPrior.Text = "and the N values before them are background; N =";
            // 
            // tbxPrior
            // 
            this.tbxPrior.Location = new System.Drawing.Point(400, 122);
            this.tbxPrior.Name = "tbxPrior";
            this.tbxPrior.Size = new System.Drawing.Size(40, 20);
            this.tbxPrior.TabIndex = 8;
            this.tbxPrior.Text = "8";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(356, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(444, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // IntraDates
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 200);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.rbtnDate);
            this.Controls.Add(this.dtpLastBackgroundDate);
            this.Controls.Add(this.rbtnFirstValsBG);
            this.Controls.Add(this.tbxFixedBackgroundN);
            this.Controls.Add(this.rbtnFixedCounts);
            this.Controls.Add(this.tbxCompliance);
            this.Controls.Add(this.lblPrior);
            this.Controls.Add(this.tbxPrior);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntraDates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Intrawell Background";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPrompt;
        private System.Windows.Forms.RadioButton rbtnDate;
        private System.Windows.Forms.DateTimePicker dtpLastBackgroundDate;
        public System.Windows.Forms.RadioButton rbtnFirstValsBG;
        public System.Windows.Forms.TextBox tbxFixedBackgroundN;
        private System.Windows.Forms.RadioButton rbtnFixedCounts;
        public System.Windows.Forms.TextBox tbxCompliance;
        private System.Windows.Forms.Label lblPrior;
        public System.Windows.Forms.TextBox tbxPrior;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
