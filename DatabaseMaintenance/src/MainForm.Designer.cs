partial class MainForm
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.SaveFileDialog saveFileDialogLog;
    private System.Windows.Forms.TabControl tcMain;
    private System.Windows.Forms.TabPage tpSqlCe;
    private System.Windows.Forms.TabPage tpSqlExecute;
    private System.Windows.Forms.PictureBox pbFooterMisBackup;
    private System.Windows.Forms.RichTextBox rtbSqlScript;
    private System.Windows.Forms.TabPage tpDbInfo;
    private System.Windows.Forms.TabPage tpImport;
    private System.Windows.Forms.Button btnStartImport;
    public System.Windows.Forms.RichTextBox OutputBox;
    private System.Windows.Forms.PictureBox pbImportFooter;
    private System.Windows.Forms.TableLayoutPanel tlpImportFooter;
    private System.Windows.Forms.OpenFileDialog openFileDialogSearch;
    private System.Windows.Forms.Panel pnlTitle;
    private System.Windows.Forms.TabControl tcByWorkModes;
    private System.Windows.Forms.TabPage tpMigrate;
    private System.Windows.Forms.Label lblSourceFile;
    private System.Windows.Forms.Label lblUserPassword;
    private System.Windows.Forms.Button btnSourceBrowse;
    private System.Windows.Forms.Label lblUserName;
    private System.Windows.Forms.Label lblDriver;
    private System.Windows.Forms.ComboBox cbDriver;
    private System.Windows.Forms.TextBox tbSourceFile;
    private System.Windows.Forms.TextBox tbUserPassword;
    private System.Windows.Forms.TextBox tbUserName;
    private System.Windows.Forms.TextBox tbLogPath;
    private System.Windows.Forms.TextBox tbOutputPath;
    private System.Windows.Forms.Button btnLogPathBrowse;
    private System.Windows.Forms.Label lblLogPath;
    private System.Windows.Forms.CheckBox cbUseCredentials;
    private System.Windows.Forms.Button btnOutputPathBrowse;
    private System.Windows.Forms.Label lblOutputPath;
    private System.Windows.Forms.TabPage tpImportSettings;
    private System.Windows.Forms.Label lblFilesFolder;
    private System.Windows.Forms.TextBox tbFilesFolder;
    private System.Windows.Forms.ComboBox cbSecondary;
    private System.Windows.Forms.ComboBox cbPrimary;
    private System.Windows.Forms.Label lblPrimary;
    private System.Windows.Forms.Label lblSecondary;
    private System.Windows.Forms.Button btnFilesFolderBrowse;
    private System.Windows.Forms.TabPage tpOther;
    private System.Windows.Forms.Button btnOther;
    private System.Windows.Forms.GroupBox gbImportOptions;
    private System.Windows.Forms.CheckBox cbUseCustomOutput;
    private System.Windows.Forms.Label lblImportPassword;
    private System.Windows.Forms.Label lblImportUser;
    private System.Windows.Forms.Label lblKey;
    private System.Windows.Forms.Label lblPrefix;
    private System.Windows.Forms.TextBox tbImportPassword;
    private System.Windows.Forms.TextBox tbImportUser;
    private System.Windows.Forms.TextBox tbKey;
    private System.Windows.Forms.TextBox tbPrefix;
    private System.Windows.Forms.TextBox tbImportOutputPath;
    private System.Windows.Forms.CheckBox cbImportUseCredentials;
    private System.Windows.Forms.CheckBox cbUseKeyFile;
    private System.Windows.Forms.Button btnImportOutputBrowse;
    private System.Windows.Forms.ProgressBar progressImport;
    private System.Windows.Forms.Label lblImportProgress;
    private System.Windows.Forms.CheckBox cbExtra;
    private System.Windows.Forms.Button btnSqlExecute;
    private System.Windows.Forms.RichTextBox rtbSqlResult;
    private System.Windows.Forms.TabPage tpSqlServer;
    private System.Windows.Forms.TableLayoutPanel tlpServer;
    private System.Windows.Forms.TableLayoutPanel tlpServerActions;
    private System.Windows.Forms.Button btnServerBackup;
    private System.Windows.Forms.Button btnServerShrink;
    private System.Windows.Forms.Button btnServerRepair;
    private System.Windows.Forms.Button btnServerReindex;
    private System.Windows.Forms.Label lblServerBackupInfo;
    private System.Windows.Forms.Label lblServerShrinkInfo;
    private System.Windows.Forms.Label lblServerRepairInfo;
    private System.Windows.Forms.Label lblServerReindexInfo;
    private System.Windows.Forms.TableLayoutPanel tlpServerStatus;
    private System.Windows.Forms.Label lblServerKey1;
    private System.Windows.Forms.Label lblServerKey2;
    private System.Windows.Forms.Label lblServerKey3;
    private System.Windows.Forms.Label lblServerStatus;
    private System.Windows.Forms.Label lblServerValue2;
    private System.Windows.Forms.Label lblServerValue1;
    private System.Windows.Forms.PictureBox pbServerFooter;
    private System.Windows.Forms.PictureBox pbDbInfoFooter;
    private System.Windows.Forms.Button btnUpdateDvDbInfo;
    private System.Windows.Forms.DataGridView dvDbInfo;
    private System.Windows.Forms.Label lblCeKey3;
    private System.Windows.Forms.Label lblCeVerifyInfo;
    private System.Windows.Forms.Button btnCeVerify;
    private System.Windows.Forms.Button btnCeShrink;
    private System.Windows.Forms.Button btnCeCompact;
    private System.Windows.Forms.Button btnCeBackup;
    private System.Windows.Forms.Label lblCeRepairInfo;
    private System.Windows.Forms.Button btnCeRepair;
    private System.Windows.Forms.Label lblCeKey1;
    private System.Windows.Forms.Label lblCeCompactInfo;
    private System.Windows.Forms.Label lblCeBackupInfo;
    private System.Windows.Forms.Label lblCeCheckInfo;
    private System.Windows.Forms.Label lblCeValue1;
    private System.Windows.Forms.Label lblCeShrinkInfo;
    private System.Windows.Forms.Label lblCeKey2;
    private System.Windows.Forms.Label lblCeStatus;
    private System.Windows.Forms.Label lblCeValue2;
    private System.Windows.Forms.Button btnCeCheck;
    private System.Windows.Forms.PictureBox pbCeFooter;
    private System.Windows.Forms.Label lblCeWarning;
    private System.Windows.Forms.PictureBox pbCeWarning;
    private System.Windows.Forms.Button btnServerCheck;
    private System.Windows.Forms.Label lblServerCheckInfo;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        this.openFileDialogSearch = new System.Windows.Forms.OpenFileDialog();
        this.pbFooterMisBackup = new System.Windows.Forms.PictureBox();
        this.pnlTitle = new System.Windows.Forms.Panel();
        this.saveFileDialogLog = new System.Windows.Forms.SaveFileDialog();
        this.tcMain = new System.Windows.Forms.TabControl();
        this.tpSqlServer = new System.Windows.Forms.TabPage();
        this.tlpServer = new System.Windows.Forms.TableLayoutPanel();
        this.tlpServerActions = new System.Windows.Forms.TableLayoutPanel();
        this.btnServerBackup = new System.Windows.Forms.Button();
        this.btnServerShrink = new System.Windows.Forms.Button();
        this.btnServerRepair = new System.Windows.Forms.Button();
        this.btnServerReindex = new System.Windows.Forms.Button();
        this.lblServerShrinkInfo = new System.Windows.Forms.Label();
        this.lblServerRepairInfo = new System.Windows.Forms.Label();
        this.lblServerReindexInfo = new System.Windows.Forms.Label();
        this.lblServerBackupInfo = new System.Windows.Forms.Label();
        this.tlpServerStatus = new System.Windows.Forms.TableLayoutPanel();
        this.lblServerKey1 = new System.Windows.Forms.Label();
        this.lblServerKey2 = new System.Windows.Forms.Label();
        this.lblServerKey3 = new System.Windows.Forms.Label();
        this.lblServerStatus = new System.Windows.Forms.Label();
        this.lblServerValue2 = new System.Windows.Forms.Label();
        this.lblServerValue1 = new System.Windows.Forms.Label();
        this.pbServerFooter = new System.Windows.Forms.PictureBox();
        this.tpSqlCe = new System.Windows.Forms.TabPage();
        this.lblCeWarning = new System.Windows.Forms.Label();
        this.pbCeWarning = new System.Windows.Forms.PictureBox();
        this.pbCeFooter = new System.Windows.Forms.PictureBox();
        this.lblCeKey3 = new System.Windows.Forms.Label();
        this.lblCeVerifyInfo = new System.Windows.Forms.Label();
        this.btnCeVerify = new System.Windows.Forms.Button();
        this.btnCeShrink = new System.Windows.Forms.Button();
        this.btnCeCompact = new System.Windows.Forms.Button();
        this.btnCeBackup = new System.Windows.Forms.Button();
        this.lblCeRepairInfo = new System.Windows.Forms.Label();
        this.btnCeRepair = new System.Windows.Forms.Button();
        this.lblCeKey1 = new System.Windows.Forms.Label();
        this.lblCeCompactInfo = new System.Windows.Forms.Label();
        this.lblCeBackupInfo = new System.Windows.Forms.Label();
        this.lblCeCheckInfo = new System.Windows.Forms.Label();
        this.lblCeValue1 = new System.Windows.Forms.Label();
        this.lblCeShrinkInfo = new System.Windows.Forms.Label();
        this.lblCeKey2 = new System.Windows.Forms.Label();
        this.lblCeStatus = new System.Windows.Forms.Label();
        this.lblCeValue2 = new System.Windows.Forms.Label();
        this.btnCeCheck = new System.Windows.Forms.Button();
        this.tpSqlExecute = new System.Windows.Forms.TabPage();
        this.rtbSqlResult = new System.Windows.Forms.RichTextBox();
        this.btnSqlExecute = new System.Windows.Forms.Button();
        this.rtbSqlScript = new System.Windows.Forms.RichTextBox();
        this.tpDbInfo = new System.Windows.Forms.TabPage();
        this.pbDbInfoFooter = new System.Windows.Forms.PictureBox();
        this.btnUpdateDvDbInfo = new System.Windows.Forms.Button();
        this.dvDbInfo = new System.Windows.Forms.DataGridView();
        this.tpImport = new System.Windows.Forms.TabPage();
        this.lblImportProgress = new System.Windows.Forms.Label();
        this.progressImport = new System.Windows.Forms.ProgressBar();
        this.tcByWorkModes = new System.Windows.Forms.TabControl();
        this.tpMigrate = new System.Windows.Forms.TabPage();
        this.lblSourceFile = new System.Windows.Forms.Label();
        this.lblUserPassword = new System.Windows.Forms.Label();
        this.btnSourceBrowse = new System.Windows.Forms.Button();
        this.lblUserName = new System.Windows.Forms.Label();
        this.lblDriver = new System.Windows.Forms.Label();
        this.cbDriver = new System.Windows.Forms.ComboBox();
        this.tbSourceFile = new System.Windows.Forms.TextBox();
        this.tbUserPassword = new System.Windows.Forms.TextBox();
        this.tbUserName = new System.Windows.Forms.TextBox();
        this.tbLogPath = new System.Windows.Forms.TextBox();
        this.tbOutputPath = new System.Windows.Forms.TextBox();
        this.btnLogPathBrowse = new System.Windows.Forms.Button();
        this.lblLogPath = new System.Windows.Forms.Label();
        this.cbUseCredentials = new System.Windows.Forms.CheckBox();
        this.btnOutputPathBrowse = new System.Windows.Forms.Button();
        this.lblOutputPath = new System.Windows.Forms.Label();
        this.tpImportSettings = new System.Windows.Forms.TabPage();
        this.gbImportOptions = new System.Windows.Forms.GroupBox();
        this.cbExtra = new System.Windows.Forms.CheckBox();
        this.tbImportOutputPath = new System.Windows.Forms.TextBox();
        this.cbUseCustomOutput = new System.Windows.Forms.CheckBox();
        this.lblImportPassword = new System.Windows.Forms.Label();
        this.lblImportUser = new System.Windows.Forms.Label();
        this.lblKey = new System.Windows.Forms.Label();
        this.lblPrefix = new System.Windows.Forms.Label();
        this.tbImportPassword = new System.Windows.Forms.TextBox();
        this.tbImportUser = new System.Windows.Forms.TextBox();
        this.tbKey = new System.Windows.Forms.TextBox();
        this.tbPrefix = new System.Windows.Forms.TextBox();
        this.cbImportUseCredentials = new System.Windows.Forms.CheckBox();
        this.cbUseKeyFile = new System.Windows.Forms.CheckBox();
        this.btnImportOutputBrowse = new System.Windows.Forms.Button();
        this.lblFilesFolder = new System.Windows.Forms.Label();
        this.tbFilesFolder = new System.Windows.Forms.TextBox();
        this.cbSecondary = new System.Windows.Forms.ComboBox();
        this.cbPrimary = new System.Windows.Forms.ComboBox();
        this.lblPrimary = new System.Windows.Forms.Label();
        this.lblSecondary = new System.Windows.Forms.Label();
        this.btnFilesFolderBrowse = new System.Windows.Forms.Button();
        this.tpOther = new System.Windows.Forms.TabPage();
        this.btnOther = new System.Windows.Forms.Button();
        this.pbImportFooter = new System.Windows.Forms.PictureBox();
        this.tlpImportFooter = new System.Windows.Forms.TableLayoutPanel();
        this.OutputBox = new System.Windows.Forms.RichTextBox();
        this.btnStartImport = new System.Windows.Forms.Button();
        this.btnServerCheck = new System.Windows.Forms.Button();
        this.lblServerCheckInfo = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.pbFooterMisBackup)).BeginInit();
        this.tcMain.SuspendLayout();
        this.tpSqlServer.SuspendLayout();
        this.tlpServer.SuspendLayout();
        this.tlpServerActions.SuspendLayout();
        this.tlpServerStatus.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbServerFooter)).BeginInit();
        this.tpSqlCe.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbCeWarning)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbCeFooter)).BeginInit();
        this.tpSqlExecute.SuspendLayout();
        this.tpDbInfo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbDbInfoFooter)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dvDbInfo)).BeginInit();
        this.tpImport.SuspendLayout();
        this.tcByWorkModes.SuspendLayout();
        this.tpMigrate.SuspendLayout();
        this.tpImportSettings.SuspendLayout();
        this.gbImportOptions.SuspendLayout();
        this.tpOther.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbImportFooter)).BeginInit();
        this.SuspendLayout();
        // 
        // openFileDialogSearch
        // 
        this.openFileDialogSearch.FileName = "openFileDialog1";
        // 
        // pbFooterMisBackup
        // 
        this.pbFooterMisBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.pbFooterMisBackup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860469636))));
        this.pbFooterMisBackup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbFooterMisBackup.Location = new System.Drawing.Point(214, 496);
        this.pbFooterMisBackup.Name = "pbFooterMisBackup";
        this.pbFooterMisBackup.Size = new System.Drawing.Size(237, 26);
        this.pbFooterMisBackup.TabIndex = 2;
        this.pbFooterMisBackup.TabStop = false;
        // 
        // pnlTitle
        // 
        this.pnlTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnlTitle.BackColor = System.Drawing.Color.White;
        this.pnlTitle.Location = new System.Drawing.Point(2, 641);
        this.pnlTitle.Name = "pnlTitle";
        this.pnlTitle.Size = new System.Drawing.Size(906, 64);
        this.pnlTitle.TabIndex = 13;
        // 
        // tcMain
        // 
        this.tcMain.Controls.Add(this.tpSqlServer);
        this.tcMain.Controls.Add(this.tpSqlCe);
        this.tcMain.Controls.Add(this.tpSqlExecute);
        this.tcMain.Controls.Add(this.tpDbInfo);
        this.tcMain.Controls.Add(this.tpImport);
        this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tcMain.ItemSize = new System.Drawing.Size(50, 25);
        this.tcMain.Location = new System.Drawing.Point(0, 0);
        this.tcMain.Name = "tcMain";
        this.tcMain.SelectedIndex = 0;
        this.tcMain.Size = new System.Drawing.Size(674, 561);
        this.tcMain.TabIndex = 11;
        this.tcMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcMain_Selected);
        // 
        // tpSqlServer
        // 
        this.tpSqlServer.Controls.Add(this.tlpServer);
        this.tpSqlServer.Location = new System.Drawing.Point(4, 29);
        this.tpSqlServer.Name = "tpSqlServer";
        this.tpSqlServer.Padding = new System.Windows.Forms.Padding(3);
        this.tpSqlServer.Size = new System.Drawing.Size(666, 528);
        this.tpSqlServer.TabIndex = 4;
        this.tpSqlServer.Text = StringResolver.ResolveString(-1860476013);
        this.tpSqlServer.UseVisualStyleBackColor = true;
        // 
        // tlpServer
        // 
        this.tlpServer.ColumnCount = 1;
        this.tlpServer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpServer.Controls.Add(this.tlpServerActions, 0, 1);
        this.tlpServer.Controls.Add(this.tlpServerStatus, 0, 0);
        this.tlpServer.Controls.Add(this.pbServerFooter, 0, 2);
        this.tlpServer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpServer.Location = new System.Drawing.Point(3, 3);
        this.tlpServer.Name = "tlpServer";
        this.tlpServer.RowCount = 3;
        this.tlpServer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.61984F));
        this.tlpServer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 73.8381F));
        this.tlpServer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.542056F));
        this.tlpServer.Size = new System.Drawing.Size(660, 522);
        this.tlpServer.TabIndex = 12;
        // 
        // tlpServerActions
        // 
        this.tlpServerActions.ColumnCount = 2;
        this.tlpServerActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.19355F));
        this.tlpServerActions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.80645F));
        this.tlpServerActions.Controls.Add(this.btnServerReindex, 0, 4);
        this.tlpServerActions.Controls.Add(this.btnServerRepair, 0, 3);
        this.tlpServerActions.Controls.Add(this.btnServerShrink, 0, 2);
        this.tlpServerActions.Controls.Add(this.btnServerBackup, 0, 1);
        this.tlpServerActions.Controls.Add(this.lblServerReindexInfo, 1, 4);
        this.tlpServerActions.Controls.Add(this.lblServerRepairInfo, 1, 3);
        this.tlpServerActions.Controls.Add(this.lblServerShrinkInfo, 1, 2);
        this.tlpServerActions.Controls.Add(this.lblServerBackupInfo, 1, 1);
        this.tlpServerActions.Controls.Add(this.btnServerCheck, 0, 0);
        this.tlpServerActions.Controls.Add(this.lblServerCheckInfo, 1, 0);
        this.tlpServerActions.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.tlpServerActions.Location = new System.Drawing.Point(20, 112);
        this.tlpServerActions.Margin = new System.Windows.Forms.Padding(20, 10, 20, 10);
        this.tlpServerActions.Name = "tlpServerActions";
        this.tlpServerActions.RowCount = 7;
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28531F));
        this.tlpServerActions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.28816F));
        this.tlpServerActions.Size = new System.Drawing.Size(620, 365);
        this.tlpServerActions.TabIndex = 1;
        // 
        // btnServerBackup
        // 
        this.btnServerBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnServerBackup.Enabled = false;
        this.btnServerBackup.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnServerBackup.Location = new System.Drawing.Point(7, 55);
        this.btnServerBackup.Name = "btnServerBackup";
        this.btnServerBackup.Size = new System.Drawing.Size(135, 46);
        this.btnServerBackup.TabIndex = 9;
        this.btnServerBackup.Text = StringResolver.ResolveString(-1860476143);
        this.btnServerBackup.UseVisualStyleBackColor = true;
        this.btnServerBackup.Click += new System.EventHandler(this.btnServerBackup_Click);
        // 
        // btnServerShrink
        // 
        this.btnServerShrink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnServerShrink.Enabled = false;
        this.btnServerShrink.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnServerShrink.Location = new System.Drawing.Point(7, 107);
        this.btnServerShrink.Name = "btnServerShrink";
        this.btnServerShrink.Size = new System.Drawing.Size(135, 46);
        this.btnServerShrink.TabIndex = 7;
        this.btnServerShrink.Text = StringResolver.ResolveString(-1860476046);
        this.btnServerShrink.UseVisualStyleBackColor = true;
        this.btnServerShrink.Click += new System.EventHandler(this.btnServerShrink_Click);
        // 
        // btnServerRepair
        // 
        this.btnServerRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnServerRepair.Enabled = false;
        this.btnServerRepair.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnServerRepair.Location = new System.Drawing.Point(7, 159);
        this.btnServerRepair.Name = "btnServerRepair";
        this.btnServerRepair.Size = new System.Drawing.Size(135, 46);
        this.btnServerRepair.TabIndex = 14;
        this.btnServerRepair.Text = StringResolver.ResolveString(-1860476243);
        this.btnServerRepair.UseVisualStyleBackColor = true;
        this.btnServerRepair.Click += new System.EventHandler(this.btnServerRepair_Click);
        // 
        // btnServerReindex
        // 
        this.btnServerReindex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnServerReindex.Enabled = false;
        this.btnServerReindex.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnServerReindex.Location = new System.Drawing.Point(7, 211);
        this.btnServerReindex.Name = "btnServerReindex";
        this.btnServerReindex.Size = new System.Drawing.Size(135, 46);
        this.btnServerReindex.TabIndex = 19;
        this.btnServerReindex.Text = StringResolver.ResolveString(-1860476257);
        this.btnServerReindex.UseVisualStyleBackColor = true;
        this.btnServerReindex.Click += new System.EventHandler(this.btnServerReindex_Click);
        // 
        // lblServerShrinkInfo
        // 
        this.lblServerShrinkInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblServerShrinkInfo.AutoSize = true;
        this.lblServerShrinkInfo.Font = new System.Drawing.Font("Segoe UI", 9.5F);
        this.lblServerShrinkInfo.Location = new System.Drawing.Point(153, 122);
        this.lblServerShrinkInfo.Name = "lblServerShrinkInfo";
        this.lblServerShrinkInfo.Size = new System.Drawing.Size(373, 16);
        this.lblServerShrinkInfo.TabIndex = 12;
        this.lblServerShrinkInfo.Text = StringResolver.ResolveString(-1860476175);
        // 
        // lblServerRepairInfo
        // 
        this.lblServerRepairInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblServerRepairInfo.AutoSize = true;
        this.lblServerRepairInfo.Font = new System.Drawing.Font("Segoe UI", 9.5F);
        this.lblServerRepairInfo.Location = new System.Drawing.Point(153, 174);
        this.lblServerRepairInfo.Name = "lblServerRepairInfo";
        this.lblServerRepairInfo.Size = new System.Drawing.Size(340, 16);
        this.lblServerRepairInfo.TabIndex = 17;
        this.lblServerRepairInfo.Text = StringResolver.ResolveString(-1860476402);
        // 
        // lblServerReindexInfo
        // 
        this.lblServerReindexInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblServerReindexInfo.AutoSize = true;
        this.lblServerReindexInfo.Font = new System.Drawing.Font("Segoe UI", 9.5F);
        this.lblServerReindexInfo.Location = new System.Drawing.Point(153, 226);
        this.lblServerReindexInfo.Name = "lblServerReindexInfo";
        this.lblServerReindexInfo.Size = new System.Drawing.Size(189, 16);
        this.lblServerReindexInfo.TabIndex = 18;
        this.lblServerReindexInfo.Text = StringResolver.ResolveString(-1860476325);
        // 
        // lblServerBackupInfo
        // 
        this.lblServerBackupInfo.AutoSize = true;
        this.lblServerBackupInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.lblServerBackupInfo.Location = new System.Drawing.Point(153, 61);
        this.lblServerBackupInfo.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
        this.lblServerBackupInfo.Name = "lblServerBackupInfo";
        this.lblServerBackupInfo.Size = new System.Drawing.Size(439, 43);
        this.lblServerBackupInfo.TabIndex = 13;
        this.lblServerBackupInfo.Text = StringResolver.ResolveString(-1860476530);
        // 
        // tlpServerStatus
        // 
        this.tlpServerStatus.ColumnCount = 2;
        this.tlpServerStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
        this.tlpServerStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
        this.tlpServerStatus.Controls.Add(this.lblServerKey1, 0, 0);
        this.tlpServerStatus.Controls.Add(this.lblServerKey2, 0, 1);
        this.tlpServerStatus.Controls.Add(this.lblServerKey3, 0, 2);
        this.tlpServerStatus.Controls.Add(this.lblServerStatus, 1, 2);
        this.tlpServerStatus.Controls.Add(this.lblServerValue2, 1, 1);
        this.tlpServerStatus.Controls.Add(this.lblServerValue1, 1, 0);
        this.tlpServerStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.tlpServerStatus.Location = new System.Drawing.Point(20, 20);
        this.tlpServerStatus.Margin = new System.Windows.Forms.Padding(20);
        this.tlpServerStatus.Name = "tlpServerStatus";
        this.tlpServerStatus.RowCount = 3;
        this.tlpServerStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
        this.tlpServerStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
        this.tlpServerStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
        this.tlpServerStatus.Size = new System.Drawing.Size(620, 62);
        this.tlpServerStatus.TabIndex = 0;
        // 
        // lblServerKey1
        // 
        this.lblServerKey1.AutoSize = true;
        this.lblServerKey1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerKey1.Location = new System.Drawing.Point(3, 0);
        this.lblServerKey1.Name = "lblServerKey1";
        this.lblServerKey1.Size = new System.Drawing.Size(109, 20);
        this.lblServerKey1.TabIndex = 2;
        this.lblServerKey1.Text = StringResolver.ResolveString(-1860476586);
        // 
        // lblServerKey2
        // 
        this.lblServerKey2.AutoSize = true;
        this.lblServerKey2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerKey2.Location = new System.Drawing.Point(3, 20);
        this.lblServerKey2.Name = "lblServerKey2";
        this.lblServerKey2.Size = new System.Drawing.Size(44, 20);
        this.lblServerKey2.TabIndex = 3;
        this.lblServerKey2.Text = StringResolver.ResolveString(-1860476798);
        // 
        // lblServerKey3
        // 
        this.lblServerKey3.AutoSize = true;
        this.lblServerKey3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerKey3.Location = new System.Drawing.Point(3, 40);
        this.lblServerKey3.Name = "lblServerKey3";
        this.lblServerKey3.Size = new System.Drawing.Size(60, 20);
        this.lblServerKey3.TabIndex = 4;
        this.lblServerKey3.Text = StringResolver.ResolveString(-1860476680);
        // 
        // lblServerStatus
        // 
        this.lblServerStatus.AutoSize = true;
        this.lblServerStatus.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerStatus.Location = new System.Drawing.Point(209, 40);
        this.lblServerStatus.Name = "lblServerStatus";
        this.lblServerStatus.Size = new System.Drawing.Size(102, 20);
        this.lblServerStatus.TabIndex = 5;
        this.lblServerStatus.Text = StringResolver.ResolveString(-1860476707);
        // 
        // lblServerValue2
        // 
        this.lblServerValue2.AutoSize = true;
        this.lblServerValue2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerValue2.Location = new System.Drawing.Point(209, 20);
        this.lblServerValue2.Name = "lblServerValue2";
        this.lblServerValue2.Size = new System.Drawing.Size(41, 20);
        this.lblServerValue2.TabIndex = 1;
        this.lblServerValue2.Text = StringResolver.ResolveString(-1860476878);
        // 
        // lblServerValue1
        // 
        this.lblServerValue1.AutoSize = true;
        this.lblServerValue1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblServerValue1.Location = new System.Drawing.Point(209, 0);
        this.lblServerValue1.Name = "lblServerValue1";
        this.lblServerValue1.Size = new System.Drawing.Size(121, 20);
        this.lblServerValue1.TabIndex = 0;
        this.lblServerValue1.Text = StringResolver.ResolveString(-1860476823);
        // 
        // pbServerFooter
        // 
        this.pbServerFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.pbServerFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860476801))));
        this.pbServerFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbServerFooter.Location = new System.Drawing.Point(211, 490);
        this.pbServerFooter.Name = "pbServerFooter";
        this.pbServerFooter.Size = new System.Drawing.Size(237, 29);
        this.pbServerFooter.TabIndex = 2;
        this.pbServerFooter.TabStop = false;
        // 
        // tpSqlCe
        // 
        this.tpSqlCe.Controls.Add(this.lblCeWarning);
        this.tpSqlCe.Controls.Add(this.pbCeWarning);
        this.tpSqlCe.Controls.Add(this.pbCeFooter);
        this.tpSqlCe.Controls.Add(this.lblCeKey3);
        this.tpSqlCe.Controls.Add(this.lblCeVerifyInfo);
        this.tpSqlCe.Controls.Add(this.btnCeVerify);
        this.tpSqlCe.Controls.Add(this.btnCeShrink);
        this.tpSqlCe.Controls.Add(this.btnCeCompact);
        this.tpSqlCe.Controls.Add(this.btnCeBackup);
        this.tpSqlCe.Controls.Add(this.lblCeRepairInfo);
        this.tpSqlCe.Controls.Add(this.btnCeRepair);
        this.tpSqlCe.Controls.Add(this.lblCeKey1);
        this.tpSqlCe.Controls.Add(this.lblCeCompactInfo);
        this.tpSqlCe.Controls.Add(this.lblCeBackupInfo);
        this.tpSqlCe.Controls.Add(this.lblCeCheckInfo);
        this.tpSqlCe.Controls.Add(this.lblCeValue1);
        this.tpSqlCe.Controls.Add(this.lblCeShrinkInfo);
        this.tpSqlCe.Controls.Add(this.lblCeKey2);
        this.tpSqlCe.Controls.Add(this.lblCeStatus);
        this.tpSqlCe.Controls.Add(this.lblCeValue2);
        this.tpSqlCe.Controls.Add(this.btnCeCheck);
        this.tpSqlCe.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tpSqlCe.Location = new System.Drawing.Point(4, 29);
        this.tpSqlCe.Name = "tpSqlCe";
        this.tpSqlCe.Padding = new System.Windows.Forms.Padding(3);
        this.tpSqlCe.Size = new System.Drawing.Size(666, 528);
        this.tpSqlCe.TabIndex = 0;
        this.tpSqlCe.Text = StringResolver.ResolveString(-1860475000);
        this.tpSqlCe.UseVisualStyleBackColor = true;
        // 
        // lblCeWarning
        // 
        this.lblCeWarning.AutoSize = true;
        this.lblCeWarning.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.lblCeWarning.Location = new System.Drawing.Point(92, 96);
        this.lblCeWarning.Name = "lblCeWarning";
        this.lblCeWarning.Size = new System.Drawing.Size(523, 48);
        this.lblCeWarning.TabIndex = 38;
        this.lblCeWarning.Text = resources.GetString(StringResolver.ResolveString(-1860474894));
        this.lblCeWarning.Visible = false;
        // 
        // pbCeWarning
        // 
        this.pbCeWarning.Image = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860474916))));
        this.pbCeWarning.Location = new System.Drawing.Point(42, 96);
        this.pbCeWarning.Name = "pbCeWarning";
        this.pbCeWarning.Size = new System.Drawing.Size(51, 50);
        this.pbCeWarning.TabIndex = 37;
        this.pbCeWarning.TabStop = false;
        this.pbCeWarning.Visible = false;
        // 
        // pbCeFooter
        // 
        this.pbCeFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pbCeFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860475126))));
        this.pbCeFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbCeFooter.Location = new System.Drawing.Point(214, 492);
        this.pbCeFooter.Name = "pbCeFooter";
        this.pbCeFooter.Size = new System.Drawing.Size(237, 30);
        this.pbCeFooter.TabIndex = 36;
        this.pbCeFooter.TabStop = false;
        // 
        // lblCeKey3
        // 
        this.lblCeKey3.AutoSize = true;
        this.lblCeKey3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeKey3.Location = new System.Drawing.Point(26, 63);
        this.lblCeKey3.Name = "lblCeKey3";
        this.lblCeKey3.Size = new System.Drawing.Size(60, 20);
        this.lblCeKey3.TabIndex = 22;
        this.lblCeKey3.Text = StringResolver.ResolveString(-1860476680);
        // 
        // lblCeVerifyInfo
        // 
        this.lblCeVerifyInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeVerifyInfo.AutoSize = true;
        this.lblCeVerifyInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeVerifyInfo.Location = new System.Drawing.Point(201, 382);
        this.lblCeVerifyInfo.Name = "lblCeVerifyInfo";
        this.lblCeVerifyInfo.Size = new System.Drawing.Size(286, 16);
        this.lblCeVerifyInfo.TabIndex = 29;
        this.lblCeVerifyInfo.Text = StringResolver.ResolveString(-1860475223);
        // 
        // btnCeVerify
        // 
        this.btnCeVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeVerify.Enabled = false;
        this.btnCeVerify.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeVerify.Location = new System.Drawing.Point(42, 367);
        this.btnCeVerify.Name = "btnCeVerify";
        this.btnCeVerify.Size = new System.Drawing.Size(135, 46);
        this.btnCeVerify.TabIndex = 26;
        this.btnCeVerify.Text = StringResolver.ResolveString(-1860475163);
        this.btnCeVerify.UseVisualStyleBackColor = true;
        this.btnCeVerify.Click += new System.EventHandler(this.btnCeVerify_Click);
        // 
        // btnCeShrink
        // 
        this.btnCeShrink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeShrink.Enabled = false;
        this.btnCeShrink.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeShrink.Location = new System.Drawing.Point(42, 315);
        this.btnCeShrink.Name = "btnCeShrink";
        this.btnCeShrink.Size = new System.Drawing.Size(135, 46);
        this.btnCeShrink.TabIndex = 25;
        this.btnCeShrink.Text = StringResolver.ResolveString(-1860476046);
        this.btnCeShrink.UseVisualStyleBackColor = true;
        this.btnCeShrink.Click += new System.EventHandler(this.btnCeShrink_Click);
        // 
        // btnCeCompact
        // 
        this.btnCeCompact.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeCompact.Enabled = false;
        this.btnCeCompact.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeCompact.Location = new System.Drawing.Point(42, 263);
        this.btnCeCompact.Name = "btnCeCompact";
        this.btnCeCompact.Size = new System.Drawing.Size(135, 46);
        this.btnCeCompact.TabIndex = 24;
        this.btnCeCompact.Text = StringResolver.ResolveString(-1860475357);
        this.btnCeCompact.UseVisualStyleBackColor = true;
        this.btnCeCompact.Click += new System.EventHandler(this.btnCeCompact_Click);
        // 
        // btnCeBackup
        // 
        this.btnCeBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeBackup.Enabled = false;
        this.btnCeBackup.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeBackup.Location = new System.Drawing.Point(42, 211);
        this.btnCeBackup.Name = "btnCeBackup";
        this.btnCeBackup.Size = new System.Drawing.Size(135, 46);
        this.btnCeBackup.TabIndex = 27;
        this.btnCeBackup.Text = StringResolver.ResolveString(-1860476143);
        this.btnCeBackup.UseVisualStyleBackColor = true;
        this.btnCeBackup.Click += new System.EventHandler(this.btnCeBackup_Click);
        // 
        // lblCeRepairInfo
        // 
        this.lblCeRepairInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeRepairInfo.AutoSize = true;
        this.lblCeRepairInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeRepairInfo.Location = new System.Drawing.Point(201, 436);
        this.lblCeRepairInfo.Name = "lblCeRepairInfo";
        this.lblCeRepairInfo.Size = new System.Drawing.Size(340, 16);
        this.lblCeRepairInfo.TabIndex = 35;
        this.lblCeRepairInfo.Text = StringResolver.ResolveString(-1860476402);
        // 
        // btnCeRepair
        // 
        this.btnCeRepair.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeRepair.Enabled = false;
        this.btnCeRepair.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeRepair.Location = new System.Drawing.Point(42, 419);
        this.btnCeRepair.Name = "btnCeRepair";
        this.btnCeRepair.Size = new System.Drawing.Size(135, 51);
        this.btnCeRepair.TabIndex = 32;
        this.btnCeRepair.Text = StringResolver.ResolveString(-1860476243);
        this.btnCeRepair.UseVisualStyleBackColor = true;
        this.btnCeRepair.Click += new System.EventHandler(this.btnCeRepair_Click);
        // 
        // lblCeKey1
        // 
        this.lblCeKey1.AutoSize = true;
        this.lblCeKey1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeKey1.Location = new System.Drawing.Point(26, 23);
        this.lblCeKey1.Name = "lblCeKey1";
        this.lblCeKey1.Size = new System.Drawing.Size(109, 20);
        this.lblCeKey1.TabIndex = 20;
        this.lblCeKey1.Text = StringResolver.ResolveString(-1860476586);
        // 
        // lblCeCompactInfo
        // 
        this.lblCeCompactInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeCompactInfo.AutoSize = true;
        this.lblCeCompactInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeCompactInfo.Location = new System.Drawing.Point(201, 278);
        this.lblCeCompactInfo.Name = "lblCeCompactInfo";
        this.lblCeCompactInfo.Size = new System.Drawing.Size(168, 16);
        this.lblCeCompactInfo.TabIndex = 28;
        this.lblCeCompactInfo.Text = StringResolver.ResolveString(-1860475487);
        // 
        // lblCeBackupInfo
        // 
        this.lblCeBackupInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeBackupInfo.AutoSize = true;
        this.lblCeBackupInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeBackupInfo.Location = new System.Drawing.Point(201, 226);
        this.lblCeBackupInfo.Name = "lblCeBackupInfo";
        this.lblCeBackupInfo.Size = new System.Drawing.Size(226, 16);
        this.lblCeBackupInfo.TabIndex = 31;
        this.lblCeBackupInfo.Text = StringResolver.ResolveString(-1860475503);
        // 
        // lblCeCheckInfo
        // 
        this.lblCeCheckInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeCheckInfo.AutoSize = true;
        this.lblCeCheckInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeCheckInfo.Location = new System.Drawing.Point(201, 174);
        this.lblCeCheckInfo.Name = "lblCeCheckInfo";
        this.lblCeCheckInfo.Size = new System.Drawing.Size(258, 16);
        this.lblCeCheckInfo.TabIndex = 34;
        this.lblCeCheckInfo.Text = StringResolver.ResolveString(-1860475432);
        // 
        // lblCeValue1
        // 
        this.lblCeValue1.AutoSize = true;
        this.lblCeValue1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeValue1.Location = new System.Drawing.Point(200, 23);
        this.lblCeValue1.Name = "lblCeValue1";
        this.lblCeValue1.Size = new System.Drawing.Size(121, 20);
        this.lblCeValue1.TabIndex = 18;
        this.lblCeValue1.Text = StringResolver.ResolveString(-1860476823);
        // 
        // lblCeShrinkInfo
        // 
        this.lblCeShrinkInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblCeShrinkInfo.AutoSize = true;
        this.lblCeShrinkInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeShrinkInfo.Location = new System.Drawing.Point(201, 330);
        this.lblCeShrinkInfo.Name = "lblCeShrinkInfo";
        this.lblCeShrinkInfo.Size = new System.Drawing.Size(373, 16);
        this.lblCeShrinkInfo.TabIndex = 30;
        this.lblCeShrinkInfo.Text = StringResolver.ResolveString(-1860476175);
        // 
        // lblCeKey2
        // 
        this.lblCeKey2.AutoSize = true;
        this.lblCeKey2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeKey2.Location = new System.Drawing.Point(26, 43);
        this.lblCeKey2.Name = "lblCeKey2";
        this.lblCeKey2.Size = new System.Drawing.Size(44, 20);
        this.lblCeKey2.TabIndex = 21;
        this.lblCeKey2.Text = StringResolver.ResolveString(-1860476798);
        // 
        // lblCeStatus
        // 
        this.lblCeStatus.AutoSize = true;
        this.lblCeStatus.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeStatus.Location = new System.Drawing.Point(200, 63);
        this.lblCeStatus.Name = "lblCeStatus";
        this.lblCeStatus.Size = new System.Drawing.Size(102, 20);
        this.lblCeStatus.TabIndex = 23;
        this.lblCeStatus.Text = StringResolver.ResolveString(-1860476707);
        // 
        // lblCeValue2
        // 
        this.lblCeValue2.AutoSize = true;
        this.lblCeValue2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCeValue2.Location = new System.Drawing.Point(200, 43);
        this.lblCeValue2.Name = "lblCeValue2";
        this.lblCeValue2.Size = new System.Drawing.Size(41, 20);
        this.lblCeValue2.TabIndex = 19;
        this.lblCeValue2.Text = StringResolver.ResolveString(-1860476878);
        // 
        // btnCeCheck
        // 
        this.btnCeCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCeCheck.Enabled = false;
        this.btnCeCheck.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCeCheck.Location = new System.Drawing.Point(42, 159);
        this.btnCeCheck.Name = "btnCeCheck";
        this.btnCeCheck.Size = new System.Drawing.Size(135, 46);
        this.btnCeCheck.TabIndex = 33;
        this.btnCeCheck.Text = StringResolver.ResolveString(-1860475762);
        this.btnCeCheck.UseVisualStyleBackColor = true;
        this.btnCeCheck.Click += new System.EventHandler(this.btnCeCheck_Click);
        // 
        // tpSqlExecute
        // 
        this.tpSqlExecute.Controls.Add(this.rtbSqlResult);
        this.tpSqlExecute.Controls.Add(this.btnSqlExecute);
        this.tpSqlExecute.Controls.Add(this.pbFooterMisBackup);
        this.tpSqlExecute.Controls.Add(this.rtbSqlScript);
        this.tpSqlExecute.Location = new System.Drawing.Point(4, 29);
        this.tpSqlExecute.Name = "tpSqlExecute";
        this.tpSqlExecute.Padding = new System.Windows.Forms.Padding(3);
        this.tpSqlExecute.Size = new System.Drawing.Size(666, 528);
        this.tpSqlExecute.TabIndex = 1;
        this.tpSqlExecute.Text = StringResolver.ResolveString(-1860475747);
        this.tpSqlExecute.UseVisualStyleBackColor = true;
        // 
        // rtbSqlResult
        // 
        this.rtbSqlResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rtbSqlResult.Location = new System.Drawing.Point(8, 357);
        this.rtbSqlResult.Name = "rtbSqlResult";
        this.rtbSqlResult.ReadOnly = true;
        this.rtbSqlResult.Size = new System.Drawing.Size(519, 122);
        this.rtbSqlResult.TabIndex = 8;
        this.rtbSqlResult.Text = "";
        // 
        // btnSqlExecute
        // 
        this.btnSqlExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSqlExecute.Cursor = System.Windows.Forms.Cursors.Hand;
        this.btnSqlExecute.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnSqlExecute.Location = new System.Drawing.Point(533, 441);
        this.btnSqlExecute.Name = "btnSqlExecute";
        this.btnSqlExecute.Size = new System.Drawing.Size(125, 38);
        this.btnSqlExecute.TabIndex = 7;
        this.btnSqlExecute.Text = StringResolver.ResolveString(-1860475709);
        this.btnSqlExecute.UseVisualStyleBackColor = true;
        this.btnSqlExecute.Click += new System.EventHandler(this.btnSqlExecute_Click);
        // 
        // rtbSqlScript
        // 
        this.rtbSqlScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.rtbSqlScript.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rtbSqlScript.Location = new System.Drawing.Point(8, 6);
        this.rtbSqlScript.Name = "rtbSqlScript";
        this.rtbSqlScript.Size = new System.Drawing.Size(650, 345);
        this.rtbSqlScript.TabIndex = 3;
        this.rtbSqlScript.Text = "";
        // 
        // tpDbInfo
        // 
        this.tpDbInfo.BackColor = System.Drawing.Color.White;
        this.tpDbInfo.Controls.Add(this.pbDbInfoFooter);
        this.tpDbInfo.Controls.Add(this.btnUpdateDvDbInfo);
        this.tpDbInfo.Controls.Add(this.dvDbInfo);
        this.tpDbInfo.Location = new System.Drawing.Point(4, 29);
        this.tpDbInfo.Name = "tpDbInfo";
        this.tpDbInfo.Size = new System.Drawing.Size(666, 528);
        this.tpDbInfo.TabIndex = 2;
        this.tpDbInfo.Text = StringResolver.ResolveString(-1860475868);
        // 
        // pbDbInfoFooter
        // 
        this.pbDbInfoFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.pbDbInfoFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860475894))));
        this.pbDbInfoFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbDbInfoFooter.Location = new System.Drawing.Point(214, 493);
        this.pbDbInfoFooter.Name = "pbDbInfoFooter";
        this.pbDbInfoFooter.Size = new System.Drawing.Size(237, 29);
        this.pbDbInfoFooter.TabIndex = 6;
        this.pbDbInfoFooter.TabStop = false;
        // 
        // btnUpdateDvDbInfo
        // 
        this.btnUpdateDvDbInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860475778))));
        this.btnUpdateDvDbInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.btnUpdateDvDbInfo.Location = new System.Drawing.Point(641, 0);
        this.btnUpdateDvDbInfo.Name = "btnUpdateDvDbInfo";
        this.btnUpdateDvDbInfo.Size = new System.Drawing.Size(25, 25);
        this.btnUpdateDvDbInfo.TabIndex = 5;
        this.btnUpdateDvDbInfo.UseVisualStyleBackColor = true;
        this.btnUpdateDvDbInfo.Click += new System.EventHandler(this.btnUpdateDvDbInfo_Click);
        // 
        // dvDbInfo
        // 
        this.dvDbInfo.AllowUserToAddRows = false;
        this.dvDbInfo.AllowUserToDeleteRows = false;
        this.dvDbInfo.AllowUserToOrderColumns = true;
        this.dvDbInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.NullValue = null;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dvDbInfo.DefaultCellStyle = dataGridViewCellStyle1;
        this.dvDbInfo.Location = new System.Drawing.Point(-1, 0);
        this.dvDbInfo.Name = "dvDbInfo";
        this.dvDbInfo.ReadOnly = true;
        dataGridViewCellStyle2.NullValue = null;
        this.dvDbInfo.RowsDefaultCellStyle = dataGridViewCellStyle2;
        this.dvDbInfo.Size = new System.Drawing.Size(641, 487);
        this.dvDbInfo.TabIndex = 4;
        // 
        // tpImport
        // 
        this.tpImport.Controls.Add(this.lblImportProgress);
        this.tpImport.Controls.Add(this.progressImport);
        this.tpImport.Controls.Add(this.tcByWorkModes);
        this.tpImport.Controls.Add(this.pbImportFooter);
        this.tpImport.Controls.Add(this.tlpImportFooter);
        this.tpImport.Controls.Add(this.OutputBox);
        this.tpImport.Controls.Add(this.btnStartImport);
        this.tpImport.Location = new System.Drawing.Point(4, 29);
        this.tpImport.Name = "tpImport";
        this.tpImport.Size = new System.Drawing.Size(666, 528);
        this.tpImport.TabIndex = 3;
        this.tpImport.Text = StringResolver.ResolveString(-1860473883);
        this.tpImport.UseVisualStyleBackColor = true;
        // 
        // lblImportProgress
        // 
        this.lblImportProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.lblImportProgress.BackColor = System.Drawing.Color.Transparent;
        this.lblImportProgress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblImportProgress.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblImportProgress.Location = new System.Drawing.Point(207, 258);
        this.lblImportProgress.Name = "lblImportProgress";
        this.lblImportProgress.Size = new System.Drawing.Size(267, 23);
        this.lblImportProgress.TabIndex = 28;
        this.lblImportProgress.TextAlign = System.Drawing.ContentAlignment.BottomRight;
        // 
        // progressImport
        // 
        this.progressImport.Location = new System.Drawing.Point(480, 258);
        this.progressImport.Name = "progressImport";
        this.progressImport.Size = new System.Drawing.Size(161, 23);
        this.progressImport.TabIndex = 27;
        // 
        // tcByWorkModes
        // 
        this.tcByWorkModes.Controls.Add(this.tpMigrate);
        this.tcByWorkModes.Controls.Add(this.tpImportSettings);
        this.tcByWorkModes.Controls.Add(this.tpOther);
        this.tcByWorkModes.Location = new System.Drawing.Point(30, 4);
        this.tcByWorkModes.Name = "tcByWorkModes";
        this.tcByWorkModes.SelectedIndex = 0;
        this.tcByWorkModes.Size = new System.Drawing.Size(611, 241);
        this.tcByWorkModes.TabIndex = 26;
        // 
        // tpMigrate
        // 
        this.tpMigrate.Controls.Add(this.lblSourceFile);
        this.tpMigrate.Controls.Add(this.lblUserPassword);
        this.tpMigrate.Controls.Add(this.btnSourceBrowse);
        this.tpMigrate.Controls.Add(this.lblUserName);
        this.tpMigrate.Controls.Add(this.lblDriver);
        this.tpMigrate.Controls.Add(this.cbDriver);
        this.tpMigrate.Controls.Add(this.tbSourceFile);
        this.tpMigrate.Controls.Add(this.tbUserPassword);
        this.tpMigrate.Controls.Add(this.tbUserName);
        this.tpMigrate.Controls.Add(this.tbLogPath);
        this.tpMigrate.Controls.Add(this.tbOutputPath);
        this.tpMigrate.Controls.Add(this.btnLogPathBrowse);
        this.tpMigrate.Controls.Add(this.lblLogPath);
        this.tpMigrate.Controls.Add(this.cbUseCredentials);
        this.tpMigrate.Controls.Add(this.btnOutputPathBrowse);
        this.tpMigrate.Controls.Add(this.lblOutputPath);
        this.tpMigrate.Location = new System.Drawing.Point(4, 22);
        this.tpMigrate.Name = "tpMigrate";
        this.tpMigrate.Padding = new System.Windows.Forms.Padding(3);
        this.tpMigrate.Size = new System.Drawing.Size(603, 215);
        this.tpMigrate.TabIndex = 0;
        this.tpMigrate.Text = StringResolver.ResolveString(-1860474092);
        this.tpMigrate.UseVisualStyleBackColor = true;
        // 
        // lblSourceFile
        // 
        this.lblSourceFile.AutoSize = true;
        this.lblSourceFile.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblSourceFile.Location = new System.Drawing.Point(16, 15);
        this.lblSourceFile.Name = "lblSourceFile";
        this.lblSourceFile.Size = new System.Drawing.Size(83, 20);
        this.lblSourceFile.TabIndex = 5;
        this.lblSourceFile.Text = StringResolver.ResolveString(-1860474037);
        // 
        // lblUserPassword
        // 
        this.lblUserPassword.AutoSize = true;
        this.lblUserPassword.Enabled = false;
        this.lblUserPassword.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblUserPassword.Location = new System.Drawing.Point(64, 180);
        this.lblUserPassword.Name = "lblUserPassword";
        this.lblUserPassword.Size = new System.Drawing.Size(82, 20);
        this.lblUserPassword.TabIndex = 25;
        this.lblUserPassword.Text = StringResolver.ResolveString(-1860474193);
        // 
        // btnSourceBrowse
        // 
        this.btnSourceBrowse.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.btnSourceBrowse.Location = new System.Drawing.Point(480, 15);
        this.btnSourceBrowse.Name = "btnSourceBrowse";
        this.btnSourceBrowse.Size = new System.Drawing.Size(83, 25);
        this.btnSourceBrowse.TabIndex = 3;
        this.btnSourceBrowse.Text = StringResolver.ResolveString(-1860474233);
        this.btnSourceBrowse.UseVisualStyleBackColor = true;
        this.btnSourceBrowse.Click += new System.EventHandler(this.btnSourceBrowse_Click);
        // 
        // lblUserName
        // 
        this.lblUserName.AutoSize = true;
        this.lblUserName.Enabled = false;
        this.lblUserName.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblUserName.Location = new System.Drawing.Point(94, 152);
        this.lblUserName.Name = "lblUserName";
        this.lblUserName.Size = new System.Drawing.Size(52, 20);
        this.lblUserName.TabIndex = 24;
        this.lblUserName.Text = StringResolver.ResolveString(-1860474119);
        // 
        // lblDriver
        // 
        this.lblDriver.AutoSize = true;
        this.lblDriver.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblDriver.Location = new System.Drawing.Point(361, 152);
        this.lblDriver.Name = "lblDriver";
        this.lblDriver.Size = new System.Drawing.Size(175, 20);
        this.lblDriver.TabIndex = 6;
        this.lblDriver.Text = StringResolver.ResolveString(-1860474174);
        // 
        // cbDriver
        // 
        this.cbDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbDriver.FormattingEnabled = true;
        this.cbDriver.Location = new System.Drawing.Point(365, 179);
        this.cbDriver.Name = "cbDriver";
        this.cbDriver.Size = new System.Drawing.Size(171, 21);
        this.cbDriver.TabIndex = 4;
        this.cbDriver.SelectedIndexChanged += new System.EventHandler(this.cbDriver_SelectedIndexChanged);
        // 
        // tbSourceFile
        // 
        this.tbSourceFile.Location = new System.Drawing.Point(135, 17);
        this.tbSourceFile.Name = "tbSourceFile";
        this.tbSourceFile.Size = new System.Drawing.Size(339, 20);
        this.tbSourceFile.TabIndex = 8;
        this.tbSourceFile.TextChanged += new System.EventHandler(this.tbSourceFile_TextChanged);
        // 
        // tbUserPassword
        // 
        this.tbUserPassword.Enabled = false;
        this.tbUserPassword.Location = new System.Drawing.Point(156, 180);
        this.tbUserPassword.Name = "tbUserPassword";
        this.tbUserPassword.PasswordChar = '*';
        this.tbUserPassword.Size = new System.Drawing.Size(125, 20);
        this.tbUserPassword.TabIndex = 23;
        this.tbUserPassword.TextChanged += new System.EventHandler(this.tbUserPassword_TextChanged);
        // 
        // tbUserName
        // 
        this.tbUserName.Enabled = false;
        this.tbUserName.Location = new System.Drawing.Point(156, 154);
        this.tbUserName.Name = "tbUserName";
        this.tbUserName.Size = new System.Drawing.Size(125, 20);
        this.tbUserName.TabIndex = 22;
        this.tbUserName.TextChanged += new System.EventHandler(this.tbUserName_TextChanged);
        // 
        // tbLogPath
        // 
        this.tbLogPath.Location = new System.Drawing.Point(211, 63);
        this.tbLogPath.Name = "tbLogPath";
        this.tbLogPath.Size = new System.Drawing.Size(263, 20);
        this.tbLogPath.TabIndex = 17;
        this.tbLogPath.TextChanged += new System.EventHandler(this.tbLogPath_TextChanged);
        // 
        // tbOutputPath
        // 
        this.tbOutputPath.Location = new System.Drawing.Point(211, 95);
        this.tbOutputPath.Name = "tbOutputPath";
        this.tbOutputPath.Size = new System.Drawing.Size(263, 20);
        this.tbOutputPath.TabIndex = 20;
        this.tbOutputPath.TextChanged += new System.EventHandler(this.tbOutputPath_TextChanged);
        // 
        // btnLogPathBrowse
        // 
        this.btnLogPathBrowse.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.btnLogPathBrowse.Location = new System.Drawing.Point(480, 61);
        this.btnLogPathBrowse.Name = "btnLogPathBrowse";
        this.btnLogPathBrowse.Size = new System.Drawing.Size(83, 25);
        this.btnLogPathBrowse.TabIndex = 15;
        this.btnLogPathBrowse.Text = StringResolver.ResolveString(-1860474233);
        this.btnLogPathBrowse.UseVisualStyleBackColor = true;
        this.btnLogPathBrowse.Click += new System.EventHandler(this.btnLogPathBrowse_Click);
        // 
        // lblLogPath
        // 
        this.lblLogPath.AutoSize = true;
        this.lblLogPath.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblLogPath.Location = new System.Drawing.Point(16, 61);
        this.lblLogPath.Name = "lblLogPath";
        this.lblLogPath.Size = new System.Drawing.Size(189, 20);
        this.lblLogPath.TabIndex = 16;
        this.lblLogPath.Text = StringResolver.ResolveString(-1860474446);
        // 
        // cbUseCredentials
        // 
        this.cbUseCredentials.AutoSize = true;
        this.cbUseCredentials.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.cbUseCredentials.Location = new System.Drawing.Point(20, 124);
        this.cbUseCredentials.Name = "cbUseCredentials";
        this.cbUseCredentials.Size = new System.Drawing.Size(296, 24);
        this.cbUseCredentials.TabIndex = 21;
        this.cbUseCredentials.Text = StringResolver.ResolveString(-1860474396);
        this.cbUseCredentials.UseVisualStyleBackColor = true;
        this.cbUseCredentials.CheckedChanged += new System.EventHandler(this.cbUseCredentials_CheckedChanged);
        // 
        // btnOutputPathBrowse
        // 
        this.btnOutputPathBrowse.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.btnOutputPathBrowse.Location = new System.Drawing.Point(480, 92);
        this.btnOutputPathBrowse.Name = "btnOutputPathBrowse";
        this.btnOutputPathBrowse.Size = new System.Drawing.Size(83, 25);
        this.btnOutputPathBrowse.TabIndex = 18;
        this.btnOutputPathBrowse.Text = StringResolver.ResolveString(-1860474233);
        this.btnOutputPathBrowse.UseVisualStyleBackColor = true;
        this.btnOutputPathBrowse.Click += new System.EventHandler(this.btnOutputPathBrowse_Click);
        // 
        // lblOutputPath
        // 
        this.lblOutputPath.AutoSize = true;
        this.lblOutputPath.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblOutputPath.Location = new System.Drawing.Point(16, 92);
        this.lblOutputPath.Name = "lblOutputPath";
        this.lblOutputPath.Size = new System.Drawing.Size(195, 20);
        this.lblOutputPath.TabIndex = 19;
        this.lblOutputPath.Text = StringResolver.ResolveString(-1860474571);
        // 
        // tpImportSettings
        // 
        this.tpImportSettings.Controls.Add(this.gbImportOptions);
        this.tpImportSettings.Controls.Add(this.lblFilesFolder);
        this.tpImportSettings.Controls.Add(this.tbFilesFolder);
        this.tpImportSettings.Controls.Add(this.cbSecondary);
        this.tpImportSettings.Controls.Add(this.cbPrimary);
        this.tpImportSettings.Controls.Add(this.lblPrimary);
        this.tpImportSettings.Controls.Add(this.lblSecondary);
        this.tpImportSettings.Controls.Add(this.btnFilesFolderBrowse);
        this.tpImportSettings.Location = new System.Drawing.Point(4, 22);
        this.tpImportSettings.Name = "tpImportSettings";
        this.tpImportSettings.Padding = new System.Windows.Forms.Padding(3);
        this.tpImportSettings.Size = new System.Drawing.Size(603, 215);
        this.tpImportSettings.TabIndex = 1;
        this.tpImportSettings.Text = StringResolver.ResolveString(-1860474526);
        this.tpImportSettings.UseVisualStyleBackColor = true;
        // 
        // gbImportOptions
        // 
        this.gbImportOptions.Controls.Add(this.cbExtra);
        this.gbImportOptions.Controls.Add(this.tbImportOutputPath);
        this.gbImportOptions.Controls.Add(this.cbUseCustomOutput);
        this.gbImportOptions.Controls.Add(this.lblImportPassword);
        this.gbImportOptions.Controls.Add(this.lblImportUser);
        this.gbImportOptions.Controls.Add(this.lblKey);
        this.gbImportOptions.Controls.Add(this.lblPrefix);
        this.gbImportOptions.Controls.Add(this.tbImportPassword);
        this.gbImportOptions.Controls.Add(this.tbImportUser);
        this.gbImportOptions.Controls.Add(this.tbKey);
        this.gbImportOptions.Controls.Add(this.tbPrefix);
        this.gbImportOptions.Controls.Add(this.cbImportUseCredentials);
        this.gbImportOptions.Controls.Add(this.cbUseKeyFile);
        this.gbImportOptions.Controls.Add(this.btnImportOutputBrowse);
        this.gbImportOptions.Location = new System.Drawing.Point(-4, 61);
        this.gbImportOptions.Name = "gbImportOptions";
        this.gbImportOptions.Size = new System.Drawing.Size(611, 158);
        this.gbImportOptions.TabIndex = 41;
        this.gbImportOptions.TabStop = false;
        // 
        // cbExtra
        // 
        this.cbExtra.AutoSize = true;
        this.cbExtra.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.cbExtra.Location = new System.Drawing.Point(14, 113);
        this.cbExtra.Name = "cbExtra";
        this.cbExtra.Size = new System.Drawing.Size(258, 24);
        this.cbExtra.TabIndex = 54;
        this.cbExtra.Text = StringResolver.ResolveString(-1860474541);
        this.cbExtra.UseVisualStyleBackColor = true;
        this.cbExtra.CheckedChanged += new System.EventHandler(this.cbExtra_CheckedChanged);
        // 
        // tbImportOutputPath
        // 
        this.tbImportOutputPath.Enabled = false;
        this.tbImportOutputPath.Location = new System.Drawing.Point(292, 44);
        this.tbImportOutputPath.Name = "tbImportOutputPath";
        this.tbImportOutputPath.Size = new System.Drawing.Size(205, 20);
        this.tbImportOutputPath.TabIndex = 42;
        this.tbImportOutputPath.TextChanged += new System.EventHandler(this.tbImportOutputPath_TextChanged);
        // 
        // cbUseCustomOutput
        // 
        this.cbUseCustomOutput.AutoSize = true;
        this.cbUseCustomOutput.Enabled = false;
        this.cbUseCustomOutput.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.cbUseCustomOutput.Location = new System.Drawing.Point(271, 18);
        this.cbUseCustomOutput.Name = "cbUseCustomOutput";
        this.cbUseCustomOutput.Size = new System.Drawing.Size(255, 24);
        this.cbUseCustomOutput.TabIndex = 53;
        this.cbUseCustomOutput.Text = StringResolver.ResolveString(-1860474650);
        this.cbUseCustomOutput.UseVisualStyleBackColor = true;
        this.cbUseCustomOutput.CheckedChanged += new System.EventHandler(this.cbUseCustomOutput_CheckedChanged);
        // 
        // lblImportPassword
        // 
        this.lblImportPassword.AutoSize = true;
        this.lblImportPassword.Enabled = false;
        this.lblImportPassword.Location = new System.Drawing.Point(300, 128);
        this.lblImportPassword.Name = "lblImportPassword";
        this.lblImportPassword.Size = new System.Drawing.Size(56, 13);
        this.lblImportPassword.TabIndex = 52;
        this.lblImportPassword.Text = StringResolver.ResolveString(-1860474193);
        // 
        // lblImportUser
        // 
        this.lblImportUser.AutoSize = true;
        this.lblImportUser.Enabled = false;
        this.lblImportUser.Location = new System.Drawing.Point(320, 102);
        this.lblImportUser.Name = "lblImportUser";
        this.lblImportUser.Size = new System.Drawing.Size(36, 13);
        this.lblImportUser.TabIndex = 51;
        this.lblImportUser.Text = StringResolver.ResolveString(-1860474119);
        // 
        // lblKey
        // 
        this.lblKey.AutoSize = true;
        this.lblKey.Enabled = false;
        this.lblKey.Location = new System.Drawing.Point(26, 73);
        this.lblKey.Name = "lblKey";
        this.lblKey.Size = new System.Drawing.Size(73, 13);
        this.lblKey.TabIndex = 50;
        this.lblKey.Text = StringResolver.ResolveString(-1860474866);
        // 
        // lblPrefix
        // 
        this.lblPrefix.AutoSize = true;
        this.lblPrefix.Enabled = false;
        this.lblPrefix.Location = new System.Drawing.Point(31, 47);
        this.lblPrefix.Name = "lblPrefix";
        this.lblPrefix.Size = new System.Drawing.Size(68, 13);
        this.lblPrefix.TabIndex = 49;
        this.lblPrefix.Text = StringResolver.ResolveString(-1860474779);
        // 
        // tbImportPassword
        // 
        this.tbImportPassword.Enabled = false;
        this.tbImportPassword.Location = new System.Drawing.Point(372, 125);
        this.tbImportPassword.Name = "tbImportPassword";
        this.tbImportPassword.PasswordChar = '*';
        this.tbImportPassword.Size = new System.Drawing.Size(125, 20);
        this.tbImportPassword.TabIndex = 48;
        this.tbImportPassword.TextChanged += new System.EventHandler(this.tbImportPassword_TextChanged);
        // 
        // tbImportUser
        // 
        this.tbImportUser.Enabled = false;
        this.tbImportUser.Location = new System.Drawing.Point(372, 99);
        this.tbImportUser.Name = "tbImportUser";
        this.tbImportUser.Size = new System.Drawing.Size(125, 20);
        this.tbImportUser.TabIndex = 47;
        this.tbImportUser.TextChanged += new System.EventHandler(this.tbImportUser_TextChanged);
        // 
        // tbKey
        // 
        this.tbKey.Enabled = false;
        this.tbKey.Location = new System.Drawing.Point(115, 70);
        this.tbKey.Name = "tbKey";
        this.tbKey.PasswordChar = '*';
        this.tbKey.Size = new System.Drawing.Size(125, 20);
        this.tbKey.TabIndex = 45;
        this.tbKey.TextChanged += new System.EventHandler(this.tbKey_TextChanged);
        // 
        // tbPrefix
        // 
        this.tbPrefix.Enabled = false;
        this.tbPrefix.Location = new System.Drawing.Point(115, 44);
        this.tbPrefix.Name = "tbPrefix";
        this.tbPrefix.Size = new System.Drawing.Size(125, 20);
        this.tbPrefix.TabIndex = 44;
        this.tbPrefix.TextChanged += new System.EventHandler(this.tbPrefix_TextChanged);
        // 
        // cbImportUseCredentials
        // 
        this.cbImportUseCredentials.AutoSize = true;
        this.cbImportUseCredentials.Enabled = false;
        this.cbImportUseCredentials.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.cbImportUseCredentials.Location = new System.Drawing.Point(271, 76);
        this.cbImportUseCredentials.Name = "cbImportUseCredentials";
        this.cbImportUseCredentials.Size = new System.Drawing.Size(296, 24);
        this.cbImportUseCredentials.TabIndex = 46;
        this.cbImportUseCredentials.Text = StringResolver.ResolveString(-1860474396);
        this.cbImportUseCredentials.UseVisualStyleBackColor = true;
        this.cbImportUseCredentials.CheckedChanged += new System.EventHandler(this.cbImportUseCredentials_CheckedChanged);
        // 
        // cbUseKeyFile
        // 
        this.cbUseKeyFile.AutoSize = true;
        this.cbUseKeyFile.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.cbUseKeyFile.Location = new System.Drawing.Point(14, 18);
        this.cbUseKeyFile.Name = "cbUseKeyFile";
        this.cbUseKeyFile.Size = new System.Drawing.Size(235, 24);
        this.cbUseKeyFile.TabIndex = 43;
        this.cbUseKeyFile.Text = StringResolver.ResolveString(-1860472851);
        this.cbUseKeyFile.UseVisualStyleBackColor = true;
        this.cbUseKeyFile.CheckedChanged += new System.EventHandler(this.cbUseKeyFile_CheckedChanged);
        // 
        // btnImportOutputBrowse
        // 
        this.btnImportOutputBrowse.Enabled = false;
        this.btnImportOutputBrowse.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.btnImportOutputBrowse.Location = new System.Drawing.Point(503, 41);
        this.btnImportOutputBrowse.Name = "btnImportOutputBrowse";
        this.btnImportOutputBrowse.Size = new System.Drawing.Size(76, 25);
        this.btnImportOutputBrowse.TabIndex = 41;
        this.btnImportOutputBrowse.Text = StringResolver.ResolveString(-1860474233);
        this.btnImportOutputBrowse.UseVisualStyleBackColor = true;
        this.btnImportOutputBrowse.Click += new System.EventHandler(this.btnImportOutputBrowse_Click);
        // 
        // lblFilesFolder
        // 
        this.lblFilesFolder.AutoSize = true;
        this.lblFilesFolder.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblFilesFolder.Location = new System.Drawing.Point(284, 8);
        this.lblFilesFolder.Name = "lblFilesFolder";
        this.lblFilesFolder.Size = new System.Drawing.Size(161, 20);
        this.lblFilesFolder.TabIndex = 39;
        this.lblFilesFolder.Text = StringResolver.ResolveString(-1860473050);
        // 
        // tbFilesFolder
        // 
        this.tbFilesFolder.Location = new System.Drawing.Point(288, 37);
        this.tbFilesFolder.Name = "tbFilesFolder";
        this.tbFilesFolder.Size = new System.Drawing.Size(205, 20);
        this.tbFilesFolder.TabIndex = 8;
        this.tbFilesFolder.TextChanged += new System.EventHandler(this.tbFilesFolder_TextChanged);
        // 
        // cbSecondary
        // 
        this.cbSecondary.FormattingEnabled = true;
        this.cbSecondary.Location = new System.Drawing.Point(125, 36);
        this.cbSecondary.Name = "cbSecondary";
        this.cbSecondary.Size = new System.Drawing.Size(121, 21);
        this.cbSecondary.TabIndex = 25;
        this.cbSecondary.SelectedIndexChanged += new System.EventHandler(this.cbSecondary_SelectedIndexChanged);
        // 
        // cbPrimary
        // 
        this.cbPrimary.FormattingEnabled = true;
        this.cbPrimary.Location = new System.Drawing.Point(125, 9);
        this.cbPrimary.Name = "cbPrimary";
        this.cbPrimary.Size = new System.Drawing.Size(121, 21);
        this.cbPrimary.TabIndex = 24;
        this.cbPrimary.SelectedIndexChanged += new System.EventHandler(this.cbPrimary_SelectedIndexChanged);
        // 
        // lblPrimary
        // 
        this.lblPrimary.AutoSize = true;
        this.lblPrimary.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblPrimary.Location = new System.Drawing.Point(16, 7);
        this.lblPrimary.Name = "lblPrimary";
        this.lblPrimary.Size = new System.Drawing.Size(103, 20);
        this.lblPrimary.TabIndex = 23;
        this.lblPrimary.Text = StringResolver.ResolveString(-1860472995);
        // 
        // lblSecondary
        // 
        this.lblSecondary.AutoSize = true;
        this.lblSecondary.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.lblSecondary.Location = new System.Drawing.Point(3, 34);
        this.lblSecondary.Name = "lblSecondary";
        this.lblSecondary.Size = new System.Drawing.Size(116, 20);
        this.lblSecondary.TabIndex = 21;
        this.lblSecondary.Text = StringResolver.ResolveString(-1860473153);
        // 
        // btnFilesFolderBrowse
        // 
        this.btnFilesFolderBrowse.Font = new System.Drawing.Font("Segoe UI", 10F);
        this.btnFilesFolderBrowse.Location = new System.Drawing.Point(499, 34);
        this.btnFilesFolderBrowse.Name = "btnFilesFolderBrowse";
        this.btnFilesFolderBrowse.Size = new System.Drawing.Size(76, 25);
        this.btnFilesFolderBrowse.TabIndex = 9;
        this.btnFilesFolderBrowse.Text = StringResolver.ResolveString(-1860474233);
        this.btnFilesFolderBrowse.UseVisualStyleBackColor = true;
        this.btnFilesFolderBrowse.Click += new System.EventHandler(this.btnFilesFolderBrowse_Click);
        // 
        // tpOther
        // 
        this.tpOther.Controls.Add(this.btnOther);
        this.tpOther.Location = new System.Drawing.Point(4, 22);
        this.tpOther.Name = "tpOther";
        this.tpOther.Size = new System.Drawing.Size(603, 215);
        this.tpOther.TabIndex = 2;
        this.tpOther.Text = StringResolver.ResolveString(-1860473101);
        this.tpOther.UseVisualStyleBackColor = true;
        // 
        // btnOther
        // 
        this.btnOther.Location = new System.Drawing.Point(15, 13);
        this.btnOther.Name = "btnOther";
        this.btnOther.Size = new System.Drawing.Size(132, 23);
        this.btnOther.TabIndex = 0;
        this.btnOther.Text = StringResolver.ResolveString(-1860473133);
        this.btnOther.UseVisualStyleBackColor = true;
        // 
        // pbImportFooter
        // 
        this.pbImportFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.pbImportFooter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(-1860473287))));
        this.pbImportFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbImportFooter.Location = new System.Drawing.Point(214, 490);
        this.pbImportFooter.Name = "pbImportFooter";
        this.pbImportFooter.Size = new System.Drawing.Size(237, 35);
        this.pbImportFooter.TabIndex = 2;
        this.pbImportFooter.TabStop = false;
        // 
        // tlpImportFooter
        // 
        this.tlpImportFooter.ColumnCount = 1;
        this.tlpImportFooter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpImportFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.tlpImportFooter.Location = new System.Drawing.Point(0, 481);
        this.tlpImportFooter.Name = "tlpImportFooter";
        this.tlpImportFooter.RowCount = 1;
        this.tlpImportFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.38394F));
        this.tlpImportFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.616066F));
        this.tlpImportFooter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
        this.tlpImportFooter.Size = new System.Drawing.Size(666, 47);
        this.tlpImportFooter.TabIndex = 14;
        // 
        // OutputBox
        // 
        this.OutputBox.Location = new System.Drawing.Point(30, 288);
        this.OutputBox.Name = "OutputBox";
        this.OutputBox.ReadOnly = true;
        this.OutputBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
        this.OutputBox.Size = new System.Drawing.Size(611, 187);
        this.OutputBox.TabIndex = 9;
        this.OutputBox.Text = "";
        this.OutputBox.TextChanged += new System.EventHandler(this.rtbProcessing_TextChanged);
        // 
        // btnStartImport
        // 
        this.btnStartImport.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.btnStartImport.Location = new System.Drawing.Point(30, 251);
        this.btnStartImport.Name = "btnStartImport";
        this.btnStartImport.Size = new System.Drawing.Size(171, 31);
        this.btnStartImport.TabIndex = 0;
        this.btnStartImport.Text = StringResolver.ResolveString(-1860473431);
        this.btnStartImport.UseVisualStyleBackColor = true;
        this.btnStartImport.Click += new System.EventHandler(this.btnStartImport_Click);
        // 
        // btnServerCheck
        // 
        this.btnServerCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnServerCheck.Enabled = false;
        this.btnServerCheck.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnServerCheck.Location = new System.Drawing.Point(7, 3);
        this.btnServerCheck.Name = "btnServerCheck";
        this.btnServerCheck.Size = new System.Drawing.Size(135, 46);
        this.btnServerCheck.TabIndex = 22;
        this.btnServerCheck.Text = StringResolver.ResolveString(-1860475762);
        this.btnServerCheck.UseVisualStyleBackColor = true;
        this.btnServerCheck.Click += new System.EventHandler(this.btnServerCheck_Click);
        // 
        // lblServerCheckInfo
        // 
        this.lblServerCheckInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblServerCheckInfo.AutoSize = true;
        this.lblServerCheckInfo.Font = new System.Drawing.Font("Segoe UI", 9.5F);
        this.lblServerCheckInfo.Location = new System.Drawing.Point(153, 22);
        this.lblServerCheckInfo.Margin = new System.Windows.Forms.Padding(3, 9, 3, 0);
        this.lblServerCheckInfo.Name = "lblServerCheckInfo";
        this.lblServerCheckInfo.Size = new System.Drawing.Size(280, 16);
        this.lblServerCheckInfo.TabIndex = 23;
        this.lblServerCheckInfo.Text = StringResolver.ResolveString(-1860473452);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(674, 561);
        this.Controls.Add(this.pnlTitle);
        this.Controls.Add(this.tcMain);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximumSize = new System.Drawing.Size(690, 600);
        this.MinimumSize = new System.Drawing.Size(690, 600);
        this.Name = "MainForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "DatabaseMaintenance";
        ((System.ComponentModel.ISupportInitialize)(this.pbFooterMisBackup)).EndInit();
        this.tcMain.ResumeLayout(false);
        this.tpSqlServer.ResumeLayout(false);
        this.tlpServer.ResumeLayout(false);
        this.tlpServerActions.ResumeLayout(false);
        this.tlpServerActions.PerformLayout();
        this.tlpServerStatus.ResumeLayout(false);
        this.tlpServerStatus.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbServerFooter)).EndInit();
        this.tpSqlCe.ResumeLayout(false);
        this.tpSqlCe.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbCeWarning)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbCeFooter)).EndInit();
        this.tpSqlExecute.ResumeLayout(false);
        this.tpDbInfo.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pbDbInfoFooter)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dvDbInfo)).EndInit();
        this.tpImport.ResumeLayout(false);
        this.tcByWorkModes.ResumeLayout(false);
        this.tpMigrate.ResumeLayout(false);
        this.tpMigrate.PerformLayout();
        this.tpImportSettings.ResumeLayout(false);
        this.tpImportSettings.PerformLayout();
        this.gbImportOptions.ResumeLayout(false);
        this.gbImportOptions.PerformLayout();
        this.tpOther.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pbImportFooter)).EndInit();
        this.ResumeLayout(false);
    }
}
