/*
 * Keeps two PowerShell scripts as verbatim string constants that the class itself never runs: a
 * PowerShell host must execute them and read back what they emit. GetExchangeServers finds
 * Exchange servers through Active Directory and emits names taken from their network addresses,
 * while GetExchangeData loads the Exchange management snap-in and emits the organisation's
 * servers, users, groups, mailboxes, licences, databases and mobile devices as one sectioned
 * stream. Inside these strings any double quote must be written doubled, which C# turns back into
 * one quote; the rest is sent as written, so edits change only the script, not compiled logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Exchange scripts static class to represent various exchange powershell scripts
    /// used to extract asset data.
    /// </summary>
    [ComVisible(false)]
    public static class ExchangeScripts
    {
        /// <summary>
        /// Reads configurationNamingContext from RootDse, then searches that partition for objects
        /// whose objectClass is msExchExchangeServer, binding as whatever account the host session
        /// runs under because the script passes no credentials. For each server, every
        /// networkaddress value in which -match finds ncacn_ip_tcp (a case-insensitive regex test)
        /// yields one PSCustomObject with a single fqdn property: the text between the first and
        /// second colon, so ncacn_ip_tcp:srv1 gives srv1. A server with two matching values yields
        /// two entries and one with none yields nothing, so the list may repeat names or come back
        /// empty.
        /// </summary>
        public const string GetExchangeServers =
        @"$oConfig = ([ADSI]""LDAP://RootDse"").configurationNamingContext
                                                        $oSearch =  New-Object System.DirectoryServices.DirectorySearcher([ADSI]""LDAP://$oConfig"")
                                                        $oSearch.Filter = ""objectClass=msExchExchangeServer""
                                                        $results = $oSearch.FindAll();
                                                        $resultsTable = New-Object 'System.Collections.Generic.List[System.Object]';

                                                        foreach ($item in $results ) {
                                                            $item.Properties.networkaddress | % {
                                                                if ($_ -match ""ncacn_ip_tcp"") {
                                                                    $obj = [PSCustomObject]@{
                                                                        'fqdn' = $_.split("":"")[1]
                                                                    }
                                                                    $resultsTable.add($obj)
                                                                }
                                                            }
                                                        }

                                                        $resultsTable";

        /// <summary>
        /// Ends its output in one of three ways: $true alone when the Exchange snap-in is not
        /// registered, an error string when loading it fails or a later command throws, or ten
        /// sections followed by $true. Each section is the shared Splitter object, emitted after
        /// its Title is set (Servers through MobileDevices), then that collection. The first
        /// Get-ExchangeServer call swallows errors, but any servers it returns land ahead of the
        /// first Splitter. Impersonation reads a $credentials variable the script never sets, so
        /// the runner must define it; finally disposes the context however the try exits. Mailbox
        /// statistics skip DisconnectReason Disabled.
        /// </summary>
        public const string GetExchangeData =
        @"$snapin=(Get-PSSnapin -Registered | where { $_.Name -eq 'Microsoft.Exchange.Management.PowerShell.SnapIn' })
# No snapin? Then this script succeeds with no instances.
if ($snapin -eq $null) { return $true }

# Try loading the snapin.
Add-PSSnapin Microsoft.Exchange.Management.PowerShell.SnapIn
if (-not $?) { return 'Failed loading the Exchange.Management snapin: ' + $error[0] }

$splitter = [PSCustomObject]@{ 
Name = 'Splitter'
Title=''
}

try
{
    try
    {
        # echo 'started simulating error to gain access after impersonation...'
        Get-ExchangeServer
        # echo 'ended simulating error to gain access after impersonation...'
    }
    catch
    {
    }

	$ic = [Ralvorix.PowerShell.Util]::ImpersonateUser($credentials)

	$servers = Get-ExchangeServer
	$users = Get-User -ResultSize 'Unlimited'
	$groups = Get-Group -ResultSize 'Unlimited'
	$mailboxes = Get-Mailbox -ResultSize 'Unlimited'
	
    $disconnectedStates = 'Disabled' # in case of disabling/deleting a mailbox (will remain in 30day retention recycle bin mode)
    #,'SoftDeleted' -- in case of mailbox moved to other mailbox database
	$mailboxstatistics	= New-Object System.Collections.Generic.List[PSObject]
	foreach ($server in $servers)
	{
		$tempstatistics = Get-MailboxStatistics -Server $server.Name | Where  { $_.DisconnectReason -eq $null -or $_.DisconnectReason -notin $disconnectedStates}
		foreach ($tempstatistic in $tempstatistics )
		{
			$mailboxstatistics.Add($tempstatistic)
		}
	}

	$licenses = Get-ExchangeServerAccessLicense
	$licenseusers = New-Object System.Collections.Generic.List[PSObject]
	foreach ($license in $licenses)
	{
		$templicenseusers = Get-ExchangeServerAccessLicenseUser -LicenseName $license.LicenseName
		foreach ($templicenseuser in $templicenseusers)
		{
			$licenseusers.Add($templicenseuser)
		}
	}
		
	$databases = Get-MailboxDatabase
	$casmailboxes = Get-CASMailbox -ResultSize 'Unlimited'

    $activeSyncDevices = Get-Mobiledevice -ResultSize 'Unlimited' -WarningAction:silentlycontinue 
    $listActiveSyncDeviceData = New-Object System.Collections.Generic.List[System.Management.Automation.PSObject]
    foreach ($activeSyncDevice in $activeSyncDevices) {
                
	    $activeSyncDeviceData = $activeSyncDevice | select -Property Identity, DeviceFriendlyName, Name, 
		    DeviceId, Guid, DeviceImei, DeviceTelephoneNumber, DeviceMobileOperator, DeviceOS, DeviceOSLanguage, 
		    DeviceType, DeviceUserAgent, DeviceModel, UserDisplayName, OrganizationId, DeviceActiveSyncVersion, 
		    FirstSyncTime, WhenCreatedUTC, WhenChangedUTC, LastPingHeartbeat, LastSyncAttemptTime, LastSuccessSync, 
		    LastPolicyUpdateTime, DevicePolicyApplied, DevicePolicyApplicationStatus, Status, StatusNote, 
		    IsRemoteWipeSupported, DeviceWipeSentTime, DeviceWipeRequestTime, DeviceWipeAckTime, ClientType, 
		    DeviceAccessState, DeviceAccessStateReason, DevicePhoneNumber, NumberOfFoldersSynced, LastDeviceWipeRequestor
        $activeSyncDeviceData.DeviceFriendlyName = $activeSyncDeviceData.FriendlyName

	    $activeSyncDeviceStatistics = $activeSyncDevice | Get-MobiledeviceStatistics -WarningAction:silentlycontinue
	    if ($activeSyncDeviceStatistics){
		    $activeSyncDeviceData.FirstSyncTime = $activeSyncDeviceStatistics.FirstSyncTime
		    $activeSyncDeviceData.LastPingHeartbeat = $activeSyncDeviceStatistics.LastPingHeartbeat
		    $activeSyncDeviceData.LastSyncAttemptTime = $activeSyncDeviceStatistics.LastSyncAttemptTime
		    $activeSyncDeviceData.LastSuccessSync = $activeSyncDeviceStatistics.LastSuccessSync
		    $activeSyncDeviceData.LastPolicyUpdateTime = $activeSyncDeviceStatistics.LastPolicyUpdateTime
		    $activeSyncDeviceData.DevicePolicyApplied = $activeSyncDeviceStatistics.DevicePolicyApplied
		    $activeSyncDeviceData.DevicePolicyApplicationStatus = $activeSyncDeviceStatistics.DevicePolicyApplicationStatus
		    $activeSyncDeviceData.Status = $activeSyncDeviceStatistics.Status
		    $activeSyncDeviceData.StatusNote = $activeSyncDeviceStatistics.StatusNote
		    $activeSyncDeviceData.IsRemoteWipeSupported = $activeSyncDeviceStatistics.IsRemoteWipeSupported
		    $activeSyncDeviceData.DeviceWipeSentTime = $activeSyncDeviceStatistics.DeviceWipeSentTime
		    $activeSyncDeviceData.DeviceWipeRequestTime = $activeSyncDeviceStatistics.DeviceWipeRequestTime
		    $activeSyncDeviceData.DeviceWipeAckTime = $activeSyncDeviceStatistics.DeviceWipeAckTime
		    $activeSyncDeviceData.NumberOfFoldersSynced = $activeSyncDeviceStatistics.NumberOfFoldersSynced
		    $activeSyncDeviceData.LastDeviceWipeRequestor = $activeSyncDeviceStatistics.LastDeviceWipeRequestor
            $activeSyncDeviceData.DeviceFriendlyName = $activeSyncDeviceStatistics.DeviceFriendlyName
	    }
	    $listActiveSyncDeviceData.Add($activeSyncDeviceData)
    }

	$mobiledevices = $listActiveSyncDeviceData
}
catch
{
    return $_.Exception.Message
}
finally
{
    if ($ic -ne $null) { $ic.Dispose() }
}
$splitter.Title= 'Servers'
$splitter
$servers
$splitter.Title= 'Users'
$splitter
$users
$splitter.Title= 'Groups'
$splitter
$groups
$splitter.Title= 'Mailboxes'
$splitter
$mailboxes
$splitter.Title= 'MailboxStatistics'
$splitter
$mailboxstatistics
$splitter.Title= 'Licenses'
$splitter
$licenses
$splitter.Title= 'LicenseUsers'
$splitter 
$licenseusers
$splitter.Title= 'MailboxDatabases'
$splitter
$databases
$splitter.Title= 'CasMailboxes'
$splitter
$casmailboxes
$splitter.Title= 'MobileDevices'
$splitter
$mobiledevices
$true
";
    }
}
