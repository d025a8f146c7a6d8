using System.Windows.Media;

namespace GarraLia.ViewModel.Common.Service.Interface
{
    // The user interface services the view models call, registered by the application.

    public interface IDialogService
    {
        void ShowMessage(string message);

        // The password typed, or null when the user cancels.
        string AskPassword(string message);
    }

    public interface IFileDialogService
    {
        // The file chosen, or null.
        string OpenFile(string filter);
    }

    public interface IFolderDialogService
    {
        // The folder chosen, or null.
        string SelectFolder(string description);
    }

    public interface ICursorService
    {
        void SetBusy(bool busy);
    }

    public interface IFileIconService
    {
        ImageSource GetIcon(string path);
    }
}

namespace GarraLia.ViewModel.Common.Service.Implementation
{
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;
    using GarraLia.ViewModel.Common.Service.Interface;

    /// <summary>
    /// Shows the application's wait cursor (the resource named by cursorKey, else the system's) while busy.
    /// </summary>
    public class CursorService : ICursorService
    {
        private readonly string _cursorKey;

        public CursorService(string cursorKey)
        {
            _cursorKey = cursorKey;
        }

        public void SetBusy(bool busy)
        {
            Mouse.OverrideCursor = busy ? (System.Windows.Application.Current?.TryFindResource(_cursorKey) as Cursor ?? Cursors.Wait) : null;
        }
    }

    /// <summary>
    /// The icon the shell shows for a file.
    /// </summary>
    public class FileIconService : IFileIconService
    {
        public ImageSource GetIcon(string path)
        {
            using (Icon icon = Icon.ExtractAssociatedIcon(path))
            {
                return icon == null ? null : Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }
    }
}
