namespace Belrilin
{
    partial class FlatFile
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
            this.lblFile = new System.Windows.Forms.Label();
            this.lblSamples = new System.Windows.Forms.Label();
            this.lblNewWells = new System.Windows.Forms.Label();
            this.clbNewWells = new System.Windows.Forms.CheckedListBox();
            this.lblNewConstituents = new System.Windows.Forms.Label();
            this.lbxNewConstituents = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new System.Drawing.Point(12, 9);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(460, 18);
            this.lblFile.TabIndex = 0;
            // 
            // lblSamples
            // 
            this.lblSamples.Location = new System.Drawing.Point(12, 30);
            this.lblSamples.Name = "lblSamples";
            this.lblSamples.Size = new System.Drawing.Size(460, 18);
            this.lblSamples.TabIndex = 1;
            // 
            // lblNewWells
            // 
            this.lblNewWells.Location = new System.Drawing.Point(12, 56);
            this.lblNewWells.Name = "lblNewWells";
            this.lblNewWells.Size = new System.Drawing.Size(225, 30);
            this.lblNewWells.TabIndex = 2;
            this.lblNewWells.Text = "New wells (check the upgradient ones):";
            // 
            // clbNewWells
            // 
            this.clbNewWells.CheckOnClick = true;
            this.clbNewWells.Location = new System.Drawing.Point(12, 89);
            this.clbNewWells.Name = "clbNewWells";
            this.clbNewWells.Size = new System.Drawing.Size(225, 184);
            this.clbNewWells.TabIndex = 3;
            // 
            // lblNewConstituents
            // 
            this.lblNewConstituents.Location = new System.Drawing.Point(247, 56);
            this.lblNewConstituents.Name = "lblNewConstituents";
            this.lblNewConstituents.Size = new System.Drawing.Size(225, 30);
            this.lblNewConstituents.TabIndex = 4;
            this.lblNewConstituents.Text = "New constituents:";
            // 
            // lbxNewConstituents
            // 
            this.lbxNewConstituents.Location = new System.Drawing.Point(247, 89);
            this.lbxNewConstituents.Name = "lbxNewConstituents";
            this.lbxNewConstituents.Size = new System.Drawing.Size(225, 184);
            this.lbxNewConstituents.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 284);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "Append";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(397, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FlatFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 319);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbxNewConstituents);
            this.Controls.Add(this.lblNewConstituents);
            this.Controls.Add(this.clbNewWells);
            this.Controls.Add(this.lblNewWells);
            this.Controls.Add(this.lblSamples);
            this.Controls.Add(this.lblFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlatFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Append Flat File";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblSamples;
        private System.Windows.Forms.Label lblNewWells;
        private System.Windows.Forms.CheckedListBox clbNewWells;
        private System.Windows.Forms.Label lblNewConstituents;
        private System.Windows.Forms.ListBox lbxNewConstituents;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
