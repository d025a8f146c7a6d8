/*
 * Runs a Windows service that, on start, brings up a SQL Server LocalDB instance named Ralvorix
 * with a ralvorix database, and on stop stops and deletes that instance. WelraRex hands its start
 * and stop to one LocalDbManager: first SetConnectionString, which may replace the static password
 * and ConnectionString from a config file, then HostDatabase, which probes the master and target
 * connections to choose between doing nothing, migrating, or creating the instance and then
 * migrating. Instance commands go through the SQLLocalDB executable whose path InstallationPath
 * reads from the registry and caches, and database work runs as SQL on master.
 */
using log4net;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceProcess;

namespace WelraRex
{
    /// <summary>
    /// Service host: each start and stop is forwarded to a single LocalDbManager, and Program's
    /// console path reaches the same code through Start and Stop.
    /// </summary>
    public class WelraRex : ServiceBase
    {
        private static readonly ILog logger = LogManager.GetLogger(nameof(WelraRex));

        private readonly LocalDbManager _localDbManager;

        public WelraRex()
        {
            // The manager gets the service's logger, so both write under the same log name.
            _localDbManager = new LocalDbManager(logger);
            InitializeService();
        }

        /// <summary>
        /// OnStart is protected, so this public wrapper lets Program run the start logic without
        /// the Service Control Manager.
        /// </summary>
        public void Start(string[] args)
        {
            OnStart(args);
        }


        protected override void OnStart(string[] args)
        {
            logger.Info("Starting " + Environment.UserDomainName + @"\" + Environment.UserName);

            // Arguments are logged and kept only when at least one is given; null or an empty
            // array leaves _args as it was.
            if (args != null && args.Length > 0)
            {
                logger.Info("Running " + nameof(OnStart) + " with args: " + String.Join(";", args));
                _args = args;
            }

            // Order matters: SetConnectionString can replace the password and ConnectionString
            // that HostDatabase uses for its probes and for the Lsadmin login.
            try
            {
                _localDbManager.SetConnectionString();
                _localDbManager.HostDatabase();
            }
            catch (Exception ex)
            {
                // The failure is logged, a stop is requested, and the exception is rethrown so the
                // start itself fails.
                logger.Error(ex);
                base.Stop();
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                logger.Info(nameof(OnStop));

                // Stopping removes the whole LocalDB instance; any failure is logged and rethrown
                // to the caller.
                _localDbManager.DeleteLocalDbInstance();

                logger.Info("Exit Stop()");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeService()
        {
            // ServiceBase identifies the service by this name, so it is set in the constructor,
            // before ServiceBase.Run sees the object.
            this.ServiceName = "LocalDB";
        }

        private string[] _args;

        private System.ComponentModel.IContainer components;
    }

    /// <summary>
    /// Holds the LocalDB setup and teardown steps; its static password and connection string are
    /// shared by every instance of this class.
    /// </summary>
    public class LocalDbManager
    {
        private readonly ILog _logger;
        /// <summary>
        /// Full path to SQLLocalDB.exe once found; while it is null, the next InstallationPath call
        /// reads the registry again.
        /// </summary>
        private string _installedPath;
        /// <summary>
        /// Trailing argument of the create command in CreateLocalDbInstance; InstallationPath
        /// replaces it with a quoted form when only the second registry key yields a path.
        /// </summary>
        private string sqlLocalDB = nameof(sqlLocalDB);

        public LocalDbManager(ILog logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Password used both for the Lsadmin SqlCredential and in the CREATE LOGIN statement;
        /// SetConnectionString swaps it when the config carries a different one.
        /// </summary>
        private static SecureString _password = ToSecureString("PASSWORD_PLACEHOLDER");

        /// <summary>
        /// Target connection for the Lsadmin probe and the final retry; SetConnectionString
        /// replaces it, so after a config load it no longer names the server or database itself.
        /// </summary>
        private static string ConnectionString = "Server=(localdb)\\Ralvorix;Database=ralvorix;Integrated Security=true;";


        #region LocalDB Installation Commands

        /// <summary>
        /// LocalDB folder beside the running assembly: an assembly in folder D yields D\LocalDB,
        /// where data.mdf and Games.xml are looked for.
        /// </summary>
        private static string LocalDbPath()
        {
            return Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\LocalDB");
        }

        private static string DataPath()
        {
            return Path.GetFullPath(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Data");
        }

        private static string MasterConnectionString()
        {
            return "Server=(localdb)\\Ralvorix;Database=master;User=Lsadmin;Integrated Security=true;Enlist=false;";
        }

        /// <summary>
        /// SqlCredential accepts only a read-only SecureString, which ToSecureString guarantees
        /// through MakeReadOnly.
        /// </summary>
        private static SqlCredential LsadminCredential()
        {
            return new SqlCredential("Lsadmin", _password);
        }
        #endregion


        /// <summary>
        /// Builds the SQLLocalDB.exe path from the InstalledDir value of the ODBC 130 tools key and
        /// caches it, so later calls only log and return the cached value.
        /// </summary>
        private string InstallationPath()
        {
            if (_installedPath != null)
            {
                _logger.InfoFormat("Localdb Intallation Path is {0}", _installedPath);
                return _installedPath;
            }

            try
            {
                // check registry for 64-bit installation otherwise fallback to 32-bit installation
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                _logger.Info("Checking Registry for 64-Bit SQL Native Client Installation Path");

                using (RegistryKey key = localKey.OpenSubKey(@"Software\Wow6432Node\Microsoft\Microsoft SQL Server\Client SDK\ODBC\130\Tools\Binn\"))
                {
                    // A missing subkey makes key? yield null, which leaves _installedPath null and
                    // sends the lookup on to the second key.
                    _installedPath = key?.GetValue("InstalledDir").ToString();
                    if (!String.IsNullOrEmpty(_installedPath))
                    {
                        _logger.InfoFormat("64-Bit Installation Path: {0}", _installedPath);
                        // A backslash is added only when missing: "C:\Tools\Binn" becomes
                        // "C:\Tools\Binn\SQLLocalDB.exe", while "C:\Tools\Binn\" gets only the
                        // file name.
                        _installedPath = _installedPath + (_installedPath[_installedPath.Length - 1].ToString() != @"\" ? @"\" : string.Empty) + @"SQLLocalDB.exe";
                    }
                }

                if (String.IsNullOrEmpty(_installedPath))
                {
                    _logger.Info("Checking Registry for 32-Bit SQL Native Client Installation Path");

                    using (RegistryKey key = localKey.OpenSubKey(@"Software\Microsoft\Microsoft SQL Server\Client SDK\ODBC\130\Tools\Binn\"))
                    {
                        _installedPath = key?.GetValue("InstalledDir").ToString();
                        if (!String.IsNullOrEmpty(_installedPath))
                        {
                            _logger.InfoFormat("32-Bit Installation Path: {0}", _installedPath);
                            _installedPath = _installedPath + (_installedPath[_installedPath.Length - 1].ToString() != @"\" ? @"\" : string.Empty) + @"SQLLocalDB.exe";

                            // Only this second branch changes the create argument, to sqlLocalDB
                            // wrapped in double quotes.
                            sqlLocalDB = "\"sqlLocalDB\"";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Registry errors are logged at debug level and rethrown to RunCommand or
                // IsLocalDbInstalled, which do not catch them.
                _logger.DebugFormat("Exception occured checking intallation path: {0}", ex.Message);
                throw;
            }

            return _installedPath;
        }

        /// <summary>
        /// Copies each character into a SecureString and seals it; a null input throws at the
        /// foreach.
        /// </summary>
        private static SecureString ToSecureString(string input)
        {
            SecureString secure = new SecureString();

            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>
        /// Copies the secure string into unmanaged memory, reads it back as a managed string, and
        /// zeroes and frees the buffer in finally even when the read fails.
        /// </summary>
        private static string ToUnsecureString(SecureString securePassword)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        /// Three outcomes: master and target both open, so nothing is done; master opens but target
        /// does not, so migration runs; master fails but SQLLocalDB.exe exists, so the instance is
        /// created and master awaited before migrating.
        /// </summary>
        public void HostDatabase()
        {
            bool needsInstall = SetupTestDbConnection(MasterConnectionString(), null);
            // needsInstall is true when master is reachable, so the Lsadmin probe runs only
            // against a live instance.
            if (needsInstall && SetupTestDbConnection(ConnectionString, LsadminCredential()))
            {
                _logger.Info("Ralvorix internal database already configured.");
                return;
            }

            if (needsInstall)
            {
                _logger.Info("Ralvorix database migration needed, starting process.");
            }
            else if (IsLocalDbInstalled())
            {
                CreateLocalDbInstance();

                RetryConnection(MasterConnectionString(), null);
            }
            else
            {
                // Neither master nor the executable is available, so start fails with the
                // looked-up path at the front of the message.
                throw new ArgumentNullException(InstallationPath() + " is not correctly installed");//in case of failure, SqlLocalDb is not present
            }
            // After migration the target connection must open within RetryConnection's tries, or
            // an ApplicationException ends the start.
            CreateLocalDbDatabaseFromCurrentData();
            RetryConnection(ConnectionString, LsadminCredential());
        }

        /// <summary>
        /// Runs create, start, share and info in that order; a failed step is not detected here but
        /// shows up when RetryConnection on master gives up.
        /// </summary>
        private void CreateLocalDbInstance()
        {
            _logger.Info("Entering start creating ralvorix localDB if needed!");

            RunCommand("create Ralvorix " + sqlLocalDB);
            RunCommand("start Ralvorix");
            RunCommand("share Ralvorix RalvorixInstance");
            RunCommand("info");
        }

        public void DeleteLocalDbInstance()
        {
            _logger.Info("Entering Stopping Localdb instance!");

            // Without the executable there is nothing to stop, so teardown returns quietly.
            if (!IsLocalDbInstalled())
            {
                return;
            }
            // The instance is stopped before it is deleted.
            RunCommand("stop Ralvorix");
            RunCommand("delete -i Ralvorix");
        }

        /// <summary>
        /// Runs every migration statement on one master connection and one reused command;
        /// SqlExceptions become ApplicationException, and other exceptions pass through unchanged.
        /// </summary>
        private void CreateLocalDbDatabaseFromCurrentData()
        {
            _logger.Info("Entering Database Migration!");
            try
            {
                using (var conn = new SqlConnection(Utilities.AtInstance(MasterConnectionString())))
                {
                    conn.Open();
                    using (var masterComm = new SqlCommand(string.Empty, conn))
                    {
                        string unsecuredPassword = ToUnsecureString(_password);
                        // Single quotes in the password are doubled so it cannot end the literal.
                        // The login gets default database ralvorix and the sysadmin role.
                        masterComm.CommandText = "CREATE LOGIN Lsadmin WITH PASSWORD='" + unsecuredPassword.Replace("'", "''") + "', DEFAULT_DATABASE=ralvorix, CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF; exec sp_addsrvrolemember @loginame = 'Lsadmin', @rolename = 'sysadmin'";
                        // The plain copy is dropped once the statement is built, but the command
                        // text still holds the password, so it is logged only through
                        // HidePassword.
                        unsecuredPassword = null;

                        _logger.Info("Executing Add Query:" + Utilities.HidePassword(masterComm.CommandText));
                        masterComm.ExecuteNonQuery();

                        // ObtainOsLogin returns an empty string when no owner is configured, which
                        // skips the ownership steps.
                        var dbOwner = ObtainOsLogin();
                        try
                        {
                            if (!String.IsNullOrEmpty(dbOwner))
                            {
                                // Closing brackets are doubled so the name stays inside its
                                // bracketed identifier: a]b becomes [a]]b].
                                masterComm.CommandText = "ALTER AUTHORIZATION ON DATABASE:: ralvorix TO [" + dbOwner.Replace("]", "]]") + "]; ALTER DATABASE ralvorix SET QUERY_STORE = OFF; ALTER LOGIN [" + dbOwner.Replace("]", "]]") + "] WITH DEFAULT_DATABASE = ralvorix";
                                _logger.Info("Executing Add Query:" + Utilities.HidePassword(masterComm.CommandText));
                                masterComm.ExecuteNonQuery();

                                // The owner is escaped for the N'' literal, and QUOTENAME then
                                // builds the schema name; the schema is created only if none with
                                // that name exists.
                                masterComm.CommandText = "USE ralvorix; DECLARE @owner sysname = N'" + dbOwner.Replace("'", "''") + "'; IF NOT EXISTS (SELECT * FROM sys.schemas WHERE name = @owner) BEGIN DECLARE @sql nvarchar(max) = N'CREATE SCHEMA ' + QUOTENAME(@owner) + N' AUTHORIZATION ' + QUOTENAME(@owner); EXEC(@sql) END";
                                _logger.Info("Executing Add Query:" + masterComm.CommandText);
                                masterComm.ExecuteNonQuery();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Ownership failures are only logged, so the migration continues
                            // without them.
                            _logger.Error("Unable to set ALTER AUTHORIZATION On Database to OS login:" + dbOwner, ex);
                        }

                        try
                        {
                            // The backup goes to the NUL device, so nothing is kept; failure of
                            // either statement is logged and the migration goes on.
                            masterComm.CommandText = "BACKUP DATABASE [Azure SQL outbound security groups] TO DISK = 'NUL:' ";
                            _logger.InfoFormat("Executing Add Query:{0}", Utilities.HidePassword(masterComm.CommandText));
                            masterComm.ExecuteNonQuery();

                            masterComm.CommandText = "DROP DATABASE [Azure SQL outbound security groups]";
                            _logger.InfoFormat("Executing Add Query:{0}", masterComm.CommandText);
                            masterComm.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("Error occurred performing backup or drop", ex);
                        }
                        // These tempdb statements sit outside any inner try, so a SqlException
                        // here ends the migration through the outer catch.
                        masterComm.CommandText = "DROP DATABASE tempdb";
                        _logger.Info("Executing Add Query:" + masterComm.CommandText);
                        masterComm.ExecuteNonQuery();

                        masterComm.CommandText = "RESTORE DATABASE [tempdb] FROM DISK = N'NUL'";
                        _logger.Info("Executing Add Query:" + masterComm.CommandText);
                        masterComm.ExecuteNonQuery();

                        // When LocalDB\data.mdf is absent, the data restore runs before the
                        // database is created.
                        if (!foldersExist())
                        {
                            masterComm.CommandText = "RESTORE DATABASE [data] FROM DISK = N'NUL'";
                            _logger.Info("Executing Add Query:" + masterComm.CommandText);
                            masterComm.ExecuteNonQuery();
                        }

                        // Three cases: data.mdf and Games.xml both present give FOR
                        // ATTACH_REBUILD_LOG, data.mdf alone gives FOR ATTACH, and no data.mdf
                        // creates a new database with SQL_Latin1_General_CP1_CI_AS.
                        masterComm.CommandText = "CREATE DATABASE [Data] CONTAINMENT = NONE ON PRIMARY (FILENAME = N'" + LocalDbPath() + "\\data.mdf') " +
                                           (foldersExist() ? (isOS32() ? "FOR ATTACH_REBUILD_LOG" : "FOR ATTACH") : "COLLATE SQL_Latin1_General_CP1_CI_AS") + ";";
                        _logger.Info("Executing Add Query:" + masterComm.CommandText);
                        masterComm.ExecuteNonQuery();

                        System.Threading.Thread.Sleep((int)TimeSpan.FromSeconds(2).TotalMilliseconds);
                        masterComm.CommandText = "SELECT DATABASEPROPERTYEX('Data','collation') ";
                        _logger.Info("Executing Add Query:" + masterComm.CommandText);

                        var data = masterComm.ExecuteScalar();
                        masterComm.CommandText = "SELECT DATABASEPROPERTYEX('Tempdb','collation') ";
                        _logger.Info("Executing Add Query:" + masterComm.CommandText);

                        var tempdb = masterComm.ExecuteScalar();
                        // When either scalar is null, only a message is logged and the collations
                        // are left as they are.
                        if (data != null && tempdb != null)
                        {
                            _logger.Info(string.Format("data,tempdb SELECT Result: data value = '{0}' tempdb value = '{1}'", data, tempdb));

                            // The comparison ignores case; for example, data
                            // SQL_Latin1_General_CP1_CI_AS against tempdb Latin1_General_CI_AS
                            // makes Data take Latin1_General_CI_AS.
                            if (!data.ToString().ToLowerInvariant().Equals(tempdb.ToString().ToLowerInvariant()))
                            {
                                // Data is switched to single user with immediate rollback so the
                                // collation change can run, and is then returned to multi user;
                                // tempdb's collation is inserted unquoted.
                                masterComm.CommandText = string.Format("ALTER DATABASE {0} SET SINGLE_USER WITH ROLLBACK IMMEDIATE ALTER DATABASE {1} COLLATE {2} ALTER DATABASE {3} SET MULTI_USER", "Data", "Data", tempdb, "Data");
                                _logger.Info("Executing Add Query:" + masterComm.CommandText);
                                masterComm.ExecuteNonQuery();

                                masterComm.CommandText = "SELECT DATABASEPROPERTYEX('Data','collation') ";
                                _logger.Info("Executing Add Query:" + masterComm.CommandText);
                                data = masterComm.ExecuteScalar();
                                _logger.Info(string.Format("data SELECT Result: data value = '{0}'", data));
                            }
                        }
                        else
                        {
                            _logger.Info("Attempted data and tempdb SELECT command but data or tempdb is not set correctly");
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // Only the SqlException's Number and Message carry over into the new exception.
                throw new ApplicationException(string.Format("Error Creating Database, Number: '{0}' , Message:'{1}'", ex.Number, ex.Message));
            }
        }

        /// <summary>
        /// Tries DBOwner under Software\Wow6432Node\Ralvorix, then DBOwner under Software\Ralvorix,
        /// then ServiceRunAs under Software\Wow6432Node\Ralvorix; the first non-empty value wins,
        /// and an empty string means none was found.
        /// </summary>
        private string ObtainOsLogin()
        {
            string dbOwner = string.Empty;

            RegistryKey registryKey = null;
            _logger.Info("Checking Registry Key \"HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Ralvorix\"");
            try
            {
                // look in Local_Machine first
                registryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            }
            catch (System.Exception ex)
            {
                _logger.Error("Unable to open Local_Machine", ex);
            }

            if (registryKey != null)
            {
                #region Set DBOwner for Ralvorix SQLLocalDB

                _logger.Info("Checking 64bit Registry for DBOwner");
                dbOwner = GetRegistryKeyValue(registryKey, @"Software\Wow6432Node\Ralvorix\", "DBOwner");
                if (String.IsNullOrEmpty(dbOwner))
                {
                    _logger.Info("Checking 32bit Registry for DBOwner");
                    dbOwner = GetRegistryKeyValue(registryKey, @"Software\Ralvorix\", "DBOwner");
                }

                if (String.IsNullOrEmpty(dbOwner))
                {
                    _logger.Info("Checking 64bit Registry for ServiceRunAs");
                    dbOwner = GetRegistryKeyValue(registryKey, @"Software\Wow6432Node\Ralvorix", "ServiceRunAs");
                }

                #endregion Set DBOwner for Ralvorix SQLLocalDB
            }

            if (!String.IsNullOrEmpty(dbOwner))
            {
                _logger.Info("DBOwner: " + dbOwner);
            }

            return dbOwner;
        }

        private string GetRegistryKeyValue(RegistryKey localKey, string keyPath, string keyName)
        {
            try
            {
                using (RegistryKey key = localKey.OpenSubKey(keyPath))
                {
                    // A missing subkey returns null, and a missing value throws at ToString and is
                    // caught below, so callers test both results with IsNullOrEmpty.
                    return key?.GetValue(keyName).ToString();
                }
            }
            catch (Exception ex)
            {
                // The log names the last path segment: Software\Wow6432Node\Ralvorix gives
                // Ralvorix, while a path ending in a backslash gives an empty segment.
                _logger.Error("Could not get " + keyPath.Split('\\').Last() + " value from Registry", ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Allows up to 15 failed attempts, each followed by a 5-second sleep, so it waits at least
        /// 75 seconds before throwing.
        /// </summary>
        private void RetryConnection(string connectionString, SqlCredential credential)
        {
            int retries = 0;
            bool connected = false;

            const int retryNumberConstant = 15;

            _logger.Info(String.Format("{0} Second Timeout checking SQL Connection for:{1}", retryNumberConstant, Utilities.HidePassword(connectionString)));
            do
            {
                if (SetupTestDbConnection(connectionString, credential))
                {
                    connected = true;
                    // In a do-while, continue jumps to the condition, which exits the loop now
                    // that connected is true.
                    continue;
                }
                else
                {
                    _logger.Info("Waiting 5 seconds to check SQL connection.");
                    System.Threading.Thread.Sleep(1000 * 5);//5 seconds
                    retries += 1;
                }
            } while (!connected && retries < retryNumberConstant);

            if (!connected)
            {
                throw new ApplicationException(String.Format("Was not able to connect to SQL according to connection string. Timedout after {0} seconds!", retryNumberConstant));
            }
        }

        /// <summary>
        /// Runs SQLLocalDB.exe hidden from the system directory with all three streams redirected,
        /// waits for it to exit, then logs its output and returns the exit code.
        /// </summary>
        private int RunCommand(String arguements)
        {
            int exitCode = 0;
            using (Process process = new Process())
            {
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.Verb = "runas";
                process.StartInfo.WorkingDirectory = Environment.SystemDirectory;
                // InstallationPath can throw or return null here, and either one stops the process
                // from starting.
                process.StartInfo.FileName = InstallationPath();
                _logger.Info("Executing " + process.StartInfo.FileName + ": " + arguements);
                process.StartInfo.Arguments = arguements;

                process.Start();
                process.WaitForExit();
                exitCode = process.ExitCode;
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                // @"\n" is a backslash followed by n, so only that literal two-character sequence
                // becomes a line break.
                output = output.Replace(@"\n", Environment.NewLine);
                Console.WriteLine(output);
                _logger.Info(output + " exitCode = " + exitCode.ToString());
                // Standard error is printed and logged as an error only when it holds
                // non-whitespace text.
                if (!String.IsNullOrWhiteSpace(error))
                {
                    error = error.Replace(@"\n", Environment.NewLine);
                    Console.WriteLine("Error: " + error);
                    _logger.Error(error);
                }
            }

            return exitCode;
        }

        /// <summary>
        /// Returns true as soon as Open succeeds; any exception is logged at debug level and
        /// becomes false, and the connection is disposed either way.
        /// </summary>
        private bool SetupTestDbConnection(string connectionString, SqlCredential credential)
        {
            _logger.Info("Start testing DB Connection: " + Utilities.HidePassword(connectionString));

            using (var conn = credential != null ? new SqlConnection(Utilities.AtInstance(connectionString), credential) : new SqlConnection(Utilities.AtInstance(connectionString)))
            {
                try
                {
                    conn.Open();

                    _logger.Info(String.Format("SQL Connection Status:{0}", conn.State));
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.DebugFormat("Checking SQL Connection: {0}.  Exception was {1}", Utilities.HidePassword(connectionString), ex.Message);
                    return false;//just a test....
                }
            }
        }

        /// <summary>
        /// Checks only that the file LocalDB\data.mdf exists; the result decides whether data is
        /// restored and whether the database is attached or created new.
        /// </summary>
        private bool foldersExist()
        {
            string datafilePath = LocalDbPath() + @"\data.mdf";

            if (!System.IO.File.Exists(datafilePath))
            {
                return false;
            }
            _logger.Info("Data.mdf folder exists: " + datafilePath);
            return true;
        }

        /// <summary>
        /// True only when LocalDB\Games.xml exists; together with data.mdf, this selects FOR
        /// ATTACH_REBUILD_LOG.
        /// </summary>
        private bool isOS32()
        {
            string gamesxmlPath = LocalDbPath() + @"\Games.xml";
            if (!System.IO.File.Exists(gamesxmlPath))
            {
                return false;
            }
            _logger.Info("Games.xml folder exists: " + gamesxmlPath);
            return true;
        }

        private bool IsLocalDbInstalled()
        {
            bool retval = false;
            // Exceptions from the registry lookup propagate to the caller.
            string sqllocaldb = InstallationPath();

            // check if file exists on hard drive
            if (!String.IsNullOrWhiteSpace(sqllocaldb) && System.IO.File.Exists(sqllocaldb))
            {
                _logger.Info("Installation file found: " + sqllocaldb);
                retval = true;
            }
            else
            {
                _logger.Info("The specified exe is not exist:" + sqllocaldb);//Install LocalDB file doesn't exist...
            }

            return retval;
        }

        //internal sql for LocalDB
        internal void SetConnectionString()
        {
            // Store connection string used in Config file for later
            _logger.Info("Reading config file: " + DataPath());

            // A null or empty result leaves both the password and ConnectionString unchanged.
            string localDBConnectionString = Utilities.GetRalvorixConnectionStringFromConfig(DataPath());
            if (!String.IsNullOrEmpty(localDBConnectionString))
            {
                SqlConnectionStringBuilder localBuilder = new SqlConnectionStringBuilder(localDBConnectionString);
                // The password is replaced only when the config holds a non-blank one that differs
                // from the current value.
                if (!String.IsNullOrWhiteSpace(localBuilder.Password) && localBuilder.Password != ToUnsecureString(_password))
                {
                    _password = ToSecureString(localBuilder.Password);
                }
                // Server and database are removed and integrated security is turned off, so the
                // string keeps the remaining keys, such as User ID and Password, plus Integrated
                // Security=False.
                localBuilder.Remove("Data Source");
                localBuilder.Remove("Initial Catalog");
                localBuilder.IntegratedSecurity = false;
                // ConnectionString is static, so every manager's later probe and retry use this
                // string.
                ConnectionString = localBuilder.ConnectionString;
                _logger.Info("Local Connection String created");
            }
        }
    }
}
