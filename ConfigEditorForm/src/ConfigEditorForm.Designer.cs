using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The designer part, with the controls the form declares: a tool strip, three tabs (the first
/// component, the second component, and the full-access page), each with key/value grids and their add/edit/delete
/// buttons, and the Run/Export/Service/Close/Cancel buttons below. Tab names are the ones the code looks up.
/// </summary>
public sealed partial class ConfigEditorForm
{
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        mainToolStrip = new ToolStrip();
        fileMenuButton = new ToolStripDropDownButton("File");
        openMenuItem = new ToolStripMenuItem("&Import...");
        saveMenuItem = new ToolStripMenuItem("&Save");
        exitMenuItem = new ToolStripMenuItem("E&xit");
        toolsMenuButton = new ToolStripDropDownButton("Tools");
        helpMenuButton = new ToolStripDropDownButton("Help");
        aboutMenuItem = new ToolStripMenuItem("&About");
        configTabs = new TabControl();
        primaryTab = new TabPage();
        secondaryTab = new TabPage();
        detailTab = new TabPage();
        logoPicture = new PictureBox();
        exportFileDialog = new SaveFileDialog();
        importFileDialog = new OpenFileDialog();

        mainToolStrip.SuspendLayout();
        configTabs.SuspendLayout();
        SuspendLayout();

        fileMenuButton.DropDownItems.AddRange(new ToolStripItem[] { openMenuItem, saveMenuItem, exitMenuItem });
        helpMenuButton.DropDownItems.Add(aboutMenuItem);
        mainToolStrip.Items.AddRange(new ToolStripItem[] { fileMenuButton, toolsMenuButton, helpMenuButton });
        openMenuItem.Click += HandleExportClick;
        saveMenuItem.Click += HandleLoadPagesClick;
        exitMenuItem.Click += (sender, e) => Close();
        aboutMenuItem.Click += (sender, e) => MessageBox.Show(this, Text, "About");

        // The first component: its connection settings, its destinations and its parameters.
        primaryTab.Name = ResourceLookup.csv(-572531811);
        primaryTab.Text = ResourceLookup.csv(-572535688);
        mappingGroup = Group("Connection", 6, 6, 300);
        firstTabGrid = Grid(mappingGroup, mappingKeyColumn = Column("Key"), mappingValueColumn = Column("Value"));
        mappingAddButton = GroupButton(mappingGroup, "&Add", 0, HandleRemoveSelectedClick);
        mappingEditButton = GroupButton(mappingGroup, "&Edit", 1, HandleAddEntryClick);
        mappingDeleteButton = GroupButton(mappingGroup, "&Delete", 2, HandleValidateAndRemoveClick);
        rulesGroup = Group("Destinations", 312, 6, 150);
        rulesGrid = Grid(rulesGroup, rulesKeyColumn = Column("Key"), rulesValueColumn = Column("Value"));
        rulesAddButton = GroupButton(rulesGroup, "Add", 0, HandleSyncPrimaryClick);
        rulesEditButton = GroupButton(rulesGroup, "Edit", 1, HandleUpdatePrimaryClick);
        rulesDeleteButton = GroupButton(rulesGroup, "Delete", 2, HandleDeletePrimaryClick);
        tableGroup = Group("Parameters", 312, 160, 146);
        tableGrid = Grid(tableGroup, tableKeyColumn = Column("Key"), tableValueColumn = Column("Value"));
        connectButton = GroupButton(tableGroup, "Add", 0, HandleSyncSecondaryClick);
        testButton = GroupButton(tableGroup, "Edit", 1, HandleUpdateSecondaryClick);
        disconnectButton = GroupButton(tableGroup, "Delete", 2, HandleDeleteSecondaryClick);
        tableRefreshButton = GroupButton(tableGroup, "Reload", 3, (sender, e) => LoadGridFromSettings());
        primaryTab.Controls.AddRange(new Control[] { mappingGroup, rulesGroup, tableGroup });

        // The second component, laid out the same way.
        secondaryTab.Name = ResourceLookup.csv(-572531827);
        secondaryTab.Text = ResourceLookup.csv(-572535719);
        secondaryGroup = Group("Connection", 6, 6, 300);
        secondTabGrid = Grid(secondaryGroup, secondaryKeyColumn = Column("Key"), secondaryValueColumn = Column("Value"));
        secondaryAddButton = GroupButton(secondaryGroup, "&Add", 0, HandleRemoveSelectedClick);
        secondaryEditButton = GroupButton(secondaryGroup, "&Edit", 1, HandleAddEntryClick);
        secondaryDeleteButton = GroupButton(secondaryGroup, "&Delete", 2, HandleValidateAndRemoveClick);
        detailGroup = Group("Destinations", 312, 6, 150);
        detailGrid = Grid(detailGroup, tableNameColumn = Column("Key"), tableTypeColumn = Column("Value"));
        detailAddButton = GroupButton(detailGroup, "Add", 0, HandleSyncPrimaryClick);
        detailEditButton = GroupButton(detailGroup, "Edit", 1, HandleUpdatePrimaryClick);
        detailDeleteButton = GroupButton(detailGroup, "Delete", 2, HandleDeletePrimaryClick);
        connectionGroup = Group("Parameters", 312, 160, 146);
        connectionGrid = Grid(connectionGroup, connectionKeyColumn = Column("Key"), connectionValueColumn = Column("Value"));
        connectionSaveButton = GroupButton(connectionGroup, "Add", 0, HandleSyncSecondaryClick);
        connectionLoadButton = GroupButton(connectionGroup, "Edit", 1, HandleUpdateSecondaryClick);
        connectionResetButton = GroupButton(connectionGroup, "Delete", 2, HandleDeleteSecondaryClick);
        connectionBrowseButton = GroupButton(connectionGroup, "Reload", 3, (sender, e) => LoadGridFromSettings());
        secondaryTab.Controls.AddRange(new Control[] { secondaryGroup, detailGroup, connectionGroup });

        // The full-access page: the file's XML as it will be written, by key.
        detailTab.Text = "Advanced";
        primaryGroup = Group("Settings", 6, 6, 300);
        primaryGroup.Width = 606;
        extraGrid = Grid(primaryGroup, extraKeyColumn = Column("Key"), extraValueColumn = Column("Value"));
        extraGrid.Width = 500;
        primaryAddButton = GroupButton(primaryGroup, "&Add", 0, HandleRemoveSelectedClick);
        primaryEditButton = GroupButton(primaryGroup, "&Edit", 1, HandleAddEntryClick);
        primaryDeleteButton = GroupButton(primaryGroup, "&Delete", 2, HandleValidateAndRemoveClick);
        primaryRefreshButton = GroupButton(primaryGroup, "Reload", 3, (sender, e) => LoadGridFromSettings());
        foreach (Button button in new[] { primaryAddButton, primaryEditButton, primaryDeleteButton, primaryRefreshButton })
            button.Left = 516;
        detailTab.Controls.Add(primaryGroup);

        configTabs.TabPages.AddRange(new[] { primaryTab, secondaryTab, detailTab });
        configTabs.Location = new Point(6, 30);
        configTabs.Size = new Size(628, 420);

        logoPicture.Location = new Point(100, 455);
        logoPicture.Size = new Size(120, 40);
        logoPicture.SizeMode = PictureBoxSizeMode.Zoom;

        exportButton = BottomButton("E&xport...", 12, HandleSaveChangesClick);
        cancelButton = BottomButton("&Cancel", 294, (sender, e) => Close());
        runButton = BottomButton("&Run", 381, HandleRunClick);
        serviceButton = BottomButton("&Service", 468, HandleRunClick);
        closeButton = BottomButton("C&lose", 555, (sender, e) => Close());

        exportFileDialog.Filter = "Config files (*.config)|*.config|All files (*.*)|*.*";
        importFileDialog.Filter = exportFileDialog.Filter;

        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(640, 540);
        Controls.AddRange(new Control[] { mainToolStrip, configTabs, logoPicture, runButton, exportButton, serviceButton, closeButton, cancelButton });
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Configuration";
        FormClosing += ConfirmClose;

        mainToolStrip.ResumeLayout(false);
        mainToolStrip.PerformLayout();
        configTabs.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    private static GroupBox Group(string text, int x, int y, int height)
    {
        return new GroupBox { Text = text, Location = new Point(x, y), Size = new Size(300, height) };
    }

    private static DataGridViewTextBoxColumn Column(string header)
    {
        return new DataGridViewTextBoxColumn { HeaderText = header, Name = header, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
    }

    private static DataGridView Grid(GroupBox group, params DataGridViewColumn[] columns)
    {
        DataGridView grid = new DataGridView
        {
            Location = new Point(6, 18),
            Size = new Size(206, group.Height - 26),
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            ReadOnly = true,
            MultiSelect = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        grid.Columns.AddRange(columns);
        group.Controls.Add(grid);
        return grid;
    }

    private static Button GroupButton(GroupBox group, string text, int index, System.EventHandler click)
    {
        Button button = new Button { Text = text, Location = new Point(218, 18 + index * 29), Size = new Size(75, 23) };
        button.Click += click;
        group.Controls.Add(button);
        return button;
    }

    private Button BottomButton(string text, int x, System.EventHandler click)
    {
        Button button = new Button { Text = text, Location = new Point(x, 500), Size = new Size(75, 23) };
        button.Click += click;
        return button;
    }
}
