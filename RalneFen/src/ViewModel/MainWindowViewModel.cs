using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarraLia.RemotingClient;
using GarraLia.RemotingSharedLib.Business.UserContent;
using GarraLia.ViewModel.Common.Service.Interface;
using NLog;
using Unity;

namespace GarraLiaPro.ViewModel.Models
{
    public enum WindowCloseAction
    {
        // The user closed the window: it goes to the notification area.
        WantedMinimize,
        // Restricted access asks for the administrator's password in the window.
        WantedRestrictedAccess,
        // The application ends (the user quits).
        Exit,
        // The application ends because Windows shuts down.
        ShutdownOS
    }

    public class WindowCloseEventArgs : EventArgs
    {
        public WindowCloseEventArgs(WindowCloseAction closeAction)
        {
            CloseAction = closeAction;
        }

        public WindowCloseAction CloseAction { get; }
    }

    public class ShowAppArg : EventArgs
    {
        public bool ShowRestrictedAccessPopup { get; set; }
        // Set by the window once it is shown.
        public bool IsShown { get; set; }
    }

    /// <summary>
    /// The main window's model: the link to the backup service, the sign-in state and restricted
    /// access (the administrator's password locks the interface when the control station asks it).
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private IDialogService _dialogService;
        private bool _isLoginOK;
        private bool _isMustCloseSplashScreen;
        private bool _isLocked;

        public MainWindowViewModel(string productName)
        {
            ProductName = productName;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<WindowCloseEventArgs> OnCloseAppEvent;
        public event EventHandler<ShowAppArg> OnShowApp;

        public string ProductName { get; set; }

        public IRemotingClient RemotingClientInstance { get; private set; }

        public bool IsLoginOK
        {
            get { return _isLoginOK; }
            private set { Set(ref _isLoginOK, value); }
        }

        public bool IsMustCloseSplashScreen
        {
            get { return _isMustCloseSplashScreen; }
            private set { Set(ref _isMustCloseSplashScreen, value); }
        }

        private UserProfileAccess Profile => RemotingClientInstance.UserInfo?.UserProfile;

        // The interface is locked by restricted access and waits for the password.
        public bool NeedToDisplayRestrictedAccessPopup => _isLocked && Profile?.IsRestrictedAccess == true;

        /// <summary>
        /// Links to the service; under restricted access the interface opens only with the
        /// administrator's password (false when the user cancels it).
        /// </summary>
        public bool Init(IUnityContainer container)
        {
            RemotingClientInstance = container.Resolve<IRemotingClient>();
            _dialogService = container.Resolve<IDialogService>();
            _isLocked = true;
            bool unlocked = !NeedToDisplayRestrictedAccessPopup || PromptRestrictedAccess();
            IsMustCloseSplashScreen = true;
            return unlocked;
        }

        /// <summary>
        /// The user is signed in once the service holds a configuration for this computer.
        /// </summary>
        public void Authenticate()
        {
            try
            {
                IsLoginOK = RemotingClientInstance.LocalApplicationPref?.IsConfigured == true;
            }
            catch (Exception e)
            {
                _logger.Error(e, "The backup service can't be reached");
                IsLoginOK = false;
            }
        }

        public void ActivateRestrictedAccess()
        {
            _isLocked = true;
        }

        /// <summary>
        /// Asks for the administrator's password until it is right or the user cancels.
        /// </summary>
        public bool PromptRestrictedAccess()
        {
            while (NeedToDisplayRestrictedAccessPopup)
            {
                string password = _dialogService.AskPassword(ProductName);
                if (password == null)
                {
                    return false;
                }
                _isLocked = password != Profile.Password;
            }
            return true;
        }

        /// <summary>
        /// Asks the window to show itself, with the password prompt when the interface is locked.
        /// </summary>
        public void ShowApp()
        {
            OnShowApp?.Invoke(this, new ShowAppArg { ShowRestrictedAccessPopup = NeedToDisplayRestrictedAccessPopup });
        }

        public void CloseApp(WindowCloseAction closeAction)
        {
            OnCloseAppEvent?.Invoke(this, new WindowCloseEventArgs(closeAction));
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
