/*
 * Reads an Azure AD tenant through Microsoft Graph REST queries and maps the returned Graph
 * objects into the program's own domain types. Each synchronous public method blocks on an async
 * counterpart, and each credential-based scan builds its own HTTP client and disposes it when it
 * returns. The full scan fetches groups, sign-ins, users and the organization one after another,
 * with the sign-ins feeding each user's last logon. It then merges groups and users into one
 * object list and, unless turned off by a setting, resolves group members against that list
 * through a Guid-keyed dictionary. Fetch and mapping steps log an error and rethrow, so one
 * failure aborts the whole scan.
 */
#pragma warning disable 1570

using System.Collections.Concurrent;
using System.Configuration;
using System.Text.RegularExpressions;
using Microsoft.Graph;
using Group = Microsoft.Graph.Group;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Http;
using PrineMex.Domain.MsGraph;
using PrineMex.ISA.AzureAd;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.SA.MsGraph;

namespace PrineMex.SA.AzureAd;

/// <inheritdoc cref="IAzureAdAgent" />
[CLSCompliant(false)]
public partial class AzureAdAgent : MsGraphAgentBase, IAzureAdAgent
{
    /// <summary>
    /// Matches exactly three dot-separated digit runs, such as "13.0.1" but not "13.0" or
    /// "13.0.1-beta". The 200 ms timeout makes a slow match throw RegexMatchTimeoutException
    /// instead of running on. It is used only by MapToAzureAdDevice, for Android versions.
    /// </summary>
    private readonly Regex _OperatingSystemVersionRegex = new("^[0-9]+\\.[0-9]+\\.[0-9]+$", RegexOptions.None, TimeSpan.FromMilliseconds(200));

    /// <summary>
    /// Hands the factory and the AzureAd log section to the base class; this class keeps no
    /// per-instance state apart from the version regex.
    /// </summary>
    [CLSCompliant(false)]
    public AzureAdAgent(IHttpClientFactory httpClientFactory) : base(httpClientFactory, LogSection.AzureAd)
    {

    }

    /// <summary>
    /// Supplies the users endpoint path to the base class through this override.
    /// </summary>
    protected override string RetrieveCredentialValidationPath()
        => "/v1.0/users";

    /// <inheritdoc cref="IAzureAdAgent.ScanAzureAd" />
    public AzureAdContainer ScanAzureAd(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
        => ScanAzureAdAsync(credential, azureAdScanningProperties).GetAwaiter().GetResult();

    /// <inheritdoc cref="IAzureAdAgent.ScanAzureAdAsync" />
    public async Task<AzureAdContainer> ScanAzureAdAsync(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
    {
        // All four queries below share this one client, and the using declaration disposes it only
        // after the last await has finished.
        using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);

        // The awaits run one at a time, so requests never overlap. Groups come first so that their
        // objects head the merged list built below.
        var azureAdGroups = await GetAzureAdGroupsAsync(httpClient).ConfigureAwait(false);
        // Sign-ins must be loaded before users, because each user's LastLogon is looked up in this
        // list. The list is empty when sign-in scanning is switched off, which leaves every
        // LastLogon null.
        var azureAdUsersSignIns = await GetLastSignInsAsync(httpClient, azureAdScanningProperties.TargetLastScanDateTime).ConfigureAwait(false);
        // Disabled users are dropped by the server-side filter unless ScanDisabledAzureAdUsers is
        // set.
        var azureAdUsers = await GetAzureAdUsersAsync(httpClient, azureAdUsersSignIns, azureAdScanningProperties).ConfigureAwait(false);
        // Can be null when the organization response has no entries.
        var azureAdOrganization = await GetAzureAdOrganizationAsync(httpClient).ConfigureAwait(false);

        // Only groups and users go into this list. Devices are not scanned here, so the membership
        // step can only match members that are groups or users.
        var azureAdObjects = new List<AzureAdObject>();

        // Taking g.AzureAdObject wraps each group as a generic object, so groups and users can be
        // looked up together by Azure id.
        azureAdObjects.AddRange(azureAdGroups.Select(g => g.AzureAdObject).ToList());
        azureAdObjects.AddRange(azureAdUsers.Select(u => u.AzureAdObject).ToList());

        var azureAdGroupMemberships = new List<AzureAdGroupMembership>();
        // When the setting disables memberships, the container gets an empty list rather than
        // null.
        if (ConfiguredSettings.DisableAzureAdGroupMemberships is false)
        {
            azureAdGroupMemberships = await GetAzureAdGroupMembershipsAsync(httpClient, azureAdObjects).ConfigureAwait(false);
        }

        // The tenant id comes from the credential, not from the Graph responses.
        return new AzureAdContainer
        {
            TenantId = credential.TenantId,
            AzureAdObjects = azureAdObjects,
            AzureAdGroupMemberships = azureAdGroupMemberships,
            AzureAdOrganization = azureAdOrganization
        };
    }

    /// <inheritdoc cref="IAzureAdAgent.ScanSingleDevice" />
    public AzureAdObject ScanSingleDevice(Guid azureId, MsGraphCredential credential, DateTime databaseTime)
        => ScanSingleDeviceAsync(azureId, credential, databaseTime).GetAwaiter().GetResult();

    /// <inheritdoc cref="IAzureAdAgent.ScanSingleDeviceAsync" />
    public async Task<AzureAdObject> ScanSingleDeviceAsync(Guid azureId, MsGraphCredential credential, DateTime databaseTime)
    {
        using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);

        Log($"Retrieving Azure AD device {azureId}.", LogLevel.Verbose);

        // The type is set before any request, so the caller still gets a Device-typed object with
        // no AzureAdDevice attached when deserialization yields null.
        var singleAzureAdObject = new AzureAdObject
        {
            AzureAdObjectType = AzureAdObjectType.Device
        };

        // Uses the same field list as the bulk device query but has no accountEnabled filter, so a
        // disabled device is returned as well.
        var url = $"/v1.0/devices/{azureId}?$select=id,accountEnabled,deviceId,deviceOwnership,displayName,isCompliant,isManaged,mdmAppId,onPremisesLastSyncDateTime,onPremisesSyncEnabled,operatingSystem,operatingSystemVersion,profileType,registeredOwners,registrationDateTime,trustType,model,manufacturer";

        // The id is put into the path as-is; Guid formatting gives the hyphenated "D" form.
        var response = await GetAsync(httpClient, url).ConfigureAwait(false);

        // Parsing into a JObject first makes an array or malformed body throw here, before
        // deserialization. The object is then turned back into text for JsonConvert.
        var deviceJson = JObject.Parse(response.Content).ToString();

        var device = JsonConvert.DeserializeObject<Device>(deviceJson);

        // A null result skips mapping, so AzureAdDevice stays unset on the returned object.
        if (device is not null)
            singleAzureAdObject.AzureAdDevice = MapToAzureAdDevice(device, databaseTime);

        return singleAzureAdObject;
    }

    /// <inheritdoc cref="IAzureAdAgent.ScanAllDevices" />
    public List<AzureAdDevice> ScanAllDevices(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
        => RetrieveAzureAdDevicesAsync(credential, azureAdScanningProperties).GetAwaiter().GetResult();

    /// <summary>
    /// Awaiting inside the using block keeps the client alive until the device list is complete.
    /// </summary>
    private async Task<List<AzureAdDevice>> RetrieveAzureAdDevicesAsync(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
    {
        using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);
        return await GetAzureAdDevicesAsync(httpClient, azureAdScanningProperties).ConfigureAwait(false);
    }

    /// <inheritdoc cref="IAzureAdAgent.ScanAllUsers" />
    public List<AzureAdUser> ScanAllUsers(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
        => RetrieveAzureAdUsersAsync(credential, azureAdScanningProperties).GetAwaiter().GetResult();

    /// <summary>
    /// Same order as the full scan: sign-ins first, then users mapped against them. No groups,
    /// memberships or organization are loaded.
    /// </summary>
    private async Task<List<AzureAdUser>> RetrieveAzureAdUsersAsync(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties)
    {
        using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);
        var signIns = await GetLastSignInsAsync(httpClient, azureAdScanningProperties.TargetLastScanDateTime).ConfigureAwait(false);
        var azureAdUsers = await GetAzureAdUsersAsync(httpClient, signIns, azureAdScanningProperties).ConfigureAwait(false);
        return azureAdUsers;
    }

    /// <inheritdoc cref="IAzureAdAgent.ScanAllGroups" />
    public List<AzureAdGroup> ScanAllGroups(MsGraphCredential credential)
        => RetrieveAzureAdGroupsAsync(credential).GetAwaiter().GetResult();

    /// <summary>
    /// Groups only; no membership resolution happens on this path.
    /// </summary>
    private async Task<List<AzureAdGroup>> RetrieveAzureAdGroupsAsync(MsGraphCredential credential)
    {
        using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);
        return await GetAzureAdGroupsAsync(httpClient).ConfigureAwait(false);
    }

    /// <summary>
    /// Retrieve Azure AD devices.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <param name="azureAdScanningProperties">The Azure AD scanning properties.</param>
    /// <returns>The list of <seealso cref="AzureAdDevice"/>.</returns>
    public async Task<List<AzureAdDevice>> GetAzureAdDevicesAsync(IHttpClient httpClient, AzureAdScanningProperties azureAdScanningProperties)
    {
        // Unlike the other retrieval methods, this one is public and takes an existing client, so
        // the caller owns the client and its disposal.
        Log(Messages.Scanner_RetrieveAzureAdDevicesFromAzureAd, LogLevel.Verbose);

        var azureAdDevices = new List<AzureAdDevice>();

        // When ScanDisabledAzureAdDevices is false, "&$filter=accountEnabled eq true" is appended,
        // so Graph returns only enabled devices. When it is true, nothing is appended and all
        // devices come back.
        var requestUrl = $"/v1.0/devices?$select=id,accountEnabled,deviceId,deviceOwnership,displayName,isCompliant,isManaged,mdmAppId,onPremisesLastSyncDateTime,onPremisesSyncEnabled,operatingSystem,operatingSystemVersion,profileType,registeredOwners,registrationDateTime,trustType,model,manufacturer{(!azureAdScanningProperties.ScanDisabledAzureAdDevices ? "&$filter=accountEnabled eq true" : string.Empty)}";
        // The base helper turns the response into typed Graph Device objects.
        var retrievedDevices = await GetDataWithNextLinkAsync<Device>(httpClient, requestUrl).ConfigureAwait(false);
        // Every device gets the same DatabaseTime as its LastChanged. If one device fails to map,
        // the exception propagates and no list is returned.
        azureAdDevices.AddRange(retrievedDevices.Select(device => MapToAzureAdDevice(device, azureAdScanningProperties.DatabaseTime)).ToList());

        Log(string.Format(Messages.Scanner_AzureAdDevicesRetrieved, azureAdDevices.Count), LogLevel.Verbose);

        return azureAdDevices;
    }

    /// <summary>
    /// Retrieve Azure AD Groups.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <returns>The list of <seealso cref="AzureAdGroup"/>.</returns>
    private async Task<List<AzureAdGroup>> GetAzureAdGroupsAsync(IHttpClient httpClient)
    {
        Log(Messages.Scanner_RetrieveAzureAdGroupsFromAzureAd, LogLevel.Verbose);

        var azureAdGroups = new List<AzureAdGroup>();

        // Has no filter, so every group in the tenant is fetched, including groups whose
        // securityEnabled or mailEnabled is false.
        var requestUrl = $"/v1.0/groups?$select=id,createdDateTime,description,displayName,expirationDateTime,mail,mailEnabled,mailNickname,onPremisesDomainName,onPremisesLastSyncDateTime,onPremisesNetBiosName,onPremisesSamAccountName,onPremisesSecurityIdentifier,onPremisesSyncEnabled,proxyAddresses,renewedDateTime,securityEnabled,securityIdentifier,visibility";
        var retrievedGroups = await GetDataWithNextLinkAsync<Group>(httpClient, requestUrl).ConfigureAwait(false);
        // Passes the method group, so a group that fails to map (for example one with a null proxy
        // address list) aborts the whole retrieval.
        azureAdGroups.AddRange(retrievedGroups.Select(MapToAzureAdGroup).ToList());

        Log($"{azureAdGroups.Count} Azure AD groups retrieved", LogLevel.Verbose);

        return azureAdGroups;
    }

    /// <summary>
    /// Retrieve the Azure AD organization.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <returns>The <seealso cref="AzureAdOrganization"/>, or null when none was returned.</returns>
    private async Task<AzureAdOrganization> GetAzureAdOrganizationAsync(IHttpClient httpClient)
    {
        Log("Retrieving Azure AD organization", LogLevel.Verbose);

        try
        {
            var response = await GetAsync(httpClient, "/v1.0/organization").ConfigureAwait(false);

            var jObject = JObject.Parse(response.Content);
            // Takes only the first element of the "value" array. A missing or empty array yields
            // an empty string, which the next check turns into a null result.
            var organizationJson = jObject?["value"] is not null && jObject["value"].HasValues ? jObject["value"][0]?.ToString() : string.Empty;

            if (string.IsNullOrEmpty(organizationJson))
            {
                return null;
            }

            // Deserializes that single element into the Graph Organization type before mapping.
            var organization = JsonConvert.DeserializeObject<Organization>(organizationJson);
            if (organization is null)
            {
                return null;
            }

            var azureAdOrganization = MapToAzureAdOrganization(organization);
            Log("Azure AD organization retrieved", LogLevel.Verbose);

            return azureAdOrganization;
        }
        catch (Exception ex)
        {
            // Logs only the innermost exception message, then rethrows, so a failed organization
            // request aborts the full scan.
            Log("Retrieving Azure AD organization failed: " + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Retrieve the Azure AD sign-ins since the last scan.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <param name="targetLastScanDateTime">The date of the last scan, if any.</param>
    /// <returns>The list of <seealso cref="SignIn"/>.</returns>
    private async Task<List<SignIn>> GetLastSignInsAsync(IHttpClient httpClient, DateTime? targetLastScanDateTime)
    {
        // Only the exact string "1" enables the query. A missing setting (null), "true" or " 1"
        // all return an empty list without any request.
        if (ConfigurationManager.AppSettings["ScanAzureAdSignIns"] != "1")
        {
            return new List<SignIn>();
        }

        Log("Retrieving Azure AD sign-ins", LogLevel.Verbose);

        // Truncates the last scan time to midnight of that day, so a scan at 14:30 re-reads
        // sign-ins from 00:00 of the same day. Without a last scan, the window starts one calendar
        // month before today.
        var startDate = targetLastScanDateTime.HasValue
            ? new DateTime(targetLastScanDateTime.Value.Year, targetLastScanDateTime.Value.Month, targetLastScanDateTime.Value.Day)
            : DateTime.Today.AddMonths(-1);

        // The date is formatted as yyyy-MM-dd with no time part, so the filter compares
        // createdDateTime against the start of that day.
        var requestUrl = string.Format("/v1.0/auditLogs/signIns?$filter=createdDateTime ge {0}", startDate.ToString("yyyy-MM-dd"));
        var signIns = await GetDataWithNextLinkAsync<SignIn>(httpClient, requestUrl).ConfigureAwait(false);

        Log($"Retrieved {signIns.Count} sign-ins", LogLevel.Verbose);

        return signIns;
    }

    /// <summary>
    /// Retrieve Azure AD users.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <param name="signIns">The sign-ins used to set the last logon.</param>
    /// <param name="azureAdScanningProperties">The Azure AD scanning properties.</param>
    /// <returns>The list of <seealso cref="AzureAdUser"/>.</returns>
    private async Task<List<AzureAdUser>> GetAzureAdUsersAsync(IHttpClient httpClient, IReadOnlyCollection<SignIn> signIns, AzureAdScanningProperties azureAdScanningProperties)
    {
        Log("Retrieving Azure AD users", LogLevel.Verbose);

        var azureAdUsers = new List<AzureAdUser>();

        // Expands each user's manager but selects only its userPrincipalName and mail, which is
        // all the manager mapping reads. Disabled users are filtered out server-side unless
        // ScanDisabledAzureAdUsers is set.
        var requestUrl = $"/v1.0/users?$select=id,accountEnabled,businessPhones,city,companyName,country,createdDateTime,deletedDateTime,department,displayName,employeeId,employeeType,faxNumber,givenName,imAddresses,jobTitle,lastPasswordChangeDateTime,mail,mobilePhone,officeLocation,onPremisesDistinguishedName,onPremisesDomainName,onPremisesImmutableId,onPremisesLastSyncDateTime,onPremisesSamAccountName,onPremisesSecurityIdentifier,onPremisesSyncEnabled,onPremisesUserPrincipalName,otherMails,passwordPolicies,passwordProfile,postalCode,proxyAddresses,state,streetAddress,surname,userPrincipalName&$expand=manager($select=userPrincipalName,mail){(!azureAdScanningProperties.ScanDisabledAzureAdUsers ? "&$filter=accountEnabled eq true" : string.Empty)}";
        var retrievedUsers = await GetDataWithNextLinkAsync<User>(httpClient, requestUrl).ConfigureAwait(false);
        // The same sign-in list is passed to every user. The LastLogon lookup is a linear search,
        // so cost grows with users times sign-ins.
        azureAdUsers.AddRange(retrievedUsers.Select(user => MapToAzureAdUsers(user, signIns, azureAdScanningProperties.DatabaseTime)).ToList());

        Log($"{azureAdUsers.Count} users found", LogLevel.Verbose);

        return azureAdUsers;
    }

    /// <summary>
    /// Retrieve Azure AD group memberships.
    /// </summary>
    /// <param name="httpClient">The HTTP client.</param>
    /// <param name="azureAdObjects">The list of <seealso cref="AzureAdObject"/>.</param>
    /// <returns>The list of <seealso cref="AzureAdGroupMembership"/>.</returns>
    private async Task<List<AzureAdGroupMembership>> GetAzureAdGroupMembershipsAsync(IHttpClient httpClient, IReadOnlyCollection<AzureAdObject> azureAdObjects)
    {
        Log(Messages.Scanner_RetrieveAzureAdGroupMembershipsFromAzureAd, LogLevel.Verbose);

        // The groups are enumerated lazily from the merged list, in the same order as in the list.
        var azureAdGroups = azureAdObjects.Where(n => n.AzureAdObjectType == AzureAdObjectType.Group).Select(n => n.AzureAdGroup);
        // Built once and shared by every group's lookups. ToDictionary throws ArgumentException if
        // two objects produce the same Azure id key.
        var azureAdObjectsDictionary = new AzureAdObjectsDictionary(azureAdObjects);
        // Collects one list per group that yields at least one membership. The lists are flattened
        // when the method returns.
        var azureAdGroupMembershipsCollection = new BlockingCollection<List<AzureAdGroupMembership>>();

        foreach (var azureAdGroup in azureAdGroups)
        {
            var groupMembers = new List<DirectoryObject>();

            try
            {
                Log(Messages.Scanner_RetrieveUsersFromAzureAd, LogLevel.Verbose);
                // Members are fetched in three type-cast queries: users, then groups, then
                // devices. Each selects only id, since matching needs nothing else.
                var requestUserUrl = $"/v1.0/groups/{azureAdGroup.AzureId}/members/microsoft.graph.user?$select=id";
                var groupUsers = await GetDataWithNextLinkAsync<User>(httpClient, requestUserUrl).ConfigureAwait(false);
                Log($"{groupUsers.Count} users retrieved", LogLevel.Verbose);

                if (groupUsers.Count > 0)
                {
                    groupMembers.AddRange(groupUsers);
                }


                Log(Messages.Scanner_RetrieveGroupsFromAzureAd, LogLevel.Verbose);
                var requestGroupUrl = $"/v1.0/groups/{azureAdGroup.AzureId}/members/microsoft.graph.group?$select=id";
                var groupGroups = await GetDataWithNextLinkAsync<Group>(httpClient, requestGroupUrl).ConfigureAwait(false);
                // The logged count is cumulative: users plus groups fetched so far for this group.
                Log($"{groupUsers.Count + groupGroups.Count} members retrieved", LogLevel.Verbose);

                if (groupGroups.Count > 0)
                {
                    groupMembers.AddRange(groupGroups);
                }


                Log(Messages.Scanner_RetrieveDevicesFromAzureAd, LogLevel.Verbose);
                var requestDeviceUrl = $"/v1.0/groups/{azureAdGroup.AzureId}/members/microsoft.graph.device?$select=id";
                var groupDevices = await GetDataWithNextLinkAsync<Device>(httpClient, requestDeviceUrl).ConfigureAwait(false);
                // Device members are fetched and counted, but they only become memberships if the
                // dictionary holds an object with their id.
                Log($"{groupUsers.Count + groupGroups.Count + groupDevices.Count} members retrieved", LogLevel.Verbose);

                if (groupDevices.Count > 0)
                {
                    groupMembers.AddRange(groupDevices);
                }


                // A group with no members of any of the three types produces no work and no log
                // entry.
                if (groupMembers.Count > 0)
                {
                    // Memberships are built only for members the dictionary can find. Members from
                    // outside the scanned set are skipped.
                    var groupMemberships = GetAzureAdGroupMemberships(azureAdGroup.AzureId, azureAdObjectsDictionary, groupMembers);
                    if (groupMemberships.Any())
                    {
                        azureAdGroupMembershipsCollection.Add(groupMemberships);
                    }

                    Log($"{groupMemberships.Count} memberships found", LogLevel.Verbose);
                }
            }
            catch (Exception ex)
            {
                // Writes the message and stack trace at Verbose level only, then rethrows. One
                // failing group aborts the whole membership scan and the full scan with it.
                Log($"{ex.Message}{ex.StackTrace}", LogLevel.Verbose);
                throw;
            }
        }

        // Flattens the per-group lists in the order they were added, giving one parent-child row
        // per resolved member.
        return azureAdGroupMembershipsCollection.SelectMany(agm => agm).ToList();
    }

    /// <summary>
    /// Get only group memberships from AzureAd data.
    /// </summary>
    /// <param name="azureIdParent">The Azure ID of the parent.</param>
    /// <param name="azureAdObjectsDictionary">Dictionary of the <seealso cref="AzureAdObject"/>.</param>
    /// <param name="members">The list of <seealso cref="DirectoryObject"/>.</param>
    /// <returns>The list of <seealso cref="AzureAdGroupMembership"/>.</returns>
    private List<AzureAdGroupMembership> GetAzureAdGroupMemberships(Guid azureIdParent, AzureAdObjectsDictionary azureAdObjectsDictionary, List<DirectoryObject> members)
    {
        try
        {
            var azureAdGroupMemberships = new List<AzureAdGroupMembership>();

            // The parent is looked up once and reused as the parent for every membership row of
            // this group.
            var azureAdObjectParent = azureAdObjectsDictionary.GetAzureAdObject(azureIdParent);

            foreach (var member in members)
            {
                // new Guid throws FormatException when a member id is not a GUID. The catch below
                // logs and rethrows it.
                var azureAdObjectChild = azureAdObjectsDictionary.GetAzureAdObject(new Guid(member.Id));

                // A member the dictionary cannot resolve is dropped silently. For example, three
                // members of which one is unknown yield two rows.
                if (azureAdObjectChild is not null)
                {
                    azureAdGroupMemberships.Add(new AzureAdGroupMembership
                    {
                        AzureAdObjectParent = azureAdObjectParent,
                        AzureAdObjectChild = azureAdObjectChild
                    });
                }
            }

            return azureAdGroupMemberships;
        }
        catch (Exception ex)
        {
            Log(Messages.Scanner_ProcessAzureAdGroupMembershipsFailed + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Map Microsoft Graph Device to an Azure AD Device.
    /// </summary>
    /// <param name="deviceGraph">The Graph Device.</param>
    /// <param name="databaseTime">The database time, used to set the last changed time.</param>
    /// <returns>Created <seealso cref="AzureAdDevice"/>.</returns>
    [CLSCompliant(false)]
    public AzureAdDevice MapToAzureAdDevice(Device deviceGraph, DateTime databaseTime)
    {
        try
        {
            var azureAdDevice = new AzureAdDevice();

            // A null Graph device yields a default AzureAdDevice with an empty Guid and no
            // LastChanged. It is not treated as an error.
            if (deviceGraph is not null)
            {
                // Guid.Parse throws on a null or malformed id. Both this line and DeviceId parsing
                // therefore require Graph to return valid GUIDs.
                azureAdDevice.AzureId = Guid.Parse(deviceGraph.Id);
                // A missing accountEnabled value is treated as disabled. Users use the opposite
                // default.
                azureAdDevice.AccountEnabled = deviceGraph.AccountEnabled ?? false;
                azureAdDevice.DeviceId = Guid.Parse(deviceGraph.DeviceId);
                azureAdDevice.DisplayName = deviceGraph.DisplayName;
                azureAdDevice.IsCompliant = deviceGraph.IsCompliant;
                azureAdDevice.IsManaged = deviceGraph.IsManaged;
                azureAdDevice.MdmAppId = deviceGraph.MdmAppId;
                azureAdDevice.OnPremisesLastSyncDateTime = deviceGraph.OnPremisesLastSyncDateTime?.DateTime;
                azureAdDevice.OnPremisesSyncEnabled = deviceGraph.OnPremisesSyncEnabled;
                azureAdDevice.OperatingSystem = deviceGraph.OperatingSystem;
                azureAdDevice.OperatingSystemVersion = deviceGraph.OperatingSystemVersion;
                // The regex is consulted only for Android devices. A null OperatingSystemVersion
                // on an Android device makes IsMatch throw ArgumentNullException.
                if (string.Equals(azureAdDevice.OperatingSystem, "ANDROID", StringComparison.InvariantCultureIgnoreCase) &&
                    _OperatingSystemVersionRegex.IsMatch(azureAdDevice.OperatingSystemVersion))
                {
                    // The regex guarantees exactly three parts here, so indexes 0 to 2 exist.
                    // Joining them gives back the same dotted form, for example "13.0.1".
                    var operatingSystemVersionSplit = azureAdDevice.OperatingSystemVersion.Split('.');
                    azureAdDevice.OperatingSystemVersion = $"{operatingSystemVersionSplit[0]}.{operatingSystemVersionSplit[1]}.{operatingSystemVersionSplit[2]}";
                }
                azureAdDevice.ProfileType = deviceGraph.ProfileType;
                // Only the first registered owner is kept; the owner id is null when the owner
                // list is absent or empty.
                azureAdDevice.RegisteredOwnerId = !deviceGraph.RegisteredOwners.IsNullOrEmpty() ? Guid.Parse(deviceGraph.RegisteredOwners.First().Id) : null;
                azureAdDevice.TrustType = deviceGraph.TrustType;
                // LastChanged records the scan's database time, not any timestamp from Graph.
                azureAdDevice.LastChanged = databaseTime;
            }

            return azureAdDevice;
        }
        catch (Exception ex)
        {
            Log(Messages.AzureAdMapToAzureAdDeviceFailed + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Map Microsoft Graph Group to an Azure AD Group.
    /// </summary>
    /// <param name="groupGraph">The Graph Group.</param>
    /// <returns>Created <seealso cref="AzureAdGroup"/>.</returns>
    [CLSCompliant(false)]
    public AzureAdGroup MapToAzureAdGroup(Group groupGraph)
    {
        try
        {
            var azureAdGroup = new AzureAdGroup();

            // Null input returns a default group rather than throwing.
            if (groupGraph is null)
            {
                return azureAdGroup;
            }

            // Guid.Parse throws on a malformed group id. The catch logs the failure and rethrows
            // it.
            azureAdGroup.AzureId = Guid.Parse(groupGraph.Id);
            azureAdGroup.DisplayName = groupGraph.DisplayName;
            azureAdGroup.CreatedDateTime = groupGraph.CreatedDateTime?.DateTime;
            azureAdGroup.DeletedDateTime = groupGraph.DeletedDateTime?.DateTime;
            azureAdGroup.Description = groupGraph.Description;
            azureAdGroup.ExpirationDateTime = groupGraph.ExpirationDateTime?.DateTime;
            azureAdGroup.Mail = groupGraph.Mail;
            azureAdGroup.MailEnabled = groupGraph.MailEnabled;
            azureAdGroup.MailNickname = groupGraph.MailNickname;
            azureAdGroup.OnPremisesDomainName = groupGraph.OnPremisesDomainName;
            azureAdGroup.OnPremisesLastSyncDateTime = groupGraph.OnPremisesLastSyncDateTime?.DateTime;
            azureAdGroup.OnPremisesNetBiosName = groupGraph.OnPremisesNetBiosName;
            azureAdGroup.OnPremisesSamAccountName = groupGraph.OnPremisesSamAccountName;
            azureAdGroup.OnPremisesSecurityIdentifier = groupGraph.OnPremisesSecurityIdentifier;
            azureAdGroup.OnPremisesSyncEnabled = groupGraph.OnPremisesSyncEnabled;

            // Matches lowercase "smtp:" entries whose address does not end in ".onmicrosoft.com".
            // The match is case-sensitive, so entries starting with uppercase "SMTP:" are excluded
            // too, along with non-smtp entries such as "x500:".
            var regexEmail = new Regex("(smtp:)(?![^@]+\\.onmicrosoft\\.com$)", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            // Where throws ArgumentNullException if ProxyAddresses is null, and that aborts the
            // mapping.
            var proxyAddressListFiltered = groupGraph.ProxyAddresses.Where(pa => regexEmail.IsMatch(pa)).ToList();
            // The kept entries are joined with no separator, so two entries become one
            // run-together string. An empty string stands for none.
            azureAdGroup.ProxyAddresses = !proxyAddressListFiltered.IsNullOrEmpty() ? proxyAddressListFiltered.Select(e => e).Aggregate((i, j) => i + j) : string.Empty;
            azureAdGroup.RenewedDateTime = groupGraph.RenewedDateTime?.DateTime;
            azureAdGroup.SecurityIdentifier = groupGraph.SecurityIdentifier;
            azureAdGroup.SecurityEnabled = groupGraph.SecurityEnabled;
            azureAdGroup.Visibility = groupGraph.Visibility;

            return azureAdGroup;
        }
        catch (Exception ex)
        {
            Log(Messages.AzureAdMapToAzureAdGroupFailed + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Map Microsoft Graph Organization to an Azure AD Organization.
    /// </summary>
    /// <param name="organizationGraph">The Graph Organization.</param>
    /// <returns>Created <seealso cref="AzureAdOrganization"/>.</returns>
    [CLSCompliant(false)]
    public AzureAdOrganization MapToAzureAdOrganization(Organization organizationGraph)
    {
        try
        {
            var azureAdOrganization = new AzureAdOrganization();

            // Null input returns an empty organization object instead of failing.
            if (organizationGraph is null)
            {
                return azureAdOrganization;
            }

            // Keeps only the first business phone. FirstOrDefault gives null for an empty list but
            // throws if the list itself is null.
            azureAdOrganization.BusinessPhone = organizationGraph.BusinessPhones.FirstOrDefault();
            azureAdOrganization.City = organizationGraph.City;
            // Graph's onPremisesLastSyncDateTime and onPremisesSyncEnabled are stored under the
            // domain's dir-sync names.
            azureAdOrganization.CompanyLastDirSyncTime = organizationGraph.OnPremisesLastSyncDateTime?.DateTime;
            azureAdOrganization.Country = organizationGraph.Country;
            azureAdOrganization.CountryLetterCode = organizationGraph.CountryLetterCode;
            azureAdOrganization.DirSyncEnabled = organizationGraph.OnPremisesSyncEnabled;
            azureAdOrganization.Displayname = organizationGraph.DisplayName;
            azureAdOrganization.PostalCode = organizationGraph.PostalCode;
            azureAdOrganization.State = organizationGraph.State;
            azureAdOrganization.Street = organizationGraph.Street;

            return azureAdOrganization;
        }
        catch (Exception ex)
        {
            Log(Messages.AzureAdMapToAzureAdOrganizationFailed + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Map Microsoft Graph User to an Azure AD User.
    /// </summary>
    /// <param name="userGraph">The Microsoft Graph User.</param>
    /// <param name="signIns">The Microsoft Graph AzureAdUserSignIn, containing last sign in, may be 'null' when when scanning SPs.</param>
    /// <param name="databaseTime">The database time, used to set the last changed time.</param>
    /// <returns>Created <seealso cref="AzureAdUser"/>.</returns>
    [CLSCompliant(false)]
    public AzureAdUser MapToAzureAdUsers(User userGraph, IReadOnlyCollection<SignIn> signIns, DateTime databaseTime)
    {
        try
        {
            var azureAdUser = new AzureAdUser();

            // A null user still falls through to the LastChanged assignment below, giving an
            // object with only LastChanged set.
            if (userGraph is not null)
            {
                azureAdUser.AzureId = Guid.Parse(userGraph.Id);
                // A missing accountEnabled counts as enabled here, unlike devices, where it counts
                // as disabled.
                azureAdUser.AccountEnabled = userGraph.AccountEnabled ?? true;
                // Only the first business phone is stored, despite the plural property name.
                azureAdUser.BusinessPhones = userGraph.BusinessPhones.FirstOrDefault();
                azureAdUser.City = userGraph.City;
                azureAdUser.CompanyName = userGraph.CompanyName;
                azureAdUser.Country = userGraph.Country;
                azureAdUser.CreatedDateTime = userGraph.CreatedDateTime?.DateTime;
                azureAdUser.DeletedDateTime = userGraph.DeletedDateTime?.DateTime;
                azureAdUser.Department = userGraph.Department;
                azureAdUser.DisplayName = userGraph.DisplayName;
                azureAdUser.EmployeeId = userGraph.EmployeeId;
                azureAdUser.EmployeeType = userGraph.EmployeeType;
                azureAdUser.FaxNumber = userGraph.FaxNumber;
                azureAdUser.GivenName = userGraph.GivenName;
                // IM addresses, like OtherMails below, are concatenated with no separator. An
                // empty string means none.
                azureAdUser.ImAddresses = !userGraph.ImAddresses.IsNullOrEmpty() ? userGraph.ImAddresses.Select(ela => ela).Aggregate((i, j) => i + j) : string.Empty;
                azureAdUser.JobTitle = userGraph.JobTitle;
                // Uses the first sign-in in response order whose UserId equals the user id,
                // ignoring case. It is null when no sign-ins were loaded or none match, so
                // LastLogon reflects Graph's ordering rather than a computed maximum.
                azureAdUser.LastLogon = signIns == null ? null : signIns.FirstOrDefault(user => user?.UserId != null && user.UserId.Equals(userGraph.Id, StringComparison.OrdinalIgnoreCase))?.CreatedDateTime?.DateTime;
                azureAdUser.LastPasswordChangeDateTime = userGraph.LastPasswordChangeDateTime?.DateTime;
                azureAdUser.Mail = userGraph.Mail;
                // The expanded manager may be a user or an organizational contact. Users give
                // their UPN, contacts fall back to mail, and anything else gives null.
                azureAdUser.ManagerUpn = (userGraph.Manager as User)?.UserPrincipalName ?? (userGraph.Manager as OrgContact)?.Mail;
                azureAdUser.MobilePhone = userGraph.MobilePhone;
                azureAdUser.OfficeLocation = userGraph.OfficeLocation;
                azureAdUser.OnPremisesDistinguishedName = userGraph.OnPremisesDistinguishedName;
                azureAdUser.OnPremisesDomainName = userGraph.OnPremisesDomainName;
                azureAdUser.OnPremisesImmutableId = userGraph.OnPremisesImmutableId;
                azureAdUser.OnPremisesLastSyncDateTime = userGraph.OnPremisesLastSyncDateTime?.DateTime;
                // Drops the first RDN to leave the containing OU path, so "CN=A,OU=Sales,DC=corp"
                // becomes "OU=Sales,DC=corp". A non-empty name without a comma leaves no second
                // element and throws IndexOutOfRangeException.
                azureAdUser.OnPremisesOu = string.IsNullOrEmpty(userGraph.OnPremisesDistinguishedName) ? null : userGraph.OnPremisesDistinguishedName.Split(new[] { ',' }, 2)[1];
                azureAdUser.OnPremisesSamAccountName = userGraph.OnPremisesSamAccountName;
                azureAdUser.OnPremisesSecurityIdentifier = userGraph.OnPremisesSecurityIdentifier;
                azureAdUser.OnPremisesSyncEnabled = userGraph.OnPremisesSyncEnabled;
                azureAdUser.OnPremisesUserPrincipalName = userGraph.OnPremisesUserPrincipalName;
                azureAdUser.OtherMails = !userGraph.OtherMails.IsNullOrEmpty() ? userGraph.OtherMails.Select(ela => ela).Aggregate((i, j) => i + j) : string.Empty;
                azureAdUser.PasswordPolicies = userGraph.PasswordPolicies;
                // The password profile object is stored as its JSON text, or null when Graph
                // returns none.
                azureAdUser.PasswordProfile = userGraph.PasswordProfile == null ? null : JsonConvert.SerializeObject(userGraph.PasswordProfile);
                azureAdUser.PostalCode = userGraph.PostalCode;
                // Same filter as for groups: only lowercase smtp entries outside onmicrosoft.com
                // survive, and a null ProxyAddresses list throws.
                var regexEmail = new Regex("(smtp:)(?![^@]+\\.onmicrosoft\\.com$)", RegexOptions.None, TimeSpan.FromMilliseconds(200));
                var proxyAddressListFiltered = userGraph.ProxyAddresses.Where(pa => regexEmail.IsMatch(pa)).ToList();
                azureAdUser.ProxyAddresses = !proxyAddressListFiltered.IsNullOrEmpty() ? proxyAddressListFiltered.Select(e => e).Aggregate((i, j) => i + j) : string.Empty;
                azureAdUser.State = userGraph.State;
                azureAdUser.StreetAddress = userGraph.StreetAddress;
                azureAdUser.Surname = userGraph.Surname;
                azureAdUser.UserPrincipalName = userGraph.UserPrincipalName;
            }

            // Set outside the null check, so even the empty object from a null user carries the
            // scan's database time.
            azureAdUser.LastChanged = databaseTime;

            return azureAdUser;
        }
        catch (Exception ex)
        {
            Log(Messages.AzureAdMapToAzureAdUserFailed + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Lookup of <seealso cref="AzureAdObject"/> by Azure ID.
    /// </summary>
    private sealed partial class AzureAdObjectsDictionary
    {
        /// <summary>
        /// Holds every object of the current scan keyed by Azure id, so membership matching costs
        /// one dictionary lookup per member.
        /// </summary>
        private readonly IDictionary<Guid, AzureAdObject> _azureAdObjects;

        public AzureAdObjectsDictionary(IEnumerable<AzureAdObject> azureAdObjects)
        {
            // Builds the map once from the given sequence using GetAzureId as the key selector.
            // Duplicate keys make ToDictionary throw ArgumentException.
            _azureAdObjects = azureAdObjects.ToDictionary(GetAzureId);
        }
    }
}
