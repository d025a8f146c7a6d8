/*
 * Event handlers for the maintenance form. The constructor picks a SQL Server or SQL Server
 * Compact connection from AppFlags.IsSqlServer, removes the other engine's page and the import
 * page, and starts InitializeState on a worker thread. Long maintenance jobs run on new threads
 * and reach the controls only through Invoke, via SetState/ReportResult on the server page and
 * ApplyStateOnUi/ReportStatusMessage on the Compact page. Backups, SQL execution and the info grid
 * run on the UI thread. Import-tab inputs are copied into instance fields and public static
 * fields; btnStartImport_Click hands them to SqliteMigrator or CatalogImporter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Security;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class MainForm : Form
{
    private const string ApplicationName = "DatabaseMaintenance";
    /// <summary>
    /// Names of the files that tbFilesFolder_TextChanged looks for. They are resolved once, when
    /// the type initializes.
    /// </summary>
    private static readonly string FirstFileName = StringResolver.ResolveString(-1860468831);
    private static readonly string SecondFileName = StringResolver.ResolveString(-1860468815);
    private static readonly string ThirdFileName = StringResolver.ResolveString(-1860468864);

    /// <summary>
    /// Helper passed to the constructor. Every database operation on this form goes through it.
    /// </summary>
    private DbHelper helperP;
    private string sourceFile;
    private string logFilePath;
    private string outputDir;
    /// <summary>
    /// Set true the first time tcMain_Selected fills dvDbInfo, so later selections of that tab do
    /// not reload it. After that, only the refresh button reloads the grid.
    /// </summary>
    private bool isTabSqlExecuteInvoked;
    private string driverName;
    /// <summary>
    /// These statics are shared by the whole process, not by one form. The import-tab handlers
    /// below write them.
    /// </summary>
    public static string PrimaryChoice;
    public static bool UsePassword;
    public static bool UseKeyFile;
    public static bool ExtraEnabled;
    public static string Password;
    public static SecureString SecurePassword;
    public static string Prefix;
    public static SecureString SecureKey;
    /// <summary>
    /// Bound to AppendLines in the constructor and handed to the migrator and importer, which use
    /// it to report messages.
    /// </summary>
    public ErrorCallback ErrorReporter;
    public static string FirstFilePath;
    public static string SecondFilePath;
    public static string ThirdFilePath;
    public static string SecondaryChoice;
    /// <summary>
    /// Holds a SqlConnection or SqlCeConnection. It stays null when the constructor's catch path
    /// swallows a failure, and both the info grid and SQL execution use it.
    /// </summary>
    private IDbConnection connection;
    public static object Marker;
    /// <summary>
    /// Instance initializers run after static ones, so the three names are already resolved here.
    /// tbFilesFolder_TextChanged checks them in this order.
    /// </summary>
    private string[] requiredFiles = { FirstFileName, SecondFileName, ThirdFileName };

    public MainForm(DbHelper helper)
    {
        // Must run first: the lines after it remove tab pages that InitializeComponent creates.
        InitializeComponent();
        tcMain.TabPages.Remove(tpImport);

        try
        {
            // Only the page for the configured engine stays in tcMain; the other engine's page is
            // removed.
            if (AppFlags.IsSqlServer)
            {
                connection = new SqlConnection(SqlServerConfig.ConnectionString);
                tcMain.TabPages.Remove(tpSqlCe);
            }
            else
            {
                connection = new SqlCeConnection(SqlCeConfig.ConnectionString);
                tcMain.TabPages.Remove(tpSqlServer);
            }
        }
        catch (Exception ex)
        {
            // A failure whose message contains one specific resolved text is shown and rethrown,
            // so the form is never built. Any other failure is only shown, and construction goes
            // on with connection left null.
            if (ex.Message.Contains(StringResolver.ResolveString(-1860468846)))
            {
                ShowMessage(StringResolver.ResolveString(-1860468785));
                throw;
            }
            ShowMessage(StringResolver.ResolveString(-1860468974) + ex.Message);
        }

        // Assigned after the try so the helper is set even when creating the connection failed.
        helperP = helper;
        ErrorReporter = new ErrorCallback(AppendLines);
        // The filter wraps the helper's backup extension between two resolved strings. Both backup
        // buttons use this one dialog.
        saveFileDialogLog.Filter = string.Concat(StringResolver.ResolveString(-1860468867), helper.GetBackupExtension(), StringResolver.ResolveString(-1860468923));
        // The constructor returns without waiting for InitializeState. Because that method runs
        // off the UI thread, any control access it makes must go through the Invoke-based methods
        // below.
        Thread tReportTable = new Thread(() => InitializeState(helper));
        tReportTable.Start();
    }

    public void ShowMessage(string message)
    {
        MessageBox.Show(message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Splits the message on '\n', prefixes each line with `level` tabs and adds a newline. Each
    /// line is logged first, then appended to OutputBox in the colour parsed by ColorConverter. For
    /// example, ("a\nb", 2, "Red") appends "\t\ta" and "\t\tb", each in red on white. White text is
    /// drawn on a red background instead. Any exception, such as an unknown colour name, is
    /// swallowed and ends the loop. The failing line is then already logged but not displayed, and
    /// later lines are dropped.
    /// </summary>
    public void AppendLines(string message, int level, string colorFont)
    {
        try
        {
            string[] lines = message.Split('\n');
            string tabsSpace;
            foreach (string line in lines)
            {
                tabsSpace = string.Empty;
                ColorConverter cc = new ColorConverter();
                for (int i = 0; i < level; i++)
                {
                    tabsSpace += "\t";
                }
                string formattedStr = tabsSpace + line + Environment.NewLine;
                WriteLog(formattedStr);
                Color c = (Color)cc.ConvertFromString(colorFont);
                // Invoke blocks until the UI thread has appended the line, so lines from one call
                // keep their order. On the UI thread itself, the delegate runs directly.
                OutputBox.Invoke(new MethodInvoker(() =>
                {
                    if (c == Color.White)
                    {
                        OutputBox.SelectionBackColor = Color.Red;
                        OutputBox.SelectionColor = c;
                    }
                    else
                    {
                        OutputBox.SelectionBackColor = Color.White;
                        OutputBox.SelectionColor = c;
                    }
                    OutputBox.AppendText(formattedStr);
                }));
                OutputBox.Update();
            }
        }
        catch { }
    }

    /// <summary>
    /// Fills the info grid only on the first selection of an enabled DbInfo tab. The query runs
    /// synchronously on the UI thread under a wait cursor.
    /// </summary>
    void tcMain_Selected(object sender, TabControlEventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        if (e.TabPage.Enabled && e.TabPage == tpDbInfo && !isTabSqlExecuteInvoked)
        {
            dvDbInfo.DataSource = helperP.GetAllDBInfoFromServer(connection);
            isTabSqlExecuteInvoked = true;
        }
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Reloads the grid on every click, whatever isTabSqlExecuteInvoked holds.
    /// </summary>
    void btnUpdateDvDbInfo_Click(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        dvDbInfo.DataSource = helperP.GetAllDBInfoFromServer(connection);
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Marshals ShowResult onto the UI thread and waits for it to finish. This lets worker threads
    /// report results.
    /// </summary>
    public void ReportResult(ResultInfo result)
    {
        this.Invoke(new MethodInvoker(() => ShowResult(result)));
    }

    /// <summary>
    /// Server-page refresh sequence: Checking state, then the connection test result, then Ready or
    /// NotReady depending on CheckDatabaseDefaultDir. Any thread may call it, because every UI
    /// change goes through Invoke.
    /// </summary>
    public void RefreshState()
    {
        SetState(UiState.Checking);
        ReportResult(helperP.TestDbConnection());
        bool isDefaultDir = helperP.CheckDatabaseDefaultDir();
        SetState(isDefaultDir ? UiState.Ready : UiState.NotReady);
    }

    public void SetState(UiState state)
    {
        this.Invoke(new MethodInvoker(() => ShowState(state)));
    }

    /// <summary>
    /// Applies one full set of enabled flags and the status text for the server page. The two
    /// shared tab pages are looked up by Name in tcMain.TabPages.
    /// </summary>
    private void SetServerControls(
        string updateStateMessage,
        bool btnCheckEnable,
        bool btnShrinkEnable,
        bool btnBackupEnable,
        bool btnRepairEnable,
        bool tpSqlExecuteEnable,
        bool tpDbInfoEnable,
        bool btnReindexEnable,
        Cursor cursor)
    {
        this.Cursor = cursor;
        lblServerStatus.Text = updateStateMessage;
        btnServerCheck.Enabled = btnCheckEnable;
        btnServerShrink.Enabled = btnShrinkEnable;
        btnServerBackup.Enabled = btnBackupEnable;
        btnServerRepair.Enabled = btnRepairEnable;
        btnServerReindex.Enabled = btnReindexEnable;
        tcMain.TabPages[tpSqlExecute.Name].Enabled = tpSqlExecuteEnable;
        tcMain.TabPages[tpDbInfo.Name].Enabled = tpDbInfoEnable;
    }

    /// <summary>
    /// Runs on the UI thread. A cancelled dialog returns early, and the finally block still
    /// restores the cursor.
    /// </summary>
    private void btnServerBackup_Click(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            if (saveFileDialogLog.ShowDialog(this) != DialogResult.OK)
                return;
            string fileName = saveFileDialogLog.FileName;
            // The single-string overload receives the chosen backup path.
            helperP.ExecuteNonQuery(fileName);
            MessageBox.Show(this, StringResolver.ResolveString(-1860469009), ApplicationName, MessageBoxButtons.OK);
            RefreshState();
        }
        catch (Exception ex)
        {
            // Builds a detailed message from the exception text, the stack trace and up to two
            // levels of inner exception, then logs it before showing anything.
            string errMsg = ex.Message == null ? string.Empty : ex.Message;
            if (ex.StackTrace != null) errMsg += Environment.NewLine + ex.StackTrace;
            if (ex.InnerException != null) errMsg += Environment.NewLine + " Inner exception: " + ex.InnerException.Message.ToString();
            if (ex.InnerException != null && ex.InnerException.InnerException != null) errMsg += Environment.NewLine + " Inner inner exception: " + ex.InnerException.InnerException.Message.ToString();
            ErrorLogger.LogError(ex, errMsg);
            // Only the inner exception's inner exception is inspected. When it is a SqlException
            // with Number 3201, the detailed text is replaced by a resolved message.
            if (ex.InnerException != null && ex.InnerException.InnerException != null && ex.InnerException.InnerException.GetType().Name.ToLower().Equals("sqlexception"))
            {
                if ((((SqlException)ex.InnerException.InnerException).Number).Equals(3201))
                {
                    errMsg = StringResolver.ResolveString(-1860469237);
                }
            }
            ShowMessage(errMsg);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Shrink, repair and reindex each start a new thread. Each worker sets Busy, runs the helper
    /// call, then calls RefreshState.
    /// </summary>
    private void btnServerShrink_Click(object sender, EventArgs e)
    {
        Thread tShrink = new Thread(ShrinkServerDatabase);
        tShrink.Start();
    }

    private void btnServerRepair_Click(object sender, EventArgs e)
    {
        Thread tRepair = new Thread(RepairServerDatabase);
        tRepair.Start();
    }

    private void btnServerReindex_Click(object sender, EventArgs e)
    {
        Thread tReindex = new Thread(ReindexServerDatabase);
        tReindex.Start();
    }

    /// <summary>
    /// Runs RefreshState on the UI thread. Its Invoke calls therefore execute inline, and
    /// exceptions reach this catch.
    /// </summary>
    private void btnServerCheck_Click(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            RefreshState();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Compact-page counterpart of ReportResult, using ShowStatusMessage.
    /// </summary>
    public void ReportStatusMessage(ResultInfo result)
    {
        this.Invoke(new MethodInvoker(() => ShowStatusMessage(result)));
    }

    /// <summary>
    /// Compact-page counterpart of RefreshState: same sequence, routed through ApplyStateOnUi and
    /// ReportStatusMessage.
    /// </summary>
    public void RefreshPanel()
    {
        ApplyStateOnUi(UiState.Checking);
        ReportStatusMessage(helperP.TestDbConnection());
        bool isDefaultDir = helperP.CheckDatabaseDefaultDir();
        ApplyStateOnUi(isDefaultDir ? UiState.Ready : UiState.NotReady);
    }

    public void ApplyStateOnUi(UiState state)
    {
        this.Invoke(new MethodInvoker(() => ApplyState(state)));
    }

    /// <summary>
    /// Applies one full set of Compact-page control states, including the status colour and the
    /// visibility of the warning icon and label.
    /// </summary>
    private void AbleUnableOneFour(
        string updateStateMessage,
        bool btnCheckEnable,
        bool btnCompactEnable,
        bool btnShrinkEnable,
        bool btnVerifyEnable,
        bool btnBackupEnable,
        bool btnRepairEnable,
        Color foreColor,
        bool pbWarningVisible,
        bool lblWarningVisible,
        bool tpSqlExecuteEnable,
        bool tpDbInfoEnable,
        Cursor cursor)
    {
        this.Cursor = cursor;
        lblCeStatus.Text = updateStateMessage;
        lblCeStatus.ForeColor = foreColor;
        btnCeCheck.Enabled = btnCheckEnable;
        btnCeCompact.Enabled = btnCompactEnable;
        btnCeShrink.Enabled = btnShrinkEnable;
        btnCeVerify.Enabled = btnVerifyEnable;
        btnCeBackup.Enabled = btnBackupEnable;
        btnCeRepair.Enabled = btnRepairEnable;
        pbCeWarning.Visible = pbWarningVisible;
        lblCeWarning.Visible = lblWarningVisible;
        tcMain.TabPages[tpSqlExecute.Name].Enabled = tpSqlExecuteEnable;
        tcMain.TabPages[tpDbInfo.Name].Enabled = tpDbInfoEnable;
    }

    private void btnCeCheck_Click(object sender, EventArgs e)
    {
        // Runs the check on a worker through RefreshPanelSafely, so an exception is shown in a
        // message box instead of escaping the thread.
        Thread tSetButtonCheck = new Thread(RefreshPanelSafely);
        tSetButtonCheck.Start();
    }

    /// <summary>
    /// Unlike the server backup, this sets no wait cursor, shows only ex.Message, and afterwards
    /// reports just the connection test rather than a full RefreshPanel.
    /// </summary>
    private void btnCeBackup_Click(object sender, EventArgs e)
    {
        try
        {
            if (saveFileDialogLog.ShowDialog(this) != DialogResult.OK)
                return;
            string fileName = saveFileDialogLog.FileName;
            helperP.ExecuteNonQuery(fileName);
            MessageBox.Show(this, StringResolver.ResolveString(-1860469009), ApplicationName, MessageBoxButtons.OK);
            ReportStatusMessage(helperP.TestDbConnection());
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void btnCeCompact_Click(object sender, EventArgs e)
    {
        Thread tCompact = new Thread(CompactCeDatabase);
        tCompact.Start();
    }

    private void btnCeShrink_Click(object sender, EventArgs e)
    {
        Thread tShrink = new Thread(ShrinkCeDatabase);
        tShrink.Start();
    }

    private void btnCeVerify_Click(object sender, EventArgs e)
    {
        Thread tVerify = new Thread(VerifyCeDatabase);
        tVerify.Start();
    }

    private void btnCeRepair_Click(object sender, EventArgs e)
    {
        Thread tRepair = new Thread(RepairCeDatabase);
        tRepair.Start();
    }

    private void btnSqlExecute_Click(object sender, EventArgs e)
    {
        // The trimmed script, with a resolved suffix appended, is split on a resolved separator,
        // and empty entries are dropped. Each line is then compared, trimmed and upper-cased, with
        // a resolved terminator.
        string[] lines = string.Concat(rtbSqlScript.Text.Trim(), StringResolver.ResolveString(-1860469146)).Split(new string[] { StringResolver.ResolveString(-1860469893) }, StringSplitOptions.RemoveEmptyEntries);
        string batch = string.Empty;
        rtbSqlResult.Text = string.Empty;
        // One connection is opened for all batches. An exception here or in CloseConnection is not
        // caught by this method.
        helperP.OpenConnection(connection);
        foreach (string line in lines)
        {
            if (line.ToUpperInvariant().Trim() != StringResolver.ResolveString(-1860469133))
            {
                // Non-terminator lines accumulate into batch, each preceded by the separator. They
                // are sent only when a terminator line arrives, and a terminator that meets an
                // empty batch is skipped.
                batch = string.Concat(batch, StringResolver.ResolveString(-1860469893), line.Trim());
            }
            else if (line.ToUpperInvariant().Trim() == StringResolver.ResolveString(-1860469133) && batch != string.Empty)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(batch))
                    {
                        rtbSqlResult.SelectionStart = rtbSqlResult.TextLength;
                        rtbSqlResult.SelectionLength = 0;
                        // Executed with an empty parameter array. Success appends a resolved text
                        // in black, while the catch below appends the error message in red.
                        helperP.ExecuteNonQuery(connection, batch, new IDbDataParameter[0]);
                        rtbSqlResult.SelectionColor = Color.Black;
                        rtbSqlResult.AppendText(StringResolver.ResolveString(-1860469174));
                        batch = string.Empty;
                    }
                }
                catch (Exception ex)
                {
                    rtbSqlResult.SelectionStart = rtbSqlResult.TextLength;
                    rtbSqlResult.SelectionLength = 0;
                    rtbSqlResult.SelectionColor = Color.Red;
                    rtbSqlResult.AppendText(string.Concat(ex.Message, StringResolver.ResolveString(-1860469893)));
                }
                // Reset after both success and failure, so a failing batch is never resent
                // together with the next one.
                batch = string.Empty;
            }
        }
        helperP.CloseConnection(connection);
    }

    /// <summary>
    /// Appends "processed, separator, total, suffix" to OutputBox, using a different resolved
    /// suffix when processed is 0. Writing Text directly also fires rtbProcessing_TextChanged.
    /// </summary>
    public void AppendCounts(int processed, int total)
    {
        if (processed == 0)
        {
            OutputBox.Text = OutputBox.Text + processed.ToString() + StringResolver.ResolveString(-1860469344) + total.ToString() + StringResolver.ResolveString(-1860469315);
            return;
        }
        OutputBox.Text = OutputBox.Text + processed.ToString() + StringResolver.ResolveString(-1860469344) + total.ToString() + StringResolver.ResolveString(-1860469362);
    }

    /// <summary>
    /// Cuts the current directory at its last separator and appends a resolved suffix. For example,
    /// C:\app\bin becomes C:\app plus the suffix, and C:\ becomes C: plus the suffix. When no
    /// separator lies past index 0, the directory is used whole.
    /// </summary>
    private void SetDefaultOutputDir()
    {
        string dir = Directory.GetCurrentDirectory();
        int index = dir.LastIndexOf(Path.DirectorySeparatorChar);
        if (index > 0)
        {
            dir = dir.Substring(0, index);
        }
        outputDir = dir + StringResolver.ResolveString(-1860469358);
    }

    void tbSourceFile_TextChanged(object sender, EventArgs e)
    {
        sourceFile = tbSourceFile.Text;
    }

    void tbLogPath_TextChanged(object sender, EventArgs e)
    {
        logFilePath = tbLogPath.Text;
    }

    /// <summary>
    /// The migrate and import-settings output boxes mirror each other through this handler and
    /// tbImportOutputPath_TextChanged.
    /// </summary>
    void tbOutputPath_TextChanged(object sender, EventArgs e)
    {
        outputDir = tbOutputPath.Text;
        tbImportOutputPath.Text = tbOutputPath.Text;
    }

    /// <summary>
    /// Copies the user name into the static Password field and into the import tab's user box.
    /// tbImportUser_TextChanged mirrors it back.
    /// </summary>
    void tbUserName_TextChanged(object sender, EventArgs e)
    {
        Password = tbUserName.Text;
        tbImportUser.Text = tbUserName.Text;
    }

    /// <summary>
    /// Builds a new SecureString on every change and copies the text to the import tab's password
    /// box.
    /// </summary>
    void tbUserPassword_TextChanged(object sender, EventArgs e)
    {
        SecurePassword = SecureStrings.ToSecureString(tbUserPassword.Text);
        tbImportPassword.Text = tbUserPassword.Text;
    }

    /// <summary>
    /// Keeps OutputBox scrolled to its end after every change.
    /// </summary>
    void rtbProcessing_TextChanged(object sender, EventArgs e)
    {
        OutputBox.SelectionStart = OutputBox.Text.Length;
        OutputBox.ScrollToCaret();
    }

    void cbDriver_SelectedIndexChanged(object sender, EventArgs e)
    {
        driverName = cbDriver.SelectedItem.ToString();
    }

    /// <summary>
    /// The dialog opens filtered to .sqlite files. The chosen path is stored in sourceFile and
    /// shown in the box, which fires tbSourceFile_TextChanged with the same value.
    /// </summary>
    void btnSourceBrowse_Click(object sender, EventArgs e)
    {
        OpenFileDialog openFileDialogSource = new OpenFileDialog();

        openFileDialogSource.Filter = "SQLite (.sqlite)|*.sqlite|All file (*.*)|*.*";
        openFileDialogSource.FilterIndex = 1;
        openFileDialogSource.InitialDirectory = StringResolver.ResolveString(-1860469286);

        if (openFileDialogSource.ShowDialog() == DialogResult.OK)
        {
            sourceFile = openFileDialogSource.FileName;
            tbSourceFile.Text = sourceFile;
        }
    }

    void btnLogPathBrowse_Click(object sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

        folderBrowserDialog.ShowNewFolderButton = false;
        folderBrowserDialog.Description = StringResolver.ResolveString(-1860469292);
        folderBrowserDialog.SelectedPath = StringResolver.ResolveString(-1860469286);

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            logFilePath = folderBrowserDialog.SelectedPath;
            tbLogPath.Text = logFilePath;
        }
    }

    void btnOutputPathBrowse_Click(object sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

        folderBrowserDialog.ShowNewFolderButton = false;
        folderBrowserDialog.Description = StringResolver.ResolveString(-1860469388);
        folderBrowserDialog.SelectedPath = StringResolver.ResolveString(-1860469286);

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            outputDir = folderBrowserDialog.SelectedPath;
            tbOutputPath.Text = outputDir;
        }
    }

    /// <summary>
    /// The sub-tab index selects the job: 0 runs a SQLite migration, 1 runs the catalog import, and
    /// any other index only clears OutputBox. Migration uses the typed output path if it is not
    /// blank, and the import uses it only when cbUseCustomOutput is checked. In every other case
    /// SetDefaultOutputDir decides the path.
    /// </summary>
    private void btnStartImport_Click(object sender, EventArgs e)
    {
        OutputBox.Clear();
        switch (tcByWorkModes.SelectedIndex)
        {
            case 0:
                if (!string.IsNullOrWhiteSpace(tbOutputPath.Text))
                {
                    outputDir = tbOutputPath.Text;
                }
                else
                {
                    SetDefaultOutputDir();
                }
                SqliteMigrator migrator = new SqliteMigrator(ErrorReporter);
                migrator.Migrate(helperP, sourceFile, logFilePath, outputDir, driverName, progressImport);
                break;
            case 1:
                if (cbUseCustomOutput.Checked)
                {
                    outputDir = tbImportOutputPath.Text;
                }
                else
                {
                    SetDefaultOutputDir();
                }
                CatalogImporter importer = new CatalogImporter(ErrorReporter);
                importer.RunImport(helperP, outputDir, progressImport, lblImportProgress);
                break;
        }
    }

    /// <summary>
    /// Enables the migrate-tab credential inputs and sets the shared UsePassword.
    /// cbImportUseCredentials writes the same static, so the box toggled last decides its value.
    /// </summary>
    void cbUseCredentials_CheckedChanged(object sender, EventArgs e)
    {
        if ((sender as CheckBox).Checked)
        {
            tbUserName.Enabled = true;
            tbUserPassword.Enabled = true;
            lblUserName.Enabled = true;
            lblUserPassword.Enabled = true;
            UsePassword = true;
            return;
        }
        tbUserName.Enabled = false;
        tbUserPassword.Enabled = false;
        lblUserName.Enabled = false;
        lblUserPassword.Enabled = false;
        UsePassword = false;
    }

    void tbImportOutputPath_TextChanged(object sender, EventArgs e)
    {
        outputDir = tbOutputPath.Text;
        tbOutputPath.Text = tbImportOutputPath.Text;
    }

    void tbImportUser_TextChanged(object sender, EventArgs e)
    {
        Password = tbImportUser.Text;
        tbUserName.Text = tbImportUser.Text;
    }

    void tbImportPassword_TextChanged(object sender, EventArgs e)
    {
        SecurePassword = SecureStrings.ToSecureString(tbImportPassword.Text);
        tbUserPassword.Text = tbImportPassword.Text;
    }

    void tbPrefix_TextChanged(object sender, EventArgs e)
    {
        Prefix = tbPrefix.Text;
    }

    /// <summary>
    /// The key is kept only as a SecureString.
    /// </summary>
    void tbKey_TextChanged(object sender, EventArgs e)
    {
        SecureKey = SecureStrings.ToSecureString(tbKey.Text);
    }

    /// <summary>
    /// Runs on every text change. Each required name is checked at folder + separator + name, and a
    /// found file sets its matching static path. A missing file writes a line to OutputBox instead
    /// and leaves any path found for an earlier folder unchanged.
    /// </summary>
    void tbFilesFolder_TextChanged(object sender, EventArgs e)
    {
        OutputBox.Clear();
        foreach (string file in requiredFiles)
        {
            string fullFileName = tbFilesFolder.Text + Path.DirectorySeparatorChar + file;
            if (File.Exists(fullFileName))
            {
                if (file == FirstFileName)
                {
                    FirstFilePath = fullFileName;
                }
                else if (file == SecondFileName)
                {
                    SecondFilePath = fullFileName;
                }
                else if (file == ThirdFileName)
                {
                    ThirdFilePath = fullFileName;
                }
            }
            else
            {
                AppendLines(string.Format("File \"{0}\" not found{1}", file, Environment.NewLine), 0, StringResolver.ResolveString(-1860469901));
            }
        }
    }

    void cbPrimary_SelectedIndexChanged(object sender, EventArgs e)
    {
        PrimaryChoice = cbPrimary.SelectedItem.ToString();
    }

    void cbSecondary_SelectedIndexChanged(object sender, EventArgs e)
    {
        SecondaryChoice = cbSecondary.SelectedItem.ToString();
    }

    void btnImportOutputBrowse_Click(object sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

        folderBrowserDialog.ShowNewFolderButton = false;
        folderBrowserDialog.Description = StringResolver.ResolveString(-1860469388);
        folderBrowserDialog.SelectedPath = StringResolver.ResolveString(-1860469286);

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            outputDir = folderBrowserDialog.SelectedPath;
            tbImportOutputPath.Text = outputDir;
        }
    }

    void btnFilesFolderBrowse_Click(object sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

        folderBrowserDialog.ShowNewFolderButton = false;
        folderBrowserDialog.Description = StringResolver.ResolveString(-1860469551);
        folderBrowserDialog.SelectedPath = StringResolver.ResolveString(-1860469286);

        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            tbFilesFolder.Text = folderBrowserDialog.SelectedPath;
        }
    }

    void cbImportUseCredentials_CheckedChanged(object sender, EventArgs e)
    {
        if ((sender as CheckBox).Checked)
        {
            tbImportUser.Enabled = true;
            tbImportPassword.Enabled = true;
            lblImportUser.Enabled = true;
            lblImportPassword.Enabled = true;
            UsePassword = true;
            return;
        }
        tbImportUser.Enabled = false;
        tbImportPassword.Enabled = false;
        lblImportUser.Enabled = false;
        lblImportPassword.Enabled = false;
        UsePassword = false;
    }

    /// <summary>
    /// Checking enables the prefix and key inputs and the custom-output checkbox. Unchecking
    /// disables the whole dependent chain and clears cbUseCustomOutput and cbImportUseCredentials;
    /// each of those runs its own handler if its value changes.
    /// </summary>
    void cbUseKeyFile_CheckedChanged(object sender, EventArgs e)
    {
        if ((sender as CheckBox).Checked)
        {
            tbPrefix.Enabled = true;
            tbKey.Enabled = true;
            lblPrefix.Enabled = true;
            lblKey.Enabled = true;
            cbUseCustomOutput.Enabled = true;
            UseKeyFile = true;
            return;
        }
        tbPrefix.Enabled = false;
        tbKey.Enabled = false;
        tbImportUser.Enabled = false;
        tbImportPassword.Enabled = false;
        lblPrefix.Enabled = false;
        lblKey.Enabled = false;
        lblImportUser.Enabled = false;
        lblImportPassword.Enabled = false;
        cbUseCustomOutput.Enabled = false;
        cbUseCustomOutput.Checked = false;
        cbImportUseCredentials.Checked = false;
        btnImportOutputBrowse.Enabled = false;
        cbImportUseCredentials.Enabled = false;
        UseKeyFile = false;
        tbImportUser.Enabled = false;
        tbImportPassword.Enabled = false;
        lblImportUser.Enabled = false;
        lblImportPassword.Enabled = false;
        btnImportOutputBrowse.Enabled = false;
        cbImportUseCredentials.Enabled = false;
    }

    /// <summary>
    /// Gates the custom output path, its browse button and the credentials checkbox. Unchecking
    /// also clears and disables the credential inputs.
    /// </summary>
    void cbUseCustomOutput_CheckedChanged(object sender, EventArgs e)
    {
        if ((sender as CheckBox).Checked)
        {
            btnImportOutputBrowse.Enabled = true;
            cbImportUseCredentials.Enabled = true;
            tbImportOutputPath.Enabled = true;
            return;
        }
        btnImportOutputBrowse.Enabled = false;
        cbImportUseCredentials.Enabled = false;
        lblImportUser.Enabled = false;
        lblImportPassword.Enabled = false;
        tbImportUser.Enabled = false;
        tbImportPassword.Enabled = false;
        cbImportUseCredentials.Checked = false;
        tbImportOutputPath.Enabled = false;
    }

    void cbExtra_CheckedChanged(object sender, EventArgs e)
    {
        ExtraEnabled = cbExtra.Checked;
    }

    /// <summary>
    /// Worker-thread body. On failure only the message is shown, and RefreshState is skipped, so
    /// the last state applied is Busy.
    /// </summary>
    private void ShrinkServerDatabase()
    {
        try
        {
            SetState(UiState.Busy);
            helperP.ShrinkDatabase();
            RefreshState();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void RepairServerDatabase()
    {
        try
        {
            SetState(UiState.Busy);
            helperP.RepairDatabase();
            RefreshState();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void ReindexServerDatabase()
    {
        try
        {
            SetState(UiState.Busy);
            helperP.ReindexDatabase();
            RefreshState();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Wraps RefreshPanel so a failure during a manual check becomes a message box.
    /// </summary>
    private void RefreshPanelSafely()
    {
        try
        {
            RefreshPanel();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    /// <summary>
    /// Unlike the other Compact workers, this refreshes in finally, so the panel is rechecked even
    /// after a failed compact. An exception from that refresh is not caught here.
    /// </summary>
    private void CompactCeDatabase()
    {
        try
        {
            ApplyStateOnUi(UiState.Busy);
            helperP.CompactDatabase();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
        finally
        {
            RefreshPanel();
        }
    }

    private void ShrinkCeDatabase()
    {
        try
        {
            ApplyStateOnUi(UiState.Busy);
            helperP.ShrinkDatabase();
            RefreshPanel();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void VerifyCeDatabase()
    {
        try
        {
            ApplyStateOnUi(UiState.Busy);
            helperP.VerifyDatabase();
            RefreshPanel();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }

    private void RepairCeDatabase()
    {
        try
        {
            ApplyStateOnUi(UiState.Busy);
            helperP.RepairDatabase();
            RefreshPanel();
        }
        catch (Exception ex)
        {
            ShowMessage(ex.Message);
        }
    }
}
