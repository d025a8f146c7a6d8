/*
 * Hosts the application's main WPF window. The constructor builds a Unity container of service
 * instances and publishes it through the common service locator. It then creates the main view
 * model and subscribes to its show and close requests before loading the XAML. Closing the window
 * is always cancelled and handed to the view model, and its close event decides whether to hide,
 * restore or shut down. On load the window sizes itself for DPI and login state, then watches
 * IsLoginOK to switch to the logged-in size and position. A key sequence typed into the window
 * mirrors its whole content.
 */
using GarraLia.Common.Utils;
using GarraLia.Localization;
using GarraLia.ViewModel.Common;
using GarraLiaPro.ViewModel.Models;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommonServiceLocator;
using Unity;
using Unity.ServiceLocation;
using GarraLia.Common;
using GarraLia.Common.Service;
using GarraLia.Common.Service.Implementation;
using GarraLia.Common.Templates.Controls;
using GarraLia.RemotingClient;
using GarraLia.RemotingSharedLib;
using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.Utils.Extensions.ComponentModel;
using GarraLia.ViewModel.Common.Service.Implementation;
using GarraLia.ViewModel.Common.Service.Interface;
using System.Windows.Input;
using Castle.DynamicProxy;

namespace RalneFen
{
    /// <summary>
    ///     Logique d'interaction pour MainWindow.xaml
    /// </summary>
    public partial class MainWindow : GlassWindow
    {
        /// <summary>
        /// Stored as display values and divided by the DPI scale in Window1_Loaded. These are
        /// static and mutable, so the division changes them for every reader: at 150% scaling
        /// (factor 1.5) 1024 becomes about 682.7.
        /// </summary>
        public static double DefaultLoggedInWidth = 1024;

        public static double DefaultLoggedInHeight = 768;

        /// <summary>
        /// Before login the window uses this size as both its size and its minimum size.
        /// </summary>
        public static double NotLoggedInWidth = 600;

        public static double NotLoggedInHeight = 600;

        /// <summary>
        /// These become the minimum size once IsLoginOK changes.
        /// </summary>
        public static double LoggedInMinWidth = 940;

        public static double LoggedInMinHeight = 700;
        /// <summary>
        /// Only ClosePhase sets this; once it is true, HideWindow does nothing.
        /// </summary>
        private bool _isAppExiting;

        private readonly MainWindowViewModel _mainWindowViewModel;

        /// <summary>
        /// The IOC container
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// Séquence du Konami code
        /// </summary>
        /// <example>Up, Up, Down, Down, Left, Right, Left, Right, B, A</example>
        private static readonly Key[] _konamiCode =
        {
            Key.Up,
            Key.Up,
            Key.Down,
            Key.Down,
            Key.Left,
            Key.Right,
            Key.Left,
            Key.Right,
            Key.B,
            Key.A,
        };

        /// <summary>
        /// Position in _konamiCode of the next expected key. It stays between 0 and Length - 1,
        /// because reaching Length resets it to 0.
        /// </summary>
        private int _konamiCurrentIndex;

        /// <summary>
        /// Transform utilisé pour le konami code
        /// </summary>
        private ScaleTransform _scaleTransform;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow" /> class.
        /// </summary>
        public MainWindow()
        {
            // Registers this instance as the application's main window before anything else runs,
            // so code that reads Application.Current.MainWindow later in construction finds it.
            System.Windows.Application.Current.MainWindow = this;

            // Must run before the next line, which reads IRemotingClient from the locator that
            // InitServices installs. That unnamed lookup returns the proxy registration, not the
            // "real" one.
            InitServices();

            CommonServiceLocator.ServiceLocator.Current.GetInstance<IRemotingClient>().StartupLaunch = App.IsComputerStartup;

            // WPF elements default to en-US for Language, so this makes bindings format values
            // with the thread's current culture.
            Language = XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag);

            _mainWindowViewModel = new MainWindowViewModel(App.GetKeyValue<string>("DisplayName", "GarroTia Pro"));

            _mainWindowViewModel.OnCloseAppEvent += MainWindowViewModel_OnCloseAppEvent;
            _mainWindowViewModel.OnShowApp += MainWindowViewModel_OnShowApp;
            // When Init returns false, construction stops here. InitializeComponent, the Loaded
            // handler and the data context are then never set up.
            if (!_mainWindowViewModel.Init(_container))
                return; // user cancel 1st pwd

            // icone
            LoadIcon();
            InitializeComponent();
            // Subscribed after InitializeComponent, so Window1_Loaded runs only for a window whose
            // XAML content exists.
            Loaded += Window1_Loaded;


            DataContext = _mainWindowViewModel;
            // MainViewModelPresenter comes from the XAML and exists only after
            // InitializeComponent.
            MainViewModelPresenter.Content = _mainWindowViewModel;
            Title = RalneFen.App.ProductName;
            _mainWindowViewModel.ProductName = Title;
            IDisposable closeSplashScreenWatcher = null;
            // The variable is declared first so the lambda can dispose its own watcher. The first
            // change of IsMustCloseSplashScreen, whatever its value, closes the splash screen and
            // stops the watching.
            closeSplashScreenWatcher = _mainWindowViewModel.WatchProperty(nameof(_mainWindowViewModel.IsMustCloseSplashScreen), (sender2, e2) =>
            {
                App.CloseSplashScreen();
                closeSplashScreenWatcher?.Dispose();
            });
        }

        /// <summary>
        /// The relative path resolves against the process's current directory. If the file is
        /// missing or anything throws, the default icon stays.
        /// </summary>
        private void LoadIcon()
        {
            try
            {
                var iconLocalPath = Path.GetFullPath(@"Images\icone.ico");
                if (File.Exists(iconLocalPath))
                {
                    Icon = BitmapFrame.Create(new Uri(iconLocalPath));
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// initialisation des services
        /// </summary>
        /// <exception cref="InvalidOperationException">if a service is already registered</exception>
        private void InitServices()
        {
            // init injector
            _container = new UnityContainer();
            // The Castle proxy routes every call made through IRemotingClient to the
            // RemotingClientProxy interceptor, which also receives the concrete client.
            var proxyGen = new ProxyGenerator();
            GarraLia.RemotingClient.RemotingClient remotingClient = new GarraLia.RemotingClient.RemotingClient();
            IRemotingClient remotingClientProxy = (IRemotingClient)proxyGen.CreateInterfaceProxyWithTarget(typeof(IRemotingClient), remotingClient, new RemotingClientProxy(remotingClient));
            // The same interface is registered twice. Asking for the name "real" gives the bare
            // client, and an unnamed resolve gives the proxy.
            _container.RegisterInstance<IRemotingClient>("real", remotingClient);
            _container.RegisterInstance<IRemotingClient>(remotingClientProxy);

            // Each service is registered as one instance, so every resolve shares the same object.
            DialogService dialogServiceView = new DialogService(App.ProductName);
            _container.RegisterInstance<IDialogService>(dialogServiceView);

            FileDialogService fileDialogService = new FileDialogService();
            _container.RegisterInstance<IFileDialogService>(fileDialogService);

            FolderDialogService folderDialogService = new FolderDialogService();
            _container.RegisterInstance<IFolderDialogService>(folderDialogService);


            CursorService cursorService = new CursorService("waitCursor");
            _container.RegisterInstance<ICursorService>(cursorService);

            FileIconService fileIconService = new FileIconService();
            _container.RegisterInstance<IFileIconService>(fileIconService);

            // init locator
            var locator = new UnityServiceLocator(_container);
            // Set last, after all registrations; ServiceLocator.Current reads through this
            // provider.
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(() => locator);
        }

        internal void ShowApp()
        {
            // When the window is hidden, any owned windows are shown, restored and activated in
            // its place. The main window itself is shown only when it owns no windows.
            if (!IsVisible)
            {
                // los dialogs sont liés à la fenetre, mais ils sont generalement state=normal
                bool dialogsUpdated = false;
                foreach (Window dialogWindow in this.OwnedWindows)
                {
                    if (!dialogWindow.IsVisible)
                    {
                        dialogWindow.Show();
                    }
                    dialogWindow.WindowState = WindowState.Normal;
                    dialogWindow.Activate();
                    dialogsUpdated = true;
                }
                if (!dialogsUpdated)
                {
                    Show();
                    WindowState = WindowState.Normal;
                    // Minimized den Active besser	
                    Activate();
                    // traditionellen nach vorn holen aber sicherzustellen das die anderen Fenster ,welche auch topmost sind, überdkt werden.
                    Topmost = true;
                    Topmost = false;
                    Focus();
                }
            }
            else
            {
                // Show verbirging den State "Minimized", dann musste es mal Normal gesetzt W.
                WindowState = WindowState.Normal;
                // Minimized den Active besser	
                Activate();
                // traditionellen nach vorn holen aber sicherzustellen das die anderen Fenster ,welche auch topmost sind, überdkt werden.
                Topmost = true;
                Topmost = false;
                Focus();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The window never closes directly. The view model receives WantedMinimize and answers
            // through OnCloseAppEvent.
            e.Cancel = true;
            _mainWindowViewModel?.CloseApp(WindowCloseAction.WantedMinimize);
        }

        private void ClosePhase()
        {
            // The flag is set before Close so that HideWindow is a no-op from then on; Shutdown
            // ends the application.
            _isAppExiting = true;
            Close();
            System.Windows.Application.Current.Shutdown();
        }

        protected override void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the local preferences are not configured, or reading them throws, the process
                // exits with code 0. Otherwise the window only hides.
                if (!_mainWindowViewModel.RemotingClientInstance.LocalApplicationPref.IsConfigured)
                {
                    Environment.Exit(0);
                }
                HideWindow();
            }
            catch
            {
                Environment.Exit(0);
            }
        }

        private void HideWindow()
        {
            if (!_isAppExiting)
            {
                // Restricted access is switched on before the main window and all its owned
                // windows are hidden.
                _mainWindowViewModel.ActivateRestrictedAccess();
                Hide();
                foreach (var ownedWindow in OwnedWindows)
                {
                    ((Window)ownedWindow).Hide();
                }
            }
        }

        private void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            // After this registration, a second launch of the app calls OnActivatedByNewInstance,
            // which brings this window forward.
            SingleInstanceApp.RegisterMainWindow(this, OnActivatedByNewInstance);
            WindowState = WindowState.Minimized;            
            _mainWindowViewModel.Authenticate();
            App.CloseSplashScreen();
            IDisposable loginOkWatcher = null;
            PresentationSource source = PresentationSource.FromVisual(this);
            // M11 and M22 are device pixels per DIP, for example 1.0 at 96 DPI and 1.25 at 120
            // DPI.
            double dpiHeightFactor = source.CompositionTarget.TransformToDevice.M22;
            double dpiWidthFactor = source.CompositionTarget.TransformToDevice.M11;
            DefaultLoggedInWidth /= dpiWidthFactor;
            DefaultLoggedInHeight /= dpiHeightFactor;
            NotLoggedInWidth /= dpiWidthFactor;
            NotLoggedInHeight /= dpiHeightFactor;
            LoggedInMinWidth /= dpiWidthFactor;
            LoggedInMinHeight /= dpiHeightFactor;

            // Before login the window is fixed at the not-logged-in size, with its minimum size
            // equal to it.
            if (!_mainWindowViewModel.IsLoginOK)
            {                
                Width = NotLoggedInWidth;
                Height = NotLoggedInHeight;
                MinWidth = NotLoggedInWidth;
                MinHeight = NotLoggedInHeight;
            }
            // Runs on the first change of IsLoginOK, then disposes itself. It applies the
            // logged-in size and centres the window. With server preferences present, it then
            // hides the window or shows it again. If ServerApplicationPref is null, only the
            // resize and centring happen.
            loginOkWatcher = _mainWindowViewModel.WatchProperty(nameof(_mainWindowViewModel.IsLoginOK), (sender2, e2) =>
            {
                Width = DefaultLoggedInWidth;
                Height = DefaultLoggedInHeight;
                MinWidth = LoggedInMinWidth;
                MinHeight = LoggedInMinHeight;
                MoveToCenter();
                var serverPref = _mainWindowViewModel.RemotingClientInstance.ServerApplicationPref;
                if (serverPref != null)
                {
                    // The window is hidden only when MinimizeOnLaunch is set and no
                    // restricted-access popup is pending. Otherwise Hide followed by ShowApp takes
                    // ShowApp's hidden branch, which brings owned dialogs forward first.
                    if (serverPref.MinimizeOnLaunch && !_mainWindowViewModel.NeedToDisplayRestrictedAccessPopup)
                    {
                        Dispatcher.Invoke(HideWindow);
                    }
                    else
                    {
                        Hide();
                        ShowApp();
                    }
                }
                loginOkWatcher.Dispose();
            });
        }

        private void MoveToCenter()
        {
            MoveToCenter(DefaultLoggedInWidth, DefaultLoggedInHeight);
        }

        private void MoveToCenter(double desiredWidth, double desiredHeight)
        {
            // Calls from other threads are re-sent through the Dispatcher, because WPF window
            // properties must be set on the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Action<double, double> act = new Action<double, double>(MoveToCenter);
                Dispatcher.Invoke(act, new object[] { desiredWidth, desiredHeight });
            }
            else
            {
                var monitorInfo = new MONITORINFO();
                // MONITOR_DEFAULTTONEAREST still returns a monitor when the window lies off every
                // screen.
                IntPtr monitor = MonitorFromWindow(Handle, 2 /* MONITOR_DEFAULTTONEAREST */);
                GetMonitorInfo(monitor, monitorInfo);
                // rcWork is the monitor's work area in device pixels, excluding the taskbar.
                var windowBounds = monitorInfo.rcWork;
                PresentationSource source = PresentationSource.FromVisual(this);
                double dpiHeightFactor = source.CompositionTarget.TransformToDevice.M22;
                double dpiWidthFactor = source.CompositionTarget.TransformToDevice.M11;
                // Centres in device pixels and then converts back to DIPs. Example: work area left
                // 0 and width 1920, desired width 1024 at factor 1.25 gives 1280 px, a margin of
                // (1920 - 1280) / 2 = 320 px, and Left = 320 / 1.25 = 256.
                Left = (windowBounds.left + (windowBounds.Width - desiredWidth * dpiWidthFactor) / 2) / dpiWidthFactor;
                Top = (windowBounds.top + (windowBounds.Height - desiredHeight * dpiHeightFactor) / 2) / dpiWidthFactor;
            }
        }

        private void MainWindowViewModel_OnShowApp(object sender, ShowAppArg e)
        {
            Dispatcher.Invoke(() =>
            {
                // Visibility is read before ShowApp changes it, so the restricted-access prompt
                // appears only when the window was hidden.
                bool isWindowAlreadyVisible = IsVisible;
                ShowApp();
                // IsShown tells the event's sender that the window was shown.
                e.IsShown = true;
                if (e.ShowRestrictedAccessPopup && !isWindowAlreadyVisible)
                {
                    _mainWindowViewModel.PromptRestrictedAccess();
                }
            });
        }

        private void MainWindowViewModel_OnCloseAppEvent(object sender, WindowCloseEventArgs e)
        {
            // WantedMinimize minimizes and hides the window, and WantedRestrictedAccess shows and
            // restores it. Any other action shuts down through ClosePhase on the UI thread.
            switch (e.CloseAction)
            {
                case WindowCloseAction.WantedMinimize:
                    Activate();
                    WindowState = WindowState.Minimized;
                    Hide();
                    break;
                case WindowCloseAction.WantedRestrictedAccess:
                    Show();
                    Activate();
                    if (WindowState == WindowState.Minimized)
                    {
                        WindowState = WindowState.Normal;
                    }
                    break;
                default:
                    Action closePhase = ClosePhase;
                    Dispatcher.Invoke(closePhase);
                    break;
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Before login the window is re-centred at its actual size on every size change. After
            // login this does nothing.
            if (_mainWindowViewModel != null && !_mainWindowViewModel.IsLoginOK)
            {
                MoveToCenter(this.ActualWidth, this.ActualHeight);
            }
            base.OnRenderSizeChanged(sizeInfo);
        }

        protected LocalizedStrings Strings => LocalizedStrings.Instance;

        private void OnActivatedByNewInstance(string[] args)
        {
            // The new instance's arguments are ignored; it only brings this window forward.
            ShowApp();
        }

        /// <summary>
        /// Gestion du Konami Code
        /// </summary>
        /// <param name="e">arguments de l'evenement</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The preview event sees keys even when a child control handles them, so the sequence
            // is tracked anywhere in the window.
            base.OnPreviewKeyDown(e);

            if (e.Key == _konamiCode[_konamiCurrentIndex])
            {
                _konamiCurrentIndex++;

                // Code totalement entré ?
                if (_konamiCurrentIndex == _konamiCode.Length)
                {
                    // Resetting before the effect lets a second full entry toggle the effect back.
                    _konamiCurrentIndex = 0;
                    KonamiEasterEgg();
                }
            }
            else
            {
                // Any wrong key restarts the sequence. Typing Up, Up, Up resets at the third Up
                // instead of counting it as a new first key.
                _konamiCurrentIndex = 0;
            }
        }

        /// <summary>
        /// Effet visuel pour le Konami code
        /// </summary>
        private void KonamiEasterEgg()
        {
            // Note : Avec WindowChrome le Topmost visuel est un enfant
            var topMostElement = VisualTreeHelper.GetChild(this, 0) as UIElement;

            // Fail si le premier enfant n'est pas UIElement
            if (topMostElement == null)
            {
                return;
            }
            if (_scaleTransform == null)
            {
                // Created once and reused. Scaling by -1 on both axes mirrors the content both
                // ways, which equals a half turn about the transform origin.
                _scaleTransform = new ScaleTransform(-1.0, -1.0);
            }

            // Toggles the effect. An identity transform becomes the flip around the element's
            // centre (0.5, 0.5), and any other transform becomes identity.
            if (topMostElement.RenderTransform == Transform.Identity)
            {
                topMostElement.RenderTransformOrigin = new Point(0.5, 0.5);
                topMostElement.RenderTransform = _scaleTransform;
            }
            else
            {
                topMostElement.RenderTransform = Transform.Identity;
            }
        }
    }
}
