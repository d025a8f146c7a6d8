using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Asks for a new key and value (AddSetting), or edits a row's (EditRow: LoadSetting(key, value, required) fills it
/// first and a required key can't be changed).
/// </summary>
public sealed class SettingEditorDialog : Form
{
    private readonly TextBox keyBox = new TextBox { Location = new Point(90, 12), Width = 260 };
    private readonly TextBox valueBox = new TextBox { Location = new Point(90, 42), Width = 260 };

    public SettingEditorDialog(bool edit)
    {
        Text = edit ? "Edit setting" : "New setting";
        InitializeDialog(this, keyBox, valueBox);
    }

    public string GetKey() => keyBox.Text.Trim();
    public string GetValue() => valueBox.Text;

    public void LoadSetting(string key, string value, bool required)
    {
        keyBox.Text = key;
        valueBox.Text = value;
        keyBox.ReadOnly = required;
    }

    /// <summary>Key and value rows with OK and Cancel, shared by both editor dialogs.</summary>
    internal static void InitializeDialog(Form form, Control keyControl, Control valueControl)
    {
        form.FormBorderStyle = FormBorderStyle.FixedDialog;
        form.StartPosition = FormStartPosition.CenterParent;
        form.MinimizeBox = false;
        form.MaximizeBox = false;
        form.ClientSize = new Size(365, 110);
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(194, 75) };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 75) };
        form.Controls.AddRange(new Control[]
        {
            new Label { Text = "Key", Location = new Point(12, 15), AutoSize = true }, keyControl,
            new Label { Text = "Value", Location = new Point(12, 45), AutoSize = true }, valueControl, ok, cancel
        });
        form.AcceptButton = ok;
        form.CancelButton = cancel;
    }
}

/// <summary>
/// Picks one of the offered keys (EditSetting) and gives it a value; for an existing row (EditRowWithOptions)
/// LoadSetting(key, value, required) fills it first and a required key can't be changed.
/// </summary>
public sealed class KeyValueEditorDialog : Form
{
    private readonly ComboBox keyBox = new ComboBox { Location = new Point(90, 12), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly TextBox valueBox = new TextBox { Location = new Point(90, 42), Width = 260 };
    private readonly Dictionary<string, string> options;

    public KeyValueEditorDialog(Dictionary<string, string> options, bool edit)
    {
        this.options = options;
        Text = edit ? "Edit setting" : "New setting";
        keyBox.Items.AddRange(options.Keys.Cast<object>().ToArray());
        keyBox.SelectedIndexChanged += (sender, e) => valueBox.Text = this.options.TryGetValue(GetKey(), out string value) ? value : valueBox.Text;
        SettingEditorDialog.InitializeDialog(this, keyBox, valueBox);
    }

    public string GetKey() => keyBox.SelectedItem?.ToString() ?? string.Empty;

    public string GetValue(string key) => valueBox.Text;

    public void LoadSetting(string key, string value, bool required)
    {
        if (!keyBox.Items.Contains(key))
            keyBox.Items.Add(key);
        keyBox.SelectedItem = key;
        valueBox.Text = value;
        keyBox.Enabled = !required;
    }
}
