using DevExpress.LookAndFeel;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

namespace LORLENO_LPR_Status
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblServiceStatus;
        private System.Windows.Forms.Label lblServiceResult;
        private System.Windows.Forms.Button btnRefresh;
        private ChartControl chrtFileStatuses;
        private System.Windows.Forms.TabControl tcGUI;
        private System.Windows.Forms.TabPage tabOverview;
        private System.Windows.Forms.TabPage tabFiles;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.Label lblLastHitResult;
        private System.Windows.Forms.Label lblLastHit;
        private System.Windows.Forms.Label lblNumHitsResult;
        private System.Windows.Forms.Label lblNumHits;
        private System.Windows.Forms.Label lblLastReadResult;
        private System.Windows.Forms.Label lblLastRead;
        private System.Windows.Forms.Label lblNumReadsResult;
        private System.Windows.Forms.Label lblNumReads;
        private System.Windows.Forms.Label lblLastFullSyncResult;
        private System.Windows.Forms.Label lblLastFullSync;
        private System.Windows.Forms.Label lblLastSyncResult;
        private System.Windows.Forms.Label lblLastSync;
        private System.Windows.Forms.Button btnFullSync;
        private System.Windows.Forms.ComboBox cboLogFiles;
        private System.Windows.Forms.Button btnViewLogs;
        private LabelControl lblScoffDir;
        private TextEdit txtScoffDir;
        private LabelControl lblApiKey;
        private TextEdit txtApiKey;
        private LabelControl lblServerURL;
        private TextEdit txtServerURL;
        private LabelControl lblSleepTo;
        private TimeEdit tmeEndSleep;
        private LabelControl lblSleep;
        private TimeEdit tmeStartSleep;
        private TextEdit txtHitsDir;
        private GroupControl grpServiceStatus;
        private GroupControl grpServiceLogs;
        private CheckEdit chkProcessHits;
        private CheckEdit chkProcessReadImages;
        private CheckEdit chkProcessReads;
        private LabelControl lblRetainData;
        private SpinEdit speRetainData;
        private LabelControl lblHitsDir;
        private TextEdit txtIgnoreCamera;
        private LabelControl lblIgnoreCamera;
        private LabelControl lblLPRMode;
        private ComboBoxEdit cboLPRMode;
        private LabelControl lblOccupancyToSend;
        private SpinEdit speOccupancyToSend;
        private CheckEdit chkProcessOccupancy;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.lblServiceStatus = new System.Windows.Forms.Label();
            this.lblServiceResult = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chrtFileStatuses = new DevExpress.XtraCharts.ChartControl();
            this.tcGUI = new System.Windows.Forms.TabControl();
            this.tabOverview = new System.Windows.Forms.TabPage();
            this.grpServiceLogs = new DevExpress.XtraEditors.GroupControl();
            this.cboLogFiles = new System.Windows.Forms.ComboBox();
            this.btnViewLogs = new System.Windows.Forms.Button();
            this.grpServiceStatus = new DevExpress.XtraEditors.GroupControl();
            this.lblLastFullSyncResult = new System.Windows.Forms.Label();
            this.lblNumReads = new System.Windows.Forms.Label();
            this.lblNumReadsResult = new System.Windows.Forms.Label();
            this.lblLastFullSync = new System.Windows.Forms.Label();
            this.lblLastRead = new System.Windows.Forms.Label();
            this.lblLastSyncResult = new System.Windows.Forms.Label();
            this.lblLastReadResult = new System.Windows.Forms.Label();
            this.lblLastSync = new System.Windows.Forms.Label();
            this.lblNumHits = new System.Windows.Forms.Label();
            this.lblLastHitResult = new System.Windows.Forms.Label();
            this.lblNumHitsResult = new System.Windows.Forms.Label();
            this.lblLastHit = new System.Windows.Forms.Label();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.lblOccupancyToSend = new DevExpress.XtraEditors.LabelControl();
            this.speOccupancyToSend = new DevExpress.XtraEditors.SpinEdit();
            this.chkProcessOccupancy = new DevExpress.XtraEditors.CheckEdit();
            this.cboLPRMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblLPRMode = new DevExpress.XtraEditors.LabelControl();
            this.txtIgnoreCamera = new DevExpress.XtraEditors.TextEdit();
            this.lblIgnoreCamera = new DevExpress.XtraEditors.LabelControl();
            this.lblRetainData = new DevExpress.XtraEditors.LabelControl();
            this.speRetainData = new DevExpress.XtraEditors.SpinEdit();
            this.chkProcessHits = new DevExpress.XtraEditors.CheckEdit();
            this.chkProcessReadImages = new DevExpress.XtraEditors.CheckEdit();
            this.chkProcessReads = new DevExpress.XtraEditors.CheckEdit();
            this.lblHitsDir = new DevExpress.XtraEditors.LabelControl();
            this.txtHitsDir = new DevExpress.XtraEditors.TextEdit();
            this.lblSleepTo = new DevExpress.XtraEditors.LabelControl();
            this.tmeEndSleep = new DevExpress.XtraEditors.TimeEdit();
            this.lblSleep = new DevExpress.XtraEditors.LabelControl();
            this.tmeStartSleep = new DevExpress.XtraEditors.TimeEdit();
            this.lblScoffDir = new DevExpress.XtraEditors.LabelControl();
            this.txtScoffDir = new DevExpress.XtraEditors.TextEdit();
            this.lblApiKey = new DevExpress.XtraEditors.LabelControl();
            this.txtApiKey = new DevExpress.XtraEditors.TextEdit();
            this.lblServerURL = new DevExpress.XtraEditors.LabelControl();
            this.txtServerURL = new DevExpress.XtraEditors.TextEdit();
            this.btnFullSync = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chrtFileStatuses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            this.tcGUI.SuspendLayout();
            this.tabOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServiceLogs)).BeginInit();
            this.grpServiceLogs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpServiceStatus)).BeginInit();
            this.grpServiceStatus.SuspendLayout();
            this.tabFiles.SuspendLayout();
            this.tabSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speOccupancyToSend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessOccupancy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboLPRMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIgnoreCamera.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speRetainData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessHits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessReadImages.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessReads.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHitsDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmeEndSleep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmeStartSleep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScoffDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApiKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerURL.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblServiceStatus
            // 
            this.lblServiceStatus.AutoSize = true;
            this.lblServiceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServiceStatus.Location = new System.Drawing.Point(6, 31);
            this.lblServiceStatus.Name = "lblServiceStatus";
            this.lblServiceStatus.Size = new System.Drawing.Size(111, 16);
            this.lblServiceStatus.TabIndex = 2;
            this.lblServiceStatus.Text = "Service Status:";
            // 
            // lblServiceResult
            // 
            this.lblServiceResult.AutoSize = true;
            this.lblServiceResult.Location = new System.Drawing.Point(124, 34);
            this.lblServiceResult.Name = "lblServiceResult";
            this.lblServiceResult.Size = new System.Drawing.Size(73, 13);
            this.lblServiceResult.TabIndex = 3;
            this.lblServiceResult.Text = "Connecting...";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(426, 386);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(80, 26);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // chrtFileStatuses
            // 
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.chrtFileStatuses.Diagram = xyDiagram1;
            this.chrtFileStatuses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chrtFileStatuses.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chrtFileStatuses.Location = new System.Drawing.Point(3, 3);
            this.chrtFileStatuses.Name = "chrtFileStatuses";
            series2.Name = "File Statuses";
            this.chrtFileStatuses.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series2};
            this.chrtFileStatuses.Size = new System.Drawing.Size(480, 340);
            this.chrtFileStatuses.TabIndex = 1;
            // 
            // tcGUI
            // 
            this.tcGUI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcGUI.Controls.Add(this.tabOverview);
            this.tcGUI.Controls.Add(this.tabFiles);
            this.tcGUI.Controls.Add(this.tabSettings);
            this.tcGUI.Location = new System.Drawing.Point(12, 12);
            this.tcGUI.Name = "tcGUI";
            this.tcGUI.SelectedIndex = 0;
            this.tcGUI.Size = new System.Drawing.Size(494, 372);
            this.tcGUI.TabIndex = 6;
            // 
            // tabOverview
            // 
            this.tabOverview.Controls.Add(this.grpServiceLogs);
            this.tabOverview.Controls.Add(this.grpServiceStatus);
            this.tabOverview.Location = new System.Drawing.Point(4, 22);
            this.tabOverview.Name = "tabOverview";
            this.tabOverview.Padding = new System.Windows.Forms.Padding(3);
            this.tabOverview.Size = new System.Drawing.Size(486, 346);
            this.tabOverview.TabIndex = 0;
            this.tabOverview.Text = "Overview";
            this.tabOverview.UseVisualStyleBackColor = true;
            // 
            // grpServiceLogs
            // 
            this.grpServiceLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpServiceLogs.Appearance.BackColor = System.Drawing.Color.White;
            this.grpServiceLogs.Appearance.Options.UseBackColor = true;
            this.grpServiceLogs.Controls.Add(this.cboLogFiles);
            this.grpServiceLogs.Controls.Add(this.btnViewLogs);
            this.grpServiceLogs.Location = new System.Drawing.Point(6, 199);
            this.grpServiceLogs.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.grpServiceLogs.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpServiceLogs.Name = "grpServiceLogs";
            this.grpServiceLogs.Size = new System.Drawing.Size(463, 51);
            this.grpServiceLogs.TabIndex = 19;
            this.grpServiceLogs.Text = "LORLENO LPR Sync Service Logs";
            // 
            // cboLogFiles
            // 
            this.cboLogFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboLogFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLogFiles.Enabled = false;
            this.cboLogFiles.FormattingEnabled = true;
            this.cboLogFiles.Location = new System.Drawing.Point(5, 16);
            this.cboLogFiles.Name = "cboLogFiles";
            this.cboLogFiles.Size = new System.Drawing.Size(366, 21);
            this.cboLogFiles.TabIndex = 16;
            // 
            // btnViewLogs
            // 
            this.btnViewLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewLogs.Enabled = false;
            this.btnViewLogs.Location = new System.Drawing.Point(377, 15);
            this.btnViewLogs.Name = "btnViewLogs";
            this.btnViewLogs.Size = new System.Drawing.Size(80, 22);
            this.btnViewLogs.TabIndex = 17;
            this.btnViewLogs.Text = "View Logs";
            this.btnViewLogs.UseVisualStyleBackColor = true;
            this.btnViewLogs.Click += new System.EventHandler(this.btnViewLogs_Click);
            // 
            // grpServiceStatus
            // 
            this.grpServiceStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpServiceStatus.Appearance.BackColor = System.Drawing.Color.White;
            this.grpServiceStatus.Appearance.Options.UseBackColor = true;
            this.grpServiceStatus.Controls.Add(this.lblServiceStatus);
            this.grpServiceStatus.Controls.Add(this.lblServiceResult);
            this.grpServiceStatus.Controls.Add(this.lblLastFullSyncResult);
            this.grpServiceStatus.Controls.Add(this.lblNumReads);
            this.grpServiceStatus.Controls.Add(this.lblNumReadsResult);
            this.grpServiceStatus.Controls.Add(this.lblLastFullSync);
            this.grpServiceStatus.Controls.Add(this.lblLastRead);
            this.grpServiceStatus.Controls.Add(this.lblLastSyncResult);
            this.grpServiceStatus.Controls.Add(this.lblLastReadResult);
            this.grpServiceStatus.Controls.Add(this.lblLastSync);
            this.grpServiceStatus.Controls.Add(this.lblNumHits);
            this.grpServiceStatus.Controls.Add(this.lblLastHitResult);
            this.grpServiceStatus.Controls.Add(this.lblNumHitsResult);
            this.grpServiceStatus.Controls.Add(this.lblLastHit);
            this.grpServiceStatus.Location = new System.Drawing.Point(6, 6);
            this.grpServiceStatus.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.grpServiceStatus.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grpServiceStatus.Name = "grpServiceStatus";
            this.grpServiceStatus.Size = new System.Drawing.Size(463, 189);
            this.grpServiceStatus.TabIndex = 18;
            this.grpServiceStatus.Text = "LORLENO LPR Sync Service Status";
            // 
            // lblLastFullSyncResult
            // 
            this.lblLastFullSyncResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastFullSyncResult.AutoSize = true;
            this.lblLastFullSyncResult.Location = new System.Drawing.Point(335, 98);
            this.lblLastFullSyncResult.Name = "lblLastFullSyncResult";
            this.lblLastFullSyncResult.Size = new System.Drawing.Size(25, 13);
            this.lblLastFullSyncResult.TabIndex = 15;
            this.lblLastFullSyncResult.Text = "N/A";
            // 
            // lblNumReads
            // 
            this.lblNumReads.AutoSize = true;
            this.lblNumReads.Location = new System.Drawing.Point(6, 71);
            this.lblNumReads.Name = "lblNumReads";
            this.lblNumReads.Size = new System.Drawing.Size(127, 13);
            this.lblNumReads.TabIndex = 4;
            this.lblNumReads.Text = "Number of Reads Today:";
            // 
            // lblNumReadsResult
            // 
            this.lblNumReadsResult.AutoSize = true;
            this.lblNumReadsResult.Location = new System.Drawing.Point(138, 71);
            this.lblNumReadsResult.Name = "lblNumReadsResult";
            this.lblNumReadsResult.Size = new System.Drawing.Size(13, 13);
            this.lblNumReadsResult.TabIndex = 5;
            this.lblNumReadsResult.Text = "0";
            // 
            // lblLastFullSync
            // 
            this.lblLastFullSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastFullSync.AutoSize = true;
            this.lblLastFullSync.Location = new System.Drawing.Point(253, 98);
            this.lblLastFullSync.Name = "lblLastFullSync";
            this.lblLastFullSync.Size = new System.Drawing.Size(76, 13);
            this.lblLastFullSync.TabIndex = 14;
            this.lblLastFullSync.Text = "Last Full Sync:";
            // 
            // lblLastRead
            // 
            this.lblLastRead.AutoSize = true;
            this.lblLastRead.Location = new System.Drawing.Point(7, 98);
            this.lblLastRead.Name = "lblLastRead";
            this.lblLastRead.Size = new System.Drawing.Size(59, 13);
            this.lblLastRead.TabIndex = 6;
            this.lblLastRead.Text = "Last Read:";
            // 
            // lblLastSyncResult
            // 
            this.lblLastSyncResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastSyncResult.AutoSize = true;
            this.lblLastSyncResult.Location = new System.Drawing.Point(335, 71);
            this.lblLastSyncResult.Name = "lblLastSyncResult";
            this.lblLastSyncResult.Size = new System.Drawing.Size(25, 13);
            this.lblLastSyncResult.TabIndex = 13;
            this.lblLastSyncResult.Text = "N/A";
            // 
            // lblLastReadResult
            // 
            this.lblLastReadResult.AutoSize = true;
            this.lblLastReadResult.Location = new System.Drawing.Point(138, 98);
            this.lblLastReadResult.Name = "lblLastReadResult";
            this.lblLastReadResult.Size = new System.Drawing.Size(25, 13);
            this.lblLastReadResult.TabIndex = 7;
            this.lblLastReadResult.Text = "N/A";
            // 
            // lblLastSync
            // 
            this.lblLastSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastSync.AutoSize = true;
            this.lblLastSync.Location = new System.Drawing.Point(253, 71);
            this.lblLastSync.Name = "lblLastSync";
            this.lblLastSync.Size = new System.Drawing.Size(57, 13);
            this.lblLastSync.TabIndex = 12;
            this.lblLastSync.Text = "Last Sync:";
            // 
            // lblNumHits
            // 
            this.lblNumHits.AutoSize = true;
            this.lblNumHits.Location = new System.Drawing.Point(6, 125);
            this.lblNumHits.Name = "lblNumHits";
            this.lblNumHits.Size = new System.Drawing.Size(115, 13);
            this.lblNumHits.TabIndex = 8;
            this.lblNumHits.Text = "Number of Hits Today:";
            // 
            // lblLastHitResult
            // 
            this.lblLastHitResult.AutoSize = true;
            this.lblLastHitResult.Location = new System.Drawing.Point(138, 152);
            this.lblLastHitResult.Name = "lblLastHitResult";
            this.lblLastHitResult.Size = new System.Drawing.Size(25, 13);
            this.lblLastHitResult.TabIndex = 11;
            this.lblLastHitResult.Text = "N/A";
            // 
            // lblNumHitsResult
            // 
            this.lblNumHitsResult.AutoSize = true;
            this.lblNumHitsResult.Location = new System.Drawing.Point(138, 125);
            this.lblNumHitsResult.Name = "lblNumHitsResult";
            this.lblNumHitsResult.Size = new System.Drawing.Size(13, 13);
            this.lblNumHitsResult.TabIndex = 9;
            this.lblNumHitsResult.Text = "0";
            // 
            // lblLastHit
            // 
            this.lblLastHit.AutoSize = true;
            this.lblLastHit.Location = new System.Drawing.Point(7, 152);
            this.lblLastHit.Name = "lblLastHit";
            this.lblLastHit.Size = new System.Drawing.Size(47, 13);
            this.lblLastHit.TabIndex = 10;
            this.lblLastHit.Text = "Last Hit:";
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.chrtFileStatuses);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabFiles.Size = new System.Drawing.Size(486, 346);
            this.tabFiles.TabIndex = 1;
            this.tabFiles.Text = "Files";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.lblOccupancyToSend);
            this.tabSettings.Controls.Add(this.speOccupancyToSend);
            this.tabSettings.Controls.Add(this.chkProcessOccupancy);
            this.tabSettings.Controls.Add(this.cboLPRMode);
            this.tabSettings.Controls.Add(this.lblLPRMode);
            this.tabSettings.Controls.Add(this.txtIgnoreCamera);
            this.tabSettings.Controls.Add(this.lblIgnoreCamera);
            this.tabSettings.Controls.Add(this.lblRetainData);
            this.tabSettings.Controls.Add(this.speRetainData);
            this.tabSettings.Controls.Add(this.chkProcessHits);
            this.tabSettings.Controls.Add(this.chkProcessReadImages);
            this.tabSettings.Controls.Add(this.chkProcessReads);
            this.tabSettings.Controls.Add(this.lblHitsDir);
            this.tabSettings.Controls.Add(this.txtHitsDir);
            this.tabSettings.Controls.Add(this.lblSleepTo);
            this.tabSettings.Controls.Add(this.tmeEndSleep);
            this.tabSettings.Controls.Add(this.lblSleep);
            this.tabSettings.Controls.Add(this.tmeStartSleep);
            this.tabSettings.Controls.Add(this.lblScoffDir);
            this.tabSettings.Controls.Add(this.txtScoffDir);
            this.tabSettings.Controls.Add(this.lblApiKey);
            this.tabSettings.Controls.Add(this.txtApiKey);
            this.tabSettings.Controls.Add(this.lblServerURL);
            this.tabSettings.Controls.Add(this.txtServerURL);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Size = new System.Drawing.Size(486, 346);
            this.tabSettings.TabIndex = 2;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // lblOccupancyToSend
            // 
            this.lblOccupancyToSend.Location = new System.Drawing.Point(144, 207);
            this.lblOccupancyToSend.Name = "lblOccupancyToSend";
            this.lblOccupancyToSend.Size = new System.Drawing.Size(234, 13);
            this.lblOccupancyToSend.TabIndex = 27;
            this.lblOccupancyToSend.Text = "Number of Occupancy Records to Send at once: ";
            // 
            // speOccupancyToSend
            // 
            this.speOccupancyToSend.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speOccupancyToSend.Location = new System.Drawing.Point(384, 204);
            this.speOccupancyToSend.Name = "speOccupancyToSend";
            this.speOccupancyToSend.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speOccupancyToSend.Properties.IsFloatValue = false;
            this.speOccupancyToSend.Properties.Mask.EditMask = "N00";
            this.speOccupancyToSend.Properties.MaxValue = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.speOccupancyToSend.Size = new System.Drawing.Size(90, 20);
            this.speOccupancyToSend.TabIndex = 26;
            this.speOccupancyToSend.EditValueChanged += new System.EventHandler(this.speOccupancyToSend_EditValueChanged);
            // 
            // chkProcessOccupancy
            // 
            this.chkProcessOccupancy.Location = new System.Drawing.Point(17, 204);
            this.chkProcessOccupancy.Name = "chkProcessOccupancy";
            this.chkProcessOccupancy.Properties.Caption = "Process Occupancy";
            this.chkProcessOccupancy.Size = new System.Drawing.Size(121, 20);
            this.chkProcessOccupancy.TabIndex = 25;
            this.chkProcessOccupancy.CheckedChanged += new System.EventHandler(this.chkProcessOccupancy_CheckedChanged);
            // 
            // cboLPRMode
            // 
            this.cboLPRMode.Location = new System.Drawing.Point(126, 3);
            this.cboLPRMode.Name = "cboLPRMode";
            this.cboLPRMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboLPRMode.Properties.Items.AddRange(new object[] {
            "GENETEC",
            "SENSEN"});
            this.cboLPRMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cboLPRMode.Size = new System.Drawing.Size(348, 20);
            this.cboLPRMode.TabIndex = 24;
            this.cboLPRMode.EditValueChanged += new System.EventHandler(this.cboLPRMode_EditValueChanged);
            // 
            // lblLPRMode
            // 
            this.lblLPRMode.Location = new System.Drawing.Point(17, 6);
            this.lblLPRMode.Name = "lblLPRMode";
            this.lblLPRMode.Size = new System.Drawing.Size(51, 13);
            this.lblLPRMode.TabIndex = 23;
            this.lblLPRMode.Text = "LPR Mode:";
            // 
            // txtIgnoreCamera
            // 
            this.txtIgnoreCamera.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIgnoreCamera.Location = new System.Drawing.Point(15, 271);
            this.txtIgnoreCamera.Name = "txtIgnoreCamera";
            this.txtIgnoreCamera.Size = new System.Drawing.Size(459, 20);
            this.txtIgnoreCamera.TabIndex = 22;
            this.txtIgnoreCamera.EditValueChanged += new System.EventHandler(this.txtIgnoreCamera_EditValueChanged);
            // 
            // lblIgnoreCamera
            // 
            this.lblIgnoreCamera.Location = new System.Drawing.Point(15, 252);
            this.lblIgnoreCamera.Name = "lblIgnoreCamera";
            this.lblIgnoreCamera.Size = new System.Drawing.Size(354, 13);
            this.lblIgnoreCamera.TabIndex = 21;
            this.lblIgnoreCamera.Text = "Ignore Hits from these Cameras (seperate each camera name with a \";\"): ";
            // 
            // lblRetainData
            // 
            this.lblRetainData.Location = new System.Drawing.Point(17, 135);
            this.lblRetainData.Name = "lblRetainData";
            this.lblRetainData.Size = new System.Drawing.Size(149, 13);
            this.lblRetainData.TabIndex = 20;
            this.lblRetainData.Text = "Number of days to retain data:";
            // 
            // speRetainData
            // 
            this.speRetainData.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.speRetainData.Location = new System.Drawing.Point(172, 132);
            this.speRetainData.Name = "speRetainData";
            this.speRetainData.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.speRetainData.Properties.IsFloatValue = false;
            this.speRetainData.Properties.Mask.EditMask = "N00";
            this.speRetainData.Properties.MaxValue = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.speRetainData.Size = new System.Drawing.Size(106, 20);
            this.speRetainData.TabIndex = 19;
            this.speRetainData.EditValueChanged += new System.EventHandler(this.speRetainData_EditValueChanged);
            // 
            // chkProcessHits
            // 
            this.chkProcessHits.Location = new System.Drawing.Point(248, 107);
            this.chkProcessHits.Name = "chkProcessHits";
            this.chkProcessHits.Properties.Caption = "Process Hits";
            this.chkProcessHits.Size = new System.Drawing.Size(111, 20);
            this.chkProcessHits.TabIndex = 18;
            this.chkProcessHits.CheckedChanged += new System.EventHandler(this.chkProcessHits_CheckedChanged);
            // 
            // chkProcessReadImages
            // 
            this.chkProcessReadImages.Location = new System.Drawing.Point(116, 107);
            this.chkProcessReadImages.Name = "chkProcessReadImages";
            this.chkProcessReadImages.Properties.Caption = "Process Read Images";
            this.chkProcessReadImages.Size = new System.Drawing.Size(126, 20);
            this.chkProcessReadImages.TabIndex = 17;
            this.chkProcessReadImages.CheckedChanged += new System.EventHandler(this.chkProcessReadImages_CheckedChanged);
            // 
            // chkProcessReads
            // 
            this.chkProcessReads.Location = new System.Drawing.Point(15, 107);
            this.chkProcessReads.Name = "chkProcessReads";
            this.chkProcessReads.Properties.Caption = "Process Reads";
            this.chkProcessReads.Size = new System.Drawing.Size(126, 20);
            this.chkProcessReads.TabIndex = 16;
            this.chkProcessReads.CheckedChanged += new System.EventHandler(this.chkProcessReads_CheckedChanged);
            // 
            // lblHitsDir
            // 
            this.lblHitsDir.Location = new System.Drawing.Point(15, 84);
            this.lblHitsDir.Name = "lblHitsDir";
            this.lblHitsDir.Size = new System.Drawing.Size(103, 13);
            this.lblHitsDir.TabIndex = 15;
            this.lblHitsDir.Text = "Hits/Reads Directory:";
            // 
            // txtHitsDir
            // 
            this.txtHitsDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtHitsDir.Location = new System.Drawing.Point(126, 81);
            this.txtHitsDir.Name = "txtHitsDir";
            this.txtHitsDir.Size = new System.Drawing.Size(348, 20);
            this.txtHitsDir.TabIndex = 14;
            this.txtHitsDir.EditValueChanged += new System.EventHandler(this.txtHitsDir_EditValueChanged);
            // 
            // lblSleepTo
            // 
            this.lblSleepTo.Location = new System.Drawing.Point(250, 307);
            this.lblSleepTo.Name = "lblSleepTo";
            this.lblSleepTo.Size = new System.Drawing.Size(10, 13);
            this.lblSleepTo.TabIndex = 13;
            this.lblSleepTo.Text = "to";
            // 
            // tmeEndSleep
            // 
            this.tmeEndSleep.EditValue = new System.DateTime(2017, 1, 3, 0, 0, 0, 0);
            this.tmeEndSleep.Location = new System.Drawing.Point(266, 304);
            this.tmeEndSleep.Name = "tmeEndSleep";
            this.tmeEndSleep.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tmeEndSleep.Size = new System.Drawing.Size(100, 20);
            this.tmeEndSleep.TabIndex = 12;
            this.tmeEndSleep.EditValueChanged += new System.EventHandler(this.tmeEndSleep_EditValueChanged);
            // 
            // lblSleep
            // 
            this.lblSleep.Location = new System.Drawing.Point(15, 307);
            this.lblSleep.Name = "lblSleep";
            this.lblSleep.Size = new System.Drawing.Size(30, 13);
            this.lblSleep.TabIndex = 11;
            this.lblSleep.Text = "Sleep:";
            // 
            // tmeStartSleep
            // 
            this.tmeStartSleep.EditValue = new System.DateTime(2017, 1, 3, 0, 0, 0, 0);
            this.tmeStartSleep.Location = new System.Drawing.Point(144, 304);
            this.tmeStartSleep.Name = "tmeStartSleep";
            this.tmeStartSleep.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tmeStartSleep.Size = new System.Drawing.Size(100, 20);
            this.tmeStartSleep.TabIndex = 10;
            this.tmeStartSleep.EditValueChanged += new System.EventHandler(this.tmeStartSleep_EditValueChanged);
            // 
            // lblScoffDir
            // 
            this.lblScoffDir.Location = new System.Drawing.Point(15, 170);
            this.lblScoffDir.Name = "lblScoffDir";
            this.lblScoffDir.Size = new System.Drawing.Size(83, 13);
            this.lblScoffDir.TabIndex = 5;
            this.lblScoffDir.Text = "Export Directory:";
            // 
            // txtScoffDir
            // 
            this.txtScoffDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScoffDir.Location = new System.Drawing.Point(126, 167);
            this.txtScoffDir.Name = "txtScoffDir";
            this.txtScoffDir.Size = new System.Drawing.Size(348, 20);
            this.txtScoffDir.TabIndex = 4;
            this.txtScoffDir.EditValueChanged += new System.EventHandler(this.txtScoffDir_EditValueChanged);
            // 
            // lblApiKey
            // 
            this.lblApiKey.Location = new System.Drawing.Point(15, 58);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(105, 13);
            this.lblApiKey.TabIndex = 3;
            this.lblApiKey.Text = "LORLENO Server API Key:";
            // 
            // txtApiKey
            // 
            this.txtApiKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApiKey.Location = new System.Drawing.Point(126, 55);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(348, 20);
            this.txtApiKey.TabIndex = 2;
            this.txtApiKey.EditValueChanged += new System.EventHandler(this.txtApiKey_EditValueChanged);
            // 
            // lblServerURL
            // 
            this.lblServerURL.Location = new System.Drawing.Point(15, 32);
            this.lblServerURL.Name = "lblServerURL";
            this.lblServerURL.Size = new System.Drawing.Size(86, 13);
            this.lblServerURL.TabIndex = 1;
            this.lblServerURL.Text = "LORLENO Server URL:";
            // 
            // txtServerURL
            // 
            this.txtServerURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServerURL.Location = new System.Drawing.Point(126, 29);
            this.txtServerURL.Name = "txtServerURL";
            this.txtServerURL.Size = new System.Drawing.Size(348, 20);
            this.txtServerURL.TabIndex = 0;
            this.txtServerURL.EditValueChanged += new System.EventHandler(this.txtServerURL_EditValueChanged);
            // 
            // btnFullSync
            // 
            this.btnFullSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFullSync.Location = new System.Drawing.Point(340, 386);
            this.btnFullSync.Name = "btnFullSync";
            this.btnFullSync.Size = new System.Drawing.Size(80, 26);
            this.btnFullSync.TabIndex = 7;
            this.btnFullSync.Text = "Full Sync";
            this.btnFullSync.UseVisualStyleBackColor = true;
            this.btnFullSync.Click += new System.EventHandler(this.btnFullSync_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(518, 417);
            this.Controls.Add(this.btnFullSync);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.tcGUI);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(495, 390);
            this.Name = "Main";
            this.Text = "LORLENO LPR Sync Status";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chrtFileStatuses)).EndInit();
            this.tcGUI.ResumeLayout(false);
            this.tabOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpServiceLogs)).EndInit();
            this.grpServiceLogs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpServiceStatus)).EndInit();
            this.grpServiceStatus.ResumeLayout(false);
            this.grpServiceStatus.PerformLayout();
            this.tabFiles.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.tabSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speOccupancyToSend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessOccupancy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboLPRMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIgnoreCamera.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speRetainData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessHits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessReadImages.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessReads.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHitsDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmeEndSleep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmeStartSleep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScoffDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApiKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerURL.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
