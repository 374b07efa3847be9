namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    internal sealed partial class MainForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabContainer = new System.Windows.Forms.TabControl();
            this.mainTab = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblRedSwitchesCount = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblYellowSwitchesCount = new System.Windows.Forms.Label();
            this.switchDisplay = new SyveBex.CiscoSwitchHealthMonitor.View.Controls.FlickerFreeTreeView();
            this.statusImageList = new System.Windows.Forms.ImageList(this.components);
            this.lblGreenSwitchesCount = new System.Windows.Forms.Label();
            this.lblTotalSwitchesCount = new System.Windows.Forms.Label();
            this.chkRemoveDuplicates = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblCurrentHostNameReports = new System.Windows.Forms.Label();
            this.lblCurrentReachabilityReports = new System.Windows.Forms.Label();
            this.btnCancelReport = new System.Windows.Forms.Button();
            this.lblCurrentReport = new System.Windows.Forms.Label();
            this.reportResults = new SyveBex.CiscoSwitchHealthMonitor.View.Controls.FlickerFreeListView();
            this.settingsTab = new System.Windows.Forms.TabPage();
            this.maxConcurrentSnmpRequests = new System.Windows.Forms.NumericUpDown();
            this.snmpRetryAttempts = new System.Windows.Forms.NumericUpDown();
            this.snmpTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblMaxConcurrentSnmpRequests = new System.Windows.Forms.Label();
            this.lblSnmpRetryAttempts = new System.Windows.Forms.Label();
            this.lblSnmpTimeout = new System.Windows.Forms.Label();
            this.maxConcurrentPings = new System.Windows.Forms.NumericUpDown();
            this.pingRetryAttempts = new System.Windows.Forms.NumericUpDown();
            this.pingTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblMaxConcurrentPings = new System.Windows.Forms.Label();
            this.lblPingRetryAttempts = new System.Windows.Forms.Label();
            this.lblPingTimeout = new System.Windows.Forms.Label();
            this.txtCommunityString = new System.Windows.Forms.TextBox();
            this.lblCommunityString = new System.Windows.Forms.Label();
            this.toolsTab = new System.Windows.Forms.TabPage();
            this.lblToolsTitle = new System.Windows.Forms.Label();
            this.flashDriveLink = new System.Windows.Forms.LinkLabel();
            this.netflowTrafficLink = new System.Windows.Forms.LinkLabel();
            this.netflowAnalyzerLink = new System.Windows.Forms.LinkLabel();
            this.ipScannerLink = new System.Windows.Forms.LinkLabel();
            this.tftpServerLink = new System.Windows.Forms.LinkLabel();
            this.jitterTesterLink = new System.Windows.Forms.LinkLabel();
            this.aesEncryptionLink = new System.Windows.Forms.LinkLabel();
            this.aboutTab = new System.Windows.Forms.TabPage();
            this.aboutTabPanel = new System.Windows.Forms.Panel();
            this.lnkWebsiteLink = new System.Windows.Forms.LinkLabel();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.switchMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFindErrDisablePorts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindHalfDuplexPorts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindHighErrorPorts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindCpuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindRamUsage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindInventory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindCdpNeighbours = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindUpTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindMacAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindIPAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindSpanningTreeType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindLocalTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindDuplexMismatch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCheckReachability = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshHostnames = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefreshHostname = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuImportSwitches = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExportSwitches = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCopyIP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteSwitch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddSubGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRenameGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrTreeNodeExpander = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.importFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.totalSwitchesCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.reachableSwitchesCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.reportMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopyResult = new System.Windows.Forms.ToolStripMenuItem();
            this.updaterTimer = new System.Windows.Forms.Timer(this.components);
            this.saveDatastoreDialog = new System.Windows.Forms.SaveFileDialog();
            this.mnuFindSystemFaults = new System.Windows.Forms.ToolStripMenuItem();
            this.tabContainer.SuspendLayout();
            this.mainTab.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.settingsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxConcurrentSnmpRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.snmpRetryAttempts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.snmpTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxConcurrentPings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingRetryAttempts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingTimeout)).BeginInit();
            this.toolsTab.SuspendLayout();
            this.aboutTab.SuspendLayout();
            this.aboutTabPanel.SuspendLayout();
            this.switchMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.reportMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabContainer
            // 
            this.tabContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabContainer.Controls.Add(this.mainTab);
            this.tabContainer.Controls.Add(this.settingsTab);
            this.tabContainer.Controls.Add(this.toolsTab);
            this.tabContainer.Controls.Add(this.aboutTab);
            this.tabContainer.Location = new System.Drawing.Point(0, 0);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new System.Drawing.Size(914, 423);
            this.tabContainer.TabIndex = 0;
            // 
            // mainTab
            // 
            this.mainTab.Controls.Add(this.splitContainer1);
            this.mainTab.Location = new System.Drawing.Point(4, 22);
            this.mainTab.Name = "mainTab";
            this.mainTab.Padding = new System.Windows.Forms.Padding(3);
            this.mainTab.Size = new System.Drawing.Size(906, 397);
            this.mainTab.TabIndex = 0;
            this.mainTab.Text = "Main";
            this.mainTab.ToolTipText = "The main application tab.";
            this.mainTab.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox3);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox2);
            this.splitContainer1.Panel1.Controls.Add(this.lblRedSwitchesCount);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.Controls.Add(this.lblYellowSwitchesCount);
            this.splitContainer1.Panel1.Controls.Add(this.switchDisplay);
            this.splitContainer1.Panel1.Controls.Add(this.lblGreenSwitchesCount);
            this.splitContainer1.Panel1.Controls.Add(this.lblTotalSwitchesCount);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.chkRemoveDuplicates);
            this.splitContainer1.Panel2.Controls.Add(this.progressBar);
            this.splitContainer1.Panel2.Controls.Add(this.lblCurrentHostNameReports);
            this.splitContainer1.Panel2.Controls.Add(this.lblCurrentReachabilityReports);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancelReport);
            this.splitContainer1.Panel2.Controls.Add(this.lblCurrentReport);
            this.splitContainer1.Panel2.Controls.Add(this.reportResults);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(900, 391);
            this.splitContainer1.SplitterDistance = 246;
            this.splitContainer1.TabIndex = 0;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_red;
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new System.Drawing.Point(183, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(17, 17);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_yellow;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new System.Drawing.Point(136, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(17, 17);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // lblRedSwitchesCount
            // 
            this.lblRedSwitchesCount.AutoSize = true;
            this.lblRedSwitchesCount.Location = new System.Drawing.Point(200, 4);
            this.lblRedSwitchesCount.Name = "lblRedSwitchesCount";
            this.lblRedSwitchesCount.Size = new System.Drawing.Size(13, 13);
            this.lblRedSwitchesCount.TabIndex = 1;
            this.lblRedSwitchesCount.Text = "0";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_green;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(89, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(17, 17);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // lblYellowSwitchesCount
            // 
            this.lblYellowSwitchesCount.AutoSize = true;
            this.lblYellowSwitchesCount.Location = new System.Drawing.Point(153, 4);
            this.lblYellowSwitchesCount.Name = "lblYellowSwitchesCount";
            this.lblYellowSwitchesCount.Size = new System.Drawing.Size(13, 13);
            this.lblYellowSwitchesCount.TabIndex = 1;
            this.lblYellowSwitchesCount.Text = "0";
            // 
            // switchDisplay
            // 
            this.switchDisplay.AllowDrop = true;
            this.switchDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.switchDisplay.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.switchDisplay.HideSelection = false;
            this.switchDisplay.ImageIndex = 0;
            this.switchDisplay.ImageList = this.statusImageList;
            this.switchDisplay.LabelEdit = true;
            this.switchDisplay.Location = new System.Drawing.Point(3, 26);
            this.switchDisplay.Name = "switchDisplay";
            this.switchDisplay.PathSeparator = "/";
            this.switchDisplay.SelectedImageIndex = 0;
            this.switchDisplay.SelectionMode = SyveBex.CiscoSwitchHealthMonitor.View.Controls.TreeViewSelectMode.SingleSelect;
            this.switchDisplay.Size = new System.Drawing.Size(240, 362);
            this.switchDisplay.TabIndex = 0;
            this.switchDisplay.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.switchDisplay_BeforeLabelEdit);
            this.switchDisplay.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.switchDisplay_ItemDrag);
            this.switchDisplay.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.switchDisplay_NodeMouseClick);
            this.switchDisplay.DragDrop += new System.Windows.Forms.DragEventHandler(this.switchDisplay_DragDrop);
            this.switchDisplay.DragOver += new System.Windows.Forms.DragEventHandler(this.switchDisplay_DragOver);
            this.switchDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.switchDisplay_KeyDown);
            this.switchDisplay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.switchDisplay_MouseUp);
            // 
            // statusImageList
            // 
            this.statusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("statusImageList.ImageStream")));
            this.statusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.statusImageList.Images.SetKeyName(0, "folder.png");
            this.statusImageList.Images.SetKeyName(1, "chart_organisation.png");
            this.statusImageList.Images.SetKeyName(2, "responded.png");
            this.statusImageList.Images.SetKeyName(3, "no response.png");
            this.statusImageList.Images.SetKeyName(4, "unknown.png");
            this.statusImageList.Images.SetKeyName(5, "switch_green.png");
            this.statusImageList.Images.SetKeyName(6, "switch_yellow.png");
            this.statusImageList.Images.SetKeyName(7, "switch_red.png");
            this.statusImageList.Images.SetKeyName(8, "circ_green.png");
            this.statusImageList.Images.SetKeyName(9, "circ_yellow.png");
            this.statusImageList.Images.SetKeyName(10, "circ_red.png");
            // 
            // lblGreenSwitchesCount
            // 
            this.lblGreenSwitchesCount.AutoSize = true;
            this.lblGreenSwitchesCount.Location = new System.Drawing.Point(106, 4);
            this.lblGreenSwitchesCount.Name = "lblGreenSwitchesCount";
            this.lblGreenSwitchesCount.Size = new System.Drawing.Size(13, 13);
            this.lblGreenSwitchesCount.TabIndex = 1;
            this.lblGreenSwitchesCount.Text = "0";
            // 
            // lblTotalSwitchesCount
            // 
            this.lblTotalSwitchesCount.AutoSize = true;
            this.lblTotalSwitchesCount.Location = new System.Drawing.Point(4, 4);
            this.lblTotalSwitchesCount.Name = "lblTotalSwitchesCount";
            this.lblTotalSwitchesCount.Size = new System.Drawing.Size(45, 13);
            this.lblTotalSwitchesCount.TabIndex = 1;
            this.lblTotalSwitchesCount.Text = "0 in DB.";
            // 
            // chkRemoveDuplicates
            // 
            this.chkRemoveDuplicates.AutoSize = true;
            this.chkRemoveDuplicates.Location = new System.Drawing.Point(337, 3);
            this.chkRemoveDuplicates.Name = "chkRemoveDuplicates";
            this.chkRemoveDuplicates.Size = new System.Drawing.Size(120, 17);
            this.chkRemoveDuplicates.TabIndex = 5;
            this.chkRemoveDuplicates.Text = "Remove duplicates.";
            this.toolTip.SetToolTip(this.chkRemoveDuplicates, "Remove duplicate CDP entries, where the CDP neighbor hostname occurs more than on" +
        "ce.");
            this.chkRemoveDuplicates.UseVisualStyleBackColor = true;
            this.chkRemoveDuplicates.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(463, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 17);
            this.progressBar.TabIndex = 4;
            // 
            // lblCurrentHostNameReports
            // 
            this.lblCurrentHostNameReports.AutoSize = true;
            this.lblCurrentHostNameReports.Location = new System.Drawing.Point(216, 22);
            this.lblCurrentHostNameReports.Name = "lblCurrentHostNameReports";
            this.lblCurrentHostNameReports.Size = new System.Drawing.Size(199, 13);
            this.lblCurrentHostNameReports.TabIndex = 3;
            this.lblCurrentHostNameReports.Text = "0 hostname reports are currently running.";
            this.lblCurrentHostNameReports.Visible = false;
            // 
            // lblCurrentReachabilityReports
            // 
            this.lblCurrentReachabilityReports.AutoSize = true;
            this.lblCurrentReachabilityReports.Location = new System.Drawing.Point(4, 22);
            this.lblCurrentReachabilityReports.Name = "lblCurrentReachabilityReports";
            this.lblCurrentReachabilityReports.Size = new System.Drawing.Size(206, 13);
            this.lblCurrentReachabilityReports.TabIndex = 3;
            this.lblCurrentReachabilityReports.Text = "0 reachability reports are currently running.";
            this.lblCurrentReachabilityReports.Visible = false;
            // 
            // btnCancelReport
            // 
            this.btnCancelReport.Enabled = false;
            this.btnCancelReport.Location = new System.Drawing.Point(569, 0);
            this.btnCancelReport.Name = "btnCancelReport";
            this.btnCancelReport.Size = new System.Drawing.Size(75, 23);
            this.btnCancelReport.TabIndex = 2;
            this.btnCancelReport.Text = "Cancel";
            this.btnCancelReport.UseVisualStyleBackColor = true;
            // 
            // lblCurrentReport
            // 
            this.lblCurrentReport.AutoSize = true;
            this.lblCurrentReport.Location = new System.Drawing.Point(4, 4);
            this.lblCurrentReport.Name = "lblCurrentReport";
            this.lblCurrentReport.Size = new System.Drawing.Size(145, 13);
            this.lblCurrentReport.TabIndex = 1;
            this.lblCurrentReport.Text = "No report is currently running.";
            // 
            // reportResults
            // 
            this.reportResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.reportResults.FullRowSelect = true;
            this.reportResults.HideSelection = false;
            this.reportResults.Location = new System.Drawing.Point(3, 26);
            this.reportResults.Name = "reportResults";
            this.reportResults.Size = new System.Drawing.Size(642, 362);
            this.reportResults.TabIndex = 0;
            this.reportResults.UseCompatibleStateImageBehavior = false;
            this.reportResults.View = System.Windows.Forms.View.Details;
            this.reportResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.reportResults_ColumnClick);
            this.reportResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.reportResults_KeyDown);
            this.reportResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.reportResults_MouseClick);
            // 
            // settingsTab
            // 
            this.settingsTab.AutoScroll = true;
            this.settingsTab.Controls.Add(this.maxConcurrentSnmpRequests);
            this.settingsTab.Controls.Add(this.snmpRetryAttempts);
            this.settingsTab.Controls.Add(this.snmpTimeout);
            this.settingsTab.Controls.Add(this.lblMaxConcurrentSnmpRequests);
            this.settingsTab.Controls.Add(this.lblSnmpRetryAttempts);
            this.settingsTab.Controls.Add(this.lblSnmpTimeout);
            this.settingsTab.Controls.Add(this.maxConcurrentPings);
            this.settingsTab.Controls.Add(this.pingRetryAttempts);
            this.settingsTab.Controls.Add(this.pingTimeout);
            this.settingsTab.Controls.Add(this.lblMaxConcurrentPings);
            this.settingsTab.Controls.Add(this.lblPingRetryAttempts);
            this.settingsTab.Controls.Add(this.lblPingTimeout);
            this.settingsTab.Controls.Add(this.txtCommunityString);
            this.settingsTab.Controls.Add(this.lblCommunityString);
            this.settingsTab.Location = new System.Drawing.Point(4, 22);
            this.settingsTab.Name = "settingsTab";
            this.settingsTab.Padding = new System.Windows.Forms.Padding(3);
            this.settingsTab.Size = new System.Drawing.Size(906, 397);
            this.settingsTab.TabIndex = 1;
            this.settingsTab.Text = "Settings";
            this.settingsTab.ToolTipText = "The application settings tab.";
            this.settingsTab.UseVisualStyleBackColor = true;
            // 
            // maxConcurrentSnmpRequests
            // 
            this.maxConcurrentSnmpRequests.Location = new System.Drawing.Point(151, 152);
            this.maxConcurrentSnmpRequests.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.maxConcurrentSnmpRequests.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.maxConcurrentSnmpRequests.Name = "maxConcurrentSnmpRequests";
            this.maxConcurrentSnmpRequests.Size = new System.Drawing.Size(59, 20);
            this.maxConcurrentSnmpRequests.TabIndex = 7;
            this.toolTip.SetToolTip(this.maxConcurrentSnmpRequests, "The maximum number of concurrent SNMP requests.");
            this.maxConcurrentSnmpRequests.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // snmpRetryAttempts
            // 
            this.snmpRetryAttempts.Location = new System.Drawing.Point(151, 113);
            this.snmpRetryAttempts.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.snmpRetryAttempts.Name = "snmpRetryAttempts";
            this.snmpRetryAttempts.Size = new System.Drawing.Size(59, 20);
            this.snmpRetryAttempts.TabIndex = 5;
            this.toolTip.SetToolTip(this.snmpRetryAttempts, "The maximum number of SNMP retry attempts per request.");
            // 
            // snmpTimeout
            // 
            this.snmpTimeout.Location = new System.Drawing.Point(151, 74);
            this.snmpTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.snmpTimeout.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.snmpTimeout.Name = "snmpTimeout";
            this.snmpTimeout.Size = new System.Drawing.Size(59, 20);
            this.snmpTimeout.TabIndex = 3;
            this.toolTip.SetToolTip(this.snmpTimeout, "The SNMP timeout duration in milliseconds.");
            this.snmpTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblMaxConcurrentSnmpRequests
            // 
            this.lblMaxConcurrentSnmpRequests.AutoSize = true;
            this.lblMaxConcurrentSnmpRequests.Location = new System.Drawing.Point(148, 136);
            this.lblMaxConcurrentSnmpRequests.Name = "lblMaxConcurrentSnmpRequests";
            this.lblMaxConcurrentSnmpRequests.Size = new System.Drawing.Size(167, 13);
            this.lblMaxConcurrentSnmpRequests.TabIndex = 7;
            this.lblMaxConcurrentSnmpRequests.Text = "Max Concurrent SNMP Requests:";
            // 
            // lblSnmpRetryAttempts
            // 
            this.lblSnmpRetryAttempts.AutoSize = true;
            this.lblSnmpRetryAttempts.Location = new System.Drawing.Point(148, 97);
            this.lblSnmpRetryAttempts.Name = "lblSnmpRetryAttempts";
            this.lblSnmpRetryAttempts.Size = new System.Drawing.Size(113, 13);
            this.lblSnmpRetryAttempts.TabIndex = 5;
            this.lblSnmpRetryAttempts.Text = "SNMP Retry Attempts:";
            // 
            // lblSnmpTimeout
            // 
            this.lblSnmpTimeout.AutoSize = true;
            this.lblSnmpTimeout.Location = new System.Drawing.Point(148, 57);
            this.lblSnmpTimeout.Name = "lblSnmpTimeout";
            this.lblSnmpTimeout.Size = new System.Drawing.Size(104, 13);
            this.lblSnmpTimeout.TabIndex = 6;
            this.lblSnmpTimeout.Text = "SNMP Timeout (ms):";
            // 
            // maxConcurrentPings
            // 
            this.maxConcurrentPings.Location = new System.Drawing.Point(18, 152);
            this.maxConcurrentPings.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.maxConcurrentPings.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.maxConcurrentPings.Name = "maxConcurrentPings";
            this.maxConcurrentPings.Size = new System.Drawing.Size(63, 20);
            this.maxConcurrentPings.TabIndex = 6;
            this.toolTip.SetToolTip(this.maxConcurrentPings, "The maximum number of concurrent ping requests.");
            this.maxConcurrentPings.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // pingRetryAttempts
            // 
            this.pingRetryAttempts.Location = new System.Drawing.Point(18, 113);
            this.pingRetryAttempts.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.pingRetryAttempts.Name = "pingRetryAttempts";
            this.pingRetryAttempts.Size = new System.Drawing.Size(63, 20);
            this.pingRetryAttempts.TabIndex = 4;
            this.toolTip.SetToolTip(this.pingRetryAttempts, "The maximum number of ping retry attempts per switch.");
            // 
            // pingTimeout
            // 
            this.pingTimeout.Location = new System.Drawing.Point(18, 74);
            this.pingTimeout.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.pingTimeout.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.pingTimeout.Name = "pingTimeout";
            this.pingTimeout.Size = new System.Drawing.Size(63, 20);
            this.pingTimeout.TabIndex = 2;
            this.toolTip.SetToolTip(this.pingTimeout, "The ping timeout duration in milliseconds.");
            this.pingTimeout.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblMaxConcurrentPings
            // 
            this.lblMaxConcurrentPings.AutoSize = true;
            this.lblMaxConcurrentPings.Location = new System.Drawing.Point(15, 136);
            this.lblMaxConcurrentPings.Name = "lblMaxConcurrentPings";
            this.lblMaxConcurrentPings.Size = new System.Drawing.Size(114, 13);
            this.lblMaxConcurrentPings.TabIndex = 2;
            this.lblMaxConcurrentPings.Text = "Max Concurrent Pings:";
            // 
            // lblPingRetryAttempts
            // 
            this.lblPingRetryAttempts.AutoSize = true;
            this.lblPingRetryAttempts.Location = new System.Drawing.Point(15, 97);
            this.lblPingRetryAttempts.Name = "lblPingRetryAttempts";
            this.lblPingRetryAttempts.Size = new System.Drawing.Size(103, 13);
            this.lblPingRetryAttempts.TabIndex = 0;
            this.lblPingRetryAttempts.Text = "Ping Retry Attempts:";
            // 
            // lblPingTimeout
            // 
            this.lblPingTimeout.AutoSize = true;
            this.lblPingTimeout.Location = new System.Drawing.Point(15, 57);
            this.lblPingTimeout.Name = "lblPingTimeout";
            this.lblPingTimeout.Size = new System.Drawing.Size(94, 13);
            this.lblPingTimeout.TabIndex = 0;
            this.lblPingTimeout.Text = "Ping Timeout (ms):";
            // 
            // txtCommunityString
            // 
            this.txtCommunityString.Location = new System.Drawing.Point(18, 34);
            this.txtCommunityString.Name = "txtCommunityString";
            this.txtCommunityString.Size = new System.Drawing.Size(192, 20);
            this.txtCommunityString.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtCommunityString, "The SNMP v2c community string for the switches,\r\nrequired to authorise read acces" +
        "s.");
            this.txtCommunityString.UseSystemPasswordChar = true;
            // 
            // lblCommunityString
            // 
            this.lblCommunityString.AutoSize = true;
            this.lblCommunityString.Location = new System.Drawing.Point(15, 18);
            this.lblCommunityString.Name = "lblCommunityString";
            this.lblCommunityString.Size = new System.Drawing.Size(179, 13);
            this.lblCommunityString.TabIndex = 0;
            this.lblCommunityString.Text = "SNMP v2c READ Community String:";
            // 
            // toolsTab
            // 
            this.toolsTab.AutoScroll = true;
            this.toolsTab.Controls.Add(this.lblToolsTitle);
            this.toolsTab.Controls.Add(this.flashDriveLink);
            this.toolsTab.Controls.Add(this.netflowTrafficLink);
            this.toolsTab.Controls.Add(this.netflowAnalyzerLink);
            this.toolsTab.Controls.Add(this.ipScannerLink);
            this.toolsTab.Controls.Add(this.tftpServerLink);
            this.toolsTab.Controls.Add(this.jitterTesterLink);
            this.toolsTab.Controls.Add(this.aesEncryptionLink);
            this.toolsTab.Location = new System.Drawing.Point(4, 22);
            this.toolsTab.Name = "toolsTab";
            this.toolsTab.Size = new System.Drawing.Size(906, 397);
            this.toolsTab.TabIndex = 3;
            this.toolsTab.Text = "Tools";
            this.toolsTab.ToolTipText = "Other applications available from SyveBex.";
            this.toolsTab.UseVisualStyleBackColor = true;
            // 
            // lblToolsTitle
            // 
            this.lblToolsTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblToolsTitle.AutoSize = true;
            this.lblToolsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblToolsTitle.Location = new System.Drawing.Point(344, 40);
            this.lblToolsTitle.Name = "lblToolsTitle";
            this.lblToolsTitle.Size = new System.Drawing.Size(217, 16);
            this.lblToolsTitle.TabIndex = 7;
            this.lblToolsTitle.Text = "Other tools by SyveBex:";
            // 
            // flashDriveLink
            // 
            this.flashDriveLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.flashDriveLink.AutoSize = true;
            this.flashDriveLink.Location = new System.Drawing.Point(394, 92);
            this.flashDriveLink.Name = "flashDriveLink";
            this.flashDriveLink.Size = new System.Drawing.Size(118, 13);
            this.flashDriveLink.TabIndex = 0;
            this.flashDriveLink.TabStop = true;
            this.flashDriveLink.Text = "USB Flash Drive Tester";
            this.flashDriveLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.flashDriveLink_LinkClicked);
            // 
            // netflowTrafficLink
            // 
            this.netflowTrafficLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.netflowTrafficLink.AutoSize = true;
            this.netflowTrafficLink.Location = new System.Drawing.Point(390, 129);
            this.netflowTrafficLink.Name = "netflowTrafficLink";
            this.netflowTrafficLink.Size = new System.Drawing.Size(126, 13);
            this.netflowTrafficLink.TabIndex = 1;
            this.netflowTrafficLink.TabStop = true;
            this.netflowTrafficLink.Text = "Netflow Traffic Generator";
            this.netflowTrafficLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.netflowTrafficLink_LinkClicked);
            // 
            // netflowAnalyzerLink
            // 
            this.netflowAnalyzerLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.netflowAnalyzerLink.AutoSize = true;
            this.netflowAnalyzerLink.Location = new System.Drawing.Point(408, 315);
            this.netflowAnalyzerLink.Name = "netflowAnalyzerLink";
            this.netflowAnalyzerLink.Size = new System.Drawing.Size(89, 13);
            this.netflowAnalyzerLink.TabIndex = 6;
            this.netflowAnalyzerLink.TabStop = true;
            this.netflowAnalyzerLink.Text = "NetFlow Analyzer";
            this.netflowAnalyzerLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.netflowAnalyzerLink_LinkClicked);
            // 
            // ipScannerLink
            // 
            this.ipScannerLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ipScannerLink.AutoSize = true;
            this.ipScannerLink.Location = new System.Drawing.Point(395, 277);
            this.ipScannerLink.Name = "ipScannerLink";
            this.ipScannerLink.Size = new System.Drawing.Size(115, 13);
            this.ipScannerLink.TabIndex = 5;
            this.ipScannerLink.TabStop = true;
            this.ipScannerLink.Text = "Smiley IP Port Scanner";
            this.ipScannerLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ipScannerLink_LinkClicked);
            // 
            // tftpServerLink
            // 
            this.tftpServerLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tftpServerLink.AutoSize = true;
            this.tftpServerLink.Location = new System.Drawing.Point(419, 243);
            this.tftpServerLink.Name = "tftpServerLink";
            this.tftpServerLink.Size = new System.Drawing.Size(68, 13);
            this.tftpServerLink.TabIndex = 4;
            this.tftpServerLink.TabStop = true;
            this.tftpServerLink.Text = "TFTP Server";
            this.tftpServerLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.tftpServerLink_LinkClicked);
            // 
            // jitterTesterLink
            // 
            this.jitterTesterLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.jitterTesterLink.AutoSize = true;
            this.jitterTesterLink.Location = new System.Drawing.Point(369, 206);
            this.jitterTesterLink.Name = "jitterTesterLink";
            this.jitterTesterLink.Size = new System.Drawing.Size(168, 13);
            this.jitterTesterLink.TabIndex = 3;
            this.jitterTesterLink.TabStop = true;
            this.jitterTesterLink.Text = "IP Jitter Tester - Packet Generator";
            this.jitterTesterLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.jitterTesterLink_LinkClicked);
            // 
            // aesEncryptionLink
            // 
            this.aesEncryptionLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.aesEncryptionLink.AutoSize = true;
            this.aesEncryptionLink.Location = new System.Drawing.Point(352, 166);
            this.aesEncryptionLink.Name = "aesEncryptionLink";
            this.aesEncryptionLink.Size = new System.Drawing.Size(203, 13);
            this.aesEncryptionLink.TabIndex = 2;
            this.aesEncryptionLink.TabStop = true;
            this.aesEncryptionLink.Text = "AES-256 Encryption for USB Flash Drives";
            this.aesEncryptionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.aesEncryptionLink_LinkClicked);
            // 
            // aboutTab
            // 
            this.aboutTab.Controls.Add(this.aboutTabPanel);
            this.aboutTab.Location = new System.Drawing.Point(4, 22);
            this.aboutTab.Name = "aboutTab";
            this.aboutTab.Size = new System.Drawing.Size(906, 397);
            this.aboutTab.TabIndex = 2;
            this.aboutTab.Text = "About";
            this.aboutTab.ToolTipText = "Information about this application.";
            this.aboutTab.UseVisualStyleBackColor = true;
            // 
            // aboutTabPanel
            // 
            this.aboutTabPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.aboutTabPanel.AutoSize = true;
            this.aboutTabPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.aboutTabPanel.Controls.Add(this.lnkWebsiteLink);
            this.aboutTabPanel.Controls.Add(this.copyrightLabel);
            this.aboutTabPanel.Location = new System.Drawing.Point(368, 162);
            this.aboutTabPanel.Name = "aboutTabPanel";
            this.aboutTabPanel.Size = new System.Drawing.Size(182, 50);
            this.aboutTabPanel.TabIndex = 2;
            // 
            // lnkWebsiteLink
            // 
            this.lnkWebsiteLink.AutoSize = true;
            this.lnkWebsiteLink.Location = new System.Drawing.Point(38, 37);
            this.lnkWebsiteLink.Name = "lnkWebsiteLink";
            this.lnkWebsiteLink.Size = new System.Drawing.Size(100, 13);
            this.lnkWebsiteLink.TabIndex = 1;
            this.lnkWebsiteLink.TabStop = true;
            this.lnkWebsiteLink.Text = "www.toolmaker.example";
            this.toolTip.SetToolTip(this.lnkWebsiteLink, "Opens the SyveBex website in your default browser.");
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.Location = new System.Drawing.Point(3, 0);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(176, 26);
            this.copyrightLabel.TabIndex = 0;
            this.copyrightLabel.Text = "Cisco Switch Health Monitor\r\nCopyright 2010 SyveBex, LLC";
            this.copyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // switchMenu
            // 
            this.switchMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFindErrDisablePorts,
            this.mnuFindHalfDuplexPorts,
            this.mnuFindHighErrorPorts,
            this.mnuFindCpuLoad,
            this.mnuFindRamUsage,
            this.mnuFindInventory,
            this.mnuFindCdpNeighbours,
            this.mnuFindUpTime,
            this.mnuFindMacAddress,
            this.mnuFindIPAddress,
            this.mnuFindSpanningTreeType,
            this.mnuFindLocalTime,
            this.mnuFindDuplexMismatch,
            this.mnuFindSystemFaults,
            this.toolStripSeparator3,
            this.mnuCheckReachability,
            this.mnuRefreshHostnames,
            this.mnuRefreshHostname,
            this.toolStripSeparator1,
            this.mnuImportSwitches,
            this.mnuExportSwitches,
            this.toolStripSeparator2,
            this.mnuCopyIP,
            this.mnuAddSwitch,
            this.mnuDeleteSwitch,
            this.mnuAddSubGroup,
            this.mnuRenameGroup,
            this.mnuDeleteGroup,
            this.mnuDeleteNodes});
            this.switchMenu.Name = "reportMenu";
            this.switchMenu.Size = new System.Drawing.Size(235, 616);
            // 
            // mnuFindErrDisablePorts
            // 
            this.mnuFindErrDisablePorts.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindErrDisablePorts.Name = "mnuFindErrDisablePorts";
            this.mnuFindErrDisablePorts.Size = new System.Drawing.Size(234, 22);
            this.mnuFindErrDisablePorts.Text = "Find err-disable state ports";
            this.mnuFindErrDisablePorts.ToolTipText = "Run a report to find all ports in an err-disable state.";
            // 
            // mnuFindHalfDuplexPorts
            // 
            this.mnuFindHalfDuplexPorts.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindHalfDuplexPorts.Name = "mnuFindHalfDuplexPorts";
            this.mnuFindHalfDuplexPorts.Size = new System.Drawing.Size(234, 22);
            this.mnuFindHalfDuplexPorts.Text = "Find half-duplex state ports";
            this.mnuFindHalfDuplexPorts.ToolTipText = "Run a report to find all ports in a half-duplex state.";
            // 
            // mnuFindHighErrorPorts
            // 
            this.mnuFindHighErrorPorts.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindHighErrorPorts.Name = "mnuFindHighErrorPorts";
            this.mnuFindHighErrorPorts.Size = new System.Drawing.Size(234, 22);
            this.mnuFindHighErrorPorts.Text = "Find high packet error ports";
            this.mnuFindHighErrorPorts.ToolTipText = "Run a report to find all ports with a high packet error count.";
            // 
            // mnuFindCpuLoad
            // 
            this.mnuFindCpuLoad.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindCpuLoad.Name = "mnuFindCpuLoad";
            this.mnuFindCpuLoad.Size = new System.Drawing.Size(234, 22);
            this.mnuFindCpuLoad.Text = "Find total CPU utilization";
            this.mnuFindCpuLoad.ToolTipText = "Run a report to find the total CPU utilization of switches.";
            // 
            // mnuFindRamUsage
            // 
            this.mnuFindRamUsage.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindRamUsage.Name = "mnuFindRamUsage";
            this.mnuFindRamUsage.Size = new System.Drawing.Size(234, 22);
            this.mnuFindRamUsage.Text = "Find total RAM usage";
            this.mnuFindRamUsage.ToolTipText = "Run a report to find the total RAM usage of switches.";
            // 
            // mnuFindInventory
            // 
            this.mnuFindInventory.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindInventory.Name = "mnuFindInventory";
            this.mnuFindInventory.Size = new System.Drawing.Size(234, 22);
            this.mnuFindInventory.Text = "Find inventory information";
            this.mnuFindInventory.ToolTipText = "Run a report to find the inventory information of switches.";
            // 
            // mnuFindCdpNeighbours
            // 
            this.mnuFindCdpNeighbours.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindCdpNeighbours.Name = "mnuFindCdpNeighbours";
            this.mnuFindCdpNeighbours.Size = new System.Drawing.Size(234, 22);
            this.mnuFindCdpNeighbours.Text = "Find CDP neighbors";
            this.mnuFindCdpNeighbours.ToolTipText = "Run a report to find the CDP neighbors of switches.";
            // 
            // mnuFindUpTime
            // 
            this.mnuFindUpTime.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindUpTime.Name = "mnuFindUpTime";
            this.mnuFindUpTime.Size = new System.Drawing.Size(234, 22);
            this.mnuFindUpTime.Text = "Find up-time";
            this.mnuFindUpTime.ToolTipText = "Run a report to find the up-time of switches.";
            // 
            // mnuFindMacAddress
            // 
            this.mnuFindMacAddress.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindMacAddress.Name = "mnuFindMacAddress";
            this.mnuFindMacAddress.Size = new System.Drawing.Size(234, 22);
            this.mnuFindMacAddress.Text = "Find MAC address";
            this.mnuFindMacAddress.ToolTipText = "Run a report to find all ports with a specific MAC address.";
            // 
            // mnuFindIPAddress
            // 
            this.mnuFindIPAddress.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindIPAddress.Name = "mnuFindIPAddress";
            this.mnuFindIPAddress.Size = new System.Drawing.Size(234, 22);
            this.mnuFindIPAddress.Text = "Find IP address";
            this.mnuFindIPAddress.ToolTipText = "Run a report to find all ports with a specific IP address.";
            // 
            // mnuFindSpanningTreeType
            // 
            this.mnuFindSpanningTreeType.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindSpanningTreeType.Name = "mnuFindSpanningTreeType";
            this.mnuFindSpanningTreeType.Size = new System.Drawing.Size(234, 22);
            this.mnuFindSpanningTreeType.Text = "Find spanning tree type";
            this.mnuFindSpanningTreeType.ToolTipText = "Run a report to find the spanning tree type of each selected switch.";
            // 
            // mnuFindLocalTime
            // 
            this.mnuFindLocalTime.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindLocalTime.Name = "mnuFindLocalTime";
            this.mnuFindLocalTime.Size = new System.Drawing.Size(234, 22);
            this.mnuFindLocalTime.Text = "Find local time";
            this.mnuFindLocalTime.ToolTipText = "Run a report to find the local time of each selected switch.";
            // 
            // mnuFindDuplexMismatch
            // 
            this.mnuFindDuplexMismatch.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindDuplexMismatch.Name = "mnuFindDuplexMismatch";
            this.mnuFindDuplexMismatch.Size = new System.Drawing.Size(234, 22);
            this.mnuFindDuplexMismatch.Text = "Find CDP duplex mismatches";
            this.mnuFindDuplexMismatch.ToolTipText = "Run a report to find any CDP duplex mismatches across the selected switches.";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(231, 6);
            // 
            // mnuCheckReachability
            // 
            this.mnuCheckReachability.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.Refresh;
            this.mnuCheckReachability.Name = "mnuCheckReachability";
            this.mnuCheckReachability.Size = new System.Drawing.Size(234, 22);
            this.mnuCheckReachability.Text = "Check reachability";
            this.mnuCheckReachability.ToolTipText = "Check the reachability of switches.";
            // 
            // mnuRefreshHostnames
            // 
            this.mnuRefreshHostnames.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.Refresh;
            this.mnuRefreshHostnames.Name = "mnuRefreshHostnames";
            this.mnuRefreshHostnames.Size = new System.Drawing.Size(234, 22);
            this.mnuRefreshHostnames.Text = "Refresh hostnames";
            this.mnuRefreshHostnames.ToolTipText = "Refresh the hostname of all switches inside this group.";
            // 
            // mnuRefreshHostname
            // 
            this.mnuRefreshHostname.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.Refresh;
            this.mnuRefreshHostname.Name = "mnuRefreshHostname";
            this.mnuRefreshHostname.Size = new System.Drawing.Size(234, 22);
            this.mnuRefreshHostname.Text = "Refresh hostname";
            this.mnuRefreshHostname.ToolTipText = "Refresh the hostname of this switch.";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(231, 6);
            // 
            // mnuImportSwitches
            // 
            this.mnuImportSwitches.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_go_back;
            this.mnuImportSwitches.Name = "mnuImportSwitches";
            this.mnuImportSwitches.Size = new System.Drawing.Size(234, 22);
            this.mnuImportSwitches.Text = "Import switches from text file";
            this.mnuImportSwitches.ToolTipText = "Import switches from a text file into this group.";
            // 
            // mnuExportSwitches
            // 
            this.mnuExportSwitches.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_go;
            this.mnuExportSwitches.Name = "mnuExportSwitches";
            this.mnuExportSwitches.Size = new System.Drawing.Size(234, 22);
            this.mnuExportSwitches.Text = "Export switches to CSV file";
            this.mnuExportSwitches.ToolTipText = "Export the switches inside this group to a CSV file.";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(231, 6);
            // 
            // mnuCopyIP
            // 
            this.mnuCopyIP.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.page_copy;
            this.mnuCopyIP.Name = "mnuCopyIP";
            this.mnuCopyIP.Size = new System.Drawing.Size(234, 22);
            this.mnuCopyIP.Text = "Copy";
            this.mnuCopyIP.ToolTipText = "Copy the IP address of this switch to the clipboard.";
            // 
            // mnuAddSwitch
            // 
            this.mnuAddSwitch.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_add;
            this.mnuAddSwitch.Name = "mnuAddSwitch";
            this.mnuAddSwitch.Size = new System.Drawing.Size(234, 22);
            this.mnuAddSwitch.Text = "Add switch";
            this.mnuAddSwitch.ToolTipText = "Add a new switch to this group.";
            // 
            // mnuDeleteSwitch
            // 
            this.mnuDeleteSwitch.Image = ((System.Drawing.Image)(resources.GetObject("mnuDeleteSwitch.Image")));
            this.mnuDeleteSwitch.Name = "mnuDeleteSwitch";
            this.mnuDeleteSwitch.Size = new System.Drawing.Size(234, 22);
            this.mnuDeleteSwitch.Text = "Delete switch";
            this.mnuDeleteSwitch.ToolTipText = "Remove this switch from its group.";
            // 
            // mnuAddSubGroup
            // 
            this.mnuAddSubGroup.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.add;
            this.mnuAddSubGroup.Name = "mnuAddSubGroup";
            this.mnuAddSubGroup.Size = new System.Drawing.Size(234, 22);
            this.mnuAddSubGroup.Text = "Add sub-group";
            this.mnuAddSubGroup.ToolTipText = "Add a new sub-group to this group.";
            // 
            // mnuRenameGroup
            // 
            this.mnuRenameGroup.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.pencil;
            this.mnuRenameGroup.Name = "mnuRenameGroup";
            this.mnuRenameGroup.Size = new System.Drawing.Size(234, 22);
            this.mnuRenameGroup.Text = "Rename group";
            this.mnuRenameGroup.ToolTipText = "Rename this group.";
            // 
            // mnuDeleteGroup
            // 
            this.mnuDeleteGroup.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.delete;
            this.mnuDeleteGroup.Name = "mnuDeleteGroup";
            this.mnuDeleteGroup.Size = new System.Drawing.Size(234, 22);
            this.mnuDeleteGroup.Text = "Delete group and contents";
            this.mnuDeleteGroup.ToolTipText = "Remove this group and all of its contents.";
            // 
            // mnuDeleteNodes
            // 
            this.mnuDeleteNodes.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.delete;
            this.mnuDeleteNodes.Name = "mnuDeleteNodes";
            this.mnuDeleteNodes.Size = new System.Drawing.Size(234, 22);
            this.mnuDeleteNodes.Text = "Delete switches and/or groups";
            // 
            // tmrTreeNodeExpander
            // 
            this.tmrTreeNodeExpander.Interval = 1000;
            this.tmrTreeNodeExpander.Tick += new System.EventHandler(this.tmrTreeNodeExpander_Tick);
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // importFileDialog
            // 
            this.importFileDialog.Filter = "Text files|*.txt|All files|*.*";
            this.importFileDialog.RestoreDirectory = true;
            this.importFileDialog.SupportMultiDottedExtensions = true;
            this.importFileDialog.Title = "Import IP addresses";
            // 
            // exportFileDialog
            // 
            this.exportFileDialog.DefaultExt = "csv";
            this.exportFileDialog.Filter = "CSV Files|*.csv";
            this.exportFileDialog.RestoreDirectory = true;
            this.exportFileDialog.SupportMultiDottedExtensions = true;
            this.exportFileDialog.Title = "Export switches";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.totalSwitchesCount,
            this.reachableSwitchesCount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 426);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(914, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_green;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(151, 17);
            this.toolStripStatusLabel1.Text = "SNMP + Ping Reachable";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_yellow;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(104, 17);
            this.toolStripStatusLabel2.Text = "Ping Reachable";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.circ_red;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(89, 17);
            this.toolStripStatusLabel3.Text = "Unreachable";
            // 
            // totalSwitchesCount
            // 
            this.totalSwitchesCount.Name = "totalSwitchesCount";
            this.totalSwitchesCount.Size = new System.Drawing.Size(0, 17);
            // 
            // reachableSwitchesCount
            // 
            this.reachableSwitchesCount.Name = "reachableSwitchesCount";
            this.reachableSwitchesCount.Size = new System.Drawing.Size(0, 17);
            // 
            // reportMenu
            // 
            this.reportMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopyResult});
            this.reportMenu.Name = "contextMenuStrip1";
            this.reportMenu.Size = new System.Drawing.Size(103, 26);
            // 
            // mnuCopyResult
            // 
            this.mnuCopyResult.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.page_copy;
            this.mnuCopyResult.Name = "mnuCopyResult";
            this.mnuCopyResult.Size = new System.Drawing.Size(102, 22);
            this.mnuCopyResult.Text = "Copy";
            this.mnuCopyResult.ToolTipText = "Copy the selected results to the clipboard.";
            // 
            // updaterTimer
            // 
            this.updaterTimer.Enabled = true;
            this.updaterTimer.Interval = 500;
            this.updaterTimer.Tick += new System.EventHandler(this.updaterTimer_Tick);
            // 
            // saveDatastoreDialog
            // 
            this.saveDatastoreDialog.DefaultExt = "xml";
            this.saveDatastoreDialog.Filter = "Datastore Files|*.xml";
            this.saveDatastoreDialog.Title = "Save switches";
            // 
            // mnuFindSystemFaults
            // 
            this.mnuFindSystemFaults.Image = global::SyveBex.CiscoSwitchHealthMonitor.View.Properties.Resources.server_chart;
            this.mnuFindSystemFaults.Name = "mnuFindSystemFaults";
            this.mnuFindSystemFaults.Size = new System.Drawing.Size(234, 22);
            this.mnuFindSystemFaults.Text = "Find system faults";
            this.mnuFindSystemFaults.ToolTipText = "Run a report to find any system faults on the selected switches.";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 448);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabContainer);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(930, 200);
            this.Name = "MainForm";
            this.Text = "Cisco Switch Health Monitor";
            this.tabContainer.ResumeLayout(false);
            this.mainTab.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.settingsTab.ResumeLayout(false);
            this.settingsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxConcurrentSnmpRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.snmpRetryAttempts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.snmpTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxConcurrentPings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingRetryAttempts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pingTimeout)).EndInit();
            this.toolsTab.ResumeLayout(false);
            this.toolsTab.PerformLayout();
            this.aboutTab.ResumeLayout(false);
            this.aboutTab.PerformLayout();
            this.aboutTabPanel.ResumeLayout(false);
            this.aboutTabPanel.PerformLayout();
            this.switchMenu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.reportMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
