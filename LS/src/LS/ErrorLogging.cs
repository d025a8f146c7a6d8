/*
 * Records errors, JavaScript errors and debug messages in two places: a log4net logger and the
 * text file App_Data/web_errorlog.txt. LogToFile builds a detailed entry from the current
 * HttpContext, from values kept by CacheController (web and IIS versions, database kind,
 * connection string, and web users keyed by session ID) and from DNS and Active Directory lookups.
 * If gathering any of those details fails, it writes a shorter entry instead. LogToFile and
 * WriteJSError both take a lock on the cached ErrorLog_lock object before appending, while
 * WriteToLog appends without it. GetIPAddress supplies the client address, and the small wrappers
 * pass messages straight to the shared Logger.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using log4net;
using Page = System.Web.UI.Page;

namespace LS
{
    /// <summary>
    /// A static class whose only state is the Logger field, so every member writes through the same
    /// log4net logger.
    /// </summary>
    public static class ErrorLogging
    {
        /// <summary>
        /// The logger is named after the declaring type, found by reflection, so every entry is
        /// tagged with ErrorLogging's type name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Always sends the error to log4net first, then appends a detailed entry to
        /// App_Data/web_errorlog.txt unless the exception is a CustomException or
        /// LoggedOutException or the request ended with a 404.
        /// </summary>
        public static void LogToFile(Exception ex, string extra = "")
        {
            // The log4net call comes before any type or status check, so CustomException,
            // LoggedOutException and 404 errors still reach log4net even though the file skips
            // them.
            Error(extra, ex);
            // Only set to true after the context is read, so a failure before that point never
            // reaches the fallback write at the bottom.
            bool logException = false;
            try
            {
                // Exact type checks, so classes derived from these two exceptions are still
                // written to the file.
                if (ex.GetType() != typeof(CustomException) && ex.GetType() != typeof(LoggedOutException))
                {
                    // HttpContext.Current is the context of the request on the calling thread; the
                    // request, session and server variables below are all read from it.
                    var context = HttpContext.Current;
                    logException = context.IsDebuggingEnabled;

                    // Only the folder is built here; each write adds "/web_errorlog.txt" to it.
                    string path = AppDomain.CurrentDomain.BaseDirectory + "App_Data";
                    // Defaults to 500; it changes only when the server's last error is an
                    // HttpException with its own code.
                    int code = 500;

                    if (context != null)
                    {
                        // GetLastError returns the error recorded for this request; for example,
                        // an HttpException carrying 404 sets code to 404, and the file write below
                        // is skipped.
                        Exception lastError = context.Server.GetLastError();
                        if (lastError is HttpException) code = ((HttpException)lastError).GetHttpCode();
                    }

                    // With no lock object in the cache, nothing is written to the file; the same
                    // lock keeps concurrent requests from interleaving their entries.
                    if (code != 404 && CacheController.GetFromCache(CacheItem.ErrorLog_lock) != null)
                    {
                        lock (CacheController.GetFromCache(CacheItem.ErrorLog_lock))
                        {
                            // The App_Data folder is created on demand so the first append does
                            // not fail on a missing directory.
                            if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

                            WebUser wu = null;

                            // The user is looked up by session ID, so requests without a session
                            // or cached user are logged with no user line.
                            if (
                                context.Session != null &&
                                CacheController.GetFromCache(CacheItem.WebUsers) != null &&
                                ((System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers)).ContainsKey(context.Session.SessionID))
                            {
                                // The cached dictionary maps session IDs to WebUser objects; the
                                // same lookup is used in WriteJSError.
                                wu = ((System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[context.Session.SessionID];
                            }

                            // Local server time, formatted the default way for the current
                            // culture; both entry layouts begin with it.
                            string date = DateTime.Now.ToString();


                            string requestUrl = context.Request.Url.ToString();
                            // These placeholders stay in the entry whenever the matching cache
                            // item is missing.
                            string webVersion = "Unknown version";
                            string iisVersion = "Unknown IIS version";
                            string dbVersion = "Unknown";
                            // A value of 0 means no SQL Server version is known, and the entry
                            // then leaves out the "SQL Server Version" line.
                            int sqlVersion = 0;
                            bool isSql = false;
                            string dataSource = string.Empty;

                            // If gathering any environment detail fails, the catch below writes a
                            // shorter entry holding only the date, code, URL, message and stack.
                            try
                            {
                                // The browser mode is joined with the raw User-Agent header, for
                                // example "IE11 (Mozilla/5.0 ...)".
                                string browserMode = General.GetIEBrowserMode() + " (" + context.Request.UserAgent + ")";

                                if (CacheController.GetFromCache(CacheItem.WebVersion) != null) webVersion = (string)CacheController.GetFromCache(CacheItem.WebVersion);
                                if (CacheController.GetFromCache(CacheItem.IISVersion) != null)
                                    iisVersion = (string)CacheController.GetFromCache(CacheItem.IISVersion);

                                // The cached flag chooses the "SQL Server" or "SQL Compact" label,
                                // and the numeric version is read only for SQL Server.
                                if (CacheController.GetFromCache(CacheItem.IsSqlServer) != null)
                                {
                                    isSql = (bool)CacheController.GetFromCache(CacheItem.IsSqlServer);
                                    dbVersion = isSql ? "SQL Server" : "SQL Compact";
                                    if (isSql)
                                    {
                                        if (CacheController.GetFromCache(CacheItem.SQLVersion) != null)
                                            sqlVersion = (int)CacheController.GetFromCache(CacheItem.SQLVersion);
                                    }
                                }

                                // The connection string is cached as an object and turned into
                                // text with ToString before parsing.
                                if (CacheController.GetFromCache(CacheItem.ConnectionString) != null)
                                {
                                    var connectionString = CacheController.GetFromCache(CacheItem.ConnectionString);
                                    if (isSql)
                                    {
                                        // DataSource is the server and instance part of the
                                        // connection string; for example, "Data
                                        // Source=dbhost\SQLEXPRESS;..." gives "dbhost\SQLEXPRESS".
                                        var connStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString.ToString());
                                        dataSource = connStringBuilder?.DataSource;
                                    }
                                }

                                // Keeps only the first label of the domain, for example "corp"
                                // from "corp.example.local".
                                string serverDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName.Split('.')[0];
                                // Dns.GetHostName returns this machine's own host name, which is
                                // paired with serverDomain in the entry.
                                string serverHost = Dns.GetHostName();

                                string userDomain = "";
                                string userHost = "";
                                // Without a known user computer, the client name comes from a
                                // reverse DNS lookup of the request IP, and the domain from this
                                // server's own AD domain.
                                if (wu == null || string.IsNullOrEmpty(wu.Computer["Domain"]) || string.IsNullOrEmpty(wu.Computer["Computername"]))
                                {
                                    // A reverse lookup of the client IP; a result such as
                                    // "pc01.corp.local" gives userHost "pc01".
                                    var wuHost = Dns.GetHostEntry(GetIPAddress());
                                    userHost = wuHost != null ? wuHost.HostName.Split('.')[0] : "Unknown";
                                    try
                                    {
                                        // The empty catch leaves userDomain as "" when the server
                                        // is not in a domain, and the machine line is then written
                                        // without a "domain\" prefix.
                                        userDomain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name.Split('.')[0];
                                    }
                                    catch { }
                                }
                                else
                                {
                                    // The stored Domain and Computername values are used exactly
                                    // as the WebUser holds them.
                                    userDomain = wu.Computer["Domain"];
                                    userHost = wu.Computer["Computername"];
                                }

                                // The entry has a header line (date, version, status code, URL and
                                // message), then the stack trace, then the Additional Information
                                // lines. The Application Pool and Identity lines appear only when
                                // the cached IIS version equals "iis server", ignoring case.
                                System.IO.File.AppendAllText(path + "/web_errorlog.txt", date + " v|" + webVersion + "| : " +
                                    "(" + code + ") " + (context != null ? requestUrl : "") + " : " + ex.Message + Environment.NewLine +
                                    ex.StackTrace + Environment.NewLine +
                                    "Additional Information: " + Environment.NewLine +
                                    "IIS Version: " + iisVersion + Environment.NewLine +
                                    (iisVersion.ToLowerInvariant() == "iis server" ? "Application Pool: " + context.Request.ServerVariables["APP_POOL_ID"] + Environment.NewLine : "") +
                                    (iisVersion.ToLowerInvariant() == "iis server" ? "Identity: " + WindowsIdentity.GetCurrent().Name + Environment.NewLine : "") +
                                    "DB Version: " + dbVersion + Environment.NewLine +
                                    (sqlVersion != 0 ? "SQL Server Version: " + sqlVersion + Environment.NewLine : "") +
                                    (dataSource != null ? "Database Server/Instance: " + dataSource + Environment.NewLine : "") +
                                    "Server Name, IP & port: " + serverDomain + "\\" + serverHost + " / " +
                                        context.Request.ServerVariables["LOCAL_ADDR"] + " / " +
                                        context.Request.ServerVariables["SERVER_PORT"] + Environment.NewLine +
                                    "Machine Name & IP: " + (string.IsNullOrEmpty(userDomain) ? "" : userDomain + "\\") + userHost + " / " + GetIPAddress() + Environment.NewLine +
                                    "Browser: " + browserMode + Environment.NewLine +
                                    (wu != null ? "User: " + wu.Displayname + Environment.NewLine : "") +
                                    (extra != "" ? extra + Environment.NewLine + Environment.NewLine : Environment.NewLine));
                            }
                            catch (Exception allExceptionFromWriteToFile)
                            {
                                // The failure is sent to log4net first; the shorter entry is still
                                // written inside the same lock.
                                Error("Error in LogToFile", allExceptionFromWriteToFile);
                                System.IO.File.AppendAllText(path + "/web_errorlog.txt", date + ": " +
                                    "(" + code + ") " + (context != null ? requestUrl : "") + " : " + ex.Message + Environment.NewLine +
                                    ex.StackTrace + Environment.NewLine +
                                     (extra != "" ? extra + Environment.NewLine + Environment.NewLine : Environment.NewLine));
                            }
                        }
                    }
                }
            }
            catch (Exception errorLoggingException)
            {
                // Reached when anything outside the inner try throws, including reading the
                // context, the cache or the directory.
                Error("Error when logging", errorLoggingException);
                // Fallback write, used only when debugging is enabled for the request.
                if (logException)
                {
                    try
                    {
                        // Writes without the lock or a directory check; the entry gives the
                        // logging failure first and the original error after it.
                        System.IO.File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "App_Data" + "/web_errorlog.txt",
                            DateTime.Now + " | : Errorlogging exception : " + errorLoggingException.Message + Environment.NewLine +
                            errorLoggingException.StackTrace + Environment.NewLine +
                            "Real error: " + ex.Message + Environment.NewLine +
                            ex.StackTrace + Environment.NewLine +
                            (extra != "" ? extra + Environment.NewLine + Environment.NewLine : Environment.NewLine));
                    }
                    catch (Exception all)
                    {
                        // If the fallback write also fails, the exception is only passed to
                        // log4net and goes no further.
                        Error(all);
                    }

                }
            }
        }

        /// <summary>
        /// Appends a client-side script error, taken from the request's "error" value, to the same
        /// log file; it writes only for sessions with a cached web user.
        /// </summary>
        public static void WriteJSError()
        {
            // The session ID from this context is the key into the cached WebUsers dictionary.
            var context = HttpContext.Current;
            WebUser wu = null;
            if (
                    CacheController.GetFromCache(CacheItem.WebUsers) != null &&
                        ((System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers)).ContainsKey(context.Session.SessionID)
                    )
            {
                wu = ((System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers))[context.Session.SessionID];
            }

            if (wu != null)
            {
                // Request["error"] searches the query string, form, cookies and server variables,
                // in that order.
                string message = context.Request["error"];

                string path = AppDomain.CurrentDomain.BaseDirectory + "App_Data";

                // Uses the same lock object as LogToFile, so browser and server entries do not
                // interleave in the file.
                lock (CacheController.GetFromCache(CacheItem.ErrorLog_lock))
                {
                    if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                    // The message also goes to log4net before the file append.
                    Error("JS Error: " + message);
                    // Each JS entry begins with a blank line; the cached version and IIS strings
                    // are inserted as they are.
                    System.IO.File.AppendAllText(path + "/web_errorlog.txt",
                        Environment.NewLine + DateTime.Now + " v|" + (string)CacheController.GetFromCache(CacheItem.WebVersion) + "| : " + "(JSError) " + message + Environment.NewLine +
                        "   IP: " + GetIPAddress() + " Browser: " + General.GetIEBrowserMode() + " (" + context.Request.UserAgent + ")" + Environment.NewLine +
                        (string)CacheController.GetFromCache(CacheItem.IISVersion) + Environment.NewLine +
                        "User: " + wu.Displayname + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Writes the message to log4net at debug level and appends it to the error file under a
        /// timestamp line, without taking the error-log lock. A failed write is logged through
        /// log4net and not rethrown.
        /// </summary>
        public static void WriteToLog(string message)
        {
            Logger.Debug(message);
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "App_Data";
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                System.IO.File.AppendAllText(path + "/web_errorlog.txt", DateTime.Now + Environment.NewLine + message + Environment.NewLine);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// This overload, the other two Error overloads, Info and Debug all pass straight to the
        /// shared Logger; level handling and formatting are left to log4net.
        /// </summary>
        public static void Error(string message)
        {
            Logger.Error(message);
        }
        public static void Error(Exception ex)
        {
            Logger.Error(ex);
        }
        public static void Error(string message, Exception ex)
        {
            Logger.Error(message, ex);
        }
        public static void Info(string message)
        {
            Logger.Info(message);
        }

        public static void Debug(string s)
        {
            Logger.Debug(s);
        }

        /// <summary>
        /// Prefers the first address in X-Forwarded-For, which is the client when the request came
        /// through proxies, and otherwise uses REMOTE_ADDR.
        /// </summary>
        internal static string GetIPAddress()
        {
            var context = HttpContext.Current;
            string ipAddress = context.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (!string.IsNullOrEmpty(ipAddress))
            {
                string[] addresses = ipAddress.Split(',');
                if (addresses.Length != 0)
                {
                    return addresses[0];
                }
            }

            // REMOTE_ADDR is the address of the peer that opened the connection, which is a proxy
            // when one sits in between.
            return context.Request.ServerVariables["REMOTE_ADDR"];
        }
    }
}
