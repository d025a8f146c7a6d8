using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// The editor's actions: loading the component's config into the grids, saving it back (the file's XML, the
/// connection string rebuilt from its grid, then protected), Run (save, restart the service, say what else needs
/// a restart), export and import of the XML, and the message boxes.
/// </summary>
public sealed partial class ConfigEditorForm
{
    private const string ServiceName = "A2019_Service";

    private async Task LoadPagesAsync()
    {
        string path = currentSourceName;
        Configuration config = await Task.Run(() => OpenConfiguration(path));
        if (config != null)
        {
            LoadAppSettingsGrid(config);
            LoadFileSettingsGrid(config);
        }
        lastSelectedName = firstSourcePath;
        lastSelectedValue = footerText;
    }

    /// <summary>Each installed component's connection string, one keyword a row, in its tab's grid.</summary>
    private void LoadGridFromSettings()
    {
        if (checker.GetBotAgent().IsInstalled())
            LoadConnectionGrid(firstConfigPath, firstTabGrid);
        if (checker.GetDaemon().IsInstalled())
            LoadConnectionGrid(secondConfigPath, secondTabGrid);
    }

    private void LoadConnectionGrid(string path, DataGridView grid)
    {
        ConnectionStringSettings settings = OpenConfiguration(path)?.ConnectionStrings.ConnectionStrings[ResourceLookup.csv(-572536254)];
        grid.Rows.Clear();
        if (settings == null)
            return;
        DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = settings.ConnectionString };
        foreach (string key in builder.Keys)
            AddRow(grid, new KeyValuePair<string, object>(key, builder[key]));
    }

    private async Task SaveChangesAsync()
    {
        SaveCurrentTabXml();
        string path = currentSourceName;
        string xml = configXml;
        string label = currentTableGrid == firstTabGrid ? firstSourceLabel : secondSourceLabel;
        string connectionString = BuildConnectionString(currentTableGrid, label, ReadTimeoutSettings());
        await Task.Run(() => CopyXmlSection(path, xml));
        Configuration config = OpenConfiguration(path);
        ConnectionStringSettings settings = config?.ConnectionStrings.ConnectionStrings[ResourceLookup.csv(-572536254)];
        if (settings != null)
        {
            settings.ConnectionString = connectionString;
            config.Save();
            ProtectConnectionStrings(config);
        }
        lastSelectedName = firstSourcePath;
        lastSelectedValue = footerText;
    }

    private async Task RunAsync()
    {
        if (!CanProceed())
            return;
        Cursor = Cursors.WaitCursor;
        await SaveChangesAsync();
        bool? started = null;
        if (serviceInstalled)
            await Task.Run(() => RestartService(ServiceName, ref started));
        firstStateFlag = started;
        StringBuilder summary = new StringBuilder();
        BuildSummaryText(new List<(string, bool, bool)> { (ResolveStatusText(ServiceName), started != true, false) }, summary);
        Cursor = Cursors.Default;
        MessageBox.Show(this, summary.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private async Task ExportAsync()
    {
        SaveCurrentTabXml();
        if (exportFileDialog.ShowDialog(this) != DialogResult.OK)
            return;
        string file = exportFileDialog.FileName;
        string xml = configXml;
        await Task.Run(() => File.WriteAllText(file, xml, Encoding.UTF8));
    }

    private async Task ImportAsync()
    {
        if (importFileDialog.ShowDialog(this) != DialogResult.OK)
            return;
        string file = importFileDialog.FileName;
        configXml = await Task.Run(() => File.ReadAllText(file));
        Configuration config = OpenConfiguration(file);
        if (config != null)
        {
            LoadAppSettingsGrid(config);
            LoadFileSettingsGrid(config);
        }
    }

    /// <summary>Removes the &lt;add key=".."&gt; child that AppendXmlEntry wrote for this key.</summary>
    private static void RemoveXmlChildByAttribute(XmlNode parent, string key)
    {
        XmlNode child = parent?.ChildNodes.Cast<XmlNode>().FirstOrDefault(node => node.Attributes?["key"]?.Value == key);
        if (child != null)
            parent.RemoveChild(child);
    }

    private static void ShowErrorMessage(string text)
    {
        MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private static void ShowWarning(string text, IWin32Window owner)
    {
        MessageBox.Show(owner, text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private static DialogResult AskYesNoQuestion(string text)
    {
        return MessageBox.Show(text, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    }

    private static DialogResult AskYesNoWarning(string text)
    {
        return MessageBox.Show(text, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
    }
}
