/*
 * Edits the configuration of two installable components, reached through GetBotAgent and
 * GetDaemon, in a Windows Forms dialog. The constructor hides tabs and groups according to what is
 * installed and to the caller's access. It then binds the shared grid fields and activeLookup to
 * one component's controls, so the same button handlers serve whichever component is active. Add,
 * update and delete handlers first change a grid through dialog helpers, then mirror the change
 * into configXml, an in-memory XML string that each edit reparses and rewrites. Other helpers
 * compare settings across both grids, merge a DeploymentConfig section into a file, and build a
 * SQL connection string from grid rows.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Threading.Tasks;


public sealed partial class ConfigEditorForm : Form
{
    /// <summary>
    /// Context that the constructor queries for access rights and for each component's install
    /// state, config path and config XML; later methods query it again to pick names and texts.
    /// </summary>
    private readonly SetupContext checker;
    /// <summary>
    /// Config XML text of the active component. AppendXmlRow, UpdateXmlRow and DeleteXmlRow each
    /// parse it, change it and store the result back here; none of them writes it to disk.
    /// </summary>
    private string configXml;
    /// <summary>
    /// appSettingsGrid, currentDetailGrid and currentTableGrid are aliases that the constructor
    /// points at one component's designer grids, so the handlers edit whichever component is
    /// active.
    /// </summary>
    private DataGridView appSettingsGrid;
    private DataGridView currentDetailGrid;
    private DataGridView currentTableGrid;
    private readonly string firstConfigPath;
    private readonly string secondConfigPath;
    private string currentSourceName;
    private string firstSourceLabel;
    private string secondSourceLabel;
    /// <summary>
    /// Holds the task started by HandleRunClick; the handler stores it without awaiting it.
    /// </summary>
    private Task pendingTask;
    private bool? cachedResult;
    private bool isDirty;
    private bool? firstSourceStatus;
    private bool? secondSourceStatus;
    private string lastSelectedName;
    private string lastSelectedValue;
    private Dictionary<string, string> firstSourceSettings;
    private Dictionary<string, string> secondSourceSettings;
    private Dictionary<string, string> firstPresets;
    private Dictionary<string, string> secondPresets;
    private Dictionary<string, ServerProfile> entriesByKey;
    /// <summary>
    /// Points at firstPresets or secondPresets, chosen in the constructor; it is the same
    /// dictionary object, not a copy, and the primary update and delete handlers pass it on as
    /// their parameter table.
    /// </summary>
    private Dictionary<string, string> activeLookup;
    /// <summary>
    /// Keys in this dictionary are protected: HandleValidateAndRemoveClick refuses to delete a row
    /// whose first cell matches one of them.
    /// </summary>
    private Dictionary<string, string> existingEntries;
    /// <summary>
    /// Read once from the context's access object; false removes the detail tab.
    /// </summary>
    private readonly bool hasFullAccess;
    /// <summary>
    /// True when the machine's service list holds a service with the exact name checked in the
    /// constructor.
    /// </summary>
    private readonly bool serviceInstalled;
    private bool? firstStateFlag;
    private bool? secondStateFlag;
    /// <summary>
    /// Holds the XML text returned by the bot agent's ReadConfigXml, not a file path; footerText
    /// holds the daemon's XML text the same way.
    /// </summary>
    private string firstSourcePath;
    private string footerText;
    private System.ComponentModel.IContainer components;
    private DataGridView extraGrid;
    private DataGridViewTextBoxColumn extraKeyColumn;
    private DataGridViewTextBoxColumn extraValueColumn;
    private GroupBox primaryGroup;
    private Button primaryAddButton;
    private Button primaryEditButton;
    private Button primaryDeleteButton;
    private Button primaryRefreshButton;
    private TabPage primaryTab;
    private PictureBox logoPicture;
    private SaveFileDialog exportFileDialog;
    private Button exportButton;
    private Button runButton;
    private Button serviceButton;
    private TabPage secondaryTab;
    private GroupBox secondaryGroup;
    private Button secondaryAddButton;
    private Button secondaryEditButton;
    private Button secondaryDeleteButton;
    private DataGridView secondTabGrid;
    private DataGridViewTextBoxColumn secondaryKeyColumn;
    private DataGridViewTextBoxColumn secondaryValueColumn;
    private GroupBox detailGroup;
    private DataGridView detailGrid;
    private Button detailAddButton;
    private Button detailEditButton;
    private Button detailDeleteButton;
    private TabPage detailTab;
    private GroupBox mappingGroup;
    private Button mappingAddButton;
    private Button mappingEditButton;
    private Button mappingDeleteButton;
    private DataGridView firstTabGrid;
    private DataGridViewTextBoxColumn mappingKeyColumn;
    private DataGridViewTextBoxColumn mappingValueColumn;
    private GroupBox rulesGroup;
    private DataGridView rulesGrid;
    private DataGridViewTextBoxColumn rulesKeyColumn;
    private DataGridViewTextBoxColumn rulesValueColumn;
    private Button rulesAddButton;
    private Button rulesEditButton;
    private Button rulesDeleteButton;
    private TabControl configTabs;
    private ToolStrip mainToolStrip;
    private ToolStripDropDownButton fileMenuButton;
    private ToolStripMenuItem openMenuItem;
    private ToolStripDropDownButton toolsMenuButton;
    private ToolStripDropDownButton helpMenuButton;
    private ToolStripMenuItem saveMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private OpenFileDialog importFileDialog;
    private ToolStripMenuItem aboutMenuItem;
    private Button closeButton;
    private Button cancelButton;
    private DataGridViewTextBoxColumn tableKeyColumn;
    private DataGridViewTextBoxColumn tableValueColumn;
    private GroupBox tableGroup;
    private Button tableRefreshButton;
    private DataGridView tableGrid;
    private DataGridViewTextBoxColumn tableNameColumn;
    private DataGridViewTextBoxColumn tableTypeColumn;
    private Button connectButton;
    private Button testButton;
    private Button disconnectButton;
    private GroupBox connectionGroup;
    private Button connectionBrowseButton;
    private DataGridView connectionGrid;
    private DataGridViewTextBoxColumn connectionKeyColumn;
    private DataGridViewTextBoxColumn connectionValueColumn;
    private Button connectionSaveButton;
    private Button connectionLoadButton;
    private Button connectionResetButton;
    private Dictionary<string, string> connectionLabels = new Dictionary<string, string>();
    /// <summary>
    /// firstConfigName through secondSectionName are overwritten on every call to SourcesMatchByKey
    /// and SourcesMatchByAlias and keep the lowercased values last compared.
    /// </summary>
    private string firstConfigName = string.Empty;
    private string secondConfigName = string.Empty;
    private string firstSectionName = string.Empty;
    private string secondSectionName = string.Empty;
    private string pendingChanges = string.Empty;

    public ConfigEditorForm(SetupContext context, bool value)
    {
        // Any exception during setup is shown in a message box and swallowed, so the form is still
        // created; fields assigned after the failing step keep their default values, for example
        // null for configXml.
        try
        {
            checker = context;
            hasFullAccess = context.GetAccess().HasFullAccess();
            InitializeComponent();
            // When value is false the table and connection groups are hidden and the window loses
            // 100 pixels of height; each grid and group listed below then grows by 35 or moves
            // down by 35 to fill that space.
            if (!value)
            {
                tableGroup.Visible = false;
                connectionGroup.Visible = false;
                ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - 100);
                mappingGroup.Size = new System.Drawing.Size(mappingGroup.Size.Width, mappingGroup.Size.Height + 35);
                firstTabGrid.Size = new System.Drawing.Size(firstTabGrid.Size.Width, firstTabGrid.Size.Height + 35);
                rulesGroup.Location = new System.Drawing.Point(rulesGroup.Location.X, rulesGroup.Location.Y + 35);
                rulesGroup.Size = new System.Drawing.Size(rulesGroup.Size.Width, rulesGroup.Size.Height + 35);
                rulesGrid.Size = new System.Drawing.Size(rulesGrid.Size.Width, rulesGrid.Size.Height + 35);
                cancelButton.Location = new System.Drawing.Point(cancelButton.Location.X, cancelButton.Location.Y + 35);
                secondaryGroup.Size = new System.Drawing.Size(secondaryGroup.Size.Width, secondaryGroup.Size.Height + 35);
                secondTabGrid.Size = new System.Drawing.Size(secondTabGrid.Size.Width, secondTabGrid.Size.Height + 35);
                detailGroup.Location = new System.Drawing.Point(detailGroup.Location.X, detailGroup.Location.Y + 35);
                detailGroup.Size = new System.Drawing.Size(detailGroup.Size.Width, detailGroup.Size.Height + 35);
                detailGrid.Size = new System.Drawing.Size(detailGrid.Size.Width, detailGrid.Size.Height + 35);
                closeButton.Location = new System.Drawing.Point(closeButton.Location.X, closeButton.Location.Y + 35);
                primaryGroup.Size = new System.Drawing.Size(primaryGroup.Size.Width, primaryGroup.Size.Height + 35);
                extraGrid.Size = new System.Drawing.Size(extraGrid.Size.Width, extraGrid.Size.Height + 35);
                primaryAddButton.Location = new System.Drawing.Point(primaryAddButton.Location.X, primaryAddButton.Location.Y + 35);
            }

            // Each check removes its own page (first component, second component, Advanced), so an
            // earlier removal does not change which page a later one removes.
            if (!checker.GetBotAgent().IsInstalled())
            {
                configTabs.TabPages.Remove(primaryTab);
            }

            if (!checker.GetDaemon().IsInstalled())
            {
                configTabs.TabPages.Remove(secondaryTab);
            }

            if (!hasFullAccess)
            {
                configTabs.TabPages.Remove(detailTab);
            }
            // The two ConfigPath fields receive paths, while firstSourcePath and footerText
            // receive XML text.
            firstConfigPath = context.GetBotAgent().GetConfigPath();
            secondConfigPath = context.GetDaemon().GetConfigPath();
            firstSourcePath = context.GetBotAgent().ReadConfigXml();
            footerText = context.GetDaemon().ReadConfigXml();

            // The service name is compared with ==, so the match is exact and case-sensitive.
            serviceInstalled = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == "A2019_Service") != null;

            // With only the daemon installed and no full access, the service button is hidden and
            // the run button moves to a fixed position in its place; with only the bot agent
            // installed and no full access, the button is relabelled. Every other combination
            // leaves both buttons as designed.
            if (checker.GetDaemon().IsInstalled() && !checker.GetBotAgent().IsInstalled() && !checker.GetAccess().HasFullAccess())
            {
                serviceButton.Visible = false;
                runButton.Location = new System.Drawing.Point(468, 500);
            }
            else if (checker.GetBotAgent().IsInstalled() && !checker.GetDaemon().IsInstalled() && !checker.GetAccess().HasFullAccess())
            {
                serviceButton.Text = "Up&date App.config";
            }

            InitializeDefaults();
            // The bot agent becomes the active component whenever it is installed; otherwise the
            // daemon does, even when it is not installed either. Its XML, path, three grids and
            // preset dictionary become the shared fields that later handlers use.
            if (checker.GetBotAgent().IsInstalled())
            {
                configXml = context.GetBotAgent().ReadConfigXml();
                currentSourceName = firstConfigPath;
                appSettingsGrid = rulesGrid;
                currentDetailGrid = tableGrid;
                currentTableGrid = firstTabGrid;
                activeLookup = firstPresets;
            }
            else
            {
                configXml = context.GetDaemon().ReadConfigXml();
                currentSourceName = secondConfigPath;
                appSettingsGrid = detailGrid;
                currentDetailGrid = connectionGrid;
                currentTableGrid = secondTabGrid;
                activeLookup = secondPresets;
            }
            // LoadPagesAsync is started without being awaited, and LoadGridFromSettings runs
            // straight after it on the same thread.
            LoadPagesAsync();
            LoadGridFromSettings();

        }
        catch (Exception exception)
        {
            ShowErrorMessage("CallerWindow() - Error: " + exception.Message);
        }
    }

    /// <summary>
    /// Sentinel meaning no timeout entry is wanted: ReadTimeoutSettings returns it and
    /// BuildConnectionString skips it, so the -1 never reaches a connection string.
    /// </summary>
    private static KeyValuePair<string, int> EmptyTimeout = new KeyValuePair<string, int>("Highlight Box", -1);

    /// <summary>
    /// Starts SaveChangesAsync without awaiting it.
    /// </summary>
    private void HandleLoadPagesClick(object sender, EventArgs e)
    {
        SaveChangesAsync();
    }

    /// <summary>
    /// Each tuple holds a name, whether its executable needs a restart and whether its project
    /// needs one. When every entry needs an executable restart, one core-processes line is written;
    /// when every entry needs a project restart, one looked-up line is written. An empty list
    /// satisfies the first All check, so it also yields the core-processes line.
    /// </summary>
    private static void BuildSummaryText(List<(string, bool, bool)> list, StringBuilder stringBuilder)
    {
        if (list.All(item => item.Item2))
        {
            stringBuilder.AppendLine("Need to restart core processes");
            return;
        }
        else if (list.All(item => item.Item3))
        {
            stringBuilder.AppendLine(ResourceLookup.csv(-572538512));
            return;
        }

        // Otherwise the names are grouped. Example: [("A", true, false), ("B", false, true)]
        // appends "Need to restart executables: A; ", then a space, then "Need to restart
        // projects: B;".
        List<string> excutableNames = list.Where(item => item.Item2).Select(item => item.Item1).ToList();
        List<string> projectNames = list.Where(item => item.Item3).Select(item => item.Item1).ToList();
        if (excutableNames.Count > 0)
        {
            stringBuilder.Append("Need to restart executables: " + string.Join(", ", excutableNames) + "; ");
        }
        // The space is added whenever the builder is non-empty, which includes text the caller
        // wrote before this call even when no executable list was appended.
        if (stringBuilder.Length > 0)
        {
            stringBuilder.Append(' ');
        }
        if (projectNames.Count > 0)
        {
            stringBuilder.Append("Need to restart projects: " + string.Join(", ", projectNames) + ";");
        }

    }

    /// <summary>
    /// Starts ExportAsync without awaiting it.
    /// </summary>
    private void HandleSaveChangesClick(object sender, EventArgs e)
    {
        ExportAsync();
    }

    /// <summary>
    /// Picks a name from the install state: both components give a looked-up string, only the bot
    /// agent gives a fixed name, and only the daemon gives "Daemon". With neither installed, the
    /// argument comes back unchanged.
    /// </summary>
    private String ResolveStatusText(String item)
    {
        if (checker.GetBotAgent().IsInstalled())

        {
            if (checker.GetDaemon().IsInstalled())
            {
                item = ResourceLookup.csv(-572538512);

            }
            else if (!checker.GetDaemon().IsInstalled())
            {
                item = "SeleniumBusinessLayer";
            }
        }
        else
        {
            if (checker.GetDaemon().IsInstalled())
            {
                item = "Daemon";
            }
        }
        return item;
    }

    /// <summary>
    /// Starts ImportAsync without awaiting it.
    /// </summary>
    private void HandleExportClick(object sender, EventArgs e)
    {
        ImportAsync();
    }

    /// <summary>
    /// Errors from the edit helper are shown in a message box and not rethrown.
    /// </summary>
    private void HandleRemoveSelectedClick(object sender, EventArgs e)
    {
        try
        {
            EditSetting(currentTableGrid);
        }
        catch (Exception exceptionObject)
        {
            ShowErrorMessage("btnAdd_Click() - Error: " + exceptionObject.Message);
        }
    }

    private void HandleAddEntryClick(object sender, EventArgs e)
    {
        try
        {
            EditRowWithOptions(currentTableGrid, existingEntries);
        }
        catch (Exception exceptionObject)
        {
            ShowErrorMessage("btnUpdateParameter_Click() - Error: " + exceptionObject.Message);
        }
    }

    /// <summary>
    /// Needs a selected row in currentTableGrid; with none, SelectedRows[0] throws and the catch
    /// reports it.
    /// </summary>
    private void HandleValidateAndRemoveClick(object sender, EventArgs e)
    {
        try
        {
            foreach (KeyValuePair<string, string> keyPair in existingEntries)
            {
                // Both sides are trimmed and lowercased, so " Id " matches "id"; a match stops the
                // delete before any prompt is shown.
                if (keyPair.Key.ToLowerInvariant().Trim() == currentTableGrid.SelectedRows[0].Cells[0].Value.ToString().ToLowerInvariant().Trim())
                {
                    ShowWarning("You cannot delete a Required Parameter", this);
                    return;
                }
            }

            if (AskYesNoQuestion("Are you Sure?") == DialogResult.Yes)
            {

                DataGridViewSelectedRowCollection selectedRows = currentTableGrid.SelectedRows;
                RemoveRow(currentTableGrid, selectedRows[0].Index);
            }
            // MergePendingEntries runs whether the user answered yes or no, but not when a
            // required key blocked the delete.
            MergePendingEntries();
        }
        catch (Exception exceptionObject)
        {
            ShowErrorMessage("btnDelete_Click() - Error: " + exceptionObject.Message);
        }
    }

    /// <summary>
    /// The primary grid writes into the first "Destination" element and the detail grid into the
    /// first "Parameter" element.
    /// </summary>
    private void HandleSyncPrimaryClick(object sender, EventArgs e)
    {
        AppendXmlRow(appSettingsGrid, "Destination", "destinations");
    }

    private void HandleSyncSecondaryClick(object sender, EventArgs e)
    {
        AppendXmlRow(currentDetailGrid, "Parameter", "parameters");
    }

    /// <summary>
    /// Comparing the row count before and after AddSetting tells whether a row was really added; if
    /// it was not, configXml is left untouched. The new row is taken to be the last one, and its
    /// two cells become the key and value of an add element.
    /// </summary>
    private void AppendXmlRow(DataGridView dataGridView, string xmlNodeName, string parameterName)
    {
        try
        {
            int intialRowCount = dataGridView.Rows.Count;
            AddSetting(dataGridView);
            int updatedRowCount = dataGridView.Rows.Count;
            if (intialRowCount != updatedRowCount)
            {
                XmlDocument xmlDocument = LoadXmlDocument(configXml);
                // The "//" XPath takes the first element with that name anywhere in the document.
                // When none exists, an empty one is appended as the root's last child and selected
                // again, so the entry always gets a parent.
                XmlNode xmlNode = xmlDocument.SelectSingleNode("//" + xmlNodeName);
                if (xmlNode == null)
                {
                    XmlNode xmlNodeLast = xmlDocument.DocumentElement.LastChild;
                    XmlElement element = xmlDocument.CreateElement(xmlNodeName);
                    xmlDocument.DocumentElement.InsertAfter(element, xmlNodeLast);
                    xmlNode = xmlDocument.SelectSingleNode("//" + xmlNodeName);
                }
                AppendXmlEntry(xmlDocument, dataGridView[0, updatedRowCount - 1].Value.ToString(), dataGridView[1, updatedRowCount - 1].Value.ToString(), xmlNode);
                // Only the in-memory string changes here.
                configXml = xmlDocument.InnerXml;
            }
        }
        catch (Exception exc)
        {
            ShowErrorMessage("Failed to add row to " + parameterName + ". Error: " + exc.Message);
        }
    }

    private void HandleUpdatePrimaryClick(object sender, EventArgs e)
    {
        UpdateXmlRow(appSettingsGrid, "Destination", "destinations", activeLookup);
    }

    private void HandleUpdateSecondaryClick(object sender, EventArgs e)
    {
        UpdateXmlRow(currentDetailGrid, "Parameter", "parameters", null);
    }

    /// <summary>
    /// Both cells of the selected row are captured before and after EditRow, and the XML changes
    /// only when the key or the value differs. A change removes the entry under its previous key
    /// and appends the new pair, so the edited entry moves to the end of its container. Example:
    /// editing (Port, 80) to (Port, 8080) removes Port and appends add key="Port" value="8080".
    /// </summary>
    private void UpdateXmlRow(DataGridView dataGridView, string xmlNodeName, string parameterName, Dictionary<string, string> parameterTable)
    {
        try
        {
            string dataGridColumn0 = dataGridView.SelectedRows[0].Cells[0].Value.ToString();
            string dataGridColumn1 = dataGridView.SelectedRows[0].Cells[1].Value.ToString();

            EditRow(dataGridView, parameterTable);

            string newDataGridColumn0 = dataGridView.SelectedRows[0].Cells[0].Value.ToString();
            string newDataGridColumn1 = dataGridView.SelectedRows[0].Cells[1].Value.ToString();

            if (dataGridColumn0 != newDataGridColumn0 || dataGridColumn1 != newDataGridColumn1)
            {
                XmlDocument xmlDocument = LoadXmlDocument(configXml);
                XmlNode xmlNode = xmlDocument.SelectSingleNode("//" + xmlNodeName);
                RemoveXmlChildByAttribute(xmlNode, dataGridColumn0);
                AppendXmlEntry(xmlDocument, newDataGridColumn0, newDataGridColumn1, xmlNode);
                configXml = xmlDocument.InnerXml;
            }
        }
        catch (Exception exc)
        {
            ShowErrorMessage("Failed to update " + parameterName + ". Error: " + exc.Message);
        }
    }

    private void HandleDeletePrimaryClick(object sender, EventArgs e)
    {
        DeleteXmlRow(appSettingsGrid, "Destination", "destinations", activeLookup);
    }

    private void HandleDeleteSecondaryClick(object sender, EventArgs e)
    {
        DeleteXmlRow(currentDetailGrid, "Parameter", "parameters", null);
    }

    /// <summary>
    /// Keys in parameterTable are protected: a selected key equal to one of them after trimming,
    /// ignoring case, is refused with a warning. The secondary handler passes null, so any
    /// parameter row can be deleted. After confirmation the grid row goes first, then the XML entry
    /// keyed by that row's first cell.
    /// </summary>
    private void DeleteXmlRow(DataGridView dataGridView, string xmlNodeName, string parameterName, Dictionary<string, string> parameterTable)
    {
        try
        {
            if (parameterTable != null)
            {
                foreach (KeyValuePair<string, string> keyPair in parameterTable)
                {
                    if (string.Equals(keyPair.Key.Trim(), dataGridView.SelectedRows[0].Cells[0].Value.ToString().Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        ShowWarning("You cannot delete a Required " + parameterName + ResourceLookup.csv(-572538314), this);
                        return;
                    }
                }
            }

            if (AskYesNoWarning("Are you Sure?") == DialogResult.Yes)
            {

                DataGridViewSelectedRowCollection dataGridViewSelectedRowCollection = dataGridView.SelectedRows;
                RemoveRow(dataGridView, dataGridViewSelectedRowCollection[0].Index);
                XmlDocument xmlDocument = LoadXmlDocument(configXml);
                // The key is read from the selection collection that was captured before RemoveRow
                // ran.
                RemoveXmlChildByAttribute(xmlDocument.SelectSingleNode("//" + xmlNodeName), dataGridViewSelectedRowCollection[0].Cells[0].Value.ToString());
                configXml = xmlDocument.InnerXml;
            }
        }
        catch (Exception exceptionObject)
        {
            ShowErrorMessage(ResourceLookup.csv(-572538306) + parameterName + ". Error: " + exceptionObject.Message);
        }
    }

    private void HandleRunClick(object sender, EventArgs e)
    {
        pendingTask = RunAsync();
    }

    /// <summary>
    /// Finds the row keyed "isopen" (in any case) in each component's grid and compares the two
    /// values in lowercase; when a key appears more than once, the last row wins. If neither grid
    /// has the key, both values stay empty and the result is true. A null cell throws, which is
    /// reported and yields false.
    /// </summary>
    private bool SourcesMatchByKey()
    {

        bool result = false;

        try
        {
            firstConfigName = string.Empty;
            secondConfigName = string.Empty;

            foreach (DataGridViewRow firstRow in firstTabGrid.Rows)
            {

                if (firstRow.Cells[0].Value.ToString().ToLowerInvariant().Equals("isopen"))
                {
                    firstConfigName = firstRow.Cells[1].Value.ToString().ToLowerInvariant();
                }
            }

            foreach (DataGridViewRow secondRow in secondTabGrid.Rows)
            {

                if (secondRow.Cells[0].Value.ToString().ToLowerInvariant().Equals("isopen"))
                {
                    secondConfigName = secondRow.Cells[1].Value.ToString().ToLowerInvariant();
                }
            }

            if (firstConfigName == secondConfigName)
            {

                result = true;
            }
        }
        catch (Exception exc)
        {
            ShowErrorMessage("Troubleshooting_Checkboxes() - Error: " + exc.Message);
        }
        return result;
    }

    /// <summary>
    /// Same comparison as SourcesMatchByKey for the "ros_idle_time" key. Values are not trimmed, so
    /// "300" and "300 " differ and the result is false.
    /// </summary>
    private bool SourcesMatchByAlias()
    {

        bool result = false;

        try
        {
            firstSectionName = string.Empty;
            secondSectionName = string.Empty;

            foreach (DataGridViewRow firstRow in firstTabGrid.Rows)
            {

                if (firstRow.Cells[0].Value.ToString().ToLowerInvariant().Equals("ros_idle_time"))
                {
                    firstSectionName = firstRow.Cells[1].Value.ToString().ToLowerInvariant();
                }
            }

            foreach (DataGridViewRow secondRow in secondTabGrid.Rows)
            {

                if (secondRow.Cells[0].Value.ToString().ToLowerInvariant().Equals("ros_idle_time"))
                {
                    secondSectionName = secondRow.Cells[1].Value.ToString().ToLowerInvariant();
                }
            }

            if (firstSectionName == secondSectionName)
            {

                result = true;
            }

        }
        catch (Exception exc)
        {
            ShowErrorMessage("Ros_Idle_time_CheckUpdate() - Error: " + exc.Message);
        }
        return result;
    }


    /// <summary>
    /// Merges the file's /configuration/DeploymentConfig section into the template and writes the
    /// template back over the file. The template section's children are replaced by the file's, and
    /// each file attribute is set on the template section, replacing one of the same name while
    /// keeping the template's other attributes.
    /// </summary>
    private void CopyXmlSection(string filePath, string templateXml)
    {

        try
        {
            string fileText = File.ReadAllText(filePath);

            XmlNode fileSection = LoadXmlDocument(fileText).SelectSingleNode("/configuration/DeploymentConfig");
            XmlDocument document = LoadXmlDocument(templateXml);
            XmlNode documentSection = document.SelectSingleNode("/configuration/DeploymentConfig");

            if (documentSection != null && fileSection != null)
            {
                documentSection.InnerXml = fileSection.InnerXml;
            }

            if (fileSection?.Attributes != null)
            {
                foreach (XmlAttribute attribute in fileSection.Attributes)
                {

                    XmlAttribute copy = document.CreateAttribute(attribute.Name);

                    copy.Value = attribute.Value;

                    documentSection?.Attributes?.SetNamedItem(copy);
                }
            }

            // The file is rewritten even when either section is missing: without it in the file,
            // the file becomes the plain template; without it in the template, the file's section
            // is lost. The whole file is replaced and written as UTF-8.
            using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                document.Save(writer);
            }
        }
        catch (Exception exc)
        {
            ShowErrorMessage("AddAttributesForRouter() - Error: " + exc.Message);
        }
    }

    /// <summary>
    /// Each grid row becomes a connection-string keyword and value, except that a row whose
    /// lowercased key equals one looked-up name gets substituteValue instead of its own cell. If
    /// the builder rejects a keyword, the error is shown and the string built from the earlier rows
    /// is returned.
    /// </summary>
    private string BuildConnectionString(DataGridView dataGridView, string substituteValue, KeyValuePair<string, int>? timeout)
    {
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
        try
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                string key = row.Cells[0].Value.ToString();
                string value = row.Cells[1].Value.ToString();
                builder.Add(key, key.ToLowerInvariant().Equals(ResourceLookup.csv(-572537581)) ? substituteValue : value);
            }

            // The timeout is used only when it has a value, is not the default pair (null key, 0)
            // and is not EmptyTimeout. It goes into the builder before the grid, so a keyword the
            // builder rejects never becomes a grid row. Example: ("User Idle Time", 300) passes
            // all three checks.
            if (timeout.HasValue && !timeout.Equals(default(KeyValuePair<string, int>)) && !timeout.Value.Equals(EmptyTimeout))
            {
                builder.Add(timeout.Value.Key, timeout.Value.Value);
                AddRow(dataGridView, new KeyValuePair<string, object>(timeout.Value.Key, timeout.Value.Value));
            }
        }
        catch (Exception exc)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537596) + exc.Message);
        }
        return builder.ConnectionString;
    }

    /// <summary>
    /// Builds an element shaped like &lt;add key="name" value="value" /&gt;. With a null parent the
    /// element is built, attached nowhere, and no error is shown.
    /// </summary>
    private static void AppendXmlEntry(XmlDocument document, string name, string value, XmlNode parent)
    {

        try
        {
            XmlElement element = document.CreateElement("add");
            XmlAttribute keyAttribute = document.CreateAttribute("key");
            keyAttribute.Value = name;
            XmlAttribute valueAttribute = document.CreateAttribute("value");
            valueAttribute.Value = value;
            element.Attributes.Append(keyAttribute);
            element.Attributes.Append(valueAttribute);
            parent?.AppendChild(element);
        }
        catch (Exception exc)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537671) + exc.Message);
        }


    }

    /// <summary>
    /// Reads two idle-time rows from the first component's grid, matched by lowercased key, and
    /// decides whether to offer a timeout entry. minimumTimeForIdle is parsed into maxTime and
    /// maximumTimeForIdle into minTime, and the checks below use these variables as named.
    /// </summary>
    private KeyValuePair<string, int> ReadTimeoutSettings()
    {
        string maximumTimeForIdle = this.firstTabGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(x => x.Cells[0].Value.ToString().ToLowerInvariant() == ResourceLookup.ejb("ehw"))?.Cells[1].Value.ToString();
        string minimumTimeForIdle = this.firstTabGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(x => x.Cells[0].Value.ToString().ToLowerInvariant() == ResourceLookup.ejb("ehy"))?.Cells[1].Value.ToString();
        int maxTime = 0, minTime = 0;
        // EmptyTimeout comes back when both strings are missing or empty, or when both parse and
        // maximumTimeForIdle is larger. Example: minimum "100" and maximum "300" give maxTime 100
        // and minTime 300, so EmptyTimeout. Parsing runs only when both strings are present, and a
        // failed first parse skips the second.
        if ((string.IsNullOrEmpty(minimumTimeForIdle) && string.IsNullOrEmpty(maximumTimeForIdle)) || (!string.IsNullOrEmpty(minimumTimeForIdle) && !string.IsNullOrEmpty(maximumTimeForIdle)
            && int.TryParse(minimumTimeForIdle, out maxTime) && int.TryParse(maximumTimeForIdle, out minTime) && minTime > maxTime))
        {
            return EmptyTimeout;
        }
        // Example: minimum "300" and maximum "100" give maxTime 300 and minTime 100, so an error
        // is shown and the default pair returned. Minimum "200" with an unparsable maximum lands
        // here as well, since minTime stays 0.
        if (maxTime > minTime)
        {
            ShowErrorMessage(ResourceLookup.csv(-572537731));
            return new KeyValuePair<string, int>();
        }

        // Reached with equal values or with only a minimum, such as "100" alone; a parsable
        // minimum leads to PromptTimeoutValue(true), which offers 300.
        if (int.TryParse(minimumTimeForIdle, out int evaluatedIdleTime))
        {
            //Value exists
            return PromptTimeoutValue(true);
        }

        // Only the maximum is left to decide: an empty or unparsable one gives the default pair,
        // and a parsable one such as "300" gives PromptTimeoutValue(false), which offers 150.
        if (string.IsNullOrEmpty(maximumTimeForIdle) || !int.TryParse(maximumTimeForIdle, out evaluatedIdleTime))
        {
            //Value not exists
            return new KeyValuePair<string, int>();
        }
        return PromptTimeoutValue(false);
    }

    /// <summary>
    /// A yes answer returns ("User Idle Time", 300) when the flag is true and ("User Idle Time",
    /// 150) otherwise; a no answer returns the default pair, which BuildConnectionString ignores.
    /// </summary>
    private static KeyValuePair<string, int> PromptTimeoutValue(bool isMaximumTimeIdle)
    {
        if (AskYesNoWarning(isMaximumTimeIdle ? ResourceLookup.csv(-572536918) : ResourceLookup.csv(-572537805)) == DialogResult.Yes)
        {
            if (isMaximumTimeIdle)
            {
                return new KeyValuePair<string, int>("User Idle Time", 300);
            }
            return new KeyValuePair<string, int>("User Idle Time", 150);
        }
        return new KeyValuePair<string, int>();
    }
}
