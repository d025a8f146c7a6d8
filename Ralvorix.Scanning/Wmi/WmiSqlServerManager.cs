/*
 * Collects SQL Server instance details from a machine over WMI, given the caller's scope and
 * connection options, and keeps no state between calls. ScanSqlServerInfo runs two scans and joins
 * their results. ScanSqlServers walks the namespaces under root\microsoft\sqlserver and builds
 * instances from SqlService and SqlServiceAdvancedProperty. It then adds the login mode from the
 * registry, cluster data from root\MSCluster, and database sizes from a performance-counter class.
 * ScanSqlServer2000 reads the older root\microsoftsqlserver provider and parses its version text.
 * Errors are caught at several levels and logged or ignored, so callers get a possibly partial
 * list rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using PrineMex.Domain.SQL_Server;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Wmi;

namespace Ralvorix.Scanning.Wmi
{
  public class WmiSqlServerManager : IWmiSqlServerManager
  {
    /// <summary>
    /// Takes only the first MSCluster_Cluster object and returns null when there is none. The node
    /// list is fetched in either case and may itself be null.
    /// </summary>
    public SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      var msClusterScope = WmiUtils.GetScope(@"root\MSCluster", scope, connectionOptions);
      using (var cluster = WmiUtils.GetObjectCollection("SELECT * FROM MSCluster_Cluster", msClusterScope, false).OfType<ManagementObject>().FirstOrDefault())
      {
        var c = GetSqlClusterNodes(scope, connectionOptions);

        return cluster != null
          ? new SqlServerCluster
          {
            Name = cluster["Name"].ToString(),
            ClusterNodes = c
          }
          : null;
      }
    }

    /// <summary>
    /// Returns null, not an empty list, when the query yields no collection. Otherwise it returns
    /// one node per MSCluster_Node object, holding only its Name.
    /// </summary>
    public List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServerClusterNode> nodes = new List<SqlServerClusterNode>();
      var msClusterScope = WmiUtils.GetScope(@"root\MSCluster", scope, connectionOptions);
      using (var clusterNodes = WmiUtils.GetObjectCollection("SELECT * FROM MSCluster_Node", msClusterScope, false))
      {
        if (null == clusterNodes)
        {
          return null;
        }

        foreach (var clusterNode in clusterNodes)
        {
          nodes.Add(new SqlServerClusterNode
          {
            Name = clusterNode["Name"].ToString()
          });
        }

        return nodes;
      }
    }

    /// <summary>
    /// Checks the native registry root first and the Wow6432Node root second, keeps the first one
    /// whose key can be read, and then reads LoginMode under that instance's MSSQLServer key.
    /// </summary>
    public SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions)
    {
      try
      {
        var knownPaths = new[]
        {
          @"SOFTWARE\Microsoft\Microsoft SQL Server", "SOFTWARE\\Wow6432Node\\Microsoft\\Microsoft SQL Server"
        };
        string registryPath = null;
        foreach (var path in knownPaths)
        {
          if (WmiUtils.GetRegistryKeysWithWmi(path, scope, connectionOptions) != null)
          {
            registryPath = path;
            break;
          }
        }

        var result = WmiUtils.GetRegistryValueWithWmi($"{registryPath}\\{instanceId}\\MSSQLServer", "LoginMode",
          scope, connectionOptions);
        // A missing value becomes 0 cast to the enum. The boxed value must be exactly a uint to
        // unbox, and any other type throws, which the catch turns into Unknown.
        SqlAuthenticationMode authenticationMode =
          (SqlAuthenticationMode) (result != null ? (int) (uint) result : 0);

        return authenticationMode;
      }
      catch (Exception ex)
      {
        Logging.Warn($"Error parsing SQL Server authentication mode: {ex.Message}");
        return SqlAuthenticationMode.Unknown;
      }
    }

    public Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName, ManagementScope scope, ConnectionOptions connectionOptions)
    {
      var managementScope = WmiUtils.GetScope($"root\\microsoft\\sqlserver\\{_namespace}", scope, connectionOptions);

      // Names are matched case-insensitively, so the lower-case lookups in ScanSqlServers match
      // whatever casing the provider returns. A repeated property name overwrites the earlier
      // entry.
      var advancedData = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

      // Escapes backslashes and double quotes so the name can sit inside the double-quoted WQL
      // literal; for example a\b becomes a\\b. Null becomes an empty string.
      var escapedServiceName = (serviceName ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
      using (var advancedServiceObjects = WmiUtils.GetObjectCollection("select * from SqlServiceAdvancedProperty where servicename = \"" + escapedServiceName + "\"", managementScope, false))
      {
        foreach (var advancedSetting in advancedServiceObjects)
        {
          var id = advancedSetting["propertyValueType"].ToString(); // 0 = strings, 1 = numeric
          // The type flag picks the field. For example, a propertyValueType of "1" takes
          // propertynumvalue and stores it as its string form.
          var value = int.Parse(id) == 0 ? advancedSetting["propertystrvalue"].ToString() : advancedSetting["propertynumvalue"].ToString();
          advancedData[advancedSetting["propertyname"].ToString()] = value;
        }
      }

      return advancedData;
    }

    /// <summary>
    /// Each namespace gets two passes. The first pass records every service that has advanced
    /// properties, with its instance id, and collects the names of services whose sqlservicetype is
    /// 1. The second pass builds one SqlServer for each collected name.
    /// </summary>
    public List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServers = new List<SqlServer>();
      try
      {
        var sqlScope = WmiUtils.GetScope(@"root\microsoft\sqlserver", scope, connectionOptions, false);

        using (var serverNamespaces = WmiUtils.GetObjectCollection("select name from __NAMESPACE where Name != \"ServerEvents\" and Name != \"ReportServer\"", sqlScope, false))
        {
          if (null != serverNamespaces)
          {
            foreach (var serverNamespace in serverNamespaces)
            {
              try
              {
                var namespaceScope = WmiUtils.GetScope($"root\\microsoft\\sqlserver\\{serverNamespace["Name"]}", scope, connectionOptions);

                List<SqlServerService> services = new List<SqlServerService>();
                List<string> serviceNames = new List<string>();

                using (var sqlServices = WmiUtils.GetObjectCollection("select * from SqlService", namespaceScope, true))
                {
                  foreach (var sqlService in sqlServices)
                  {
                    var serviceName = sqlService["servicename"].ToString();
                    // A service with no advanced properties is left out of the services list, but
                    // it can still be collected as an instance name.
                    var advancedServiceProperties = GetAdvancedSqlServiceData(serverNamespace["Name"].ToString(), serviceName, scope, connectionOptions); 
                    if (advancedServiceProperties.Count > 0)
                    {
                      // Reading "instanceid" with the indexer throws if the key is absent, and the
                      // outer catch then drops the rest of this namespace.
                      SqlServerService service = new SqlServerService
                      {
                        Name = sqlService["ServiceName"].ToString(),
                        StartupType = (ServiceStartupType) int.Parse(sqlService["StartMode"].ToString()),
                        State = (ServiceState) int.Parse(sqlService["State"].ToString()),
                        InstanceId = advancedServiceProperties["instanceid"]
                      };

                      services.Add(service);
                    }
                    // Only type-1 services become SqlServer entries. The boxed value must be a
                    // uint for this cast to succeed.
                    if ((uint) sqlService["sqlservicetype"] == 1)
                    {
                      serviceNames.Add(serviceName);
                    }
                  }
                }

                Logging.DBG($"{serviceNames.Count} Sql Instances Found.");
                foreach (var serviceName in serviceNames)
                {
                  // Skips a name already built from an earlier namespace, so the first namespace
                  // wins. The comparison ignores case.
                  if (sqlServers.Any(instance => string.Equals(instance.ServiceName, serviceName, StringComparison.InvariantCultureIgnoreCase)))
                    continue;

                  try
                  {
                    SqlServer sqlInstance = new SqlServer();

                    sqlInstance.ServiceName = serviceName;
                    // Queries the advanced properties again for this service, the same query the
                    // first pass already ran.
                    var advancedServiceProperties = GetAdvancedSqlServiceData(serverNamespace["Name"].ToString(), serviceName, scope, connectionOptions);

                    sqlInstance.Version = advancedServiceProperties.GetValueOrNull("version");
                    sqlInstance.DataPath = advancedServiceProperties.GetValueOrNull("datapath");
                    // Numeric fields are parsed only when present, and missing ones stay null. A
                    // value that is not numeric throws, and the catch below drops only this
                    // instance.
                    sqlInstance.SpLevel = advancedServiceProperties.GetValueOrNull("splevel") != null ? int.Parse(advancedServiceProperties.GetValueOrNull("splevel")) : null;
                    sqlInstance.InstallPath = advancedServiceProperties.GetValueOrNull("installpath");
                    sqlInstance.Language = advancedServiceProperties.GetValueOrNull("language") != null ? int.Parse(advancedServiceProperties.GetValueOrNull("language")) : null;
                    sqlInstance.FileVersion = advancedServiceProperties.GetValueOrNull("fileversion");
                    sqlInstance.SkuName = advancedServiceProperties.GetValueOrNull("skuname");
                    sqlInstance.IsWow64 = advancedServiceProperties.GetValueOrNull("iswow64") != null ? int.Parse(advancedServiceProperties.GetValueOrNull("iswow64")) : null;
                    // True only when "clustered" is present and parses to exactly 1.
                    sqlInstance.IsClustered = advancedServiceProperties.GetValueOrNull("clustered") != null && int.Parse(advancedServiceProperties.GetValueOrNull("clustered")) == 1;
                    sqlInstance.InstanceId = advancedServiceProperties.GetValueOrNull("instanceid");
                    sqlInstance.InstanceName = advancedServiceProperties.GetValueOrNull("vsname");
                    // Attaches the services from the first pass whose InstanceId equals this
                    // instance's id.
                    sqlInstance.Services = services.Where(service => service.InstanceId == sqlInstance.InstanceId).ToList();
                    sqlInstance.SqlAuthenticationMode = GetSqlAuthenticationMode(sqlInstance.InstanceId, scope, connectionOptions);
                    sqlInstance.DisplayVersion = SqlUtils.GetSqlServerVersion(sqlInstance.Version) ?? "SQL Server (Unknown version)";

                    // The cluster is queried again for every clustered instance.
                    if (sqlInstance.IsClustered)
                    {
                      var sqlCluster = GetSqlCluster(scope, connectionOptions);
                      sqlInstance.Cluster = sqlCluster;
                    }

                    // A level of 0 is replaced only when SqlUtils derives a non-empty value from
                    // the version string.
                    if (sqlInstance.SpLevel == 0)
                    {
                      var spLevel = SqlUtils.GenerateSpLevelForSqlServer2016(sqlInstance.Version);
                      if (!string.IsNullOrEmpty(spLevel))
                      {
                        sqlInstance.SpLevel = int.Parse(spLevel);
                      }
                    }

                    // Builds the name of the performance-counter class. For example,
                    // MSSQL$SQLEXPRESS has no underscores to drop, contains $, and so yields
                    // Win32_PerfRawData_MSSQLSQLEXPRESS_MSSQLSQLEXPRESSDatabases. Names without $
                    // take their second part from StringHelpers.ReplaceFirstOccurance with "MS".
                    var serviceNameNoUnderscores = serviceName.Replace("_", string.Empty);
                    var databaseFilesAndLogsClassFromWmi = serviceNameNoUnderscores.Contains("$")
                      ? $"Win32_PerfRawData_{serviceNameNoUnderscores.Replace("$", string.Empty)}_{serviceNameNoUnderscores.Replace("$", string.Empty)}Databases"
                      : $"Win32_PerfRawData_{serviceNameNoUnderscores}_{StringHelpers.ReplaceFirstOccurance(serviceNameNoUnderscores, "MS", string.Empty)}Databases";

                    // An IsWow64 of 1 passes true as the query's last argument, while null or any
                    // other value passes false. The query runs against the caller's scope, not the
                    // sqlserver namespace.
                    bool is64 = sqlInstance.IsWow64 == 1;
                    using (var databasesFilesAndLogs = WmiUtils.GetObjectCollection(
                      "select dataFilesSizeKb, logFilesSizeKb, logFilesUsedSizeKb, Name from " + databaseFilesAndLogsClassFromWmi + " where name != \"_Total\"",
                      scope, is64))
                    {
                      // Each size must unbox as exactly a ulong and is then narrowed to int.
                      foreach (Dictionary<string, object> databaseFilesAndLog in WmiUtils.ManagementObjectToDictionary(databasesFilesAndLogs))
                      {
                        SqlServerDatabase dBase = new SqlServerDatabase
                        {
                          Name = (string) databaseFilesAndLog["Name"],
                          DataFilesSizeKb = (int) (ulong) databaseFilesAndLog["DataFilesSizeKB"],
                          LogFilesSizeKb = (int) (ulong) databaseFilesAndLog["LogFilesSizeKB"],
                          LogFilesUsedSizeKb = (int) (ulong) databaseFilesAndLog["LogFilesUsedSizeKB"],
                        };
                        sqlInstance.Databases.Add(dBase);
                      }
                    }

                    // An instance is added only after every step above succeeds. A failure logs
                    // the message and skips it.
                    sqlServers.Add(sqlInstance);
                  }
                  catch(Exception ex)
                  {
                    Logging.DBG(ex.Message + " " + ex.StackTrace);
                  }
                }
              }
              catch (Exception ex)
              {
                Logging.DBG(ex.Message + " " + ex.StackTrace);
              }
              finally
              {
                // Disposes each namespace object whatever the outcome.
                serverNamespace.Dispose();
              }
            }
          }
        }
      }
      catch
      {
        // ignored
      }

      // Whatever was built before any uncaught failure is returned.
      return sqlServers;
    }

    /// <summary>
    /// Parses VersionString line by line. For a first line such as "Microsoft SQL Server 2000 -
    /// 8.00.2039 (Intel X86)", the part before '-' becomes DisplayVersion "Microsoft SQL Server
    /// 2000". The part after it, cut at '(', becomes Version "8.00.2039".
    /// </summary>
    public List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServers = new List<SqlServer>();
      try
      {
        var sqlScope = WmiUtils.GetScope(@"root\microsoftsqlserver", scope, connectionOptions, false);

        using (var resultsListSqlServer = WmiUtils.GetObjectCollection("select Name, VersionString from MSSQL_SQLServer", sqlScope, false))
        {
          if (resultsListSqlServer != null)
          {
            foreach (var resultsListSqlServerItem in resultsListSqlServer)
            {
              try
              {
                SqlServer sqlInstance = new SqlServer();

                sqlInstance.ServiceName = resultsListSqlServerItem["Name"].ToString();

                string[] versionString = resultsListSqlServerItem["VersionString"].ToString().Split('\n');

                string[] versionNameArray = versionString[0].Split('-');
                sqlInstance.DisplayVersion = versionNameArray[0].Trim();
                sqlInstance.Version = versionNameArray[1].Contains("(") ? versionNameArray[1].Remove(versionNameArray[1].IndexOf('(')).Trim() : versionNameArray[1].Trim();

                int servicePack;
                try
                {
                  // For a fourth line such as "Standard Edition on Windows NT 5.2 (Build 3790:
                  // Service Pack 2)", skipping the 12 characters of "Service Pack" leaves " 2)",
                  // and cutting at ')' gives 2. If the text is absent, IndexOf returns -1, so the
                  // substring starts at index 11, and a failed parse falls back to 0.
                  string servicePackString = versionString[3];
                  servicePackString = servicePackString.Substring(servicePackString.IndexOf("Service Pack") + 12);
                  servicePackString = servicePackString.Remove(servicePackString.IndexOf(')')).Trim();

                  servicePack = int.Parse(servicePackString);
                }
                catch
                {
                  servicePack = 0;
                }

                sqlInstance.SpLevel = servicePack;
                // The text before '(' on that same line becomes the SKU, here "Standard Edition on
                // Windows NT 5.2".
                sqlInstance.SkuName = versionString[3].Remove(versionString[3].IndexOf('(')).Trim();

                // The query returns databases of all servers in the namespace; only those whose
                // SQLServerName matches this instance are kept.
                using (var resultsSqlInstanceDatabase = WmiUtils.GetObjectCollection("select Name, SQLServerName, Size from MSSQL_Database", sqlScope, false))
                {
                  foreach (var resultSqlInstanceDatabase in resultsSqlInstanceDatabase)
                  {
                    if (!string.Equals(resultSqlInstanceDatabase["SQLServerName"]?.ToString(), sqlInstance.ServiceName, StringComparison.InvariantCultureIgnoreCase))
                      continue;

                    // A database whose Size fails to parse is skipped by itself. The instance is
                    // still kept.
                    try
                    {
                      SqlServerDatabase dBase = new SqlServerDatabase
                      {
                        Name = resultSqlInstanceDatabase["name"].ToString(),
                        DataFilesSizeKb = int.Parse(resultSqlInstanceDatabase["Size"].ToString()) * 1024,
                      };
                      sqlInstance.Databases.Add(dBase);
                    }
                    catch
                    {
                      // ignored
                    }
                  }
                }

                sqlServers.Add(sqlInstance);
              }
              catch
              {
                // ignored
              }
            }
          }
        }
      }
      catch
      {
        // ignored
      }

      return sqlServers;
    }

    /// <summary>
    /// Lists instances from the newer providers first and the older provider second. No duplicates
    /// are removed between the two lists.
    /// </summary>
    public List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServers = new List<SqlServer>();
      try
      {
        sqlServers.AddRange(ScanSqlServers(scope, connectionOptions));
        sqlServers.AddRange(ScanSqlServer2000(scope, connectionOptions));
      }
      catch (Exception ex)
      {
        Logging.DBG(ex);
      }

      return sqlServers;
    }
  }
}
