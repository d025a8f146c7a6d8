/*
 * Runs an inventory scan against a Workspace ONE UEM REST API and checks credentials for it. Scan
 * builds an HTTP client, checks that the base address answers with JSON containing a "uuid" key,
 * then fetches devices (with network info and per-device applications), users and organization
 * groups in that order. It ends by attaching devices and users to their groups. Each fetch stage
 * logs its failures and returns an empty list, and an empty devices, users or groups list ends the
 * scan early. Paged endpoints share one pattern: the first request returns Total and PageSize, the
 * count of remaining pages is derived from them, and those pages are requested one by one, every
 * GET retrying on HTTP 429. IsValidCredential makes one request and maps its status code through
 * the ErrorMessages table.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.Domain.VMwareWorkspaceOneUem.Dto;
using Device = PrineMex.Domain.AirWatch.Dto.Device;
using PrineMex.ISA;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrineMex.SA.VMwareWorkspaceOneUem
{
    /// <summary>
    /// Holds only the client factory and the scan-progress service as instance state; every helper
    /// is static and gets the client as an argument, so a scan's data lives in locals and the
    /// returned result.
    /// </summary>
    public class VMwareWorkspaceOneUemServiceAgent : IVMwareWorkspaceOneUemServiceAgent
    {
        /// <summary>
        /// Total attempts per GET in SendGetRequestAsync, counting the first one. With 10, a
        /// request that keeps getting 429 waits at most 9 times. Without Retry-After headers that
        /// is 2+4+…+18 = 90 seconds before the last 429 is handed back.
        /// </summary>
        private const int MaxRequestRetries = 10;

        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IScanProgress _scanProgress;
        /// <summary>
        /// Read once for the whole process, the first time the type is used. It caps how many
        /// organization-group and application requests run at the same time, defaulting to 8.
        /// </summary>
        private static readonly int _parallelTasks = ConfigurationReader.GetIntSetting("VMwareWorkspaceOneUemParallelTasks", 8, 1);
        /// <summary>
        /// Enum values of the platforms treated as supported, kept read-only so the shared static
        /// list cannot be changed.
        /// </summary>
        private static readonly IReadOnlyList<VMwareWorkspaceOneUemPlatform> SupportedPlatformIds = new List<VMwareWorkspaceOneUemPlatform>
        {
            VMwareWorkspaceOneUemPlatform.Windows,
            VMwareWorkspaceOneUemPlatform.Mac,
            VMwareWorkspaceOneUemPlatform.Android,
            VMwareWorkspaceOneUemPlatform.ChromeOs,
            VMwareWorkspaceOneUemPlatform.Ios,
            VMwareWorkspaceOneUemPlatform.TvOs,
            VMwareWorkspaceOneUemPlatform.WindowsPhone,
            VMwareWorkspaceOneUemPlatform.Wear,
        }.AsReadOnly();

        private static readonly HashSet<int> SupportedPlatformIdSet = new HashSet<int>(SupportedPlatformIds.Cast<int>());

        /// <summary>
        /// The factory is required because every client this class builds comes from it. A null
        /// factory fails here instead of at the first scan.
        /// </summary>
        public VMwareWorkspaceOneUemServiceAgent(IHttpClientFactory httpClientFactory, IScanProgress scanProgress)
        {
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException("httpClientFactory");
            _scanProgress = scanProgress;
        }

        /// <summary>
        /// Lookup table used by HandleCredentials. A status code's first matching entry supplies
        /// the CredentialCheckResult and the "Reason" text. Codes not listed, such as 400 or 500,
        /// fall through to Failed.
        /// </summary>
        private static readonly IReadOnlyList<ErrorMessage> ErrorMessages = new List<ErrorMessage>
        {
            new(401, CredentialCheckResult.InvalidCredential, "- check authentication (username/ password)"),
            new(402, CredentialCheckResult.Failed, "not used by VMware endpoint"),
            new(403, CredentialCheckResult.InvalidPermission, "- check api key and its role"),
            new(404, CredentialCheckResult.ApiUrlNotFound, "- invalid url"),
            new(407, CredentialCheckResult.InvalidCredential, "- proxy authentication needed"),
            new(408, CredentialCheckResult.InvalidCredential, "- timeout"),
            new(413, CredentialCheckResult.Unknown, "not used by VMware endpoint"),
            new(414, CredentialCheckResult.Unknown, "not used by VMware endpoint"),
            new(426, CredentialCheckResult.Unknown, "not used by VMware endpoint"),
            new(429, CredentialCheckResult.Unknown, "not used by VMware endpoint"),
            new(502, CredentialCheckResult.Failed, "- bad gateway"),
            new(503, CredentialCheckResult.AddressNotFound, "- service unavailable, invalid url"),
            new(504, CredentialCheckResult.Failed, "- gateway timeout")
        }.AsReadOnly();

        /// <summary>
        /// base64Key is the Basic authorization value and apiKey goes into the aw-tenant-code
        /// header. A passed-in client is used as is and left open. deviceId narrows the device and
        /// network requests to one device. applicationsSelector picks which devices get their
        /// applications fetched, and null means all.
        /// </summary>
        public VMwareWorkspaceOneUemScanResult Scan(
            string base64Key,
            string serverUrl,
            string apiKey,
            int? deviceId = null,
            IHttpClient? client = null,
            Func<IReadOnlyCollection<Device>, IReadOnlySet<int>>? applicationsSelector = null)
        {
            var scanResult = new VMwareWorkspaceOneUemScanResult();
            var dataCollected = false;
            // A fresh id per call ties the progress row inserted below to the delete in finally.
            var scanId = Guid.NewGuid().ToString();

            try
            {
                // Inserted before any network work so that the finally block, which always deletes
                // it, never removes a row that was not added.
                _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.COMPUTERVMWAREWORKSPACEONEUEM, ScannedBy.SERVICE, null, scanId, DbAction.Insert);

                // dataCollected really marks that the client was created here. Only such a client
                // is disposed in finally, so a caller's client stays usable.
                if (client == null)
                {
                    client = CreateHttpClient(base64Key, serverUrl, apiKey);
                    dataCollected = true;
                }

                // Blocks on the async check. A false result becomes an exception, which the catch
                // below logs as an error and rethrows.
                var isValidConnection = ValidateConnectionAsync(client).GetAwaiter().GetResult();

                if (!isValidConnection)
                {
                    throw new VMwareWorkspaceOneUemException("Unable to connect to VMware Workspace ONE UEM API.");
                }

                // Get devices
                scanResult.Devices = GetDevicesAsync(client, deviceId, applicationsSelector).GetAwaiter().GetResult();

                // Stops before users and groups are requested. Users and OrganizationGroups keep
                // whatever the new result object holds.
                if (!scanResult.Devices.Any())
                {
                    Log("No devices found in VMware Workspace ONE UEM", null, LogLevel.INFO);
                    return scanResult;
                }

                // Only non-null ids, each once. GetUsersAsync uses them only for the count in its
                // timing log, not to filter the user search.
                var organizationalGroupIds = scanResult.Devices.Select(x => x.OrganizationalGroupId).Where(x => x.HasValue).Distinct();

                // Get users
                scanResult.Users = GetUsersAsync(organizationalGroupIds, client, scanResult.Devices).GetAwaiter().GetResult();

                if (!scanResult.Users.Any())
                {
                    Log("No users found in VMware Workspace ONE UEM", null, LogLevel.INFO);
                    return scanResult;
                }

                // Union drops duplicates, so each group id shared by devices and users is
                // requested once.
                var organizationalGroupIdHashSet = scanResult.Devices.Select(x => x.OrganizationGroupId)
                    .Union(scanResult.Users.Select(x => x.OrganizationGroupId)).ToList();

                // Get organizational structure
                scanResult.OrganizationGroups = GetOrganizationGroupsAsync(organizationalGroupIdHashSet, client).GetAwaiter().GetResult();

                // Devices and users stay in the result even when no group could be loaded.
                if (!scanResult.OrganizationGroups.Any())
                {
                    Log("No organization groups found in VMware Workspace ONE UEM", null, LogLevel.INFO);
                    return scanResult;
                }

                // link users and devices to org groups
                scanResult.OrganizationGroups = LinkDataToOrganizationGroups(scanResult.OrganizationGroups, scanResult.Devices, scanResult.Users);

                return scanResult;
            }
            catch (Exception ex)
            {
                // Messages with "404 - Not Found" but without "Unsupported Platform" are logged at
                // INFO as a wrong URL. Any other message, including one with both texts, is logged
                // as ERROR. The exception is rethrown in both cases.
                if (!ex.Message.Contains("404 - Not Found") || ex.Message.Contains("Unsupported Platform"))
                {
                    Log(ex.Message, null, LogLevel.ERROR);
                    throw;
                }
                Log("Wrong url provided. System can't connect to the Workspace ONE UEM server.", ex, LogLevel.INFO);
                throw;
            }
            finally
            {
                // Runs on the early returns as well as on exceptions, so the progress row never
                // outlives the call.
                _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.COMPUTERVMWAREWORKSPACEONEUEM, ScannedBy.SERVICE, null, scanId, DbAction.Delete);

                if (dataCollected && client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Checks fields in order, and the first gap decides the result: null credential, then
        /// ApiURL, Username and ApiKey. The password is not checked, so an empty one still goes to
        /// the server. After that, one GET decides; transport errors and other exceptions give
        /// AddressNotFound.
        /// </summary>
        public CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId = null)
        {
            if (credential == null)
            {
                return CredentialCheckResult.Failed;
            }

            if (string.IsNullOrWhiteSpace(credential.ApiURL))
            {
                return CredentialCheckResult.ApiUrlNotFound;
            }

            if (string.IsNullOrWhiteSpace(credential.Username))
            {
                return CredentialCheckResult.InvalidUsername;
            }

            if (string.IsNullOrWhiteSpace(credential.ApiKey))
            {
                return CredentialCheckResult.ApiKeyNotFound;
            }

            try
            {
                // Builds the Basic value as base64 of the UTF-8 text "username:password", the same
                // form Scan expects in base64Key; for example "a:b" becomes "YTpi".
                var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));
                var client = CreateHttpClient(credentials, credential.ApiURL, credential.ApiKey);

                // With a device id the probe asks for that single device, so the credential must
                // be able to see it. Otherwise it queries the device search endpoint.
                var response = !deviceId.HasValue ? client.GetAsync("devices/search").GetAwaiter().GetResult()
                    : client.GetAsync($"devices?deviceid={deviceId}").GetAwaiter().GetResult();

                // Non-success codes go through HandleCredentials with the validation flag set, so
                // a 400 response also has its body logged.
                return response.IsSuccessStatusCode ? CredentialCheckResult.Success : HandleCredentials(response, credential, null, true);
            }
            catch (HttpRequestException httpEx)
            {
                Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, httpEx, "[" + credential.Id + "|" + credential.Name + "]" + "Unable to connect to the VMware Workspace ONE UEM server.", LoggingType.Technical);
                return CredentialCheckResult.AddressNotFound;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, ex, "[" + credential.Id + "|" + credential.Name + "]" + $"Unexpected exception while trying to connect to Workspace ONE UEM server.{ex.GetInnermostExceptionMessage(string.Empty)} {ex.GetInnermostException()}", LoggingType.Technical);
                return CredentialCheckResult.AddressNotFound;
            }
        }

        /// <summary>
        /// Groups devices and users by OrganizationGroupId. A lookup returns an empty sequence for
        /// a missing key, so a group with no members gets empty lists rather than null. Members
        /// whose group id matches no loaded group are attached nowhere.
        /// </summary>
        private static List<VMwareWorkspaceOneUemOrganizationGroup> LinkDataToOrganizationGroups(
            List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups,
            IEnumerable<VMwareWorkspaceOneUemDevice> devices,
            IEnumerable<VMwareWorkspaceOneUemUser> users)
        {
            var devicesByOrgId = devices.ToLookup(d => d.OrganizationGroupId);
            var usersByOrgId = users.ToLookup(u => u.OrganizationGroupId);

            foreach (var organizationGroup in organizationGroups)
            {
                organizationGroup.VMwareWorkspaceOneUemDevices = devicesByOrgId[organizationGroup.OrganizationGroupId].ToList();

                organizationGroup.SetVMwareWorkspaceOneUemUsers(usersByOrgId[organizationGroup.OrganizationGroupId].ToList());
            }

            return organizationGroups;
        }

        /// <summary>
        /// Despite its name, deviceIds receives organization group ids from Scan. Any failure while
        /// fetching or mapping is logged and gives an empty list, which makes Scan stop before
        /// groups are loaded.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemUser>> GetUsersAsync(IEnumerable<int?> deviceIds, IHttpClient client, IEnumerable<VMwareWorkspaceOneUemDevice> devices)
        {
            try
            {
                var usersDtos = await GetAllUsers(deviceIds, client).ConfigureAwait(false);
                return MapUsersToDevices(usersDtos, devices);
            }
            catch (Exception ex)
            {
                Log($"Failed to retrieve users from Workspace ONE UEM. {ex.GetInnermostExceptionMessage(string.Empty)}", null, LogLevel.INFO);
            }

            return new List<VMwareWorkspaceOneUemUser>();
        }

        /// <summary>
        /// Each user gets the devices whose UserId equals the user's Id. A user that fails to
        /// build, including one with a null Id, is skipped alone.
        /// </summary>
        private static List<VMwareWorkspaceOneUemUser> MapUsersToDevices(IEnumerable<VMwareWorkspaceOneUemUserDto> userDtos, IEnumerable<VMwareWorkspaceOneUemDevice> devices)
        {
            var users = new List<VMwareWorkspaceOneUemUser>();

            // A lookup tolerates users with no devices: their key yields an empty sequence.
            var devicesLookup = devices.ToLookup(d => d.UserId);

            Log($"Started building users list objects.", null, LogLevel.INFO);

            foreach (var userDto in userDtos)
            {
                try
                {
                    var user = new VMwareWorkspaceOneUemUser(userDto);
                    user.SetVMwareWorkspaceOneUemDevices(devicesLookup[userDto.Id.Value].ToList());
                    users.Add(user);
                }
                catch (Exception ex)
                {
                    var errorMessage = $"Skipping user {userDto.Id.Value}. UUID {userDto.Uuid} could not be converted to user object, reason: {ex.Message}";
                    Log(errorMessage, null, LogLevel.INFO);
                }
            }

            Log($"Finished building users list objects.", null, LogLevel.INFO);

            return users;
        }

        /// <summary>
        /// The first request has no page parameter, which the server treats as page 0. Later pages
        /// are fetched one at a time. An exception from any request propagates and discards all
        /// users gathered so far.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemUserDto>> GetAllUsers(IEnumerable<int?> deviceIds, IHttpClient client)
        {
            var users = new List<VMwareWorkspaceOneUemUserDto>();
            var requestCount = 0;
            var deviceIdSet = new HashSet<int>(deviceIds.Where(id => id.HasValue).Select(id => id!.Value));
            var page = 0;

            // The closure reads users.Count and requestCount when the scope is disposed, so the
            // timing log shows the final totals.
            using (new PerformanceLogging(elapsed => Log($"Retrieved {users.Count} users for {deviceIdSet.Count} ids with {requestCount} requests in {elapsed}.", null, LogLevel.INFO)))
            {
                var userSearchDto = await ExecuteGetResponseAsync<VMwareWorkspaceOneUemUserSearchDto>(client, "users/search").ConfigureAwait(false);
                requestCount++;

                if (userSearchDto?.UserDtos != null)
                {
                    users.AddRange(userSearchDto.UserDtos);
                }

                // Counts the pages left after page 0 using integer division. Total 1200 and
                // PageSize 500 give 1199/500 = 2, so pages 1 and 2 follow. Total 500 gives 0, and
                // Total 0 gives -1/500 = 0. A null first page or a PageSize of 0 also means no
                // further requests.
                var pages = userSearchDto == null || userSearchDto.PageSize == 0 ? 0 : (userSearchDto.Total - 1) / userSearchDto.PageSize;

                // Note: VMware page indexes start from 0
                while (page < pages)
                {
                    page++;

                    // A page that fails to deserialize adds nothing, but the loop still goes on to
                    // the next page.
                    var currentUserSearchDto = await ExecuteGetResponseAsync<VMwareWorkspaceOneUemUserSearchDto>(client, $"users/search?page={page}").ConfigureAwait(false);
                    requestCount++;

                    if (currentUserSearchDto?.UserDtos != null)
                    {
                        users.AddRange(currentUserSearchDto.UserDtos);
                    }
                }
            }

            Log($"Retrieved users page: Total Collected={users.Count}.", null, LogLevel.INFO);

            return users;
        }

        /// <summary>
        /// Any failure is logged and gives an empty list, which makes Scan return without linking.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemOrganizationGroup>> GetOrganizationGroupsAsync(IEnumerable<int> organizationGroupIds, IHttpClient client)
        {
            try
            {
                var organizationGroupDtos = await GetAllOrganizationGroupsAsync(organizationGroupIds, client).ConfigureAwait(false);
                return MapOrganizationGroups(organizationGroupDtos);
            }
            catch (Exception ex)
            {
                Log($"Failed to retrieve organization groups from Workspace ONE UEM. {ex.GetInnermostExceptionMessage(string.Empty)}", null, LogLevel.INFO);
            }

            return new List<VMwareWorkspaceOneUemOrganizationGroup>();
        }

        /// <summary>
        /// The "Created" log line is written before construction, so it also appears for a group
        /// that is then skipped. A failing group is skipped alone.
        /// </summary>
        private static List<VMwareWorkspaceOneUemOrganizationGroup> MapOrganizationGroups(IEnumerable<VMwareWorkspaceOneUemOrganizationGroupDto> organizationGroupDtos)
        {
            var organizationGroups = new List<VMwareWorkspaceOneUemOrganizationGroup>();

            foreach (var organizationGroupDto in organizationGroupDtos)
            {
                try
                {
                    Log($"Created new organization group with id {organizationGroupDto.Id.Value} and UUID {organizationGroupDto.Uuid}.", null, LogLevel.INFO);

                    var organizationGroup = new VMwareWorkspaceOneUemOrganizationGroup(organizationGroupDto);
                    organizationGroups.Add(organizationGroup);
                }
                catch (Exception ex)
                {
                    var errorMessage = $"Skipping organization group {organizationGroupDto.Id.Value}. UUID {organizationGroupDto.Uuid} could not be converted to organization group" +
                        $" object, reason: {ex.Message}";
                    Log(errorMessage, null, LogLevel.INFO);
                }
            }

            Log($"Finished building organization group list objects.", null, LogLevel.INFO);
            return organizationGroups;
        }

        /// <summary>
        /// The HashSet removes duplicate ids before the parallel loop. ConcurrentBag and
        /// Interlocked are needed because up to _parallelTasks workers add results and bump the
        /// counter at once. The result order does not follow the input order.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemOrganizationGroupDto>> GetAllOrganizationGroupsAsync(IEnumerable<int> organizationalGroupIds, IHttpClient client)
        {
            var hashSet = new HashSet<int>(organizationalGroupIds);
            var deviceIdsList = hashSet.ToList();
            var orgGroups = new ConcurrentBag<VMwareWorkspaceOneUemOrganizationGroupDto>();
            var processedOrgGroupsCount = 0;

            using (new PerformanceLogging(elapsed => Log($"Retrieved {orgGroups.Count} organization groups out of {processedOrgGroupsCount} in {elapsed}.", null, LogLevel.INFO)))
            {
                await Parallel.ForEachAsync(deviceIdsList, new ParallelOptions { MaxDegreeOfParallelism = _parallelTasks }, async (organizationalGroupId, ct) =>
                {
                    Interlocked.Increment(ref processedOrgGroupsCount);

                    var result = await GetOrganizationGroupDetails(client, organizationalGroupId).ConfigureAwait(false);
                    if (result != null)
                    {
                        orgGroups.Add(result);
                    }
                }).ConfigureAwait(false);
            }

            return orgGroups.ToList();
        }

        /// <summary>
        /// Returns null rather than throwing for a response that cannot be read or any exception.
        /// One bad group therefore does not stop the parallel loop in the caller.
        /// </summary>
        private static async Task<VMwareWorkspaceOneUemOrganizationGroupDto?> GetOrganizationGroupDetails(IHttpClient client,
            int organizationalGroupId)
        {
            try
            {
                using var response = await SendGetRequestAsync(client, $"system/groups/{organizationalGroupId}", MaxRequestRetries).ConfigureAwait(false);
                var orgGroup = await DeserializeResponseAsync<VMwareWorkspaceOneUemOrganizationGroupDto>(response).ConfigureAwait(false);

                if (orgGroup == null)
                {
                    var errorMessage = $"Null or empty organizationalGroupId={organizationalGroupId}, skipping organization group";
                    Log(errorMessage, null, LogLevel.INFO);

                    return null;
                }

                Log($"Received organization group details id={orgGroup.Id}, name={orgGroup.GroupName}, uuid={orgGroup.Uuid}, gauid={orgGroup.GroupAssignedUniqueId}", null, LogLevel.INFO);
                return orgGroup;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Skipping organization group ID={organizationalGroupId}, reason: {ex.Message}";
                Log(errorMessage, null, LogLevel.INFO);
                return null;
            }
        }

        /// <summary>
        /// Streams the body through Newtonsoft without checking the status code, so an error body
        /// that is valid JSON is still deserialized into T. Only JSON errors are caught and turned
        /// into null; other exceptions, such as stream failures, reach the caller.
        /// </summary>
        private static async Task<T?> DeserializeResponseAsync<T>(HttpResponseMessage response) where T : class
        {
            try
            {
                using var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                using var jsonReader = new JsonTextReader(new StreamReader(stream));
                return new JsonSerializer().Deserialize<T>(jsonReader);
            }
            catch (JsonException)
            {
                Log("Unable to deserialize the response of the Workspace ONE UEM server.", null, LogLevel.WARN);
                return default;
            }
        }

        /// <summary>
        /// The response is disposed only after the body has been fully deserialized, because the
        /// using scope ends after the awaited read.
        /// </summary>
        private static async Task<TPage?> ExecuteGetResponseAsync<TPage>(IHttpClient client, string uri) where TPage : class
        {
            using var response = await SendGetRequestAsync(client, uri, MaxRequestRetries).ConfigureAwait(false);
            return await DeserializeResponseAsync<TPage>(response).ConfigureAwait(false);
        }

        /// <summary>
        /// Requests the base address itself (empty relative URI). The connection counts as valid
        /// only when the status is a success and the body contains the quoted key "uuid" in any
        /// letter case. A request exception is not caught here and reaches Scan's catch.
        /// </summary>
        private static async Task<bool> ValidateConnectionAsync(IHttpClient client)
        {
            var isValidConnection = false;

            using var response = await client.GetAsync(string.Empty).ConfigureAwait(false);

            if (response.IsSuccessStatusCode)
            {
                var responseContent = await response.Content.ReadAsStringAsync();

                isValidConnection = responseContent.CaseInsensitiveContains("\"uuid\"");
            }

            return isValidConnection;
        }

        /// <summary>
        /// Any failure while searching or building devices is logged and gives an empty list, so
        /// Scan ends with no devices.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemDevice>> GetDevicesAsync(IHttpClient client,
            int? deviceId,
            Func<IReadOnlyCollection<Device>, IReadOnlySet<int>>? applicationsSelector)
        {
            try
            {
                var deviceSearchDto = await GetDeviceSearchResponse(client, deviceId).ConfigureAwait(false);

                return await BuildDevicesAsync(deviceSearchDto, client, deviceId, applicationsSelector).ConfigureAwait(false);
            }

            catch (Exception ex)
            {
                Log("Failed to retrieve devices from Workspace ONE UEM. " + ex.GetInnermostExceptionMessage(string.Empty), null, LogLevel.INFO);
            }

            return new List<VMwareWorkspaceOneUemDevice>();
        }

        /// <summary>
        /// Network info is fetched once for all devices, or for the one requested device, before
        /// the per-device applications. Devices with no network or application entry keep their
        /// defaults. One device that fails to convert is skipped without affecting the rest.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemDevice>> BuildDevicesAsync(VMwareWorkspaceOneUemDeviceDto deviceSearchDto,
            IHttpClient client,
            int? deviceId,
            Func<IReadOnlyCollection<Device>, IReadOnlySet<int>>? applicationsSelector)
        {
            if (!deviceSearchDto.Devices.Any())
            {
                return new List<VMwareWorkspaceOneUemDevice>();
            }

            // Network failures come back as an empty dictionary, so devices are still built, only
            // without network info.
            var networkInfosByDeviceId = await GetNetworkInfoAsync(client, deviceId).ConfigureAwait(false);

            var deviceIdsWithApplications = await GetAllDeviceApplicationsAsync(deviceSearchDto.Devices, client, applicationsSelector).ConfigureAwait(false);

            var devices = new List<VMwareWorkspaceOneUemDevice>();

            foreach (var deviceDto in deviceSearchDto.Devices)
            {
                try
                {
                    Log($"Adding device received with id {deviceDto.Id.Value}, MAC {deviceDto.MacAddress} and UUID {deviceDto.Uuid}.", null, LogLevel.INFO);

                    var device = new VMwareWorkspaceOneUemDevice(deviceDto);

                    if (networkInfosByDeviceId.TryGetValue(deviceDto.Id.Value, out var networkInfos))
                    {
                        device.SetNetworkInfo(networkInfos);
                    }

                    if (deviceIdsWithApplications.TryGetValue(deviceDto.Id.Value, out var vMwareWorkspaceOneUemApplications))
                    {
                        device.SetDeviceApplications(vMwareWorkspaceOneUemApplications);
                    }

                    Log($"Finished building device list object.", null, LogLevel.INFO);

                    devices.Add(device);
                }
                catch (Exception ex)
                {
                    var errorMessage = $"Skipping device ID={deviceDto.Id.Value}, UUID {deviceDto.Uuid} could not be converted to device object, reason: {ex.Message}";
                    Log(errorMessage, null, LogLevel.INFO);
                }
            }

            Log($"Finished building device list objects.", null, LogLevel.INFO);

            return devices;
        }

        /// <summary>
        /// The single-device endpoint returns one device and not a page, so Total and PageSize are
        /// not filled from the response. The page count then comes from the new DTO's own values. A
        /// new DTO must carry a non-null Devices list, because pages are appended to it.
        /// </summary>
        private static async Task<VMwareWorkspaceOneUemDeviceDto> GetDeviceSearchResponse(IHttpClient client, int? deviceId)
        {
            var deviceSearchDto = new VMwareWorkspaceOneUemDeviceDto();
            var page = 0;
            var requestCount = 0;

            using (new PerformanceLogging(elapsed => Log($"Retrieved {deviceSearchDto.Devices.Count} devices with {requestCount} requests in {elapsed}.", null, LogLevel.INFO)))
            {
                if (deviceId.HasValue)
                {
                    await AddDevicesPageAsync(deviceSearchDto, page, client, $"devices?deviceid={deviceId}", true).ConfigureAwait(false);
                }
                else
                {
                    await AddDevicesPageAsync(deviceSearchDto, page, client, "devices/search", false).ConfigureAwait(false);
                }

                requestCount++;

                var pages = deviceSearchDto.PageSize == 0 ? 0 : (deviceSearchDto.Total - 1) / deviceSearchDto.PageSize;

                // Note: VMware page indexes start from 0
                while (page < pages)
                {
                    page++;

                    await AddDevicesPageAsync(deviceSearchDto, page, client, $"devices/search?page={page}", false).ConfigureAwait(false);

                    requestCount++;
                }

                // Devices that fail IsValid are removed only after every page has been collected.
                deviceSearchDto.Devices = FilterDevices(deviceSearchDto.Devices);
            }

            Log($"Retrieved devices page: Total Collected={deviceSearchDto.Devices.Count}.", null, LogLevel.INFO);

            return deviceSearchDto;
        }

        /// <summary>
        /// Removes entries from the given list in place and returns that same list.
        /// </summary>
        private static List<Device> FilterDevices(List<Device> devices)
        {
            devices.RemoveAll(device => !device.IsValid());
            return devices;
        }

        /// <summary>
        /// Each search page overwrites Total and PageSize, but the caller derives the page count
        /// from the first page only. A page with no Devices list adds nothing.
        /// </summary>
        private static async Task AddDevicesPageAsync(VMwareWorkspaceOneUemDeviceDto deviceSearchDto,
            int page,
            IHttpClient client,
            string uri,
            bool isSingleDevice)
        {
            using var response = await SendGetRequestAsync(client, uri, MaxRequestRetries).ConfigureAwait(false);

            if (isSingleDevice)
            {
                var device = await DeserializeResponseAsync<Device>(response).ConfigureAwait(false);

                if (device != null)
                {
                    deviceSearchDto.Devices.Add(device);
                }

                return;
            }

            var devicePage = await DeserializeResponseAsync<VMwareWorkspaceOneUemDeviceDto>(response).ConfigureAwait(false);

            if (devicePage?.Devices == null)
            {
                return;
            }

            deviceSearchDto.Total = devicePage.Total;
            deviceSearchDto.PageSize = devicePage.PageSize;
            deviceSearchDto.Devices.AddRange(devicePage.Devices);
        }

        /// <summary>
        /// Only 429 is retried. Every other status, including errors, is returned for the caller to
        /// deal with and dispose. On the last allowed attempt even a 429 response is returned.
        /// </summary>
        private static async Task<HttpResponseMessage> SendGetRequestAsync(IHttpClient client, string uri, int maxRetries)
        {
            var attempt = 1;
            while (true)
            {
                var response = await client.GetAsync(uri).ConfigureAwait(false);
                if (response.StatusCode != HttpStatusCode.TooManyRequests || attempt >= maxRetries)
                {
                    return response;
                }

                var retryDelay = CalculateRetryDelay(response.Headers.RetryAfter, attempt);

                // Each rejected response is disposed before waiting, so only the returned response
                // is left open.
                response.Dispose();

                Log($"Rate limit exceeded (429) for request {uri}. Retrying in {retryDelay} (attempt {attempt + 1} out of {maxRetries}).", null, LogLevel.WARN);

                await Task.Delay(retryDelay).ConfigureAwait(false);

                attempt++;
            }
        }

        /// <summary>
        /// The default wait grows with the attempt: attempt 3 gives 6 seconds. A positive
        /// Retry-After delta is used as given. A Retry-After date is used as the time left until
        /// then. A zero delta or a past date falls back to the default, so a retry never happens
        /// without a pause.
        /// </summary>
        private static TimeSpan CalculateRetryDelay(RetryConditionHeaderValue? retryAfter, int attemptNumber)
        {
            var defaultDelay = TimeSpan.FromSeconds(attemptNumber * 2);

            if (retryAfter == null) return defaultDelay;

            if (retryAfter.Delta.HasValue)
            {
                var delta = retryAfter.Delta.Value;
                return delta > TimeSpan.Zero ? delta : defaultDelay;
            }

            if (retryAfter.Date.HasValue)
            {
                var delay = retryAfter.Date.Value - DateTimeOffset.UtcNow;
                return delay > TimeSpan.Zero ? delay : defaultDelay;
            }

            return defaultDelay;
        }

        /// <summary>
        /// Pages are appended to the shared DTO. Total and PageSize come from the latest page that
        /// carried a DeviceApps list.
        /// </summary>
        private static async Task AddApplicationsPageAsync(VMwareWorkspaceOneUemApplicationDto applicationDto,
            int page,
            IHttpClient client,
            string uri)
        {
            using var response = await SendGetRequestAsync(client, uri, MaxRequestRetries).ConfigureAwait(false);

            var applicationPage = await DeserializeResponseAsync<VMwareWorkspaceOneUemApplicationDto>(response).ConfigureAwait(false);

            if (applicationPage?.DeviceApps == null)
            {
                return;
            }

            applicationDto.Total = applicationPage.Total;
            applicationDto.PageSize = applicationPage.PageSize;
            applicationDto.DeviceApps.AddRange(applicationPage.DeviceApps);
        }

        /// <summary>
        /// A null DTO or a null DeviceApps list gives an empty list. An app that fails to convert
        /// is skipped alone.
        /// </summary>
        private static List<VMwareWorkspaceOneUemApplication> MapApplication(VMwareWorkspaceOneUemApplicationDto getApplicationDto)
        {
            var applications = new List<VMwareWorkspaceOneUemApplication>();

            if (getApplicationDto?.DeviceApps == null)
            {
                return applications;
            }

            Log($"Started building application list objects.", null, LogLevel.INFO);

            foreach (var deviceApp in getApplicationDto.DeviceApps)
            {
                try
                {
                    var application = new VMwareWorkspaceOneUemApplication(deviceApp);
                    applications.Add(application);
                }
                catch (Exception ex)
                {
                    Log($"Skipping network info app with name {deviceApp.ApplicationName}, reason: {ex.Message}", null, LogLevel.INFO);
                }
            }

            Log($"Finished building application list objects.", null, LogLevel.INFO);

            return applications;
        }

        /// <summary>
        /// Any failure gives an empty list, and GetAllDeviceApplicationsAsync still stores it, so
        /// that device ends up with no applications rather than no entry.
        /// </summary>
        private static async Task<List<VMwareWorkspaceOneUemApplication>> GetApplicationsAsync(IHttpClient client, Device deviceDto, Action? onRequest)
        {
            try
            {
                var applicationDto = await GetApplicationAsync(deviceDto.Id.Value, client, onRequest).ConfigureAwait(false);
                return MapApplication(applicationDto);
            }
            catch (Exception ex)
            {
                var errorMessage = "Failed to retrieve device applications: " + ex.GetInnermostExceptionMessage(string.Empty);
                Log(errorMessage, null, LogLevel.INFO);
            }

            return new List<VMwareWorkspaceOneUemApplication>();
        }

        /// <summary>
        /// onRequest runs before every page request so that the caller can count requests across
        /// parallel devices. The query asks for mapped apps only.
        /// </summary>
        private static async Task<VMwareWorkspaceOneUemApplicationDto> GetApplicationAsync(int deviceId, IHttpClient client, Action? onRequest)
        {
            var applicationDto = new VMwareWorkspaceOneUemApplicationDto();
            var page = 0;

            onRequest?.Invoke();
            await AddApplicationsPageAsync(applicationDto, page, client, $"devices/{deviceId}/apps?mappedonly=true").ConfigureAwait(false);

            var pages = applicationDto.PageSize == 0 ? 0 : (applicationDto.Total - 1) / applicationDto.PageSize;

            while (page < pages)
            {
                page++;

                onRequest?.Invoke();
                await AddApplicationsPageAsync(applicationDto, page, client, $"devices/{deviceId}/apps?mappedonly=true&page={page}").ConfigureAwait(false);
            }

            Log($"Retrieved device applications: Total Collected={applicationDto.DeviceApps.Count}.", null, LogLevel.INFO);

            return applicationDto;
        }

        /// <summary>
        /// Groups entries by DeviceId and flattens their DeviceNetworkInfos. Entries for one device
        /// spread over several pages are merged into one list. A failure is logged as a warning and
        /// gives an empty dictionary.
        /// </summary>
        private static async Task<Dictionary<int, List<DeviceNetworkInfo>>> GetNetworkInfoAsync(IHttpClient client, int? deviceId)
        {
            try
            {
                var networkSearchDto = await GetNetworkSearchResponseAsync(client, deviceId).ConfigureAwait(false);

                return networkSearchDto.Devices.GroupBy(d => d.DeviceId).ToDictionary(x => x.Key, x => x.SelectMany(b => b.DeviceNetworkInfos).ToList());
            }

            catch (Exception ex)
            {
                var errorMessage = "Failed to retrieve network information: " + ex.GetInnermostExceptionMessage(string.Empty);

                Log(errorMessage, ex, LogLevel.WARN);
            }

            return new Dictionary<int, List<DeviceNetworkInfo>>();
        }

        /// <summary>
        /// Uses a fixed page size of 20 and asks only for the two fields read here. Total 45 gives
        /// (45-1)/20 = 2 further pages. A failure on the first request propagates, but a failure on
        /// a later page stops paging and returns the pages gathered so far.
        /// </summary>
        private static async Task<VMwareWorkspaceOneUemNetworkSearchDto> GetNetworkSearchResponseAsync(IHttpClient client, int? deviceId)
        {
            var networkSearchUri = "system/infrastructure/devices/network/info/search?pagesize=20&fields=deviceId,deviceNetworkInfos";

            var networkSearchDto = new VMwareWorkspaceOneUemNetworkSearchDto();
            var page = 0;
            var requestCount = 0;

            var uri = !deviceId.HasValue
                ? networkSearchUri
                : $"{networkSearchUri}&deviceid={deviceId.Value}";

            using (new PerformanceLogging(elapsed => Log($"[#{requestCount}|Total:{networkSearchDto.Total}|Received:{networkSearchDto.Devices.Count}] Retrieved network information in {elapsed}.", null, LogLevel.INFO)))
            {
                await AddNetworkPageAsync(networkSearchDto, page, client, uri).ConfigureAwait(false);

                requestCount++;

                var pages = networkSearchDto.PageSize == 0 ? 0 : (networkSearchDto.Total - 1) / networkSearchDto.PageSize;

                while (page < pages)
                {
                    page++;

                    var pageUri = !deviceId.HasValue
                        ? $"{networkSearchUri}&page={page}"
                        : $"{networkSearchUri}&deviceid={deviceId.Value}&page={page}";

                    try
                    {
                        await AddNetworkPageAsync(networkSearchDto, page, client, pageUri).ConfigureAwait(false);

                        requestCount++;
                    }
                    catch (Exception ex)
                    {
                        Log($"Failed to retrieve network information page {page} out of {pages} [Received:{networkSearchDto.Devices.Count}]. Error {ex.GetInnermostExceptionMessage(string.Empty)}", ex, LogLevel.WARN);

                        // Returning inside the using scope still writes the timing log, but the
                        // final "Total Collected" line is skipped.
                        return networkSearchDto;
                    }
                }

                // Applies only to single-device scans. pages + 1 in the warning is the planned
                // number of requests.
                if (deviceId.HasValue && !ContainsDevice(networkSearchDto, deviceId))
                {
                    Log($"Unable to find network information for deviceId {deviceId.Value} in Workspace ONE UEM server after {pages + 1} requests.", null, LogLevel.WARN);
                }
            }

            Log($"Retrieved network information: Total Collected={networkSearchDto.Devices.Count}.", null, LogLevel.INFO);

            return networkSearchDto;
        }

        /// <summary>
        /// False when no id is given; otherwise true if any network entry has that DeviceId.
        /// </summary>
        private static bool ContainsDevice(VMwareWorkspaceOneUemNetworkSearchDto networkSearchDto, int? deviceId)
        {
            return deviceId.HasValue && networkSearchDto.Devices.Any(device => device.DeviceId == deviceId);
        }

        private static async Task AddNetworkPageAsync(VMwareWorkspaceOneUemNetworkSearchDto networkSearchDto,
            int page,
            IHttpClient client,
            string uri)
        {
            using var response = await SendGetRequestAsync(client, uri, MaxRequestRetries).ConfigureAwait(false);

            var networkPage = await DeserializeResponseAsync<VMwareWorkspaceOneUemNetworkSearchDto>(response).ConfigureAwait(false);

            if (networkPage?.Devices == null)
            {
                return;
            }

            networkSearchDto.Total = networkPage.Total;
            networkSearchDto.PageSize = networkPage.PageSize;
            networkSearchDto.Devices.AddRange(networkPage.Devices);
        }

        /// <summary>
        /// The selector sees every device and returns the ids allowed to have applications fetched;
        /// a null selector or a null set means all. Results are keyed by device id and written
        /// through the indexer, so a repeated id keeps the last list.
        /// </summary>
        private static async Task<ConcurrentDictionary<int, List<VMwareWorkspaceOneUemApplication>>> GetAllDeviceApplicationsAsync(
            IReadOnlyCollection<Device> devices,
            IHttpClient client,
            Func<IReadOnlyCollection<Device>, IReadOnlySet<int>>? applicationsSelector)
        {
            var applications = new ConcurrentDictionary<int, List<VMwareWorkspaceOneUemApplication>>();
            var requestCount = 0;

            var allowedDeviceIds = applicationsSelector?.Invoke(devices);

            // Interlocked keeps the shared count exact while several devices page at the same
            // time.
            Action onRequest = () => Interlocked.Increment(ref requestCount);

            using (new PerformanceLogging(elapsed => Log($"Retrieved applications for {applications.Count} devices with {requestCount} requests in {elapsed}.", null, LogLevel.INFO)))
            {
                await Parallel.ForEachAsync(
                    devices
                        .Where(d => allowedDeviceIds == null || allowedDeviceIds.Contains(d.Id!.Value)),
                    new ParallelOptions { MaxDegreeOfParallelism = _parallelTasks },
                    async (device, _) =>
                    {
                        var list = await GetApplicationsAsync(client, device, onRequest).ConfigureAwait(false);
                        applications[device.Id!.Value] = list;
                    }
                ).ConfigureAwait(false);
            }

            return applications;
        }

        #region Factory methods

        /// <summary>
        /// Every relative URI used in this class resolves against serverUrl. Each request carries
        /// Basic authorization, a JSON Accept header and the tenant code header taken from apiKey.
        /// </summary>
        private IHttpClient CreateHttpClient(string base64Key, string serverUrl, string apiKey)
        {
            SetSecurityProtocol();
            var client = _httpClientFactory
                .CreateClient(LogSection._2ND_GENERATION_PLUGIN_SCAN)
                .SetBaseAddress(serverUrl)
                .SetAuthorization("Basic", base64Key)
                .AddAcceptHeader("application/json")
                .AddHeader("aw-tenant-code", apiKey);

            return client;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// ServicePointManager is process-wide, so this affects every connection in the process
        /// that relies on it. SystemDefault lets the operating system choose the TLS version.
        /// </summary>
        private static void SetSecurityProtocol()
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.SystemDefault;
        }

        /// <summary>
        /// The error line is always logged. For a 400 during credential validation, the response
        /// body is also read synchronously and logged. The status is then matched in ErrorMessages:
        /// 403 gives InvalidPermission, 503 gives AddressNotFound, and 500 is not listed and gives
        /// Failed. InvalidCredential entries (401, 407, 408) add a line naming the credential.
        /// IsValidCredential passes null content, so the response-message line is skipped for it.
        /// </summary>
        private static CredentialCheckResult HandleCredentials(HttpResponseMessage responseMessage, SystemCredential credential, string? responseMessageContent, bool isValidateCredentialRequest)
        {
            if (isValidateCredentialRequest && responseMessage.StatusCode == HttpStatusCode.BadRequest)
            {
                var data = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, $"HTTP Error {$"{(int)responseMessage.StatusCode}"}-{responseMessage.ReasonPhrase}\n\r{data}", LoggingType.Technical);
            }
            else
            {
                Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, $"HTTP Error {$"{(int)responseMessage.StatusCode}"}-{responseMessage.ReasonPhrase}", LoggingType.Technical);
            }

            var credentialCheckResult = ErrorMessages.FirstOrDefault(x => (int)responseMessage.StatusCode == x.Code);

            if (credentialCheckResult == null)
            {
                return CredentialCheckResult.Failed;
            }

            if (credentialCheckResult.CredentialCheckResult == CredentialCheckResult.InvalidCredential && credential != null)
            {
                Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, "[" + credential.Id + "|" + credential.Name + "]" + "Not enough rights to read data from credential.", LoggingType.Technical);
            }

            Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, "Reason => " + credentialCheckResult.LoggingMessage, LoggingType.Technical);

            if (!responseMessageContent.IsNullOrEmpty()) Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, LogLevel.ERROR, "Response message => " + responseMessageContent, LoggingType.Technical);

            return credentialCheckResult.CredentialCheckResult;
        }

        /// <summary>
        /// Every message from this class goes to the same log section with the Technical logging
        /// type.
        /// </summary>
        private static void Log(string message, Exception? exception, LogLevel level)
        {
            Logger.LogSection(LogSection._2ND_GENERATION_PLUGIN_SCAN, level, exception, message, LoggingType.Technical);
        }

        #endregion
    }
}
