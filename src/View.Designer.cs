namespace Belrilin
{
    partial class View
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.treeViewMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.treeViewWellMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DateMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_SelectData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Import_BelrilinFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Import_Append = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Export = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Export_FlatFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Export_BelrilinFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_ShowDataFileInFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFile_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_IntrawellCA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_InterwellCA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_DoubleQuantification = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_TVOC = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_ExceedingUserLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_ExceedingUserLimit_ComplianceLimit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_Detects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScreening_DetectsAndTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions_Configure = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOptions_EPA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions_UG = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions_CA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions_ASTM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOptions_powerCurvesAndSiteWideFalsePositives = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView_DateRanges = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView_PrintTreeViewSelections = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuView_SaveView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView_SaveViewAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView_OpenView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView_OpenView_None = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Everything = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_WherePair = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_Select_Where_Pair_HasDataOnDate = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Everything = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_WherePair = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable = new System.Windows.Forms.ToolStripMenuItem();
            this.noSummaryTablesExistToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mnutreeView_CA = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_select_all = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_select_above = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_select_below = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_deselect_all = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_deselect_above = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewWell_deselect_below = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDate_backgroundCompliance = new System.Windows.Forms.ToolStripMenuItem();
            this.lblConstituent = new System.Windows.Forms.Label();
            this.cmbxConstituent = new System.Windows.Forms.ComboBox();
            this.rbtnOrigVals = new System.Windows.Forms.RadioButton();
            this.rbtnAltVals = new System.Windows.Forms.RadioButton();
            this.lblWells = new System.Windows.Forms.Label();
            this.lblDates = new System.Windows.Forms.Label();
            this.lblObs = new System.Windows.Forms.Label();
            this.treeviewGroup = new System.Windows.Forms.TreeView();
            this.clbWells = new System.Windows.Forms.CheckedListBox();
            this.clbDates = new System.Windows.Forms.CheckedListBox();
            this.clbDates2 = new System.Windows.Forms.CheckedListBox();
            this.clbObs = new System.Windows.Forms.CheckedListBox();
            this.lblSummaryStats = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.lblSaving = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.treeViewMenuStrip.SuspendLayout();
            this.treeViewWellMenuStrip.SuspendLayout();
            this.DateMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.AutoSize = true;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F);
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.analysisToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.mnuHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // treeViewMenuStrip
            // 
            this.treeViewMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuStrip_Select,
            this.treeViewMenuStrip_DeSelect,
            this.toolStripSeparator12,
            this.mnutreeView_CA});
            this.treeViewMenuStrip.Name = "treeViewMenuStrip";
            this.treeViewMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.treeViewMenuStrip_Opening);
            this.treeViewMenuStrip.Opened += new System.EventHandler(this.treeViewMenuStrip_Opened);
            // 
            // treeViewWellMenuStrip
            // 
            this.treeViewWellMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewWell_select_all,
            this.treeViewWell_select_above,
            this.treeViewWell_select_below,
            this.treeViewWell_deselect_all,
            this.treeViewWell_deselect_above,
            this.treeViewWell_deselect_below});
            this.treeViewWellMenuStrip.Name = "treeViewWellMenuStrip";
            // 
            // DateMenuStrip
            // 
            this.DateMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDate_backgroundCompliance});
            this.DateMenuStrip.Name = "DateMenuStrip";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile_SelectData,
            this.mnuFile_Import,
            this.mnuFile_Export,
            this.mnuFile_ShowDataFileInFolder,
            this.toolStripSeparator1,
            this.mnuFile_Exit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            // 
            // mnuFile_SelectData
            // 
            this.mnuFile_SelectData.Name = "mnuFile_SelectData";
            this.mnuFile_SelectData.Text = "&Select Data File...";
            this.mnuFile_SelectData.Click += new System.EventHandler(this.mnuFile_SelectData_Click);
            // 
            // mnuFile_Import
            // 
            this.mnuFile_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile_Import_BelrilinFormat,
            this.mnuFile_Import_Append});
            this.mnuFile_Import.Name = "mnuFile_Import";
            this.mnuFile_Import.Text = "&Import";
            // 
            // mnuFile_Import_BelrilinFormat
            // 
            this.mnuFile_Import_BelrilinFormat.Name = "mnuFile_Import_BelrilinFormat";
            this.mnuFile_Import_BelrilinFormat.Text = "Belrilin Compact Matrix Format...";
            this.mnuFile_Import_BelrilinFormat.Click += new System.EventHandler(this.mnuFile_Import_BelrilinFormat_Click);
            // 
            // mnuFile_Import_Append
            // 
            this.mnuFile_Import_Append.Name = "mnuFile_Import_Append";
            this.mnuFile_Import_Append.Text = "Append Flat File to Current Data File...";
            this.mnuFile_Import_Append.Click += new System.EventHandler(this.mnuFile_Import_Append_Click);
            // 
            // mnuFile_Export
            // 
            this.mnuFile_Export.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile_Export_FlatFile,
            this.mnuFile_Export_BelrilinFile});
            this.mnuFile_Export.Name = "mnuFile_Export";
            this.mnuFile_Export.Text = "&Export";
            // 
            // mnuFile_Export_FlatFile
            // 
            this.mnuFile_Export_FlatFile.Name = "mnuFile_Export_FlatFile";
            this.mnuFile_Export_FlatFile.Text = "Flat File...";
            this.mnuFile_Export_FlatFile.Click += new System.EventHandler(this.mnuFile_Export_FlatFile_Click);
            // 
            // mnuFile_Export_BelrilinFile
            // 
            this.mnuFile_Export_BelrilinFile.Name = "mnuFile_Export_BelrilinFile";
            this.mnuFile_Export_BelrilinFile.Text = "Belrilin Compact Matrix File...";
            this.mnuFile_Export_BelrilinFile.Click += new System.EventHandler(this.mnuFile_Export_BelrilinFile_Click);
            // 
            // mnuFile_ShowDataFileInFolder
            // 
            this.mnuFile_ShowDataFileInFolder.Name = "mnuFile_ShowDataFileInFolder";
            this.mnuFile_ShowDataFileInFolder.Text = "Show Data File in Folder";
            this.mnuFile_ShowDataFileInFolder.Click += new System.EventHandler(this.mnuFile_ShowDataFileInFolder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // mnuFile_Exit
            // 
            this.mnuFile_Exit.Name = "mnuFile_Exit";
            this.mnuFile_Exit.Text = "E&xit";
            this.mnuFile_Exit.Click += new System.EventHandler(this.mnuFile_Exit_Click);
            // 
            // analysisToolStripMenuItem
            // 
            this.analysisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuScreening});
            this.analysisToolStripMenuItem.Name = "analysisToolStripMenuItem";
            this.analysisToolStripMenuItem.Text = "&Analysis";
            // 
            // mnuScreening
            // 
            this.mnuScreening.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuScreening_IntrawellCA,
            this.mnuScreening_InterwellCA,
            this.mnuScreening_DoubleQuantification,
            this.mnuScreening_TVOC,
            this.mnuScreening_ExceedingUserLimit,
            this.mnuScreening_ExceedingUserLimit_ComplianceLimit,
            this.mnuScreening_Detects,
            this.mnuScreening_DetectsAndTrace});
            this.mnuScreening.Name = "mnuScreening";
            this.mnuScreening.Text = "Data Screening";
            // 
            // mnuScreening_IntrawellCA
            // 
            this.mnuScreening_IntrawellCA.Name = "mnuScreening_IntrawellCA";
            this.mnuScreening_IntrawellCA.Text = "Intrawell Non-Statistical VOC Screening (CA)";
            this.mnuScreening_IntrawellCA.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_InterwellCA
            // 
            this.mnuScreening_InterwellCA.Name = "mnuScreening_InterwellCA";
            this.mnuScreening_InterwellCA.Text = "Interwell Non-Statistical VOC Screening (CA)";
            this.mnuScreening_InterwellCA.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_DoubleQuantification
            // 
            this.mnuScreening_DoubleQuantification.Name = "mnuScreening_DoubleQuantification";
            this.mnuScreening_DoubleQuantification.Text = "Double Quantification Rule (UG)";
            this.mnuScreening_DoubleQuantification.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_TVOC
            // 
            this.mnuScreening_TVOC.Name = "mnuScreening_TVOC";
            this.mnuScreening_TVOC.Text = "Total VOC Time Series";
            this.mnuScreening_TVOC.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_ExceedingUserLimit
            // 
            this.mnuScreening_ExceedingUserLimit.Name = "mnuScreening_ExceedingUserLimit";
            this.mnuScreening_ExceedingUserLimit.Text = "Data Exceeding Additional Limit";
            this.mnuScreening_ExceedingUserLimit.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_ExceedingUserLimit_ComplianceLimit
            // 
            this.mnuScreening_ExceedingUserLimit_ComplianceLimit.Name = "mnuScreening_ExceedingUserLimit_ComplianceLimit";
            this.mnuScreening_ExceedingUserLimit_ComplianceLimit.Text = "Data Exceeding Compliance Limits (UCL/LCL)";
            this.mnuScreening_ExceedingUserLimit_ComplianceLimit.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_Detects
            // 
            this.mnuScreening_Detects.Name = "mnuScreening_Detects";
            this.mnuScreening_Detects.Text = "Detects";
            this.mnuScreening_Detects.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // mnuScreening_DetectsAndTrace
            // 
            this.mnuScreening_DetectsAndTrace.Name = "mnuScreening_DetectsAndTrace";
            this.mnuScreening_DetectsAndTrace.Text = "Detects and Trace Values";
            this.mnuScreening_DetectsAndTrace.Click += new System.EventHandler(this.mnuScreening_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOptions_Configure,
            this.toolStripSeparator2,
            this.mnuOptions_EPA,
            this.mnuOptions_UG,
            this.mnuOptions_CA,
            this.mnuOptions_ASTM,
            this.toolStripSeparator3,
            this.mnuOptions_powerCurvesAndSiteWideFalsePositives});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // mnuOptions_Configure
            // 
            this.mnuOptions_Configure.Name = "mnuOptions_Configure";
            this.mnuOptions_Configure.Text = "&Configure Belrilin...";
            this.mnuOptions_Configure.Click += new System.EventHandler(this.mnuOptions_Configure_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // mnuOptions_EPA
            // 
            this.mnuOptions_EPA.Name = "mnuOptions_EPA";
            this.mnuOptions_EPA.Text = "EPA Defaults";
            this.mnuOptions_EPA.Click += new System.EventHandler(this.mnuOptions_Standards_Click);
            // 
            // mnuOptions_UG
            // 
            this.mnuOptions_UG.Name = "mnuOptions_UG";
            this.mnuOptions_UG.Text = "Unified Guidance Defaults";
            this.mnuOptions_UG.Click += new System.EventHandler(this.mnuOptions_Standards_Click);
            // 
            // mnuOptions_CA
            // 
            this.mnuOptions_CA.Name = "mnuOptions_CA";
            this.mnuOptions_CA.Text = "California Defaults";
            this.mnuOptions_CA.Click += new System.EventHandler(this.mnuOptions_Standards_Click);
            // 
            // mnuOptions_ASTM
            // 
            this.mnuOptions_ASTM.Name = "mnuOptions_ASTM";
            this.mnuOptions_ASTM.Text = "ASTM Defaults...";
            this.mnuOptions_ASTM.Click += new System.EventHandler(this.mnuOptions_Standards_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // mnuOptions_powerCurvesAndSiteWideFalsePositives
            // 
            this.mnuOptions_powerCurvesAndSiteWideFalsePositives.Name = "mnuOptions_powerCurvesAndSiteWideFalsePositives";
            this.mnuOptions_powerCurvesAndSiteWideFalsePositives.Text = "Power Curves and Site-Wide False Positives...";
            this.mnuOptions_powerCurvesAndSiteWideFalsePositives.Click += new System.EventHandler(this.mnuOptions_powerCurvesAndSiteWideFalsePositives_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuView_DateRanges,
            this.mnuView_PrintTreeViewSelections,
            this.toolStripSeparator4,
            this.mnuView_SaveView,
            this.mnuView_SaveViewAs,
            this.mnuView_OpenView});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // mnuView_DateRanges
            // 
            this.mnuView_DateRanges.Name = "mnuView_DateRanges";
            this.mnuView_DateRanges.Text = "&Date Ranges...";
            this.mnuView_DateRanges.Click += new System.EventHandler(this.mnuView_DateRanges_Click);
            // 
            // mnuView_PrintTreeViewSelections
            // 
            this.mnuView_PrintTreeViewSelections.Name = "mnuView_PrintTreeViewSelections";
            this.mnuView_PrintTreeViewSelections.Text = "&Print Tree View Selections...";
            this.mnuView_PrintTreeViewSelections.Click += new System.EventHandler(this.mnuView_PrintTreeViewSelections_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // mnuView_SaveView
            // 
            this.mnuView_SaveView.Name = "mnuView_SaveView";
            this.mnuView_SaveView.Text = "&Save View";
            this.mnuView_SaveView.Click += new System.EventHandler(this.mnuView_SaveView_Click);
            // 
            // mnuView_SaveViewAs
            // 
            this.mnuView_SaveViewAs.Name = "mnuView_SaveViewAs";
            this.mnuView_SaveViewAs.Text = "Save View &As...";
            this.mnuView_SaveViewAs.Click += new System.EventHandler(this.mnuView_SaveViewAs_Click);
            // 
            // mnuView_OpenView
            // 
            this.mnuView_OpenView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuView_OpenView_None});
            this.mnuView_OpenView.Name = "mnuView_OpenView";
            this.mnuView_OpenView.Text = "&Open View";
            this.mnuView_OpenView.DropDownOpening += new System.EventHandler(this.mnuView_OpenView_DropDownOpening);
            // 
            // mnuView_OpenView_None
            // 
            this.mnuView_OpenView_None.Name = "mnuView_OpenView_None";
            this.mnuView_OpenView_None.Text = "(no saved Views)";
            this.mnuView_OpenView_None.Enabled = false;
            // 
            // mnuHelp
            // 
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Text = "&Help";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // treeViewMenuStrip_Select
            // 
            this.treeViewMenuStrip_Select.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuStrip_Select_Everything,
            this.treeViewMenuStrip_Select_WherePair});
            this.treeViewMenuStrip_Select.Name = "treeViewMenuStrip_Select";
            this.treeViewMenuStrip_Select.Text = "Select";
            // 
            // treeViewMenuStrip_Select_Everything
            // 
            this.treeViewMenuStrip_Select_Everything.Name = "treeViewMenuStrip_Select_Everything";
            this.treeViewMenuStrip_Select_Everything.Text = "Everything";
            this.treeViewMenuStrip_Select_Everything.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_WherePair
            // 
            this.treeViewMenuStrip_Select_WherePair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuStrip_Select_Where_Pair_IsSelectedInView,
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView,
            this.treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable,
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable,
            this.toolStripSeparator5,
            this.treeViewMenuStrip_Select_Where_Pair_HasDataOnDate,
            this.treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate,
            this.toolStripSeparator6,
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan,
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan,
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan,
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan,
            this.toolStripSeparator7,
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect,
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously});
            this.treeViewMenuStrip_Select_WherePair.Name = "treeViewMenuStrip_Select_WherePair";
            this.treeViewMenuStrip_Select_WherePair.Text = "Where Constituent/Well Pair";
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsSelectedInView
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsSelectedInView.Name = "treeViewMenuStrip_Select_Where_Pair_IsSelectedInView";
            this.treeViewMenuStrip_Select_Where_Pair_IsSelectedInView.Text = "Is Selected In View";
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView.Name = "treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView";
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView.Text = "Is Not Selected In View";
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem});
            this.treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable.Name = "treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable";
            this.treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable.Text = "Is Significant In Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem
            // 
            this.noSummaryTablesExistToolStripMenuItem.Name = "noSummaryTablesExistToolStripMenuItem";
            this.noSummaryTablesExistToolStripMenuItem.Text = "No Summary Tables Exist";
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem1});
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable.Name = "treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable";
            this.treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable.Text = "Is Not Significant In Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem1
            // 
            this.noSummaryTablesExistToolStripMenuItem1.Name = "noSummaryTablesExistToolStripMenuItem1";
            this.noSummaryTablesExistToolStripMenuItem1.Text = "No Summary Tables Exist";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // treeViewMenuStrip_Select_Where_Pair_HasDataOnDate
            // 
            this.treeViewMenuStrip_Select_Where_Pair_HasDataOnDate.Name = "treeViewMenuStrip_Select_Where_Pair_HasDataOnDate";
            this.treeViewMenuStrip_Select_Where_Pair_HasDataOnDate.Text = "Has Data On Date...";
            this.treeViewMenuStrip_Select_Where_Pair_HasDataOnDate.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate
            // 
            this.treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate.Name = "treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate";
            this.treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate.Text = "Has No Data On Date...";
            this.treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan.Name = "treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan";
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan.Text = "Has Detects in More Than ...% of Values";
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan.Name = "treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan";
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan.Text = "Has Detects in Fewer Than ...% of Values";
            this.treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan.Name = "treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan";
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan.Text = "Has Non-Detects in More Than ...% of Values";
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan
            // 
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan.Name = "treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan";
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan.Text = "Has Non-Detects in Fewer Than ...% of Values";
            this.treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect
            // 
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect.Name = "treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect";
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect.Text = "Has a Detect on the Most Recent Date";
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously
            // 
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously.Name = "treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously";
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously.Text = "Has Detects on the Most Recent Date Only";
            this.treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect
            // 
            this.treeViewMenuStrip_DeSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuStrip_DeSelect_Everything,
            this.treeViewMenuStrip_DeSelect_WherePair,
            this.toolStripSeparator11,
            this.treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan,
            this.treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan});
            this.treeViewMenuStrip_DeSelect.Name = "treeViewMenuStrip_DeSelect";
            this.treeViewMenuStrip_DeSelect.Text = "Deselect";
            // 
            // treeViewMenuStrip_DeSelect_Everything
            // 
            this.treeViewMenuStrip_DeSelect_Everything.Name = "treeViewMenuStrip_DeSelect_Everything";
            this.treeViewMenuStrip_DeSelect_Everything.Text = "Everything";
            this.treeViewMenuStrip_DeSelect_Everything.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_WherePair
            // 
            this.treeViewMenuStrip_DeSelect_WherePair.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable,
            this.toolStripSeparator8,
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate,
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate,
            this.toolStripSeparator9,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan,
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan,
            this.toolStripSeparator10,
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect,
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously});
            this.treeViewMenuStrip_DeSelect_WherePair.Name = "treeViewMenuStrip_DeSelect_WherePair";
            this.treeViewMenuStrip_DeSelect_WherePair.Text = "Where Constituent/Well Pair";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView.Text = "Is Selected In View";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView.Text = "Is Not Selected In View";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem2});
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable.Text = "Is Significant In Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem2
            // 
            this.noSummaryTablesExistToolStripMenuItem2.Name = "noSummaryTablesExistToolStripMenuItem2";
            this.noSummaryTablesExistToolStripMenuItem2.Text = "No Summary Tables Exist";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noSummaryTablesExistToolStripMenuItem3});
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable.Text = "Is Not Significant In Summary Table";
            // 
            // noSummaryTablesExistToolStripMenuItem3
            // 
            this.noSummaryTablesExistToolStripMenuItem3.Name = "noSummaryTablesExistToolStripMenuItem3";
            this.noSummaryTablesExistToolStripMenuItem3.Text = "No Summary Tables Exist";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate.Name = "treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate";
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate.Text = "Has Data On Date...";
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate.Name = "treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate";
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate.Text = "Has No Data On Date...";
            this.treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan.Text = "Has Detects in More Than ...% of Values";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan.Text = "Has Detects in Fewer Than ...% of Values";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan.Text = "Has Non-Detects in More Than ...% of Values";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan.Name = "treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan.Text = "Has Non-Detects in Fewer Than ...% of Values";
            this.treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect.Name = "treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect";
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect.Text = "Has a Detect on the Most Recent Date";
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously
            // 
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously.Name = "treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously";
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously.Text = "Has Detects on the Most Recent Date Only";
            this.treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan
            // 
            this.treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan.Name = "treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan";
            this.treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan.Text = "Pairs with 100% Non-Detects (with Report)";
            this.treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan
            // 
            this.treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan.Name = "treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan";
            this.treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan.Text = "Pairs with 100% Non-Detects in the N Most Recent Values (with Report)...";
            this.treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan.Click += new System.EventHandler(this.mnuTreeView_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // mnutreeView_CA
            // 
            this.mnutreeView_CA.Name = "mnutreeView_CA";
            this.mnutreeView_CA.Text = "CA Non-Statistical VOC Screening View...";
            this.mnutreeView_CA.Click += new System.EventHandler(this.mnutreeView_CA_Click);
            // 
            // treeViewWell_select_all
            // 
            this.treeViewWell_select_all.Name = "treeViewWell_select_all";
            this.treeViewWell_select_all.Text = "Select All Wells of This Constituent";
            this.treeViewWell_select_all.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // treeViewWell_select_above
            // 
            this.treeViewWell_select_above.Name = "treeViewWell_select_above";
            this.treeViewWell_select_above.Text = "Select Wells Above";
            this.treeViewWell_select_above.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // treeViewWell_select_below
            // 
            this.treeViewWell_select_below.Name = "treeViewWell_select_below";
            this.treeViewWell_select_below.Text = "Select Wells Below";
            this.treeViewWell_select_below.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // treeViewWell_deselect_all
            // 
            this.treeViewWell_deselect_all.Name = "treeViewWell_deselect_all";
            this.treeViewWell_deselect_all.Text = "Deselect All Wells of This Constituent";
            this.treeViewWell_deselect_all.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // treeViewWell_deselect_above
            // 
            this.treeViewWell_deselect_above.Name = "treeViewWell_deselect_above";
            this.treeViewWell_deselect_above.Text = "Deselect Wells Above";
            this.treeViewWell_deselect_above.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // treeViewWell_deselect_below
            // 
            this.treeViewWell_deselect_below.Name = "treeViewWell_deselect_below";
            this.treeViewWell_deselect_below.Text = "Deselect Wells Below";
            this.treeViewWell_deselect_below.Click += new System.EventHandler(this.mnuTreeViewWell_Click);
            // 
            // mnuDate_backgroundCompliance
            // 
            this.mnuDate_backgroundCompliance.Name = "mnuDate_backgroundCompliance";
            this.mnuDate_backgroundCompliance.Text = "Separate Background and Compliance Dates";
            this.mnuDate_backgroundCompliance.CheckOnClick = true;
            this.mnuDate_backgroundCompliance.Click += new System.EventHandler(this.mnuDate_backgroundCompliance_Click);
            // 
            // lblConstituent
            // 
            this.lblConstituent.AutoSize = true;
            this.lblConstituent.Location = new System.Drawing.Point(12, 35);
            this.lblConstituent.Name = "lblConstituent";
            this.lblConstituent.TabIndex = 1;
            this.lblConstituent.Text = "Constituent:";
            // 
            // cmbxConstituent
            // 
            this.cmbxConstituent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxConstituent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxConstituent.Location = new System.Drawing.Point(90, 31);
            this.cmbxConstituent.MaxDropDownItems = 20;
            this.cmbxConstituent.Name = "cmbxConstituent";
            this.cmbxConstituent.Size = new System.Drawing.Size(400, 21);
            this.cmbxConstituent.TabIndex = 2;
            this.cmbxConstituent.SelectedIndexChanged += new System.EventHandler(this.cmbxConstituent_SelectedIndexChanged);
            // 
            // rbtnOrigVals
            // 
            this.rbtnOrigVals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnOrigVals.AutoSize = true;
            this.rbtnOrigVals.Checked = true;
            this.rbtnOrigVals.Location = new System.Drawing.Point(510, 32);
            this.rbtnOrigVals.Name = "rbtnOrigVals";
            this.rbtnOrigVals.TabIndex = 3;
            this.rbtnOrigVals.TabStop = true;
            this.rbtnOrigVals.Text = "Original Values";
            this.rbtnOrigVals.UseVisualStyleBackColor = true;
            // 
            // rbtnAltVals
            // 
            this.rbtnAltVals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnAltVals.AutoSize = true;
            this.rbtnAltVals.Location = new System.Drawing.Point(630, 32);
            this.rbtnAltVals.Name = "rbtnAltVals";
            this.rbtnAltVals.TabIndex = 4;
            this.rbtnAltVals.Text = "Alternate Values";
            this.rbtnAltVals.UseVisualStyleBackColor = true;
            this.rbtnAltVals.CheckedChanged += new System.EventHandler(this.rbtnAltVals_CheckedChanged);
            // 
            // lblWells
            // 
            this.lblWells.AutoSize = true;
            this.lblWells.Location = new System.Drawing.Point(12, 62);
            this.lblWells.Name = "lblWells";
            this.lblWells.TabIndex = 5;
            this.lblWells.Text = "Wells";
            // 
            // lblDates
            // 
            this.lblDates.AutoSize = true;
            this.lblDates.Location = new System.Drawing.Point(262, 62);
            this.lblDates.Name = "lblDates";
            this.lblDates.TabIndex = 6;
            this.lblDates.Text = "Dates";
            // 
            // lblObs
            // 
            this.lblObs.AutoSize = true;
            this.lblObs.Location = new System.Drawing.Point(512, 62);
            this.lblObs.Name = "lblObs";
            this.lblObs.TabIndex = 7;
            this.lblObs.Text = "Observations";
            // 
            // treeviewGroup
            // 
            this.treeviewGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeviewGroup.CheckBoxes = true;
            this.treeviewGroup.ContextMenuStrip = this.treeViewMenuStrip;
            this.treeviewGroup.HideSelection = false;
            this.treeviewGroup.Location = new System.Drawing.Point(12, 80);
            this.treeviewGroup.Name = "treeviewGroup";
            this.treeviewGroup.Size = new System.Drawing.Size(240, 380);
            this.treeviewGroup.TabIndex = 8;
            this.treeviewGroup.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeviewGroup_AfterCheck);
            this.treeviewGroup.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeviewGroup_NodeMouseClick);
            // 
            // clbWells
            // 
            this.clbWells.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.clbWells.CheckOnClick = true;
            this.clbWells.IntegralHeight = false;
            this.clbWells.Location = new System.Drawing.Point(12, 80);
            this.clbWells.Name = "clbWells";
            this.clbWells.Size = new System.Drawing.Size(240, 380);
            this.clbWells.TabIndex = 9;
            this.clbWells.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSelection_ItemCheck);
            // 
            // clbDates
            // 
            this.clbDates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.clbDates.CheckOnClick = true;
            this.clbDates.ContextMenuStrip = this.DateMenuStrip;
            this.clbDates.IntegralHeight = false;
            this.clbDates.Location = new System.Drawing.Point(262, 80);
            this.clbDates.Name = "clbDates";
            this.clbDates.Size = new System.Drawing.Size(240, 380);
            this.clbDates.TabIndex = 10;
            this.toolTip1.SetToolTip(this.clbDates, "Click a row to toggle selection or right-click for options");
            this.clbDates.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSelection_ItemCheck);
            // 
            // clbDates2
            // 
            this.clbDates2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.clbDates2.CheckOnClick = true;
            this.clbDates2.ContextMenuStrip = this.DateMenuStrip;
            this.clbDates2.IntegralHeight = false;
            this.clbDates2.Location = new System.Drawing.Point(384, 80);
            this.clbDates2.Name = "clbDates2";
            this.clbDates2.Size = new System.Drawing.Size(118, 380);
            this.clbDates2.TabIndex = 11;
            this.toolTip1.SetToolTip(this.clbDates2, "Compliance dates (all other wells)");
            this.clbDates2.Visible = false;
            this.clbDates2.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSelection_ItemCheck);
            // 
            // clbObs
            // 
            this.clbObs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbObs.IntegralHeight = false;
            this.clbObs.Location = new System.Drawing.Point(512, 80);
            this.clbObs.Name = "clbObs";
            this.clbObs.Size = new System.Drawing.Size(236, 380);
            this.clbObs.TabIndex = 12;
            this.clbObs.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbObs_ItemCheck);
            // 
            // lblSummaryStats
            // 
            this.lblSummaryStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSummaryStats.Location = new System.Drawing.Point(12, 470);
            this.lblSummaryStats.Name = "lblSummaryStats";
            this.lblSummaryStats.Size = new System.Drawing.Size(640, 36);
            this.lblSummaryStats.TabIndex = 13;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(673, 475);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 14;
            this.btnReset.Text = "Reset";
            this.toolTip1.SetToolTip(this.btnReset, "Reload the lists from the data file, keeping the current selections");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // lblSaving
            // 
            this.lblSaving.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSaving.BackColor = System.Drawing.SystemColors.Info;
            this.lblSaving.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSaving.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 14F, System.Drawing.FontStyle.Bold);
            this.lblSaving.Location = new System.Drawing.Point(280, 240);
            this.lblSaving.Name = "lblSaving";
            this.lblSaving.Size = new System.Drawing.Size(200, 40);
            this.lblSaving.TabIndex = 15;
            this.lblSaving.Text = "Saving...";
            this.lblSaving.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSaving.Visible = false;
            // 
            // View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 514);
            this.Controls.Add(this.lblSaving);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.lblSummaryStats);
            this.Controls.Add(this.clbObs);
            this.Controls.Add(this.clbDates2);
            this.Controls.Add(this.clbDates);
            this.Controls.Add(this.treeviewGroup);
            this.Controls.Add(this.clbWells);
            this.Controls.Add(this.lblObs);
            this.Controls.Add(this.lblDates);
            this.Controls.Add(this.lblWells);
            this.Controls.Add(this.rbtnAltVals);
            this.Controls.Add(this.rbtnOrigVals);
            this.Controls.Add(this.cmbxConstituent);
            this.Controls.Add(this.lblConstituent);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "View";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Belrilin";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.Shown += new System.EventHandler(this.View_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.treeViewMenuStrip.ResumeLayout(false);
            this.treeViewWellMenuStrip.ResumeLayout(false);
            this.DateMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ContextMenuStrip treeViewMenuStrip;
        private System.Windows.Forms.ContextMenuStrip treeViewWellMenuStrip;
        private System.Windows.Forms.ContextMenuStrip DateMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_SelectData;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Import;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Import_BelrilinFormat;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Import_Append;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Export;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Export_FlatFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Export_BelrilinFile;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_ShowDataFileInFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuFile_Exit;
        private System.Windows.Forms.ToolStripMenuItem analysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_IntrawellCA;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_InterwellCA;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_DoubleQuantification;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_TVOC;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_ExceedingUserLimit;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_ExceedingUserLimit_ComplianceLimit;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_Detects;
        private System.Windows.Forms.ToolStripMenuItem mnuScreening_DetectsAndTrace;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_Configure;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_EPA;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_UG;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_CA;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_ASTM;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuOptions_powerCurvesAndSiteWideFalsePositives;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuView_DateRanges;
        private System.Windows.Forms.ToolStripMenuItem mnuView_PrintTreeViewSelections;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuView_SaveView;
        private System.Windows.Forms.ToolStripMenuItem mnuView_SaveViewAs;
        private System.Windows.Forms.ToolStripMenuItem mnuView_OpenView;
        private System.Windows.Forms.ToolStripMenuItem mnuView_OpenView_None;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Everything;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_WherePair;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsNotSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsNotSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_HasDataOnDate;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_HasNoDataOnDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsDetectGreaterThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsDetectLessThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsNonDetectGreaterThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_IsNonDetectLessThan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_Select_Where_Pair_MostRecentIsDetect_NotPreviously;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Everything;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_WherePair;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsNotSelectedInView;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsNotSignificantInSummaryTable;
        private System.Windows.Forms.ToolStripMenuItem noSummaryTablesExistToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_HasDataOnDate;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_HasNoDataOnDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsDetectGreaterThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsDetectLessThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectGreaterThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_IsNonDetectLessThan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_Where_Pair_MostRecentIsDetect_NotPreviously;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_custom_100PercentNDs_GreaterThan;
        private System.Windows.Forms.ToolStripMenuItem treeViewMenuStrip_DeSelect_custom_UserSpecifiedN_GreaterThan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mnutreeView_CA;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_select_all;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_select_above;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_select_below;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_deselect_all;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_deselect_above;
        private System.Windows.Forms.ToolStripMenuItem treeViewWell_deselect_below;
        private System.Windows.Forms.ToolStripMenuItem mnuDate_backgroundCompliance;
        private System.Windows.Forms.Label lblConstituent;
        private System.Windows.Forms.ComboBox cmbxConstituent;
        private System.Windows.Forms.RadioButton rbtnOrigVals;
        public System.Windows.Forms.RadioButton rbtnAltVals;
        private System.Windows.Forms.Label lblWells;
        private System.Windows.Forms.Label lblDates;
        private System.Windows.Forms.Label lblObs;
        public System.Windows.Forms.TreeView treeviewGroup;
        public System.Windows.Forms.CheckedListBox clbWells;
        public System.Windows.Forms.CheckedListBox clbDates;
        public System.Windows.Forms.CheckedListBox clbDates2;
        private System.Windows.Forms.CheckedListBox clbObs;
        private System.Windows.Forms.Label lblSummaryStats;
        private System.Windows.Forms.Button btnReset;
        public System.Windows.Forms.Label lblSaving;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
