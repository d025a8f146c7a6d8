using System.Windows;
using System.Windows.Controls;
using GarraLia.ViewModel.Common.Service.Interface;
using Microsoft.Win32;

namespace GarraLia.Common.Service.Implementation
{
    /// <summary>
    /// Message and password boxes over the main window, titled with the product name.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly string _title;

        public DialogService(string title)
        {
            _title = title;
        }

        public void ShowMessage(string message)
        {
            MessageBox.Show(Application.Current.MainWindow, message, _title);
        }

        public string AskPassword(string message)
        {
            var password = new PasswordBox { Margin = new Thickness(0, 8, 0, 8) };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message });
            panel.Children.Add(password);
            panel.Children.Add(ok);
            var window = new Window
            {
                Title = _title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight,
                Owner = Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            ok.Click += (sender, e) => window.DialogResult = true;
            return window.ShowDialog() == true ? password.Password : null;
        }
    }

    public class FileDialogService : IFileDialogService
    {
        public string OpenFile(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }

    public class FolderDialogService : IFolderDialogService
    {
        public string SelectFolder(string description)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = description })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
