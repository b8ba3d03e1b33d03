namespace Belrilin
{
    partial class DateRanges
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
            this.components = new System.ComponentModel.Container();
            this.treeviewGroup = new System.Windows.Forms.TreeView();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.cmbxStartDate = new System.Windows.Forms.ComboBox();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.cmbxEndDate = new System.Windows.Forms.ComboBox();
            this.btnSetBackground = new System.Windows.Forms.Button();
            this.btnSetOverall = new System.Windows.Forms.Button();
            this.btnOther = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.otherMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.otherMenuStrip_RemoveTrends = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_BackgroundEQOverall = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_OverallEQBackground = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Replace = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_RemoveDateRanges = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Separator = new System.Windows.Forms.ToolStripSeparator();
            this.otherMenuStrip_Check = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where_Pair = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where_Pair_IsSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where_Pair_IsNotSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where_Pair = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.otherMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeviewGroup
            // 
            this.treeviewGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeviewGroup.CheckBoxes = true;
            this.treeviewGroup.HideSelection = false;
            this.treeviewGroup.Location = new System.Drawing.Point(12, 12);
            this.treeviewGroup.Name = "treeviewGroup";
            this.treeviewGroup.Size = new System.Drawing.Size(400, 470);
            this.treeviewGroup.TabIndex = 0;
            this.treeviewGroup.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeviewGroup_AfterCheck);
            // 
            // lblStartDate
            // 
            this.lblStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(424, 12);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(58, 13);
            this.lblStartDate.TabIndex = 1;
            this.lblStartDate.Text = "Start Date:";
            // 
            // cmbxStartDate
            // 
            this.cmbxStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxStartDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxStartDate.FormattingEnabled = true;
            this.cmbxStartDate.Location = new System.Drawing.Point(424, 30);
            this.cmbxStartDate.MaxDropDownItems = 20;
            this.cmbxStartDate.Name = "cmbxStartDate";
            this.cmbxStartDate.Size = new System.Drawing.Size(140, 21);
            this.cmbxStartDate.TabIndex = 2;
            // 
            // lblEndDate
            // 
            this.lblEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(424, 62);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(55, 13);
            this.lblEndDate.TabIndex = 3;
            this.lblEndDate.Text = "End Date:";
            // 
            // cmbxEndDate
            // 
            this.cmbxEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxEndDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxEndDate.FormattingEnabled = true;
            this.cmbxEndDate.Location = new System.Drawing.Point(424, 80);
            this.cmbxEndDate.MaxDropDownItems = 20;
            this.cmbxEndDate.Name = "cmbxEndDate";
            this.cmbxEndDate.Size = new System.Drawing.Size(140, 21);
            this.cmbxEndDate.TabIndex = 4;
            // 
            // btnSetBackground
            // 
            this.btnSetBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetBackground.Enabled = false;
            this.btnSetBackground.Location = new System.Drawing.Point(424, 120);
            this.btnSetBackground.Name = "btnSetBackground";
            this.btnSetBackground.Size = new System.Drawing.Size(140, 26);
            this.btnSetBackground.TabIndex = 5;
            this.btnSetBackground.Text = "Set Background";
            this.btnSetBackground.UseVisualStyleBackColor = true;
            this.btnSetBackground.Click += new System.EventHandler(this.btnSetBackground_Click);
            // 
            // btnSetOverall
            // 
            this.btnSetOverall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetOverall.Enabled = false;
            this.btnSetOverall.Location = new System.Drawing.Point(424, 152);
            this.btnSetOverall.Name = "btnSetOverall";
            this.btnSetOverall.Size = new System.Drawing.Size(140, 26);
            this.btnSetOverall.TabIndex = 6;
            this.btnSetOverall.Text = "Set Overall";
            this.btnSetOverall.UseVisualStyleBackColor = true;
            this.btnSetOverall.Click += new System.EventHandler(this.btnSetOverall_Click);
            // 
            // btnOther
            // 
            this.btnOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOther.Location = new System.Drawing.Point(424, 196);
            this.btnOther.Name = "btnOther";
            this.btnOther.Size = new System.Drawing.Size(140, 26);
            this.btnOther.TabIndex = 7;
            this.btnOther.Text = "Other...";
            this.btnOther.UseVisualStyleBackColor = true;
            this.btnOther.Click += new System.EventHandler(this.btnOther_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(424, 392);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(140, 26);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAs.Enabled = false;
            this.btnSaveAs.Location = new System.Drawing.Point(424, 424);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(140, 26);
            this.btnSaveAs.TabIndex = 9;
            this.btnSaveAs.Text = "Save As...";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Enabled = false;
            this.btnPrint.Location = new System.Drawing.Point(424, 456);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(140, 26);
            this.btnPrint.TabIndex = 10;
            this.btnPrint.Text = "Print...";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(12, 490);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(552, 18);
            this.lblStatus.TabIndex = 11;
            this.lblStatus.Text = "No date ranges set.";
            // 
            // otherMenuStrip
            // 
            this.otherMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_RemoveTrends,
            this.otherMenuStrip_BackgroundEQOverall,
            this.otherMenuStrip_OverallEQBackground,
            this.otherMenuStrip_Replace,
            this.otherMenuStrip_RemoveDateRanges,
            this.otherMenuStrip_Separator,
            this.otherMenuStrip_Check,
            this.otherMenuStrip_UnCheck});
            this.otherMenuStrip.Name = "otherMenuStrip";
            this.otherMenuStrip.Size = new System.Drawing.Size(260, 164);
            this.otherMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.otherMenuStrip_Opening);
            this.otherMenuStrip.Opened += new System.EventHandler(this.otherMenuStrip_Opened);
            // 
            // otherMenuStrip_RemoveTrends
            // 
            this.otherMenuStrip_RemoveTrends.Name = "otherMenuStrip_RemoveTrends";
            this.otherMenuStrip_RemoveTrends.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_RemoveTrends.Text = "Remove Trends from Background";
            this.otherMenuStrip_RemoveTrends.Click += new System.EventHandler(this.mnuOther_Click);
            // 
            // otherMenuStrip_BackgroundEQOverall
            // 
            this.otherMenuStrip_BackgroundEQOverall.Name = "otherMenuStrip_BackgroundEQOverall";
            this.otherMenuStrip_BackgroundEQOverall.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_BackgroundEQOverall.Text = "Background = Overall";
            this.otherMenuStrip_BackgroundEQOverall.Click += new System.EventHandler(this.mnuOther_Click);
            // 
            // otherMenuStrip_OverallEQBackground
            // 
            this.otherMenuStrip_OverallEQBackground.Name = "otherMenuStrip_OverallEQBackground";
            this.otherMenuStrip_OverallEQBackground.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_OverallEQBackground.Text = "Overall = Background";
            this.otherMenuStrip_OverallEQBackground.Click += new System.EventHandler(this.mnuOther_Click);
            // 
            // otherMenuStrip_Replace
            // 
            this.otherMenuStrip_Replace.Name = "otherMenuStrip_Replace";
            this.otherMenuStrip_Replace.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_Replace.Text = "Replace a Date...";
            this.otherMenuStrip_Replace.Click += new System.EventHandler(this.mnuOther_Click);
            // 
            // otherMenuStrip_RemoveDateRanges
            // 
            this.otherMenuStrip_RemoveDateRanges.Name = "otherMenuStrip_RemoveDateRanges";
            this.otherMenuStrip_RemoveDateRanges.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_RemoveDateRanges.Text = "Remove Date Ranges";
            this.otherMenuStrip_RemoveDateRanges.Click += new System.EventHandler(this.mnuOther_Click);
            // 
            // otherMenuStrip_Separator
            // 
            this.otherMenuStrip_Separator.Name = "otherMenuStrip_Separator";
            this.otherMenuStrip_Separator.Size = new System.Drawing.Size(256, 6);
            // 
            // otherMenuStrip_Check
            // 
            this.otherMenuStrip_Check.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_Check_Where});
            this.otherMenuStrip_Check.Name = "otherMenuStrip_Check";
            this.otherMenuStrip_Check.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_Check.Text = "Check";
            // 
            // otherMenuStrip_Check_Where
            // 
            this.otherMenuStrip_Check_Where.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_Check_Where_Pair});
            this.otherMenuStrip_Check_Where.Name = "otherMenuStrip_Check_Where";
            this.otherMenuStrip_Check_Where.Size = new System.Drawing.Size(180, 22);
            this.otherMenuStrip_Check_Where.Text = "Where";
            // 
            // otherMenuStrip_Check_Where_Pair
            // 
            this.otherMenuStrip_Check_Where_Pair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_Check_Where_Pair_IsSelectedInView,
            this.otherMenuStrip_Check_Where_Pair_IsNotSelectedInView,
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable,
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable});
            this.otherMenuStrip_Check_Where_Pair.Name = "otherMenuStrip_Check_Where_Pair";
            this.otherMenuStrip_Check_Where_Pair.Size = new System.Drawing.Size(180, 22);
            this.otherMenuStrip_Check_Where_Pair.Text = "Pair";
            // 
            // otherMenuStrip_Check_Where_Pair_IsSelectedInView
            // 
            this.otherMenuStrip_Check_Where_Pair_IsSelectedInView.Name = "otherMenuStrip_Check_Where_Pair_IsSelectedInView";
            this.otherMenuStrip_Check_Where_Pair_IsSelectedInView.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_Check_Where_Pair_IsSelectedInView.Text = "Is Selected in View";
            // 
            // otherMenuStrip_Check_Where_Pair_IsNotSelectedInView
            // 
            this.otherMenuStrip_Check_Where_Pair_IsNotSelectedInView.Name = "otherMenuStrip_Check_Where_Pair_IsNotSelectedInView";
            this.otherMenuStrip_Check_Where_Pair_IsNotSelectedInView.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_Check_Where_Pair_IsNotSelectedInView.Text = "Is Not Selected in View";
            // 
            // otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable
            // 
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem});
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.Name = "otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable";
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable.Text = "Is Significant in Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem
            // 
            this.noSummaryTablesExistToolStripMenuItem.Enabled = false;
            this.noSummaryTablesExistToolStripMenuItem.Name = "noSummaryTablesExistToolStripMenuItem";
            this.noSummaryTablesExistToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.noSummaryTablesExistToolStripMenuItem.Text = "No Summary Tables Exist";
            // 
            // otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable
            // 
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem1});
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.Name = "otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable";
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable.Text = "Is Not Significant in Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem1
            // 
            this.noSummaryTablesExistToolStripMenuItem1.Enabled = false;
            this.noSummaryTablesExistToolStripMenuItem1.Name = "noSummaryTablesExistToolStripMenuItem1";
            this.noSummaryTablesExistToolStripMenuItem1.Size = new System.Drawing.Size(200, 22);
            this.noSummaryTablesExistToolStripMenuItem1.Text = "No Summary Tables Exist";
            // 
            // otherMenuStrip_UnCheck
            // 
            this.otherMenuStrip_UnCheck.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_UnCheck_Where});
            this.otherMenuStrip_UnCheck.Name = "otherMenuStrip_UnCheck";
            this.otherMenuStrip_UnCheck.Size = new System.Drawing.Size(259, 22);
            this.otherMenuStrip_UnCheck.Text = "Uncheck";
            // 
            // otherMenuStrip_UnCheck_Where
            // 
            this.otherMenuStrip_UnCheck_Where.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_UnCheck_Where_Pair});
            this.otherMenuStrip_UnCheck_Where.Name = "otherMenuStrip_UnCheck_Where";
            this.otherMenuStrip_UnCheck_Where.Size = new System.Drawing.Size(180, 22);
            this.otherMenuStrip_UnCheck_Where.Text = "Where";
            // 
            // otherMenuStrip_UnCheck_Where_Pair
            // 
            this.otherMenuStrip_UnCheck_Where_Pair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView,
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView,
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable,
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable});
            this.otherMenuStrip_UnCheck_Where_Pair.Name = "otherMenuStrip_UnCheck_Where_Pair";
            this.otherMenuStrip_UnCheck_Where_Pair.Size = new System.Drawing.Size(180, 22);
            this.otherMenuStrip_UnCheck_Where_Pair.Text = "Pair";
            // 
            // otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView
            // 
            this.otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView.Name = "otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView";
            this.otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView.Text = "Is Selected in View";
            // 
            // otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView
            // 
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView.Name = "otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView";
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView.Text = "Is Not Selected in View";
            // 
            // otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable
            // 
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem2});
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.Name = "otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable";
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable.Text = "Is Significant in Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem2
            // 
            this.noSummaryTablesExistToolStripMenuItem2.Enabled = false;
            this.noSummaryTablesExistToolStripMenuItem2.Name = "noSummaryTablesExistToolStripMenuItem2";
            this.noSummaryTablesExistToolStripMenuItem2.Size = new System.Drawing.Size(200, 22);
            this.noSummaryTablesExistToolStripMenuItem2.Text = "No Summary Tables Exist";
            // 
            // otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable
            // 
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem3});
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.Name = "otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable";
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.Size = new System.Drawing.Size(260, 22);
            this.otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable.Text = "Is Not Significant in Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem3
            // 
            this.noSummaryTablesExistToolStripMenuItem3.Enabled = false;
            this.noSummaryTablesExistToolStripMenuItem3.Name = "noSummaryTablesExistToolStripMenuItem3";
            this.noSummaryTablesExistToolStripMenuItem3.Size = new System.Drawing.Size(200, 22);
            this.noSummaryTablesExistToolStripMenuItem3.Text = "No Summary Tables Exist";
            // 
            // DateRanges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 516);
            this.Controls.Add(this.treeviewGroup);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.cmbxStartDate);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.cmbxEndDate);
            this.Controls.Add(this.btnSetBackground);
            this.Controls.Add(this.btnSetOverall);
            this.Controls.Add(this.btnOther);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lblStatus);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 400);
            this.Name = "DateRanges";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Date Ranges";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DateRanges_FormClosing);
            this.Shown += new System.EventHandler(this.DateRanges_Shown);
            this.otherMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeviewGroup;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.ComboBox cmbxStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.ComboBox cmbxEndDate;
        private System.Windows.Forms.Button btnSetBackground;
        private System.Windows.Forms.Button btnSetOverall;
        private System.Windows.Forms.Button btnOther;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ContextMenuStrip otherMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_RemoveTrends;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_BackgroundEQOverall;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_OverallEQBackground;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Replace;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_RemoveDateRanges;
        private System.Windows.Forms.ToolStripSeparator otherMenuStrip_Separator;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where_Pair;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsNotSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_Check_Where_Pair_IsNotSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsNotSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem otherMenuStrip_UnCheck_Where_Pair_IsNotSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem3;
    }
}
