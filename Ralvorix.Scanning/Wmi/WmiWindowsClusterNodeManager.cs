/*
 * Reads a Windows failover cluster's name, FQDN and IP address over WMI from root\MSCluster. Name
 * and FQDN come from MSCluster_Cluster, and the address comes from the private properties of the
 * resource named "Cluster IP Address". Connection or query errors are logged at debug level and
 * leave the result null.
 */
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Wmi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralvorix.Scanning.Wmi
{
    public class WmiWindowsClusterNodeManager : IWmiWindowsClusterNodeManager
    {
        public WindowsCluster GetWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            // Stays null when the queries fail or no cluster object has both Name and FQDN.
            WindowsCluster windCluster = null;
            List<ManagementObject> windowsCluster = null;
            List<ManagementObject> windowsClusterResource = null;
            try
            {
                var msClusterScope = WmiUtils.GetScope(@"root\MSCluster", scope, connectionOptions);
                // Connecting explicitly makes connection errors throw inside the try, where they
                // are logged.
                msClusterScope.Connect();
                windowsCluster = WmiUtils.GetObjectCollection("SELECT Name, FQDN FROM MSCluster_Cluster ", msClusterScope)
                    .OfType<ManagementObject>()
                    .ToList();

                windowsClusterResource = WmiUtils
                    .GetObjectCollection("SELECT Name, PrivateProperties FROM MSCluster_Resource ", msClusterScope)
                    .OfType<ManagementObject>()
                    .ToList();
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Debug,
                    $"Error connecting mscluster scopes in wmi for path: {scope.Path} : {ex.Message}");
            }

            if (windowsCluster != null)
            {
                // When several objects qualify, the last one is kept.
                foreach (var objectCollection in windowsCluster)
                {
                    if (objectCollection != null && objectCollection["Name"] != null && objectCollection["FQDN"] != null)
                    {
                        windCluster = new WindowsCluster
                        {
                            Name = objectCollection["Name"].ToString(),
                            Fqdn = objectCollection["FQDN"].ToString()
                        };
                    }
                }
                // Resources are scanned only when the cluster query succeeded.
                if (windowsClusterResource != null)
                {
                    foreach (var objectCollection in windowsClusterResource)
                    {
                        if (objectCollection["Name"].ToString() == "Cluster IP Address")
                        {
                            // The address sits in the nested PrivateProperties object, under its
                            // Address property.
                            windCluster.IpAddress = ((ManagementBaseObject)objectCollection["PrivateProperties"])
                                .Properties["Address"].Value.ToString();
                        }
                    }
                }
            }

            return windCluster;
        }
    }
}
