namespace Belrilin
{
    partial class Output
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.pbxChart = new System.Windows.Forms.PictureBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxChart)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPrintPreview});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(900, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // mnuPrintPreview
            // 
            this.mnuPrintPreview.Name = "mnuPrintPreview";
            this.mnuPrintPreview.Size = new System.Drawing.Size(96, 20);
            this.mnuPrintPreview.Text = "Print Preview...";
            this.mnuPrintPreview.Click += new System.EventHandler(this.mnuPrintPreview_Click);
            // 
            // pbxChart
            // 
            this.pbxChart.BackColor = System.Drawing.Color.White;
            this.pbxChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxChart.Location = new System.Drawing.Point(0, 24);
            this.pbxChart.Name = "pbxChart";
            this.pbxChart.Size = new System.Drawing.Size(900, 626);
            this.pbxChart.TabIndex = 1;
            this.pbxChart.TabStop = false;
            this.pbxChart.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxChart_Paint);
            this.pbxChart.Resize += new System.EventHandler(this.pbxChart_Resize);
            // 
            // Output
            // 
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.pbxChart);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Output";
            this.Text = "Output";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxChart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuPrintPreview;
        private System.Windows.Forms.PictureBox pbxChart;
    }
}
