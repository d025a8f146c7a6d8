using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

using CommonLogic.AbstractClasses;
using CommonLogic.Components;
using CommonLogic.Const;
using CommonLogic.Objects;

using Microsoft.Win32;

using File = System.IO.File;
using TransferType = CommonLogic.Objects.transferDetails.transferType;
using TransferStatus = CommonLogic.Objects.transferDetails.currentStatus;



namespace CloudTransfer
{
  public sealed partial class CloudStorageWindow : Window
  {
    /// <summary>
    /// An empty override keeps the default program data path. Enterprise mode shows the extra menus
    /// and uses a different icon.
    /// </summary>
    public CloudStorageWindow(string dataPath, bool enterprise = false, string overrideProgramDataPath = "")
    {
      if (overrideProgramDataPath == string.Empty)
        userDataPath = FolderManager.ProgramDataMainPath;
      else userDataPath = overrideProgramDataPath;
      InitializeComponent();

      if (enterprise)
      {
        gui_corporate = true;
        menu_enterprise_tools.Visibility = Visibility.Visible;
        menu_language.Visibility = Visibility.Visible;
        menu_enterprise_options.Visibility = Visibility.Visible;
        this.Icon = new BitmapImage(new Uri(StringLookup.GetString(-588379768)));
        Logger.message(StringLookup.GetString(-588380081), ServiceEvent.Event, string.Empty);
      }
      else
      {
        this.Icon = new BitmapImage(new Uri(StringLookup.GetString(-588380105)));
        Logger.message(StringLookup.GetString(-588379915), ServiceEvent.Event, string.Empty);
      }

      setMyLanguage();
      disableContainerControls();
    }

    // SESSION
    public bool gui_corporate;
    public string username;
    public string password;
    public string startContainer;
    public string cloudEngine;
    public bool shutdownOnClose = true;
    public string PublicLanguageFolder = string.Empty;
    public string userDataPath = string.Empty;

    // CLOUD CONNECTIONS
    private List<CloudClass> cloudConnections = new List<CloudClass>();
    private CloudClass cloudConnection;
    private string _uploaderFolder = string.Empty;
    private bool containersLoading;
    private List<string> loadedContainers = new List<string>();

    // CONCURRENT QUEUES
    static ConcurrentQueue<transferDetails> transferDownload
      = new ConcurrentQueue<transferDetails>();
    static ConcurrentQueue<transferDetails> transferUpload
      = new ConcurrentQueue<transferDetails>();

    // BACKGROUND WORKERS
    static AbortableBackgroundWorker bgWorkerList = new AbortableBackgroundWorker();
    static AbortableBackgroundWorker bgWorkerListFiles = new AbortableBackgroundWorker();

    // TRANSFERS
    public AdjustableSemaphore downloadSemaphore;
    public AdjustableSemaphore uploadSemaphore;
    private Thread downloadThread;
    private Thread uploadThread;
    private Thread downloadListThread;
    private Thread uploadListThread;
    private Thread monitorThread;
    private int cloudDownloadConnectionNumber = 2;
    private int cloudUploadConnectionNumber = 2;
    public List<int> activeThreadIds = new List<int>();
    public List<transferDetails> runningTransfers = new List<transferDetails>();
    private List<transferDetails> stoppedTransfers = new List<transferDetails>();
    public List<transferDetails> queuedTransfers = new List<transferDetails>();
    private AutoResetEvent resumeEvent = new AutoResetEvent(false);
    private bool addingTransfers;
    private bool filesLoading;
    private bool transfersPaused;
    private bool transfersStopped;
    public int rejectDeletion;

    // WINDOW STATE
    private Thickness marginModifier;
    private bool showLoad;
    private bool containersLoadedOk = true;
    private int blurRadius = 15;
    private int blurMilliseconds = 150;
    public int windowTop;
    public int windowLeft;

    private string deleteContainerHeader;
    private string downloadHeader;
    private string deleteHeader;
    private string removeHeader;
    private string clearHeader;
    private string retryHeader;

    public string DeleteContainerHeader
    {
      get
      {
        return deleteContainerHeader;
      }
      set
      {
        deleteContainerHeader = value;
      }
    }

    public string DownloadHeader
    {
      get
      {
        return downloadHeader;
      }
      set
      {
        downloadHeader = value;
      }
    }

    public string DeleteHeader
    {
      get
      {
        return deleteHeader;
      }
      set
      {
        deleteHeader = value;
      }
    }

    public string RemoveHeader
    {
      get
      {
        return removeHeader;
      }
      set
      {
        removeHeader = value;
      }
    }

    public string ClearHeader
    {
      get
      {
        return clearHeader;
      }
      set
      {
        clearHeader = value;
      }
    }

    public string RetryHeader
    {
      get
      {
        return retryHeader;
      }
      set
      {
        retryHeader = value;
      }
    }

    /// <summary>
    /// Rebuilds every visible label in the current language. It runs at start and after each
    /// language menu click. The tab titles bind to the Count of their lists, so the numbers update
    /// by themselves.
    /// </summary>
    private void setMyLanguage()
    {
      // TOP MENU TABS
      menu_files.Header = Translator.GetTrad(StringLookup.GetString(-588379939));
      menu_session.Header = StringLookup.GetString(-588466904) + Translator.GetTrad(StringLookup.GetString(-588379991));
      menu_exit.Header = StringLookup.GetString(-588466904) + Translator.GetTrad(StringLookup.GetString(-588379969));
      menu_login.Header = StringLookup.GetString(-588466904) + Translator.GetTrad(StringLookup.GetString(-588380024));

      // LIST OF BUCKETS
      containersTitle.Text = Translator.GetTrad(StringLookup.GetString(-588376218));
      columnHeaderName.Header = ucfirst(Translator.GetTrad(StringLookup.GetString(-588376197)));

      // FILES INTO A BUCKETS LIST-VIEW
      columnHeader_file_name.Header = Translator.GetTrad(StringLookup.GetString(-588376247));
      columnHeader_file_size.Header = Translator.GetTrad(StringLookup.GetString(-588376231));
      columnHeader_modified.Header = Translator.GetTrad(StringLookup.GetString(-588376269));

      // BUCKETS TOOLBAR
      refreshContainersButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376315));
      parentFolderButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376300));
      newFolderButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376083));
      deleteButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376122));
      downloadButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376112));
      uploadButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588376158));

      // TRANSFER LISTS
      activeColumnName.Header = Translator.GetTrad(StringLookup.GetString(-588376145));
      activeColumnStatus.Header = Translator.GetTrad(StringLookup.GetString(-588376191));
      activeColumnProgress.Header = Translator.GetTrad(StringLookup.GetString(-588376165));
      activeColumnBar.Header = string.Empty;
      activeColumnDescription.Header = ucfirst(Translator.GetTrad(StringLookup.GetString(-588376473)));
      activeColumnPath.Header = Translator.GetTrad(StringLookup.GetString(-588376460));
      completedColumnName.Header = Translator.GetTrad(StringLookup.GetString(-588376145));
      completedColumnStatus.Header = Translator.GetTrad(StringLookup.GetString(-588376191));
      completedColumnProgress.Header = Translator.GetTrad(StringLookup.GetString(-588376165));
      completedColumnPath.Header = Translator.GetTrad(StringLookup.GetString(-588376460));
      failedColumnName.Header = Translator.GetTrad(StringLookup.GetString(-588376145));
      failedColumnStatus.Header = Translator.GetTrad(StringLookup.GetString(-588376191));
      failedColumnProgress.Header = Translator.GetTrad(StringLookup.GetString(-588376165));
      failedColumnPath.Header = Translator.GetTrad(StringLookup.GetString(-588376460));

      // LOADING CONTAINERS
      stopLoadingButton.Content = Translator.GetTrad(StringLookup.GetString(-588376507));
      loading_buckets_text.Content = Translator.GetTrad(StringLookup.GetString(-588376489)) + StringLookup.GetString(-588376526);

      // CONTEXT MENUS
      DeleteContainerHeader = Translator.GetTrad(StringLookup.GetString(-588376122));
      DownloadHeader = Translator.GetTrad(StringLookup.GetString(-588376112));
      DeleteHeader = Translator.GetTrad(StringLookup.GetString(-588376122));
      RemoveHeader = Translator.GetTrad(StringLookup.GetString(-588376517));
      ClearHeader = Translator.GetTrad(StringLookup.GetString(-588376563));
      RetryHeader = Translator.GetTrad(StringLookup.GetString(-588376545));

      // CONNECTIONS
      uploadThreadsLabel.Content = Translator.GetTrad(StringLookup.GetString(-588376326)) + StringLookup.GetString(-588381845);
      downloadThreadsLabel.Content = Translator.GetTrad(StringLookup.GetString(-588376367)) + StringLookup.GetString(-588381845);

      // LIST TITLES
      Binding completedCount = new Binding();
      completedCount.ElementName = StringLookup.GetString(-588376398);
      completedCount.Path = new PropertyPath(StringLookup.GetString(-588376438), new object[0]);
      completedCount.StringFormat = ucfirst(Translator.GetTrad(StringLookup.GetString(-588376473))) + StringLookup.GetString(-588376424);
      completedTitle.SetBinding(TextBlock.TextProperty, completedCount);

      Binding activeCount = new Binding();
      activeCount.ElementName = StringLookup.GetString(-588376731);
      activeCount.Path = new PropertyPath(StringLookup.GetString(-588376438), new object[0]);
      activeCount.StringFormat = Translator.GetTrad(StringLookup.GetString(-588378431)) + StringLookup.GetString(-588376424);
      activeTransfersTitle.SetBinding(TextBlock.TextProperty, activeCount);

      Binding failedCount = new Binding();
      failedCount.ElementName = StringLookup.GetString(-588376708);
      failedCount.Path = new PropertyPath(StringLookup.GetString(-588376438), new object[0]);
      failedCount.StringFormat = ucfirst(Translator.GetTrad(StringLookup.GetString(-588376752))) + StringLookup.GetString(-588376424);
      failedTitle.SetBinding(TextBlock.TextProperty, failedCount);

      // LOADING FILES INTO A BUCKETS
      loading_files_text.Content = Translator.GetTrad(StringLookup.GetString(-588376739)) + StringLookup.GetString(-588376526);
      transferLoadingText.Content = Translator.GetTrad(StringLookup.GetString(-588376739)) + StringLookup.GetString(-588376526);

      menu_language.Header = StringLookup.GetString(-588466904) + Translator.GetTrad(StringLookup.GetString(-588376780));
      abortButton.ToolTip = StringLookup.GetString(-588376831);
      Logger.message(StringLookup.GetString(-588376820), ServiceEvent.Event, string.Empty);
    }

    /// <summary>
    /// Upper-cases only the first character, so "abc" becomes "Abc". Null or empty input gives an
    /// empty string.
    /// </summary>
    private string ucfirst(string str)
    {
      if (string.IsNullOrEmpty(str))
        return string.Empty;
      char[] letters = str.ToCharArray();
      letters[0] = char.ToUpper(letters[0]);
      return new string(letters);
    }


    private void menu_language_1_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376690), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_2_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376680), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_3_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376982), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_4_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376969), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_5_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377023), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_6_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377006), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_7_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377055), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_8_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377037), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_9_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377028), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_10_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377080), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_11_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588377057), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_12_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376851), PublicLanguageFolder);
      setMyLanguage();
    }

    private void menu_language_13_Click(object sender, RoutedEventArgs e)
    {
      Translator.setParameters(StringLookup.GetString(-588376836), PublicLanguageFolder);
      setMyLanguage();
    }


    /// <summary>
    /// Semaphores are created here with the default connection count of 2, and the up/down buttons
    /// change them later. With no preset username the login dialog is shown, and cancelling it
    /// leaves the window idle and unconnected.
    /// </summary>
    private void window_Loaded(object sender, RoutedEventArgs e)
    {
      Focus();
      loadingContainersProgress.IsIndeterminate = false;
      downloadSemaphore = new AdjustableSemaphore(cloudDownloadConnectionNumber);
      uploadSemaphore = new AdjustableSemaphore(cloudUploadConnectionNumber);

      if (username == null)
      {
        LoginWindow lg = new LoginWindow(userDataPath, gui_corporate)
        {
          Owner = this
        };
        lg.ShowDialog();

        LoginClass al = lg.GetLogin();
        if (al == null)
          return;

        username = al.username;
        password = al.password;
        disableContainerControls();
        // This centres the 250×100 loading panel. A 1000×600 grid gives Left 375 and Top 250.
        marginModifier.Left = mainGrid.ActualWidth / 2 - 125;
        marginModifier.Top = mainGrid.ActualHeight / 2 - 50;
        loadingPanel.Margin = marginModifier;
        showLoading();
        showLoad = true;
        containersLoadedOk = true;
        cloudEngine = al.cloudEngine;
        connectCloud(cloudEngine, false);
      }
      else
      {
        disableContainerControls();
        marginModifier.Left = mainGrid.ActualWidth / 2 - 125;
        marginModifier.Top = mainGrid.ActualHeight / 2 - 50;
        loadingPanel.Margin = marginModifier;
        showLoading();
        showLoad = true;
        containersLoadedOk = true;
        connectCloud(cloudEngine, startContainer != null);
      }

      windowLeft = Convert.ToInt32(Application.Current.MainWindow.Left);
      windowTop = Convert.ToInt32(Application.Current.MainWindow.Top);
    }

    /// <summary>
    /// Running transfers are marked aborted and any paused ones are woken through pauseSemaphore so
    /// they can finish. Their worker threads are foreground threads.
    /// </summary>
    private void window_Closing(object sender, CancelEventArgs e)
    {
      if (runningTransfers.Count != 0)
        lock (runningTransfers)
          foreach (transferDetails running in runningTransfers)
          {
            running.aborted = true;
            running.pause = false;
            try
            {
              running.pauseSemaphore.Release();
            }
            catch { }
          }

      Logger.message(StringLookup.GetString(-588374284), ServiceEvent.Event, string.Empty);
      if (shutdownOnClose)
        Application.Current.Shutdown();
    }

    private void window_LocationChanged(object sender, EventArgs e)
    {
      windowLeft = Convert.ToInt32(Application.Current.MainWindow.Left);
      windowTop = Convert.ToInt32(Application.Current.MainWindow.Top);
    }

    private void entry_item_account(object sender, RoutedEventArgs e)
    {
      Logger.message(StringLookup.GetString(-588376887), ServiceEvent.Event, string.Empty);

      LoginWindow lg = new LoginWindow(userDataPath, gui_corporate)
      {
        Owner = this
      };
      lg.ShowDialog();

      LoginClass al = lg.GetLogin();
      if (al == null)
        return;

      username = al.username;
      password = al.password;

      marginModifier.Left = mainGrid.ActualWidth / 2 - 125;
      marginModifier.Top = mainGrid.ActualHeight / 2 - 50;
      loadingPanel.Margin = marginModifier;
      showLoading();
      showLoad = true;
      containersLoadedOk = true;
      connectCloud(al.cloudEngine, false);
    }

    private void enableContainerControls()
    {
      addContainerButton.IsEnabled = true;
      containersTitle.IsEnabled = true;
      parentFolderButton.IsEnabled = true;
      containerList.IsEnabled = true;
      item_list.IsEnabled = true;
      refreshContainersButton.IsEnabled = true;
      newFolderButton.IsEnabled = true;
      deleteButton.IsEnabled = true;
      downloadButton.IsEnabled = true;
      uploadButton.IsEnabled = true;
    }

    private void disableContainerControls()
    {
      addContainerButton.IsEnabled = false;
      containersTitle.IsEnabled = false;
      parentFolderButton.IsEnabled = false;
      containerList.IsEnabled = false;
      item_list.IsEnabled = false;
      refreshContainersButton.IsEnabled = false;
      newFolderButton.IsEnabled = false;
      deleteButton.IsEnabled = false;
      downloadButton.IsEnabled = false;
      uploadButton.IsEnabled = false;
    }

    /// <summary>
    /// A cached connection whose login data matches the engine, username and password is reused,
    /// and login parameters are only set on a new one. Only one engine name creates a new
    /// connection. Any engine other than that one and the second accepted name ends here with the
    /// overlay hidden.
    /// </summary>
    private void connectCloud(string engine, bool selectStartContainer)
    {
      Logger.message(StringLookup.GetString(-588376912), ServiceEvent.Event, string.Empty);

      bool found = false;
      foreach (CloudClass connection in cloudConnections)
      {
        if (connection.checkLoginData(engine.ToLower(), username, password))
        {
          found = true;
          cloudConnection = connection;
          break;
        }
      }

      if (!found)
      {
        string engineName = engine.ToLower();
        if (engineName == StringLookup.GetString(-588376938))
        {
          CloudClass connection = new AzureCloudProvider(this);
          cloudConnections.Add(connection);
          cloudConnection = connection;
        }
        else if (engineName != StringLookup.GetString(-588377246))
        {
          hideLoading();
          return;
        }
      }

      try
      {
        if (!found)
          cloudConnection.setLoginParameters(username, password);
        // A failure anywhere in this block clears both lists and leaves the container controls
        // disabled until the next login.
        cloudConnection.connect();
        _uploaderFolder = string.Empty;
        directoryNavigationLabel.Content = cloudConnection.getRemotePath(_uploaderFolder);
        reloadExternalContainers(true);
        item_list.Items.Clear();
      }
      catch (Exception ex)
      {
        statusLabel.Content = Translator.GetTrad(StringLookup.GetString(-588378254)) + StringLookup.GetString(-588381845) + ex.Message;
        showLoad = false;
        containerList.Items.Clear();
        item_list.Items.Clear();
        hideLoading();
        disableContainerControls();
        Logger.alert(StringLookup.GetString(-588377237) + ex.Message, ServiceEvent.Event, string.Empty);
        return;
      }

      // The start container is selected and listed only if the connection reports that it exists.
      if (selectStartContainer && cloudConnection.containerExists(startContainer))
      {
        containerList.SelectedValue = startContainer;
        LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
      }
      statusLabel.Content = Translator.GetTrad(StringLookup.GetString(-588377268));
    }

    private void hideLoading()
    {
      enableContainerControls();
      loadingContainersProgress.IsIndeterminate = false;
      DoubleAnimation blurOut = new DoubleAnimation(blurRadius, 0, new Duration(new TimeSpan(0, 0, 0, 0, blurMilliseconds)));
      mainBlur.BeginAnimation(BlurEffect.RadiusProperty, blurOut);
      loadingCanvas.Visibility = Visibility.Hidden;
    }

    private void showLoading()
    {
      disableContainerControls();
      loadingContainersProgress.IsIndeterminate = true;
      DoubleAnimation blurIn = new DoubleAnimation(0, blurRadius, new Duration(new TimeSpan(0, 0, 0, 0, blurMilliseconds)));
      mainBlur.BeginAnimation(BlurEffect.RadiusProperty, blurIn);
      loadingCanvas.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// In background mode the containers are fetched on bgWorkerList, and the completion handler
    /// fills containerList on the UI thread and hides the overlay. Otherwise the fetch is
    /// synchronous and errors reach the caller.
    /// </summary>
    private void reloadExternalContainers(bool background)
    {
      containersLoading = true;
      if (background)
      {
        bgWorkerList.WorkerSupportsCancellation = true;
        bgWorkerList.DoWork += new DoWorkEventHandler(loadContainersWork);
        bgWorkerList.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
          (s, args) =>
          {
            containerList.Items.Clear();
            foreach (string container in loadedContainers)
              containerList.Items.Add(container);
            containersLoading = false;
            hideLoading();
            if (!containersLoadedOk && showLoad)
              statusLabel.Content = Translator.GetTrad(StringLookup.GetString(-588378254));
            showLoad = false;
          });
        bgWorkerList.RunWorkerAsync();
        return;
      }

      containerList.Items.Clear();
      foreach (string container in cloudConnection.getContainers())
        containerList.Items.Add(container);
      containersLoading = false;
    }

    /// <summary>
    /// containersLoadedOk is only ever set false here. Callers set it back to true before each
    /// connect.
    /// </summary>
    private void loadContainersWork(object sender, DoWorkEventArgs e)
    {
      loadedContainers.Clear();
      try
      {
        foreach (string container in cloudConnection.getContainers())
          loadedContainers.Add(container);
      }
      catch (Exception)
      {
        containersLoadedOk = false;
      }
    }

    protected void transferItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
    }

    /// <summary>
    /// folder is relative to the current _uploaderFolder. Callers that need an absolute path clear
    /// _uploaderFolder first, and an empty folder reloads the current one. For example, current "a"
    /// and folder "b" give "a" plus separator plus "b". One trailing separator is trimmed.
    /// </summary>
    private void LoadListOfFiles(string container, string folder)
    {
      string path = string.Empty;
      if (_uploaderFolder.Length == 0)
        path = folder;
      else path = _uploaderFolder + StringLookup.GetString(-588468793) + folder;

      _uploaderFolder = path;
      if (_uploaderFolder.EndsWith(StringLookup.GetString(-588468793)))
        _uploaderFolder = _uploaderFolder.Substring(0, _uploaderFolder.Length - 1);

      directoryNavigationLabel.Content = cloudConnection.getRemotePath(_uploaderFolder);

      // A listing still in progress is aborted and replaced by a new worker, so only the latest
      // request fills item_list.
      if (filesLoading)
        bgWorkerListFiles.Abort();

      bgWorkerListFiles = new AbortableBackgroundWorker();
      bgWorkerListFiles.WorkerSupportsCancellation = true;
      bgWorkerListFiles.DoWork += new DoWorkEventHandler(loadFilesWork);
      bgWorkerListFiles.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadFilesCompleted);
      bgWorkerListFiles.RunWorkerAsync(container + StringLookup.GetString(-588468793) + _uploaderFolder);
      filesLoading = true;
      filesLoadingPanel.Visibility = Visibility.Visible;
      filesLoadingProgress.IsIndeterminate = true;
    }

    /// <summary>
    /// e.Result throws when the worker failed or was aborted. In that case the loading panel stays
    /// up until a later listing completes or the user stops it.
    /// </summary>
    private void loadFilesCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      bool completed = true;
      try
      {
        object result = e.Result;
      }
      catch
      {
        completed = false;
      }

      if (completed)
      {
        filesLoading = false;
        filesLoadingPanel.Visibility = Visibility.Hidden;
        filesLoadingProgress.IsIndeterminate = false;
      }
    }

    /// <summary>
    /// Runs on the worker thread, and every change to item_list goes through its Dispatcher. Items
    /// with a size count as files and get an icon for their extension. Everything else gets the
    /// folder icon.
    /// </summary>
    private void loadFilesWork(object sender, DoWorkEventArgs e)
    {
      item_list.Dispatcher.Invoke(new Action(() => item_list.Items.Clear()));
      string path = (string)e.Argument;

      try
      {
        foreach (FileDetails file in cloudConnection.getFileList(path, false, true))
        {
          if (file.size != null && file.size.Length > 0)
          {
            string extension = string.Empty;
            try
            {
              // With no dot, LastIndexOf returns -1 and Substring throws, so the fallback
              // extension is used.
              extension = file.fileName.Substring(file.fileName.LastIndexOf('.'));
            }
            catch (Exception)
            {
              extension = StringLookup.GetString(-588377249);
            }

            try
            {
              if (file.loadFlag)
              {
                ImageSource icon = IconUtilities.ToImageSource(iconHelper.IconFromExtensionShell(extension, iconHelper.SystemIconSize.Small)).Clone();
                // The icon is frozen so that an ImageSource created on this worker thread can be
                // used by the UI thread.
                icon.Freeze();
                Dispatcher.Invoke(new Action(() => file.flag = icon));
              }
            }
            catch { }
          }
          else
          {
            try
            {
              if (file.loadFlag)
              {
                ImageSource icon = IconUtilities.ToImageSource(iconHelper.GetDefaultFolderIcon(iconHelper.SystemIconSize.Small));
                icon.Freeze();
                Dispatcher.Invoke(new Action(() => file.flag = icon));
              }
            }
            catch { }
          }

          item_list.Dispatcher.Invoke(new Action(() => item_list.Items.Add(file)));
        }
      }
      catch (Exception ex)
      {
        statusLabel.Dispatcher.Invoke(new Action(() => statusLabel.Content = ex.Message));
        Logger.error(StringLookup.GetString(-588377289) + ex.Message, ServiceEvent.Event, string.Empty);
      }

      Logger.message(StringLookup.GetString(-588377317), ServiceEvent.Event, string.Empty);
    }

    private void createContainer(object sender, RoutedEventArgs e)
    {
      NameInputWindow inputStorageContainerNameInputDialog = new NameInputWindow(
        Translator.GetTrad(StringLookup.GetString(-588377180)), Translator.GetTrad(StringLookup.GetString(-588377473)), gui_corporate);
      inputStorageContainerNameInputDialog.Owner = this;
      inputStorageContainerNameInputDialog.ShowDialog();

      if (inputStorageContainerNameInputDialog.GetAnswer().Length > 0)
      {
        try
        {
          if (cloudConnection.addContainer(inputStorageContainerNameInputDialog.GetAnswer()))
            reloadExternalContainers(false);
          else
          {
            MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377519)));
            Logger.error(StringLookup.GetString(-588377539), ServiceEvent.Event, string.Empty);
          }

        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message);
          Logger.error(StringLookup.GetString(-588377376) + ex.Message, ServiceEvent.Event, string.Empty);
        }
      }
    }

    /// <summary>
    /// containersLoading blocks this handler while the list is being refilled or reselected, so
    /// that changes made by code do not start a listing.
    /// </summary>
    private void selectionChangedListView(object sender, SelectionChangedEventArgs e)
    {
      if (!containersLoading && containerList.SelectedValue != null)
      {
        _uploaderFolder = string.Empty;
        LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
        directoryNavigationLabel.Content = cloudConnection.getRemotePath(_uploaderFolder);
      }
    }

    private void KeyboardEventContainerListView(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Delete || containerList.SelectedValue == null)
        return;

      deleteSingleBucket(containerList.SelectedValue.ToString());
    }

    private void deleteBucket(object sender, RoutedEventArgs e)
    {
      if (containerList.SelectedValue == null)
        return;

      deleteSingleBucket(containerList.SelectedValue.ToString());
    }

    public void deleteSingleBucket(string valBucket)
    {
      if (valBucket.Length <= 0 ||
          MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377403))
          , Translator.GetTrad(StringLookup.GetString(-588377472)), MessageBoxButton.YesNo, MessageBoxImage.Exclamation)
          == MessageBoxResult.No)
        return;

      if (!cloudConnection.deleteContainer(valBucket))
      {
        Logger.error(StringLookup.GetString(-588377453), ServiceEvent.Event, string.Empty);
        MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377748)));
        return;
      }
      reloadExternalContainers(false);
      item_list.Items.Clear();
    }

    /// <summary>
    /// The selected container's files are reloaded first. After the synchronous reload the same
    /// item is selected again, with the handler muted so the listing is not requested twice.
    /// </summary>
    private void refreshContainers(object sender, RoutedEventArgs e)
    {
      object _valNames = new object();
      bool reselect = false;

      if (containerList.SelectedValue != null)
      {
        LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);

        _valNames = containerList.SelectedItem;
        reselect = true;
      }

      reloadExternalContainers(false);

      if (!reselect)
        return;

      containersLoading = true;
      containerList.SelectedItem = _valNames;
      containersLoading = false;
    }

    /// <summary>
    /// Goes up one level by cutting at the last '/' and loading that path from the root, so "a/b/c"
    /// becomes "a/b". A path without '/' goes back to the container root. At the root it just
    /// reloads.
    /// </summary>
    private void directoryNavigationButton(object sender, RoutedEventArgs e)
    {
      Logger.message(StringLookup.GetString(-588377146), ServiceEvent.Event, string.Empty);
      if (_uploaderFolder.Length > 0)
      {
        int _cutting = -1;
        try
        {
          _cutting = _uploaderFolder.LastIndexOf('/');
        }
        catch (Exception)
        {
        }

        if (_cutting != -1)
        {
          string tmpPath = _uploaderFolder.Substring(0, _cutting);
          _uploaderFolder = string.Empty;

          LoadListOfFiles(containerList.SelectedValue.ToString(), tmpPath);
        }
        else
        {
          _uploaderFolder = string.Empty;
          LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
        }
      }
      else
        LoadListOfFiles(containerList.SelectedValue.ToString(), _uploaderFolder);
    }

    /// <summary>
    /// The new folder is created under the current path. For example, current "docs" and answer "x"
    /// give "docs" plus separator plus "x".
    /// </summary>
    private void createFolder(object sender, RoutedEventArgs e)
    {
      if (containerList.SelectedValue == null)
        return;

      NameInputWindow folderNameInput = new NameInputWindow(
        Translator.GetTrad(StringLookup.GetString(-588377766)), Translator.GetTrad(StringLookup.GetString(-588376083)), gui_corporate);
      folderNameInput.Owner = this;
      folderNameInput.ShowDialog();

      if (folderNameInput.GetAnswer().Length == 0)
        return;

      string _goToPoint = _uploaderFolder;
      if (_goToPoint.Length > 0)
        _goToPoint += StringLookup.GetString(-588468793);

      try
      {
        if (cloudConnection.addFolder(_goToPoint + folderNameInput.GetAnswer()))
          LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
        else
          MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377852)));
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588377616) + ex.Message, ServiceEvent.Event, string.Empty);
        MessageBox.Show(ex.Message);
      }

      Logger.message(StringLookup.GetString(-588377642), ServiceEvent.Event, string.Empty);
    }

    private void delete_click(object sender, RoutedEventArgs e)
    {
      deleteCloudObjectCommandProcess();
    }

    /// <summary>
    /// Deletes the selected listing entries on a BackgroundWorker behind the blocking overlay. The
    /// cancel button is disabled because this work cannot be stopped. Items without a size are
    /// deleted as folders.
    /// </summary>
    private void deleteCloudObjectCommandProcess()
    {
      IList lstItems = item_list.SelectedItems;
      if (lstItems == null || lstItems.Count == 0)
        return;

      if (MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377679)) + StringLookup.GetString(-588396463)
        + Translator.GetTrad(StringLookup.GetString(-588377700)) + StringLookup.GetString(-588381845) + lstItems.Count.ToString()
        , Translator.GetTrad(StringLookup.GetString(-588377989)), MessageBoxButton.YesNo, MessageBoxImage.Exclamation)
        == MessageBoxResult.No)
        return;

      // A listing still running would refill item_list while the selected items are being deleted,
      // so it is aborted first.
      if (filesLoading)
        bgWorkerListFiles.Abort();

      filesLoading = false;
      filesLoadingPanel.Visibility = Visibility.Hidden;
      filesLoadingProgress.IsIndeterminate = false;
      marginModifier.Left = mainGrid.ActualWidth / 2 - 125;
      marginModifier.Top = mainGrid.ActualHeight / 2 - 50;
      loadingPanel.Margin = marginModifier;
      stopLoadingButton.IsEnabled = false;
      loading_buckets_text.Content = Translator.GetTrad(StringLookup.GetString(-588378028)) + StringLookup.GetString(-588376526);
      showLoading();

      BackgroundWorker deleteObject = new BackgroundWorker();
      deleteObject.DoWork += new DoWorkEventHandler(
        (s, args) =>
        {
          foreach (FileDetails datum in (IList)args.Argument)
          {
            bool isFolder = datum.size == null;

            string pathDelete = string.Empty;
            if (_uploaderFolder.Length > 0)
              pathDelete = _uploaderFolder + StringLookup.GetString(-588468793) + datum.fileName;
            else pathDelete = datum.fileName;

            if (!cloudConnection.delete(pathDelete, isFolder))
              rejectDeletion++;
          }
        });

      deleteObject.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
        (s, args) =>
        {
          // The folder is reloaded only when every delete succeeded. Otherwise the count of
          // rejected items is shown and the old listing stays.
          if (rejectDeletion > 0)
          {
            Logger.alert(StringLookup.GetString(-588378067) + rejectDeletion.ToString(), ServiceEvent.Event, string.Empty);
            MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588377870)) + StringLookup.GetString(-588381845) + rejectDeletion.ToString(),
              Translator.GetTrad(StringLookup.GetString(-588378785)), MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          else
            LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);

          hideLoading();
          loading_buckets_text.Content = Translator.GetTrad(StringLookup.GetString(-588376489)) + StringLookup.GetString(-588376526);
          stopLoadingButton.IsEnabled = true;
        });

      // The counter is reset before the worker starts, because it is shared with earlier deletes
      // and only ever incremented.
      rejectDeletion = 0;
      deleteObject.RunWorkerAsync(lstItems);
    }

    private void download_click(object sender, RoutedEventArgs e)
    {
      downloadSelected();
    }

    private void downloadMenu_Click(object sender, RoutedEventArgs e)
    {
      if (addingTransfers)
      {
        Logger.alert(StringLookup.GetString(-588374558), ServiceEvent.Event, string.Empty);
        MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588374612)), Translator.GetTrad(StringLookup.GetString(-588377472)),
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      downloadSelected();
    }

    /// <summary>
    /// Asks for a local folder and then queues the selection on an STA background thread. The
    /// selected items are copied first, while still on the UI thread.
    /// </summary>
    private void downloadSelected()
    {
      IList lstItems = item_list.SelectedItems;
      if (lstItems == null || lstItems.Count == 0)
        return;

      string localFolder = string.Empty;
      Feedback.sendFeedback(StringLookup.GetString(-588377945), StringLookup.GetString(-588377932), StringLookup.GetString(-588377973));
      Logger.message(StringLookup.GetString(-588377958), ServiceEvent.Event, string.Empty);

      List<FileDetails> selectedFiles = new List<FileDetails>();
      try
      {
        foreach (FileDetails file in lstItems)
          selectedFiles.Add(file);
      }
      catch { }

      // The custom folder browser is tried first. If it throws, the Windows Forms dialog is used,
      // and an empty path means the user cancelled.
      try
      {
        FolderBrowser folderBrowser = new FolderBrowser();
        folderBrowser.SetFoldersOnly(true);
        if (folderBrowser.ShowDialog() != DialogResultCode.OK)
          return;
        localFolder = folderBrowser.GetSelectedPath();
      }
      catch (Exception)
      {
        Logger.alert(StringLookup.GetString(-588374149), ServiceEvent.Event, string.Empty);
        System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
        folderDialog.Description = StringLookup.GetString(-588374214);
        folderDialog.ShowDialog();

        if (folderDialog.SelectedPath == string.Empty)
          return;
        localFolder = folderDialog.SelectedPath;
      }

      startAddingTransfers();

      downloadListThread = new Thread(() =>
      {
        foreach (FileDetails file in selectedFiles)
        {
          // Clicking X on the adding-transfers panel clears the flag and ends the loop between
          // items.
          if (!addingTransfers)
            break;

          try
          {
            downloadItem(file, localFolder);
          }
          catch (Exception ex)
          {
            statusLabel.Dispatcher.Invoke(new Action(() => statusLabel.Content = ex.Message));
          }
        }

        // The UI is always restored, even when single items failed. Their messages only go to the
        // status label.
        downloadButton.Dispatcher.Invoke(new Action(stopAddingTransfers));
      });
      downloadListThread.SetApartmentState(ApartmentState.STA);
      downloadListThread.IsBackground = true;
      downloadListThread.Start();
    }

    /// <summary>
    /// Queues one file for download, or walks a folder and recurses into each child. Each level
    /// adds the folder name under localFolder. It does nothing once addingTransfers is cleared,
    /// which is how the cancel button and the end of a batch stop recursion.
    /// </summary>
    private void downloadItem(FileDetails file, string localFolder)
    {
      if (!addingTransfers)
        return;

      // An empty fullPath means the item came from the listing without full details. The code
      // first looks it up as container plus name. If that throws, it lists the item as a folder
      // under the current path, queues its children and returns.
      if (file.fullPath == string.Empty)
      {
        try
        {
          file = cloudConnection.getFileInfo(containerList.SelectedValue.ToString() + StringLookup.GetString(-588468793)
            + file.fileName + StringLookup.GetString(-588468793));
        }
        catch (Exception)
        {
          try
          {
            string folderPath = string.Empty;
            if (_uploaderFolder == string.Empty)
              folderPath = containerList.SelectedValue.ToString() + StringLookup.GetString(-588468793)
                + file.fileName + StringLookup.GetString(-588468793);
            else
              folderPath = containerList.SelectedValue.ToString() + StringLookup.GetString(-588468793) + _uploaderFolder
                + StringLookup.GetString(-588468793) + file.fileName + StringLookup.GetString(-588468793);

            foreach (FileDetails child in cloudConnection.getFileList(folderPath, true, false))
              downloadItem(child, localFolder + StringLookup.GetString(-588460500) + file.fileName);
            return;
          }
          catch (Exception ex)
          {
            // This is shown from a background thread when a folder cannot be listed. The listing
            // is then reloaded.
            MessageBox.Show(ex.Message, Translator.GetTrad(StringLookup.GetString(-588378785)), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            if (containerList.SelectedValue == null)
              return;
            LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
          }
        }
      }

      // A null size or a name ending in the separator marks a folder, and its children are queued
      // into a local subfolder of the same name.
      if (file.size == null || file.fileName.EndsWith(StringLookup.GetString(-588468793)))
      {
        foreach (FileDetails child in cloudConnection.getFileList(file.fullPath, true, false))
          downloadItem(child, localFolder + StringLookup.GetString(-588460500) + file.fileName);
        return;
      }

      string remotePath = file.fullPath;
      // Duplicates are skipped only while an entry for the same remote path is DOWNLOADING or
      // QUEUED. Finished or failed entries do not block a new one. Reading Items from this thread
      // may throw, which is ignored and then counts as "not queued".
      bool alreadyQueued = false;
      try
      {
        foreach (transferDetails queued in activeTransfersList.Items)
        {
          if (queued.remotePath == remotePath)
          {
            if (queued.status == TransferStatus.DOWNLOADING || queued.status == TransferStatus.QUEUED)
              alreadyQueued = true;
          }
        }
      }
      catch { }

      if (alreadyQueued)
        return;

      transferDetails newTransfer = new transferDetails();
      newTransfer.details = file;
      newTransfer.type = cloudConnection.getCloudServiceName();
      newTransfer.cloudIstance = cloudConnection;
      newTransfer.fileName = file.fileName;
      newTransfer.remotePath = remotePath;
      // The local target is left to the connection, built from the remote path, the chosen folder
      // and the file name.
      newTransfer.localPath = cloudConnection.generateLocalPath(remotePath, localFolder, file.fileName);
      newTransfer.status = TransferStatus.QUEUED;
      newTransfer.statusText = Translator.GetTrad(StringLookup.GetString(-588378431));
      newTransfer.byteTotal = file.size;
      newTransfer.timeStart = DateTime.Now;
      newTransfer.fileLenght = file.fileSize;
      newTransfer.tranType = TransferType.DOWNLOAD;
      newTransfer.AbsolutePath = StringLookup.GetString(-588468793) + cloudConnection.getAccount() + StringLookup.GetString(-588468793)
        + newTransfer.remotePath.Replace('\\', '/');

      // The entry is added to the list before it is queued, so it is visible by the time a
      // dispatcher can take it. Invoke blocks until the UI thread has added it.
      activeTransfersList.Dispatcher.Invoke(new Action(() => activeTransfersList.Items.Add(newTransfer)));
      lock (transferDownload)
        transferDownload.Enqueue(newTransfer);

      // After an abort, new items are only queued. No dispatcher starts until play is pressed.
      if (!transfersStopped)
      {
        // At most one download dispatcher runs at a time. A live one will take the new item from
        // the queue itself.
        if (downloadThread == null || !downloadThread.IsAlive)
        {
          downloadThread = new Thread(new ThreadStart(LongDownload));
          downloadThread.SetApartmentState(ApartmentState.STA);
          downloadThread.IsBackground = true;
          if (!transfersPaused)
            pauseResumeImage.Dispatcher.Invoke(new Action(BlockingUploadingDownloading));
          downloadThread.Start();
        }
      }
    }

    /// <summary>
    /// Queues one local file for upload, or recreates a local folder tree under remoteFolder. A
    /// folder's files go first, then its subfolders, each into remoteFolder plus the folder name
    /// taken after the last backslash.
    /// </summary>
    private void uploadFileOrFolder(string localPath, string remoteFolder)
    {
      bool alreadyQueued = false;
      if ((File.GetAttributes(localPath) & FileAttributes.Directory) == FileAttributes.Directory)
      {
        string folderName = localPath.Substring(localPath.LastIndexOf('\\') + 1);
        string target = remoteFolder.EndsWith(StringLookup.GetString(-588468793))
          ? remoteFolder + folderName
          : remoteFolder + StringLookup.GetString(-588468793) + folderName;

        foreach (string file in Directory.EnumerateFiles(localPath, StringLookup.GetString(-588374241), SearchOption.TopDirectoryOnly))
          uploadFileOrFolder(file, target);

        foreach (string folder in Directory.EnumerateDirectories(localPath))
          uploadFileOrFolder(folder, target);
        return;
      }

      FileDetails fdSingle = new FileDetails();
      fdSingle.loadFlag = false;
      // A file whose details cannot be read is skipped without any message.
      if (!fdSingle.getLocalFileInfo(localPath))
        return;

      string remotePath = string.Empty;
      if (remoteFolder.EndsWith(StringLookup.GetString(-588468793)))
        remotePath = remoteFolder + fdSingle.fileName;
      else remotePath = remoteFolder + StringLookup.GetString(-588468793) + fdSingle.fileName;

      // The duplicate check works like downloadItem's, but looks at UPLOADING or QUEUED entries
      // with the same remote path.
      try
      {
        foreach (transferDetails queued in activeTransfersList.Items)
        {
          if (queued.remotePath == remotePath)
          {
            if (queued.status == TransferStatus.UPLOADING || queued.status == TransferStatus.QUEUED)
              alreadyQueued = true;
          }
        }
      }
      catch { }

      if (alreadyQueued)
        return;

      transferDetails newTransfer = new transferDetails();
      newTransfer.details = fdSingle;
      newTransfer.type = cloudConnection.getCloudServiceName();
      newTransfer.cloudIstance = cloudConnection;
      newTransfer.fileName = fdSingle.fileName;
      newTransfer.remotePath = remotePath;
      newTransfer.localPath = localPath;
      newTransfer.status = TransferStatus.QUEUED;
      newTransfer.statusText = Translator.GetTrad(StringLookup.GetString(-588378431));
      newTransfer.byteTotal = fdSingle.size;
      newTransfer.timeStart = DateTime.Now;
      newTransfer.fileLenght = fdSingle.fileSize;
      newTransfer.tranType = TransferType.UPLOAD;
      newTransfer.AbsolutePath = StringLookup.GetString(-588468793) + cloudConnection.getAccount() + StringLookup.GetString(-588468793)
        + newTransfer.remotePath.Replace('\\', '/');
      // The container is the text before the first '/' of remoteFolder. If there is no '/',
      // IndexOf returns -1 and Substring throws, and the caller puts the message in the status
      // bar.
      newTransfer.container = remoteFolder.Substring(0, remoteFolder.IndexOf('/'));

      activeTransfersList.Dispatcher.Invoke(new Action(() => activeTransfersList.Items.Add(newTransfer)));
      // Unlike the download queue, nothing locks here, since ConcurrentQueue is thread safe on its
      // own.
      transferUpload.Enqueue(newTransfer);

      if (!transfersStopped)
      {
        if (uploadThread == null || !uploadThread.IsAlive)
        {
          uploadThread = new Thread(new ThreadStart(LongUpload));
          uploadThread.SetApartmentState(ApartmentState.STA);
          uploadThread.IsBackground = true;
          if (!transfersPaused)
            pauseResumeImage.Dispatcher.Invoke(new Action(BlockingUploadingDownloading));
          uploadThread.Start();
        }
      }
    }

    /// <summary>
    /// Transfers parked by an abort are handed out before anything still queued, so a restart
    /// resumes in the order they were taken. The first parked entry of the requested direction
    /// wins.
    /// </summary>
    private transferDetails getNextTransfer(bool download)
    {
      // The count is read without the lock only as a shortcut. The list is scanned again under the
      // lock.
      if (stoppedTransfers.Count == 0)
        return dequeueTransfer(download);

      lock (stoppedTransfers)
      {
        foreach (transferDetails stopped in stoppedTransfers)
        {
          if (download ? stopped.tranType == TransferType.DOWNLOAD : stopped.tranType == TransferType.UPLOAD)
          {
            // Removing inside the foreach is allowed here only because the method returns at once,
            // before the enumerator moves again.
            stoppedTransfers.Remove(stopped);
            return stopped;
          }
        }
      }
      return dequeueTransfer(download);
    }

    /// <summary>
    /// Returns null when the queue is empty, which is what ends the LongDownload and LongUpload
    /// loops.
    /// </summary>
    private transferDetails dequeueTransfer(bool download)
    {
      transferDetails next;
      if (download)
      {
        lock (transferDownload)
        {
          if (transferDownload.TryDequeue(out next))
            return next;
          return null;
        }
      }

      lock (transferUpload)
      {
        if (transferUpload.TryDequeue(out next))
          return next;
        return null;
      }
    }

    /// <summary>
    /// Must run on the UI thread, which is why callers on other threads go through the Dispatcher.
    /// </summary>
    private void removeFromActiveList(transferDetails transfer)
    {
      activeTransfersList.Items.Remove(transfer);
      activeTransfersList.Items.Refresh();
    }

    /// <summary>
    /// Dispatcher loop for downloads, with one instance per downloadThread. It takes transfers one
    /// by one, waits for a free permit and a possible resume, resolves local file conflicts, then
    /// hands each transfer to its own runDownload thread. It ends when both queues are empty or
    /// transfers are stopped.
    /// </summary>
    private void LongDownload()
    {
      try
      {
        FileDetails localInfo = new FileDetails();
        // The "apply to all" answer lives only as long as this loop. A new downloadThread asks the
        // user again.
        bool rememberChoice = false;
        bool overwrite = false;
        transferDetails current = getNextTransfer(true);

        while (current != null)
        {
          transferDetails transfer = current;
          // The permit is taken before the pause check, so a paused loop still holds one slot.
          // Every path below that does not start a worker must release it, or the pool shrinks for
          // good.
          downloadSemaphore.WaitOne();
          // resumeEvent is auto-reset, so each Set wakes only one waiting loop. A woken loop sets
          // it again so that the other loop wakes too.
          if (transfersPaused)
          {
            resumeEvent.WaitOne();
            resumeEvent.Set();
          }

          // When stopped, the transfer just taken is parked in stoppedTransfers instead of being
          // lost. getNextTransfer hands it out first after a restart.
          if (transfersStopped)
          {
            lock (stoppedTransfers)
              stoppedTransfers.Add(transfer);
            downloadSemaphore.Release();
            return;
          }

          bool skip = false;
          try
          {
            if (File.Exists(transfer.localPath))
            {
              // Without a remembered answer the user is asked about each existing file. With one,
              // the stored overwrite choice decides on its own.
              if (!rememberChoice)
              {
                // If the local file's details cannot be read, the file is skipped and never
                // overwritten.
                if (!localInfo.getLocalFileInfo(transfer.localPath))
                  skip = true;
                else
                {
                  // The dialog is placed 100 px right of and below the main window's last tracked
                  // position. This thread is STA so it can show a WPF window.
                  ConflictWindow conflict = new ConflictWindow(transfer.details, localInfo, gui_corporate)
                  {
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Top = windowTop + 100,
                    Left = windowLeft + 100
                  };
                  conflict.ShowDialog();
                  // A value other than 0 or 1 leaves the earlier choice in place.
                  if (conflict.ApplyToAllChoice == 1)
                    rememberChoice = true;
                  if (conflict.ApplyToAllChoice == 0)
                    rememberChoice = false;
                  if (conflict.OverwriteChoice == 1)
                    overwrite = true;
                  if (conflict.OverwriteChoice == 0)
                  {
                    overwrite = false;
                    skip = true;
                  }
                }
              }
              else if (!overwrite)
                skip = true;
            }
          }
          catch (Exception ex)
          {
            Logger.error(StringLookup.GetString(-588374043) + ex.Message, ServiceEvent.Event, string.Empty);
            downloadSemaphore.Release();
            current = getNextTransfer(true);
            continue;
          }

          if (skip)
          {
            activeTransfersList.Dispatcher.BeginInvoke(new Action(() => removeFromActiveList(transfer)));
            downloadSemaphore.Release();
            current = getNextTransfer(true);
            continue;
          }

          if (monitorThread == null || !monitorThread.IsAlive)
          {
            monitorThread = new Thread(new ThreadStart(monitorTransfers));
            monitorThread.SetApartmentState(ApartmentState.STA);
            monitorThread.IsBackground = true;
            monitorThread.Start();
          }

          // An entry without a size is a folder and is never downloaded here, so it leaves the
          // list and the permit goes straight back.
          if (transfer.details.size == null)
          {
            activeTransfersList.Dispatcher.BeginInvoke(new Action(() => removeFromActiveList(transfer)));
            downloadSemaphore.Release();
          }
          else
          {
            transfer.status = TransferStatus.RUNNING;
            transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588376489));
            transfer.lastProgress = 0;

            try
            {
              Thread worker = new Thread(() => runDownload(transfer));
              worker.SetApartmentState(ApartmentState.STA);
              // This is a foreground thread, so a running transfer keeps the process alive until
              // Download returns.
              worker.IsBackground = false;
              worker.Start();
            }
            catch (Exception ex)
            {
              downloadSemaphore.Release();
              Logger.error(StringLookup.GetString(-588374099) + ex.Message, ServiceEvent.Event, string.Empty);
              transfer.status = TransferStatus.ERROR;
              transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588378785));
            }
          }

          current = getNextTransfer(true);
        }
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588374120) + ex.Message, ServiceEvent.Event, string.Empty);
      }
    }

    /// <summary>
    /// Upload dispatcher loop, the counterpart of LongDownload. It checks for conflicts against the
    /// remote copy through cloudConnection instead of the local disk.
    /// </summary>
    private void LongUpload()
    {
      try
      {
        bool rememberChoice = false;
        bool overwrite = false;
        transferDetails current = getNextTransfer(false);

        while (current != null)
        {
          transferDetails transfer = current;
          uploadSemaphore.WaitOne();
          if (transfersPaused)
          {
            resumeEvent.WaitOne();
            resumeEvent.Set();
          }

          if (transfersStopped)
          {
            lock (stoppedTransfers)
              stoppedTransfers.Add(transfer);
            uploadSemaphore.Release();
            return;
          }

          bool skip = false;
          try
          {
            // A remote lookup that throws lands in the catch below. The upload is then dropped and
            // its permit released.
            if (cloudConnection.fileExists(transfer.remotePath))
            {
              if (!rememberChoice)
              {
                FileDetails remoteInfo = cloudConnection.getFileInfo(transfer.remotePath);
                ConflictWindow conflict = new ConflictWindow(transfer.details, remoteInfo, gui_corporate)
                {
                  WindowStartupLocation = WindowStartupLocation.Manual,
                  Top = windowTop + 100,
                  Left = windowLeft + 100
                };
                conflict.ShowDialog();
                if (conflict.ApplyToAllChoice == 1)
                  rememberChoice = true;
                if (conflict.ApplyToAllChoice == 0)
                  rememberChoice = false;
                if (conflict.OverwriteChoice == 1)
                  overwrite = true;
                if (conflict.OverwriteChoice == 0)
                {
                  overwrite = false;
                  skip = true;
                }
              }
              else if (!overwrite)
                skip = true;
            }
          }
          catch (Exception ex)
          {
            Logger.error(StringLookup.GetString(-588374043) + ex.Message, ServiceEvent.Event, string.Empty);
            uploadSemaphore.Release();
            current = getNextTransfer(false);
            continue;
          }

          if (skip)
          {
            activeTransfersList.Dispatcher.BeginInvoke(new Action(() => removeFromActiveList(transfer)));
            uploadSemaphore.Release();
            current = getNextTransfer(false);
            continue;
          }

          if (monitorThread == null || !monitorThread.IsAlive)
          {
            monitorThread = new Thread(new ThreadStart(monitorTransfers));
            monitorThread.SetApartmentState(ApartmentState.STA);
            monitorThread.IsBackground = true;
            monitorThread.Start();
          }

          transfer.status = TransferStatus.RUNNING;
          transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588376489));
          transfer.lastProgress = 0;

          try
          {
            Thread worker = new Thread(() => runUpload(transfer));
            worker.SetApartmentState(ApartmentState.STA);
            worker.IsBackground = false;
            worker.Start();
          }
          catch (Exception ex)
          {
            uploadSemaphore.Release();
            Logger.error(StringLookup.GetString(-588374448) + ex.Message, ServiceEvent.Event, string.Empty);
            transfer.status = TransferStatus.ERROR;
            transfer.statusText = Translator.GetTrad(StringLookup.GetString(-588378785));
          }

          current = getNextTransfer(false);
        }
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588374473) + ex.Message, ServiceEvent.Event, string.Empty);
      }
    }

    /// <summary>
    /// Runs on its own foreground worker thread, one per download. It owns one download permit,
    /// taken by LongDownload, and gives it back only after the transfer has been moved to the
    /// completed or failed list.
    /// </summary>
    private void runDownload(transferDetails transfer)
    {
      // This is the OS thread id, not the managed id. monitorTransfers compares it against
      // Process.Threads, which only reports OS ids.
      int threadId = NativeMethods.GetCurrentWin32ThreadId();
      lock (activeThreadIds)
        activeThreadIds.Add(NativeMethods.GetCurrentWin32ThreadId());

      if (!transfersPaused)
        pauseResumeImage.Dispatcher.Invoke(new Action(BlockingUploadingDownloading));

      try
      {
        lock (runningTransfers)
          runningTransfers.Add(transfer);
        // This blocks until the transfer finishes, fails or is aborted. Pause is handled inside
        // through transfer.pause and transfer.pauseSemaphore.
        transfer.cloudIstance.Download(transfer);
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588379846) + ex.Message, ServiceEvent.Event, string.Empty);
      }
      finally
      {
        lock (runningTransfers)
          runningTransfers.Remove(transfer);
      }

      try
      {
        // The status left after Download decides which list the transfer lands in. Anything that
        // is neither COMPLETED nor ABORTED is turned into ERROR, so it can be retried from the
        // failed list.
        if (transfer.status == TransferStatus.COMPLETED)
          completedList.Dispatcher.Invoke(new Action(() => completedList.Items.Add(transfer)));
        else
        {
          if (transfer.status != TransferStatus.ABORTED)
            transfer.status = TransferStatus.ERROR;
          failedList.Dispatcher.Invoke(new Action(() => failedList.Items.Add(transfer)));
        }
        activeTransfersList.Dispatcher.Invoke(new Action(() => activeTransfersList.Items.Remove(transfer)));
      }
      catch { }

      // This permit was taken in LongDownload before the worker started. Releasing it lets the
      // dispatcher loop start the next queued download.
      try
      {
        downloadSemaphore.Release();
      }
      catch { }

      // When no transfer is left running, the button goes back to the play icon.
      if (runningTransfers.Count == 0)
        pauseResumeImage.Dispatcher.Invoke(new Action(resetInterface));

      try
      {
        lock (activeThreadIds)
          activeThreadIds.Remove(threadId);
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588379882) + ex.Message, ServiceEvent.Event, string.Empty);
      }
    }

    /// <summary>
    /// This is the upload counterpart of runDownload and follows the same rules. It holds one
    /// upload permit and gives it back once the transfer is listed as completed or failed.
    /// </summary>
    private void runUpload(transferDetails transfer)
    {
      int threadId = NativeMethods.GetCurrentWin32ThreadId();
      lock (activeThreadIds)
        activeThreadIds.Add(NativeMethods.GetCurrentWin32ThreadId());

      if (!transfersPaused)
        pauseResumeImage.Dispatcher.Invoke(new Action(BlockingUploadingDownloading));

      try
      {
        lock (runningTransfers)
          runningTransfers.Add(transfer);
        transfer.cloudIstance.Upload(transfer);
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588379711) + ex.Message, ServiceEvent.Event, string.Empty);
      }
      finally
      {
        lock (runningTransfers)
          runningTransfers.Remove(transfer);
      }

      try
      {
        if (transfer.status == TransferStatus.COMPLETED)
          completedList.Dispatcher.Invoke(new Action(() => completedList.Items.Add(transfer)));
        else
        {
          if (transfer.status != TransferStatus.ABORTED)
            transfer.status = TransferStatus.ERROR;
          failedList.Dispatcher.Invoke(new Action(() => failedList.Items.Add(transfer)));
        }
        activeTransfersList.Dispatcher.Invoke(new Action(() => activeTransfersList.Items.Remove(transfer)));
      }
      catch { }

      try
      {
        uploadSemaphore.Release();
      }
      catch { }

      if (runningTransfers.Count == 0)
        pauseResumeImage.Dispatcher.Invoke(new Action(resetInterface));

      try
      {
        lock (activeThreadIds)
          activeThreadIds.Remove(threadId);
      }
      catch (Exception ex)
      {
        Logger.error(StringLookup.GetString(-588379681) + ex.Message, ServiceEvent.Event, string.Empty);
      }
    }

    /// <summary>
    /// Runs while any transfer thread lives. Every 300 ms it refreshes the active list so changed
    /// progress and status show up. Every 7th tick, about 2.1 s, it drops ids of OS threads that no
    /// longer exist. When none are left it stops and reloads the current folder's file list.
    /// </summary>
    private void monitorTransfers()
    {
      bool running = true;
      int tick = 0;
      while (running)
      {
        Thread.Sleep(300);
        activeTransfersList.Dispatcher.BeginInvoke(new Action(() => activeTransfersList.Items.Refresh()));

        // The tick is 0 on the first pass, so the first check happens after only 300 ms.
        if (tick % 7 == 0)
        {
          List<int> finished = new List<int>();
          ProcessThreadCollection threads = Process.GetCurrentProcess().Threads;
          lock (activeThreadIds)
          {
            foreach (int id in activeThreadIds)
            {
              bool alive = false;
              foreach (ProcessThread thread in threads)
              {
                if (thread.Id == id)
                {
                  alive = true;
                  break;
                }
              }
              if (!alive)
                finished.Add(id);
            }

            foreach (int id in finished)
              activeThreadIds.Remove(id);
          }

          // This only reads the count, but the list may already be empty before any worker has
          // added its id. In that case monitoring stops early and the next dispatcher pass starts
          // it again.
          if (activeThreadIds.Count == 0)
            running = false;
        }

        tick++;
        // The counter wraps well before int.MaxValue (2147483647), so it can never overflow.
        if (tick > 2000000000)
          tick = 0;
      }

      // This runs on the UI thread after transfers end, so uploads show up in the listing. With no
      // container selected the call throws and is ignored.
      item_list.Dispatcher.BeginInvoke(new Action(() =>
      {
        try
        {
          LoadListOfFiles(containerList.SelectedValue.ToString(), string.Empty);
        }
        catch { }
      }));
    }

    // handling drag & drop 
    private void item_list_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Delete)
        deleteCloudObjectCommandProcess();
    }

    private void item_list_OnDrag(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
        e.Effects = DragDropEffects.All;
      else e.Effects = DragDropEffects.None;
    }

    /// <summary>
    /// Drops are ignored while a batch is still being queued. The target is the selected container
    /// plus the current folder.
    /// </summary>
    private void item_list_Drop(object sender, DragEventArgs e)
    {
      if (addingTransfers || containerList.SelectedValue == null)
        return;

      startAddingTransfers();

      string remoteFolder = containerList.SelectedValue.ToString() + StringLookup.GetString(-588468793) + _uploaderFolder;
      string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
      if (files.Length != 0)
      {
        Logger.message(StringLookup.GetString(-588374363), ServiceEvent.Event, string.Empty);
        Feedback.sendFeedback(StringLookup.GetString(-588377945), StringLookup.GetString(-588377932), StringLookup.GetString(-588374293));
      }

      uploadListThread = new Thread(() => uploadFiles(files, remoteFolder));
      uploadListThread.SetApartmentState(ApartmentState.STA);
      uploadListThread.IsBackground = true;
      uploadListThread.Start();
    }

    // upload button
    private void add_file_button(object sender, RoutedEventArgs e)
    {
      if (containerList.SelectedValue == null || containerList.SelectedValue.ToString() == string.Empty)
        return;

      OpenFileDialog fileDialog = new OpenFileDialog
      {
        Multiselect = true
      };

      if (fileDialog.ShowDialog() == true)
      {
        Feedback.sendFeedback(StringLookup.GetString(-588377945), StringLookup.GetString(-588377932), StringLookup.GetString(-588374293));

        // FILENAMES LIST UPLOADING
        string[] names = fileDialog.FileNames;

        startAddingTransfers();

        string remoteFolder = containerList.SelectedValue.ToString() + StringLookup.GetString(-588468793) + _uploaderFolder;

        uploadListThread = new Thread(() => uploadFiles(names, remoteFolder));
        uploadListThread.SetApartmentState(ApartmentState.STA);
        uploadListThread.IsBackground = true;
        uploadListThread.Start();
      }
    }

    /// <summary>
    /// Queues each dropped or chosen path in order. It stops between items when the cancel button
    /// clears addingTransfers, and per-item errors go to the status label.
    /// </summary>
    private void uploadFiles(string[] files, string remoteFolder)
    {
      foreach (string d in files)
      {
        if (!addingTransfers)
          break;

        try
        {
          uploadFileOrFolder(d, remoteFolder);
        }
        catch (Exception ex)
        {
          statusLabel.Dispatcher.Invoke(new Action(() => statusLabel.Content = ex.Message));
        }
      }

      downloadButton.Dispatcher.Invoke(new Action(stopAddingTransfers));
    }

    /// <summary>
    /// addingTransfers is both the "batch in progress" flag and the stop signal read by
    /// downloadItem and uploadFiles.
    /// </summary>
    private void startAddingTransfers()
    {
      transferLoadingPanel.Visibility = Visibility.Visible;
      transferLoadingProgress.IsIndeterminate = true;
      downloadButton.IsEnabled = false;
      uploadButton.IsEnabled = false;
      addingTransfers = true;
      downloadImage.Opacity = 0.5;
      uploadImage.Opacity = 0.5;
    }

    private void stopAddingTransfers()
    {
      downloadImage.Opacity = 1;
      uploadImage.Opacity = 1;
      addingTransfers = false;
      downloadButton.IsEnabled = true;
      uploadButton.IsEnabled = true;
      transferLoadingPanel.Visibility = Visibility.Hidden;
      transferLoadingProgress.IsIndeterminate = false;
    }

    private void stopAddingTransfers_Click(object sender, RoutedEventArgs e)
    {
      stopAddingTransfers();
    }

    /// <summary>
    /// Only entries without a size are folders, and double-clicking one opens it relative to the
    /// current path.
    /// </summary>
    private void item_list_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      FileDetails clickedItem = ((ListViewItem)sender).Content as FileDetails;

      // entro nella sottocartella
      if (clickedItem.size == null)
        LoadListOfFiles(containerList.SelectedValue.ToString(), clickedItem.fileName);
    }

    private void entry_exit(object sender, RoutedEventArgs e)
    {
      Application.Current.Shutdown();
    }

    // about us
    private void entry_info(object sender, RoutedEventArgs e)
    {
      AboutWindow a = new AboutWindow(gui_corporate)
      {
        Owner = this
      };
      a.ShowDialog();
    }

    private void entry_docs(object sender, RoutedEventArgs e)
    {
      Logger.message(StringLookup.GetString(-588376608), ServiceEvent.Event, string.Empty);
      ExternalApp.OpenLink(StringLookup.GetString(-588376640));
    }

    private void change_window_size(object sender, SizeChangedEventArgs e)
    {
      if (showLoad)
      {
        marginModifier.Left = mainGrid.ActualWidth / 2 - 125;
        marginModifier.Top = mainGrid.ActualHeight / 2 - 50;
        loadingPanel.Margin = marginModifier;
      }
    }

    private void stop_loading(object sender, RoutedEventArgs e)
    {
      if (showLoad)
      {
        bgWorkerList.CancelAsync();

        showLoad = false;
        if (bgWorkerList.IsBusy)
        {
          bgWorkerList.Abort();
          bgWorkerList.Dispose();
        }
        hideLoading();

        statusLabel.Content = Translator.GetTrad(StringLookup.GetString(-588379505));
        Logger.message(StringLookup.GetString(-588374387), ServiceEvent.Event, string.Empty);
      }
    }

    private void stop_loading_files(object sender, RoutedEventArgs e)
    {
      if (filesLoading)
        bgWorkerListFiles.Abort();

      filesLoading = false;
      filesLoadingPanel.Visibility = Visibility.Hidden;
      filesLoadingProgress.IsIndeterminate = false;
      Logger.message(StringLookup.GetString(-588374676), ServiceEvent.Event, string.Empty);
    }

    /// <summary>
    /// The upload connection limit stays within 1 to 10. Changing MaximumCount affects transfers
    /// waiting for a permit, and the count is stored so an abort and restart keeps it.
    /// </summary>
    private void uploadThreadsUp_Click(object sender, RoutedEventArgs e)
    {
      if (uploadSemaphore.MaximumCount < 10)
      {
        uploadSemaphore.MaximumCount = uploadSemaphore.MaximumCount + 1;
        SimUp.Text = uploadSemaphore.MaximumCount.ToString();
        cloudUploadConnectionNumber = uploadSemaphore.MaximumCount;
        Logger.message(StringLookup.GetString(-588374702) + uploadSemaphore.MaximumCount.ToString(), ServiceEvent.Event, string.Empty);
      }
    }

    private void uploadThreadsDown_Click(object sender, RoutedEventArgs e)
    {
      if (uploadSemaphore.MaximumCount > 1)
      {
        uploadSemaphore.MaximumCount = uploadSemaphore.MaximumCount - 1;
        SimUp.Text = uploadSemaphore.MaximumCount.ToString();
        cloudUploadConnectionNumber = uploadSemaphore.MaximumCount;
        Logger.message(StringLookup.GetString(-588374702) + uploadSemaphore.MaximumCount.ToString(), ServiceEvent.Event, string.Empty);
      }
    }

    private void downloadThreadsUp_Click(object sender, RoutedEventArgs e)
    {
      if (downloadSemaphore.MaximumCount < 10)
      {
        downloadSemaphore.MaximumCount = downloadSemaphore.MaximumCount + 1;
        SimDown.Text = downloadSemaphore.MaximumCount.ToString();
        cloudDownloadConnectionNumber = downloadSemaphore.MaximumCount;
        Logger.message(StringLookup.GetString(-588374731) + downloadSemaphore.MaximumCount.ToString(), ServiceEvent.Event, string.Empty);
      }
    }

    private void downloadThreadsDown_Click(object sender, RoutedEventArgs e)
    {
      if (downloadSemaphore.MaximumCount > 1)
      {
        downloadSemaphore.MaximumCount = downloadSemaphore.MaximumCount - 1;
        SimDown.Text = downloadSemaphore.MaximumCount.ToString();
        cloudDownloadConnectionNumber = downloadSemaphore.MaximumCount;
        Logger.message(StringLookup.GetString(-588374731) + downloadSemaphore.MaximumCount.ToString(), ServiceEvent.Event, string.Empty);
      }
    }

    private void removeSelectedCompleted(object sender, RoutedEventArgs e)
    {
      foreach (transferDetails delta in new ArrayList(completedList.SelectedItems))
        completedList.Items.Remove(delta);
    }

    private void clearCompleted(object sender, RoutedEventArgs e)
    {
      completedList.Items.Clear();
    }

    /// <summary>
    /// Runs on the UI thread. addingTransfers is set because downloadItem does nothing without it.
    /// Failed downloads are queued again to their saved local path and uploads from their local
    /// file, and then the selected rows are removed.
    /// </summary>
    private void retryFailed(object sender, RoutedEventArgs e)
    {
      if (addingTransfers)
      {
        Logger.alert(StringLookup.GetString(-588374558), ServiceEvent.Event, string.Empty);
        MessageBox.Show(Translator.GetTrad(StringLookup.GetString(-588374612)), Translator.GetTrad(StringLookup.GetString(-588377472)),
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      addingTransfers = true;
      try
      {
        foreach (transferDetails node in failedList.SelectedItems)
        {
          if (node.tranType == TransferType.DOWNLOAD)
            downloadItem(node.details, node.localPath);
          else uploadFileOrFolder(node.localPath, node.remotePath.Substring(0, node.remotePath.Length - node.fileName.Length));
        }

        foreach (transferDetails delta in new ArrayList(failedList.SelectedItems))
          failedList.Items.Remove(delta);
      }
      finally
      {
        addingTransfers = false;
      }
    }

    private void removeSelectedFailed(object sender, RoutedEventArgs e)
    {
      foreach (transferDetails delta in new ArrayList(failedList.SelectedItems))
        failedList.Items.Remove(delta);
    }

    private void clearFailed(object sender, RoutedEventArgs e)
    {
      failedList.Items.Clear();
    }

    /// <summary>
    /// Play/pause toggle. After an abort, the first press clears the stop and rebuilds both
    /// semaphores at the current connection counts, dropping any permits the old ones still held.
    /// It then falls through as "paused" so the resume branch below runs.
    /// </summary>
    private void block_button_Click(object sender, RoutedEventArgs e)
    {
      if (transfersStopped)
      {
        transfersStopped = false;
        transfersPaused = true;
        downloadSemaphore = new AdjustableSemaphore(cloudDownloadConnectionNumber);
        uploadSemaphore = new AdjustableSemaphore(cloudUploadConnectionNumber);
      }

      if (transfersPaused)
      {
        // With nothing running, parked or queued there is nothing to resume, and transfersPaused
        // is left unchanged.
        if (runningTransfers.Count == 0 && stoppedTransfers.Count == 0
          && transferDownload.Count == 0 && transferUpload.Count == 0)
          return;

        if (runningTransfers.Count != 0)
          lock (runningTransfers)
            foreach (transferDetails running in runningTransfers)
            {
              // Clearing pause and releasing pauseSemaphore wakes transfers that are blocked
              // inside Download or Upload. A failed release is ignored.
              running.pause = false;
              try
              {
                running.pauseSemaphore.Release();
              }
              catch { }
            }

        // This wakes the dispatcher loops blocked after taking their permits.
        resumeEvent.Set();

        bool pendingDownloads = false;
        bool pendingUploads = false;
        lock (stoppedTransfers)
          foreach (transferDetails stopped in stoppedTransfers)
          {
            if (stopped.tranType == TransferType.DOWNLOAD)
              pendingDownloads = true;
            if (stopped.tranType == TransferType.UPLOAD)
              pendingUploads = true;
          }

        // The `|` evaluates both sides, and a loop is restarted when its queue has entries or a
        // parked transfer of that direction exists. A dispatcher that is still alive is
        // never duplicated.
        if (transferDownload.Count > 0 | pendingDownloads)
        {
          if (downloadThread == null || !downloadThread.IsAlive)
          {
            downloadThread = new Thread(new ThreadStart(LongDownload));
            downloadThread.SetApartmentState(ApartmentState.STA);
            downloadThread.IsBackground = true;
            downloadThread.Start();
          }
        }

        if (transferUpload.Count > 0 | pendingUploads)
        {
          if (uploadThread == null || !uploadThread.IsAlive)
          {
            uploadThread = new Thread(new ThreadStart(LongUpload));
            uploadThread.SetApartmentState(ApartmentState.STA);
            uploadThread.IsBackground = true;
            uploadThread.Start();
          }
        }

        BlockingUploadingDownloading();
      }
      else
      {
        // Pausing only sets the flag on each running transfer. Queued transfers are held later by
        // the transfersPaused check in the dispatcher loops.
        if (runningTransfers.Count != 0)
          lock (runningTransfers)
            foreach (transferDetails running in runningTransfers)
              running.pause = true;

        resumeEvent.Reset();
        resetInterface();
      }

      // The flag flips after the branch runs, so the branch always sees the state before the
      // click.
      transfersPaused = !transfersPaused;
      if (transfersPaused)
        Logger.message(StringLookup.GetString(-588374642), ServiceEvent.Event, string.Empty);
      else
        Logger.message(StringLookup.GetString(-588374934), ServiceEvent.Event, string.Empty);
    }

    /// <summary>
    /// Aborts running transfers and stops the dispatchers. Queued items stay in their queues. The
    /// next transfer each loop takes is parked in stoppedTransfers, and the loop exits.
    /// </summary>
    private void Button_abort_Click(object sender, RoutedEventArgs e)
    {
      if (runningTransfers.Count == 0 && stoppedTransfers.Count == 0
        && transferDownload.Count == 0 && transferUpload.Count == 0)
        return;

      if (runningTransfers.Count != 0)
        lock (runningTransfers)
          foreach (transferDetails running in runningTransfers)
          {
            // Marking aborted before releasing pauseSemaphore means a paused transfer wakes up
            // already knowing it must stop.
            running.aborted = true;
            running.pause = false;

            try
            {
              running.pauseSemaphore.Release();
            }
            catch { }
          }

      // transfersPaused is cleared so that a dispatcher blocked on resumeEvent is not left waiting
      // here. The next press of the play button goes through the stopped branch first.
      transfersStopped = true;
      transfersPaused = false;

      resetInterface();
      Logger.message(StringLookup.GetString(-588374969), ServiceEvent.Event, string.Empty);
    }

    /// <summary>
    /// This shows the pause icon, meaning transfers are running.
    /// </summary>
    private void BlockingUploadingDownloading()
    {
      BitmapImage pauseIcon = new BitmapImage();
      pauseIcon.BeginInit();
      pauseIcon.UriSource = new Uri(StringLookup.GetString(-588375007));
      pauseIcon.EndInit();
      pauseResumeImage.Source = pauseIcon;
      pauseResumeButton.ToolTip = Translator.GetTrad(StringLookup.GetString(-588374815));
    }

    /// <summary>
    /// This shows the play icon, meaning nothing is running or everything is paused.
    /// </summary>
    private void resetInterface()
    {
      BitmapImage playIcon = new BitmapImage();
      playIcon.BeginInit();
      playIcon.UriSource = new Uri(StringLookup.GetString(-588374803));
      playIcon.EndInit();
      pauseResumeImage.Source = playIcon;
      pauseResumeButton.ToolTip = StringLookup.GetString(-588374868);
    }
  }
}
