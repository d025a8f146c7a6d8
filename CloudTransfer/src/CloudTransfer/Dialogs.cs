// The application's dialogs, built in code with the controls and results their callers use.
// Their texts are placeholders.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using CommonLogic.Components;
using CommonLogic.Objects;

namespace CloudTransfer
{
    /// <summary>
    /// A small dialog: a stack of controls with OK and Cancel; OK sets DialogResult true.
    /// </summary>
    public abstract class SimpleDialog : Window
    {
        protected readonly StackPanel Body = new StackPanel { Margin = new Thickness(12) };

        protected SimpleDialog(string title, bool corporate)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Tag = corporate;
            Content = Body;
        }

        protected void AddButtons(string ok, string cancel)
        {
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            var okButton = new Button { Content = ok, IsDefault = true, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) };
            okButton.Click += (sender, e) => { if (Accept()) DialogResult = true; };
            buttons.Children.Add(okButton);
            if (cancel != null)
            {
                buttons.Children.Add(new Button { Content = cancel, IsCancel = true, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) });
            }
            Body.Children.Add(buttons);
        }

        // Checks the input before the dialog closes with OK.
        protected virtual bool Accept()
        {
            return true;
        }

        protected TextBox AddText(string label, string value = "")
        {
            Body.Children.Add(new Label { Content = label });
            var box = new TextBox { Text = value ?? string.Empty, MinWidth = 260 };
            Body.Children.Add(box);
            return box;
        }

        // Each of the dialogs' texts is a placeholder key, translated when a language file has it.
        protected static string Text(string key)
        {
            return Translator.GetTrad(key);
        }
    }

    /// <summary>
    /// The account sign-in of the storage window: service, account name and key. The last account
    /// used is kept in dataPath/login.txt (name and service, never the key).
    /// </summary>
    public sealed class LoginWindow : SimpleDialog
    {
        private readonly string _dataPath;
        private readonly ComboBox _engine = new ComboBox { MinWidth = 260 };
        private readonly TextBox _user;
        private readonly PasswordBox _password = new PasswordBox { MinWidth = 260 };
        private LoginClass _login;

        public LoginWindow(string dataPath, bool corporate) : base(Text("[Sign in]"), corporate)
        {
            _dataPath = dataPath;
            // The services the windows can open (the Azure provider's name is a hidden string).
            _engine.Items.Add(new AzureCloudProvider().getCloudServiceName());
            _engine.SelectedIndex = 0;
            Body.Children.Add(_engine);
            string last = Path.Combine(dataPath ?? string.Empty, "login.txt");
            string[] saved = File.Exists(last) ? File.ReadAllLines(last) : new string[0];
            _user = AddText(Text("[Account]"), saved.Length > 0 ? saved[0] : string.Empty);
            Body.Children.Add(new Label { Content = Text("[Key]") });
            Body.Children.Add(_password);
            AddButtons("OK", Text("[Cancel]"));
        }

        protected override bool Accept()
        {
            _login = new LoginClass { cloudEngine = (string) _engine.SelectedItem, username = _user.Text, password = _password.Password };
            try
            {
                Directory.CreateDirectory(_dataPath);
                File.WriteAllLines(Path.Combine(_dataPath, "login.txt"), new[] { _login.username, _login.cloudEngine });
            }
            catch (Exception e)
            {
                Logger.error(e.Message);
            }
            return true;
        }

        // The account entered, or null when the dialog was cancelled.
        public LoginClass GetLogin()
        {
            return DialogResult == true ? _login : null;
        }
    }

    public sealed class LoginClass
    {
        public string cloudEngine;
        public string username;
        public string password;
    }

    /// <summary>
    /// Asks for a name (a container or a folder).
    /// </summary>
    public sealed class NameInputWindow : SimpleDialog
    {
        private readonly TextBox _name;

        public NameInputWindow(string title, string question, bool corporate) : base(title, corporate)
        {
            _name = AddText(question);
            AddButtons("OK", Text("[Cancel]"));
        }

        // The name typed, empty when the dialog was cancelled.
        public string GetAnswer()
        {
            return DialogResult == true ? _name.Text.Trim() : string.Empty;
        }
    }

    /// <summary>
    /// A file exists at both ends: the user chooses to overwrite it or keep it, for this file or for
    /// all (1 yes, 0 no, -1 no choice).
    /// </summary>
    public sealed class ConflictWindow : SimpleDialog
    {
        private readonly CheckBox _all = new CheckBox { Margin = new Thickness(0, 8, 0, 0) };

        public ConflictWindow(FileDetails source, FileDetails existing, bool corporate) : base(Text("[File exists]"), corporate)
        {
            Body.Children.Add(new TextBlock { Text = Describe(source) });
            Body.Children.Add(new TextBlock { Text = Describe(existing), Margin = new Thickness(0, 4, 0, 0) });
            _all.Content = Text("[Same for all]");
            Body.Children.Add(_all);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            var overwrite = new Button { Content = Text("[Overwrite]"), MinWidth = 80 };
            var keep = new Button { Content = Text("[Keep]"), MinWidth = 80, Margin = new Thickness(4, 0, 0, 0) };
            overwrite.Click += (sender, e) => Choose(1);
            keep.Click += (sender, e) => Choose(0);
            buttons.Children.Add(overwrite);
            buttons.Children.Add(keep);
            Body.Children.Add(buttons);
        }

        public int OverwriteChoice { get; private set; } = -1;

        public int ApplyToAllChoice { get; private set; } = -1;

        private void Choose(int overwrite)
        {
            OverwriteChoice = overwrite;
            ApplyToAllChoice = _all.IsChecked == true ? 1 : 0;
            DialogResult = true;
        }

        private static string Describe(FileDetails file)
        {
            return file == null ? string.Empty : file.fileName + "  " + file.size + "  " + file.lastEdit.ToLocalTime();
        }
    }

    public sealed class AboutWindow : SimpleDialog
    {
        public AboutWindow(bool corporate) : base(Text("[About]"), corporate)
        {
            Body.Children.Add(new TextBlock { Text = typeof(AboutWindow).Assembly.GetName().Name + " " + typeof(AboutWindow).Assembly.GetName().Version });
            AddButtons("OK", null);
        }
    }

    /// <summary>
    /// The settings of a backup destination: the account used to reach it (or the current one).
    /// </summary>
    public sealed class SettingsDialog : SimpleDialog
    {
        private readonly TextBox _domain;
        private readonly TextBox _user;
        private readonly PasswordBox _password = new PasswordBox { MinWidth = 260 };
        private readonly CheckBox _current = new CheckBox();

        public SettingsDialog(string section, string path) : base(section, false)
        {
            Body.Children.Add(new TextBlock { Text = path });
            _current.Content = Text("[Use current account]");
            Body.Children.Add(_current);
            _domain = AddText(Text("[Domain]"));
            _user = AddText(Text("[User]"));
            Body.Children.Add(new Label { Content = Text("[Password]") });
            Body.Children.Add(_password);
            _current.Checked += (sender, e) => EnableAccount(false);
            _current.Unchecked += (sender, e) => EnableAccount(true);
            AddButtons("OK", Text("[Cancel]"));
        }

        public bool confirmed => DialogResult == true;

        private void EnableAccount(bool enabled)
        {
            _domain.IsEnabled = _user.IsEnabled = _password.IsEnabled = enabled;
        }

        public void SetDomain(string domain) { _domain.Text = domain; }
        public void SetUser(string user) { _user.Text = user; }
        public void SetPassword(string password) { _password.Password = password; }
        public void SetUseCurrentCredentials(bool useCurrent) { _current.IsChecked = useCurrent; EnableAccount(!useCurrent); }
        public string GetDomain() { return _domain.Text; }
        public string GetUser() { return _user.Text; }
        public string GetPassword() { return _password.Password; }
        public bool GetUseCurrentCredentials() { return _current.IsChecked == true; }
    }

    /// <summary>
    /// Shown when the application stops on an unexpected error; the details are in the log.
    /// </summary>
    public sealed class ErrorDialog : SimpleDialog
    {
        public ErrorDialog() : base(Text("[Error]"), false)
        {
            Body.Children.Add(new TextBlock { Text = Path.Combine(FolderManager.LocalDirectory, "CloudTransfer.log") });
            AddButtons("OK", null);
        }
    }

    /// <summary>
    /// Follows a console backup: the progress lines it writes in the work folder's progress file.
    /// </summary>
    public sealed class ProgressWindow : Window
    {
        private readonly TextBlock _status = new TextBlock { Margin = new Thickness(12), MinWidth = 360 };
        private readonly System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public ProgressWindow()
        {
            Title = Text("[Progress]");
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = _status;
            _timer.Tick += (sender, e) => Refresh();
            Loaded += (sender, e) => _timer.Start();
            Closed += (sender, e) => _timer.Stop();
        }

        private void Refresh()
        {
            string file = Path.Combine(FolderManager.LocalDirectory, "progress.txt");
            try
            {
                _status.Text = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            }
            catch (IOException)
            {
            }
        }

        private static string Text(string key)
        {
            return Translator.GetTrad(key);
        }
    }

    public enum DialogResultCode
    {
        OK,
        Cancel
    }

    /// <summary>
    /// Chooses a folder, or a file unless it is set to folders only.
    /// </summary>
    public sealed class FolderBrowser
    {
        private readonly System.Windows.Forms.FolderBrowserDialog _folders = new System.Windows.Forms.FolderBrowserDialog();
        private bool _foldersOnly = true;
        private string _selected = string.Empty;

        public void SetShowNewFolderButton(bool show)
        {
            _folders.ShowNewFolderButton = show;
        }

        public void SetFoldersOnly(bool foldersOnly)
        {
            _foldersOnly = foldersOnly;
        }

        public DialogResultCode ShowDialog()
        {
            if (_foldersOnly)
            {
                bool chosen = _folders.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                _selected = _folders.SelectedPath;
                return chosen ? DialogResultCode.OK : DialogResultCode.Cancel;
            }
            var files = new Microsoft.Win32.OpenFileDialog();
            bool picked = files.ShowDialog() == true;
            _selected = files.FileName;
            return picked ? DialogResultCode.OK : DialogResultCode.Cancel;
        }

        public string GetSelectedPath()
        {
            return _selected;
        }
    }

    /// <summary>
    /// The storage window's file list.
    /// </summary>
    public class FileItemsListView : ListView
    {
    }

    /// <summary>
    /// The transfer list of the storage window as the cloud provider updates it.
    /// </summary>
    public sealed partial class CloudStorageWindow
    {
        internal ListView TransferList => activeTransfersList;

        internal System.Collections.Generic.List<transferDetails> Transfers => runningTransfers;
    }
}
