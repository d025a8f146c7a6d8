/*
 * Gathers device, user, installed-application and organization-group data from a device-management
 * REST API and returns it as organization groups with their devices and users attached. It also
 * checks whether a stored credential can reach that API. Scan first confirms that the target
 * answers with an active status. It then fetches and pages through devices (and each device's
 * applications), fetches every distinct user and organization group they reference, and links them
 * in memory. Every request goes through one client that carries the Basic-auth and tenant-code
 * headers. Most collection helpers log failures and return empty lists rather than throwing, so
 * Scan reports an empty result where a step found nothing or failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.AirWatch.Dto;
using PrineMex.Domain.Enums;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.SA.AirWatch.EN;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json;

namespace PrineMex.SA.AirWatch
{
    /// <summary>
    /// Stateless apart from the injected factory: the platform filter and the status-code table are
    /// static, and every helper except CreateHttpClient is static and works only through the client
    /// passed to it.
    /// </summary>
    public class AirWatchServiceAgent : IAirWatchServiceAgent
    {
        /// <summary>
        /// Rejects a null factory immediately, so the failure shows up when the agent is built
        /// rather than on the first Scan or credential check.
        /// </summary>
        public AirWatchServiceAgent(IHttpClientFactory httpClientFactory)
        {
            this._httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }
        
        /// <summary>
        /// Source of the named clients built in CreateHttpClient; it is the only instance state the
        /// agent holds.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;
        
        /// <summary>
        /// Despite its name, this list acts as an allow-list: RemoveUnsupportedPlatforms keeps only
        /// devices whose platform id casts to one of these eight values and drops all others.
        /// </summary>
        private static readonly IReadOnlyList<AirWatchPlatform> RestrictedPlatforms = new List<AirWatchPlatform>()
        {
            AirWatchPlatform.AppleOsx,
            AirWatchPlatform.AppleTvOs,
            AirWatchPlatform.GooglePhone,
            AirWatchPlatform.GoogleTablet,
            AirWatchPlatform.LinuxPc,
            AirWatchPlatform.UbuntuPc,
            AirWatchPlatform.WindowsPc,
            AirWatchPlatform.WindowsPhone
        }.AsReadOnly();
        
        /// <summary>
        /// Maps HTTP status codes to a CredentialCheckResult and a log text for
        /// GetCredentialCheckResult. Each code appears once, so a lookup matches at most one entry.
        /// Several codes share a result: 401, 407 and 408 give Unauthorized; 413, 414 and 426 give
        /// WrongSystemType; 402, 502 and 504 give ParameterNull. A code not listed here, such as
        /// 500, gets no entry.
        /// </summary>
        private static readonly IReadOnlyList<ErrorMessage> IsValidCredentialErrorMessages = new List<ErrorMessage>()
        {
             new ErrorMessage(401, CredentialCheckResult.Unauthorized,
                 $"Something went wrong while verifying your {Registration.SystemName} credentials, you don't have access to the AirWatch API. Please ensure you have the required permissions to manage and set up."),
             new ErrorMessage(402, CredentialCheckResult.ParameterNull,
                 $"This isn't an AirWatch credential. Please add a credential for the right system, set up on AirWatch itself."),
             new ErrorMessage(403, CredentialCheckResult.InsufficientRoles,
                 $"Something went wrong while verifying your {Registration.SystemName} credentials, the AirWatch API throws a 403 forbidden. Please ensure you have the required permissions on AirWatch itself."),
             new ErrorMessage(404, CredentialCheckResult.EmptyURL,
                 $"This isn't a valid AirWatch url."),
             new ErrorMessage(407, CredentialCheckResult.Unauthorized,
                 $"Something went wrong while verifying your {Registration.SystemName} credentials, you don't have access to the AirWatch API. Please ensure you have the correct Ralvorix proxy setup and AirWatch whitelists the required addresses. You should reach out to your contact at Ralvorix or send an email to support@vendor.example."),
             new ErrorMessage(408, CredentialCheckResult.Unauthorized,
                 $"Something went wrong while verifying your {Registration.SystemName} credentials, the AirWatch API throws a 408 request timeout. Please verify or restart the AirWatch API if your ."),
             new ErrorMessage(413, CredentialCheckResult.WrongSystemType,
                 $"This is not an AirWatch credential you provided, please add a credential for the right system, registered on AirWatch itself. If you keep having issues you should reach out to your contact at Ralvorix or send an email to support@vendor.example."),
             new ErrorMessage(414, CredentialCheckResult.WrongSystemType,
                 $"This is not an AirWatch credential you provided, please add a credential for the right system, registered on AirWatch itself. If you keep having issues you should reach out to your contact at Ralvorix or send an email to support@vendor.example."),
             new ErrorMessage(426, CredentialCheckResult.WrongSystemType,
                 $"This is not an AirWatch credential you provided, please add a credential for the right system, registered on AirWatch itself. If you keep having issues you should reach out to your contact at Ralvorix or send an email to support@vendor.example."),
             new ErrorMessage(502, CredentialCheckResult.ParameterNull,
                 $"This is not a valid AirWatch url."),
             new ErrorMessage(503, CredentialCheckResult.ConnectionFailed,
                 $"{Registration.SystemName} is getting overloaded and is currently unavailable, please wait a few moments before attempting another test."),
             new ErrorMessage(504, CredentialCheckResult.ParameterNull,
                 $"This is not a valid AirWatch url or the AirWatch API is not currently in a running state."),
        }.AsReadOnly();

        /// <summary>
        /// Runs the whole collection synchronously by blocking on each async helper in turn.
        /// Devices, users and groups are fetched in that order because user ids and group ids are
        /// read from the results of the step before. A caller-supplied client is reused and left
        /// open; when client is null, one is built from the key, URL and tenant code and disposed
        /// at the end.
        /// </summary>
        public List<AirWatchOrganizationGroup> Scan(string base64Key, string serverUrl, string apiKey,
            int? deviceId = null, IHttpClient client = null)
        {
            // Set to true only when this method creates the client itself, and read in the finally
            // block to decide whether to dispose it.
            var clientProvided = false;
            
            try
            {
                if (client is null)
                {
                    client = CreateHttpClient(base64Key, serverUrl, apiKey);
                    clientProvided = true;
                }

                // If the base address does not report an active status, the scan stops with an
                // AirWatchException before any device request is made. The first catch below logs
                // that exception and rethrows it.
                var integrationIsActiveAtTarget = IsEnrollmentRestApiActiveAsync(client).GetAwaiter().GetResult();
                if (!integrationIsActiveAtTarget)
                {
                    throw new AirWatchException("The enrollment REST API isn't active at the provided target, please check if the REST API is up and is running.");
                }
                
                // A non-null deviceId limits the scan to that one device. Any failure while
                // collecting devices is logged and comes back as an empty list, so it ends the
                // scan at the next check.
                var airWatchDevices = GetAirWatchDevicesAsync(client, deviceId).GetAwaiter().GetResult();

                if (!airWatchDevices.Any())
                {
                    LogSection($"This AirWatch instance contains no devices, no further data could be collected.", null, LogLevel.Debug);
                    
                    return new List<AirWatchOrganizationGroup>();
                }
                
                // Devices without a user carry a null UserId and are skipped. Distinct keeps the
                // number of user requests equal to the number of different users, not the number
                // of devices.
                var airWatchUsers = GetAirWatchUsersAsync(airWatchDevices.Select(x => x.UserId).Where(x=> x.HasValue).Distinct(),
                    client, airWatchDevices).GetAwaiter().GetResult();
                
                if (!airWatchUsers.Any())
                {
                    LogSection($"This AirWatch instance contains no users, no further data could be collected.", null, LogLevel.Debug);
                    
                    return new List<AirWatchOrganizationGroup>();
                }

                // Union merges the group ids of devices and users and drops duplicates. For
                // example, devices in groups 5 and 7 plus a user in group 7 produce requests for 5
                // and 7 only.
                var orgGroups = GetAirWatchOrganizationGroupsAsync(airWatchDevices.Select(device => device.OrganizationGroupId)
                    .Union(airWatchUsers.Select(user => user.OrganizationGroupId))
                    .ToList(), client).GetAwaiter().GetResult();

                if (!orgGroups.Any())
                {
                    LogSection($"This AirWatch instance contains no organization groups, no further data could be collected.", null, LogLevel.Debug);
                    
                    return new List<AirWatchOrganizationGroup>();
                }

                // Groups come back as the same list objects, now holding their devices and users.
                // Devices or users whose group failed to load are attached nowhere.
                orgGroups = MapDevicesAndUsersToOrganizationGroups(orgGroups, airWatchDevices, airWatchUsers);
                
                return orgGroups;
            }
            catch (Exception e) when(!e.Message.Contains("404 (Not Found)") || e.Message.Contains("clients/devices"))
            {
                LogSection(e.Message, null, LogLevel.Error);
                
                throw;
            }
            catch (Exception e) when (e.Message.Contains("404 (Not Found)"))
            {
                LogSection($"Integration disabled.", e, LogLevel.Debug);
                
                throw;
            }
            finally
            {
                // Disposes only a client built here; a client passed in by the caller stays open.
                if (clientProvided) client?.Dispose();
            }
        }

        /// <summary>
        /// Checks the validity of the <see cref="SystemCredential"/> by requesting the device with the given id,
        /// or the devices resource when no id is given.
        /// </summary>
        /// <param name="credential"></param>
        /// <param name="deviceId"></param>
        /// <returns>CredentialCheckResult</returns>
        public CredentialCheckResult IsValidCredential(SystemCredential credential, int? deviceId = null)
        {
            // Checks run in this order, so a credential missing both URL and username reports
            // EmptyURL. Password is not checked, and a null password still produces a header.
            if (credential is null) return CredentialCheckResult.ParameterNull;
            if (string.IsNullOrWhiteSpace(credential.ApiURL)) return CredentialCheckResult.EmptyURL;
            if (string.IsNullOrWhiteSpace(credential.Username)) return CredentialCheckResult.WrongUsername;
            if (string.IsNullOrWhiteSpace(credential.ApiKey)) return CredentialCheckResult.EmptyApiKey;

            CredentialCheckResult isValid;
            try
            {
                // Builds the Basic-auth value from "username:password" in UTF-8. For example, "a"
                // and "b" give "a:b" and then "YTpi". A null password becomes an empty string in
                // the concatenation, so "a" alone gives "a:", which encodes to "YTo=".
                var base64Key =
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));

                // Passes credential.ApiKey as the tenant-code header, the same way Scan passes its
                // apiKey argument.
                var client = CreateHttpClient(base64Key, credential.ApiURL, credential.ApiKey);

                // Requests one device when an id is given, otherwise the devices collection root.
                // Either way, the status code alone decides the result; the body is never read.
                var rs = deviceId.HasValue
                    ? client.GetAsync($"{EnrollmentResources.Devices}/{deviceId}")
                        .ConfigureAwait(false)
                        .GetAwaiter()
                        .GetResult()
                    : client.GetAsync($"{EnrollmentResources.Devices}/")
                        .ConfigureAwait(false)
                        .GetAwaiter()
                        .GetResult();

                // On a non-success status, GetCredentialCheckResult receives the credential, so a
                // status mapped to Unauthorized also logs its id and name as deactivated.
                isValid = rs.IsSuccessStatusCode ? CredentialCheckResult.OK : GetCredentialCheckResult(rs, credential, null);
            }
            catch (HttpRequestException e)
            {
                // Transport-level failures raised by the HTTP stack, such as an unreachable host,
                // are reported as ConnectionFailed.
                Logger.LogSection(Registration.SystemName, LogLevel.Error, e,
                    $"IsValidCredential failed for credential with id={credential.Id} and name={credential.Name}.",
                    LoggingType.log);
                
                isValid = CredentialCheckResult.ConnectionFailed;
            }
            catch (Exception e)
            {
                // Every other exception also becomes ConnectionFailed. Its innermost message and
                // exception are added to the log so the root cause stays visible.
                Logger.LogSection(Registration.SystemName, LogLevel.Error, e,
                    $"IsValidCredential failed for credential with id={credential.Id} and name={credential.Name}: {e.GetInnermostExceptionMessage(string.Empty)}{Environment.NewLine}{e.GetInnermostException()}",
                    LoggingType.log);
                
                isValid = CredentialCheckResult.ConnectionFailed;
            }
            return isValid;
        }
        
        /// <summary>
        /// Uses lookups so each group finds its devices and users by key in a single pass. A lookup
        /// returns an empty sequence for a missing key, so a group with no members gets empty lists
        /// instead of an error.
        /// </summary>
        private static List<AirWatchOrganizationGroup> MapDevicesAndUsersToOrganizationGroups(List<AirWatchOrganizationGroup> organizationGroups, IEnumerable<AirWatchDevice> devices,
            IEnumerable<AirWatchUser> users)
        {
            var devicesByOrgGroupId = devices.ToLookup(x => x.OrganizationGroupId);
            var usersByOrgGroupId = users.ToLookup(x => x.OrganizationGroupId);

            foreach (var organizationGroup in organizationGroups)
            {
                organizationGroup.SetAirWatchDevices(devicesByOrgGroupId[organizationGroup.OrganizationGroupId].ToList());
                organizationGroup.SetAirWatchUsers(usersByOrgGroupId[organizationGroup.OrganizationGroupId].ToList());
            }

            return organizationGroups;
        }
        
        /// <summary>
        /// Wraps the per-user requests and the mapping together. Any exception escaping either is
        /// logged at Debug and turned into an empty list, which makes Scan stop with its "no users"
        /// message.
        /// </summary>
        private static async Task<List<AirWatchUser>> GetAirWatchUsersAsync(IEnumerable<int?> userIds,
            IHttpClient client, IEnumerable<AirWatchDevice> devices)
        {
            try
            {
                var userDtos = await GetAirWatchUsersAsync(userIds, client)
                    .ConfigureAwait(false);

                return MapUserDtosToUsers(userDtos, devices);
            }
            catch (Exception e)
            {
                LogSection($"An error occurred in the collection process: {e.GetInnermostExceptionMessage(string.Empty)}",
                    null, LogLevel.Debug);
            }

            return new List<AirWatchUser>();
        }
        
        /// <summary>
        /// Turns user DTOs into AirWatchUser objects and attaches each user's devices. A DTO that
        /// fails to convert is logged and left out, so the result can be shorter than the input.
        /// </summary>
        private static List<AirWatchUser> MapUserDtosToUsers(IEnumerable<AirWatchUserDto> userDtos,
            IEnumerable<AirWatchDevice> devices)
        {
            var airWatchUsers = new List<AirWatchUser>();
            // Keyed by the nullable UserId, so devices without a user never match any user below.
            var devicesByUserIdLookup = devices.ToLookup(device => device.UserId);
            
            LogSection($"AirWatch user to AirWatchUser mapping process started.",
                null, LogLevel.Debug);

            // For-each loop is used for logging
            foreach (var userDto in userDtos)
            {
                try
                {
                    var airWatchUser = new AirWatchUser(userDto);
                    
                    // Indexing a lookup with an id that has no devices yields an empty sequence,
                    // so such a user is still added, with no devices.
                    airWatchUser.SetAirWatchDevices(devicesByUserIdLookup[userDto.Id.Value].ToList());
                    
                    airWatchUsers.Add(airWatchUser);
                }
                catch (Exception e)
                {
                    LogSection($"An error occurred while mapping AirWatchUserDto [id={userDto.Id.Value}, uuid={userDto.Uuid}] to AirWatchUser: {e.Message}",
                        null, LogLevel.Debug);
                }
            }

            LogSection($"AirWatch user to AirWatchUser mapping process completed.",
                null, LogLevel.Debug);
            
            return airWatchUsers;
        }

        /// <summary>
        /// <para>Gets users from a list of user ids.</para>
        /// <para>This does not guarantee that the amount of returned users is equal to the amount of provided ids and does not guarantee at least one user is returned.</para>
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        private static async Task<List<AirWatchUserDto>> GetAirWatchUsersAsync(IEnumerable<int?> userIds,
            IHttpClient client)
        {
            // Requests run one after another, in the order of userIds. A failure for one id is
            // logged and skipped, and the loop moves on to the next id.
            var users = new List<AirWatchUserDto>();
            
            // For-each loop is used for logging
            foreach (var userId in userIds)
            {
                try
                {
                    LogSection($"Collecting user {userId} started.",
                        null, LogLevel.Debug);
                    
                    var response = await client.GetAsync($"{EnrollmentResources.Users}/{userId}")
                        .ConfigureAwait(false);
                    try
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var json = await response.Content.ReadAsStringAsync()
                                .ConfigureAwait(false);

                            LogSection($"Parsing user completed.",
                                null, LogLevel.Debug);
                            
                            var userDto = JsonConvert.DeserializeObject<AirWatchUserDto>(json);
                            
                            users.Add(userDto);
                        }
                        else
                        {
                            // Called only for its logging of the status code and mapped message;
                            // the returned result is discarded and the user is left out.
                            GetCredentialCheckResult(response, null, null);
                        }
                    }
                    finally
                    {
                        // Disposes the response whether or not the body was read, so each
                        // iteration frees its connection before the next request.
                        response?.Dispose();
                    }
                }
                catch (Exception e)
                {
                    LogSection($"An error occurred while collecting user with id '{userId}': {e.Message}",
                        null, LogLevel.Debug);
                }
            }

            return users;
        }

        /// <summary>
        /// Any exception from fetching or mapping is logged at Debug and returns an empty list,
        /// which makes Scan stop with its "no organization groups" message.
        /// </summary>
        private static async Task<List<AirWatchOrganizationGroup>> GetAirWatchOrganizationGroupsAsync(IEnumerable<int> organizationGroupIds, IHttpClient client)
        {
            try
            {
                var organizationGroupDtos = await GetAirWatchOrganizationGroupDtosAsync(organizationGroupIds, client)
                    .ConfigureAwait(false);

                return MapOrganizationGroupDtosToOrganizationGroups(organizationGroupDtos);
            }
            catch (Exception e)
            {
                LogSection($"An error occurred in the collection process: {e.GetInnermostExceptionMessage(string.Empty)}",
                    null, LogLevel.Debug);
            }

            return new List<AirWatchOrganizationGroup>();
        }

        /// <summary>
        /// Mapping used from dtos to objects, is separated to present readable logs <see cref="GetAirWatchOrganizationGroupsAsync(IEnumerable{int}, IHttpClient)"/>
        /// </summary>
        /// <param name="organizationGroupDtos"></param>
        /// <returns></returns>
        private static List<AirWatchOrganizationGroup> MapOrganizationGroupDtosToOrganizationGroups(IEnumerable<AirWatchOrganizationGroupDto> organizationGroupDtos)
        {
            // A DTO that fails to construct an AirWatchOrganizationGroup is logged and skipped,
            // and the rest are still mapped.
            var organizationGroups = new List<AirWatchOrganizationGroup>();
            
            // For-each loop is used for logging
            foreach (var organizationGroupDto in organizationGroupDtos)
            {
                try
                {
                    LogSection($"Mapping AirWatch organization group [id={organizationGroupDto.Id.Value}, uuid={organizationGroupDto.Uuid}] to AirWatchOrganizationGroup started.",
                        null, LogLevel.Debug);
                    
                    var organizationGroup = new AirWatchOrganizationGroup(organizationGroupDto);
                    
                    organizationGroups.Add(organizationGroup);
                }
                catch (Exception e)
                {
                    LogSection($"An error occurred while mapping AirWatch organization group [id={organizationGroupDto.Id.Value}, uuid={organizationGroupDto.Uuid}] to AirWatchOrganizationGroup: {e.Message}",
                        null, LogLevel.Debug);
                }
            }
            
            LogSection($"AirWatch organization group to AirWatchOrganizationGroup mapping process completed.",
                null, LogLevel.Debug);
            
            return organizationGroups;
        }
        
        /// <summary>
        /// Unlike the user loop, this loop has no per-id catch. One failed request or parse ends
        /// the whole collection, and the caller then turns that into an empty list.
        /// </summary>
        private static async Task<List<AirWatchOrganizationGroupDto>> GetAirWatchOrganizationGroupDtosAsync(IEnumerable<int> organizationGroupIds, IHttpClient client)
        {
            var organizationGroupDtos = new List<AirWatchOrganizationGroupDto>();
            
            // For-each loop is used for logging
            foreach (var organizationGroupId in organizationGroupIds)
            {
                LogSection($"Collecting location {organizationGroupId} started.",
                    null, LogLevel.Debug);
                
                // Each group is fetched by id from the organization-groups resource, one request
                // at a time.
                var response = await client.GetAsync($"{EnrollmentResources.Organization_Groups}/{organizationGroupId}")
                    .ConfigureAwait(false);
                
                try
                {
                    if (response.IsSuccessStatusCode)
                    {
                        LogSection($"Collecting location completed.",
                            null, LogLevel.Debug);
                        
                        var json = await response.Content.ReadAsStringAsync()
                            .ConfigureAwait(false);
                        
                        LogSection($"Parsing location json response completed",
                            null, LogLevel.Debug);
                        
                        var organizationGroup = JsonConvert.DeserializeObject<AirWatchOrganizationGroupDto>(json);
                        
                        organizationGroupDtos.Add(organizationGroup);
                    }
                    else
                    {
                        // Logs the status code only; the group is left out of the result.
                        GetCredentialCheckResult(response, null, null);
                    }
                }
                finally
                {
                    response?.Dispose();
                }
            }

            return organizationGroupDtos;
        }

        /// <summary>
        /// Collects the device pages, filters them by platform and maps each device, fetching its
        /// applications along the way. Any exception escaping these steps is logged and returns an
        /// empty device list.
        /// </summary>
        private static async Task<List<AirWatchDevice>> GetAirWatchDevicesAsync(IHttpClient client, int? deviceId)
        {
            try
            {
                var airWatchDeviceDto = await GetAirWatchDeviceDtoAsync(client, deviceId)
                    .ConfigureAwait(false);

                return await MapDevicesDtoToDevicesAsync(airWatchDeviceDto, client)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                LogSection($"An error occurred in the collection process: {e.GetInnermostExceptionMessage(string.Empty)}",
                    null, LogLevel.Debug);
            }

            return new List<AirWatchDevice>();
        }
        
        private static async Task<List<AirWatchDevice>> MapDevicesDtoToDevicesAsync(AirWatchDeviceDto airWatchDeviceDto,
            IHttpClient client)
        {
            // Returns early on an empty device list so the start and end mapping log lines are
            // only written when there is something to map.
            if (!airWatchDeviceDto.Devices.Any()) return new List<AirWatchDevice>();
            
            var airWatchDevices = new List<AirWatchDevice>();

            LogSection($"AirWatch device to AirWatchDevice mapping process started.",
                null, LogLevel.Debug);
            
            // For-each loop is used for logging
            foreach (var device in airWatchDeviceDto.Devices)
            {
                try
                {
                    LogSection($"Mapping AirWatch device [id={device.Id.Value}, mac={device.MacAddress}, serial={device.Uuid}] to AirWatchDevice started.",
                        null, LogLevel.Debug);
                    
                    var airWatchDevice = new AirWatchDevice(device);
                    // Windows PC devices are mapped without an application request. Every other
                    // kept platform triggers one or more application page requests per device, all
                    // awaited in sequence.
                    if (device.PlatformId.Id.Value != (int) AirWatchPlatform.WindowsPc)
                    {
                        // Application failures are handled inside the called helper and come back
                        // as an empty list, so a device is still added when its applications
                        // cannot be read.
                        airWatchDevice.SetDeviceApplications(await GetAirWatchDeviceApplicationsAsync(client, device)
                            .ConfigureAwait(false));
                    }

                    LogSection($"Mapping AirWatch device [id={device.Id.Value}, mac={device.MacAddress}, serial={device.Uuid}] to AirWatchDevice completed.",
                        null, LogLevel.Debug);
                    
                    airWatchDevices.Add(airWatchDevice);
                }
                catch (Exception e)
                {
                    LogSection($"An error occurred while mapping AirWatch device [id={device.Id.Value}, uuid={device.Uuid}] to AirWatchDevice: {e.Message}",
                        null, LogLevel.Debug);
                }
            }
            
            LogSection($"AirWatch device to AirWatchDevice mapping process completed.",
                null, LogLevel.Debug);

            return airWatchDevices;
        }

        /// <summary>
        /// Isolates application failures to a single device by logging them and returning an empty
        /// list instead of letting them reach the device loop.
        /// </summary>
        private static async Task<List<AirWatchApplication>> GetAirWatchDeviceApplicationsAsync(IHttpClient client,
            Device device)
        {
            try
            {
                var deviceApplicationDto = await GetAirWatchDeviceApplicationsAsync(device.Id.Value, client)
                    .ConfigureAwait(false);

                return MapDeviceApplicationDtoToDevices(deviceApplicationDto);
            }
            catch (Exception e)
            {
                LogSection($"An error occurred in the collection process: {e.GetInnermostExceptionMessage(string.Empty)}",
                    null, LogLevel.Debug);
            }

            return new List<AirWatchApplication>();
        }

        private static List<AirWatchApplication> MapDeviceApplicationDtoToDevices(
            AirWatchApplicationDto deviceApplicationDto)
        {
            var deviceApplications = new List<AirWatchApplication>();
            // A missing DTO or a null application list yields an empty result, and no mapping log
            // lines are written.
            if (deviceApplicationDto?.DeviceApps is null) return deviceApplications;

            LogSection($"AirWatch device application to AirWatchApplication mapping process started.",
                null, LogLevel.Debug);
            
            // For-each loop is used for logging
            foreach (var deviceApplication in deviceApplicationDto.DeviceApps)
            {
                try
                {
                    var airWatchDeviceApplication = new AirWatchApplication(deviceApplication);
                    
                    deviceApplications.Add(airWatchDeviceApplication);
                }
                catch (Exception e)
                {
                    LogSection($"An error occurred while mapping AirWatch device application [name={deviceApplication.ApplicationName}] to AirWatchApplication: {e.Message}",
                        null, LogLevel.Debug);
                }
            }

            LogSection($"AirWatch device application to AirWatchApplication mapping process completed.",
                null, LogLevel.Debug);
            
            return deviceApplications;
        }

        /// <summary>
        /// Fetches page 0 without a page parameter, then reads Total and PageSize from that
        /// response to decide how many further pages to request.
        /// </summary>
        private static async Task<AirWatchApplicationDto> GetAirWatchDeviceApplicationsAsync(int deviceId,
            IHttpClient client)
        {
            var deviceApplicationDtos = new AirWatchApplicationDto();
            
            var pageNumber = 0;
            await GetAirWatchDeviceApplicationsAsync(deviceApplicationDtos, pageNumber, client,
                $"{EnrollmentResources.Devices}/{deviceId}/apps").ConfigureAwait(false);

            // Page count is Total divided by PageSize using integer division, and a PageSize of 0
            // gives 0 so there is no division by zero. For example, Total 250 and PageSize 100
            // give 2, so pages 1 and 2 are requested after page 0.
            var numberOfPages = deviceApplicationDtos.PageSize == 0
                ? 0
                : deviceApplicationDtos.Total / deviceApplicationDtos.PageSize;
            // Each later page is requested with the "page" query parameter. Every fetch appends to
            // the same DTO and overwrites its paging fields.
            while (pageNumber < numberOfPages)
            {
                pageNumber++;
                await GetAirWatchDeviceApplicationsAsync(deviceApplicationDtos, pageNumber, client,
                    $"{EnrollmentResources.Devices}/{deviceId}/apps?page={pageNumber}").ConfigureAwait(false);
            }

            LogSection($"Collecting applications completed. Application count: {deviceApplicationDtos.DeviceApps.Count}.",
                null, LogLevel.Debug);
            
            return deviceApplicationDtos;
        }

        /// <summary>
        /// With no id, the paged devices collection is read. With an id, only that device is read,
        /// in single-device mode, which does not copy paging fields from the response.
        /// </summary>
        private static async Task<AirWatchDeviceDto> GetAirWatchDeviceDtoAsync(IHttpClient client, int? deviceId)
        {
            var deviceDto = new AirWatchDeviceDto();

            if (!deviceId.HasValue)
            {
                await GetAirWatchDevicesAsync(deviceDto, 0, client,
                    $"{EnrollmentResources.Devices}/").ConfigureAwait(false);
            }
            else
            {
                await GetAirWatchDevicesAsync(deviceDto, 0, client,
                    $"{EnrollmentResources.Devices}/{deviceId}", true).ConfigureAwait(false);
            }
            
            // Same integer page count as for applications. Later pages use the "pageNumber" query
            // parameter on the devices root, whichever branch fetched page 0.
            var numberOfPages = deviceDto.PageSize == 0 ? 0 : deviceDto.Total / deviceDto.PageSize;
            
            var pageNumber = 0;
            while (pageNumber < numberOfPages)
            {
                pageNumber++;
                await GetAirWatchDevicesAsync(deviceDto, pageNumber, client,
                    $"{EnrollmentResources.Devices}/?pageNumber={pageNumber}")
                    .ConfigureAwait(false);
            }

            // Platform filtering happens only after every page has been gathered, so Total
            // reflects the unfiltered count while Devices holds only the kept platforms.
            deviceDto.Devices = RemoveUnsupportedPlatforms(deviceDto.Devices);
            
            LogSection($"{deviceDto.Devices.Count} devices with possible compatible platforms were found.",
                null, LogLevel.Debug);
            
            return deviceDto;
        }

        /// <summary>
        /// Removes devices in place from the list passed in, and returns that same list.
        /// </summary>
        private static List<Device> RemoveUnsupportedPlatforms(List<Device> devices)
        {
            // Casts the numeric platform id to AirWatchPlatform and keeps a device only if that
            // value is in RestrictedPlatforms.
            devices.RemoveAll(device =>
                !RestrictedPlatforms.Contains((AirWatchPlatform) device.PlatformId.Id.Value));

            return devices;
        }

        /// <summary>
        /// Fetches one page, or one device, and merges it into the shared deviceDto. Callers read
        /// the updated Total and PageSize from that DTO afterwards, so the order of calls matters.
        /// </summary>
        private static async Task GetAirWatchDevicesAsync(AirWatchDeviceDto deviceDto, int page,
            IHttpClient httpClient, string uri, bool getSingleDevice = false)
        {
            LogSection($"Collecting page {page} started.",
                null, LogLevel.Debug);
            
            var response = await httpClient.GetAsync(uri)
                .ConfigureAwait(false);
            try
            {
                var json = string.Empty;
                if (response.IsSuccessStatusCode)
                {
                    json = await response.Content.ReadAsStringAsync();

                    // A single-device response is parsed as a bare Device and appended; Total,
                    // Page and PageSize are left untouched.
                    if (getSingleDevice)
                    {
                        var device = JsonConvert.DeserializeObject<Device>(json);
                        
                        deviceDto.Devices.Add(device);
                    }
                    else
                    {
                        var retrievedDeviceDto = JsonConvert.DeserializeObject<AirWatchDeviceDto>(json);

                        // A body that deserializes to null adds nothing and leaves the paging
                        // fields as they were. The finally block still disposes the response.
                        if (retrievedDeviceDto is null) return;

                        deviceDto.Devices.AddRange(retrievedDeviceDto.Devices);
                        // These fields are overwritten on every page, so after the loop they hold
                        // the values from the last page fetched.
                        deviceDto.Total = retrievedDeviceDto.Total;
                        deviceDto.Page = retrievedDeviceDto.Page;
                        deviceDto.PageSize = retrievedDeviceDto.PageSize;
                    }
                }
                else
                {
                    // json is only assigned in the success branch, so here it is always empty and
                    // GetCredentialCheckResult logs just the status code and its mapped message.
                    GetCredentialCheckResult(response, null, json);
                }
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// Application counterpart of the device page fetch: it merges one page into the shared
        /// DTO. Its paging fields drive the loop in the caller.
        /// </summary>
        private static async Task GetAirWatchDeviceApplicationsAsync(AirWatchApplicationDto deviceApplications,
            int page, IHttpClient httpClient, string uri)
        {
            LogSection($"Collecting applications page {page} started.",
                null, LogLevel.Debug);
            
            var response = await httpClient.GetAsync(uri)
                .ConfigureAwait(false);
            try
            {
                var json = string.Empty;
                if (response.IsSuccessStatusCode)
                {
                    json = await response.Content.ReadAsStringAsync();

                    var retrievedDeviceApplicationDto = JsonConvert.DeserializeObject<AirWatchApplicationDto>(json);

                    // A null parse adds no applications and keeps the previous paging values,
                    // which also leaves the caller's page count unchanged.
                    if (retrievedDeviceApplicationDto is null) return;

                    deviceApplications.DeviceApps.AddRange(retrievedDeviceApplicationDto.DeviceApps);
                    deviceApplications.Total = retrievedDeviceApplicationDto.Total;
                    deviceApplications.Page = retrievedDeviceApplicationDto.Page;
                    deviceApplications.PageSize = retrievedDeviceApplicationDto.PageSize;
                }
                else
                {
                    // As in the device fetch, json is still empty here, so only the status code
                    // and its mapped message are logged.
                    GetCredentialCheckResult(response, null, json);
                }
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// The only instance method, because it needs the injected factory. It sets the
        /// process-wide protocol setting first, then configures a client named after the system.
        /// </summary>
        private IHttpClient CreateHttpClient(string base64Key, string baseUrl, string apiKey)
        {
            SetSecureSocketsLayer();

            // Every request made through this client carries Basic authorization, a JSON Accept
            // header and the "aw-tenant-code" header set from apiKey, so all helpers share one set
            // of credentials.
            return _httpClientFactory.CreateClient(Registration.SystemName)
                .SetBaseAddress(baseUrl)
                .SetAuthorization("Basic", base64Key)
                .AddAcceptHeader("application/json")
                .AddHeader("aw-tenant-code", apiKey);
        }

        /// <summary>
        /// Setting the Secure Sockets Layer protocol to the operating system default is needed for env Core and Net backwards compatibility 
        /// </summary>
        private static void SetSecureSocketsLayer()
        {
            // Changes a static, process-wide setting, so it affects every connection in the
            // process that uses ServicePointManager, not just this agent.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
        }
        
        /// <summary>
        /// <para>Checks the validity of the HttpResponseMessage status code.</para>
        /// </summary>
        /// <param name="response"></param>
        /// <param name="credential">AirWatch API credential used to log additional details</param>
        /// <param name="errorMessage"></param>
        /// <returns>CredentialCheckResult</returns>
        private static CredentialCheckResult GetCredentialCheckResult(HttpResponseMessage response,
            SystemCredential credential, string errorMessage)
        {
            // Every non-success status is logged at Error with its numeric code and reason phrase
            // before any lookup, including codes the table does not cover.
            LogSection($"Integration at your target returned a status code of {(int) response.StatusCode} : {response.ReasonPhrase}",
                null, LogLevel.Error);

            var message = IsValidCredentialErrorMessages.FirstOrDefault(c =>
                c.Code == (int) response.StatusCode);
            
            // A status code missing from the table returns ParameterNull. For example, a 500
            // response yields ParameterNull, and only the status line above is logged.
            if (message == null) return CredentialCheckResult.ParameterNull;

            // Logs the deactivation line only when a credential is passed, which only
            // IsValidCredential does. Collection helpers pass null and skip it.
            if (message.CredentialCheckResult ==
                CredentialCheckResult.Unauthorized && credential is not null)
            {
                LogSection($"The API credential '{credential.Id}:{credential.Name}' has been deactivated.",
                    null, LogLevel.Error);
            }
            
            LogSection(message.LoggingMessage,
                null, LogLevel.Error);

            // The extra text is logged only when it is not empty. Callers pass null or an empty
            // string, so this line is skipped on every call shown here.
            if (!errorMessage.IsNullOrEmpty())
            {
                LogSection(errorMessage,
                    null, LogLevel.Error);
            }

            // For example, a 407 response returns Unauthorized, and with a credential both the
            // deactivation line and the table message are logged.
            return message.CredentialCheckResult;
        }
        
        /// <summary>
        /// Sends every message under the system name with LoggingType.log, so all agent output is
        /// grouped under one section.
        /// </summary>
        private static void LogSection(string message, Exception e, LogLevel level) =>
            Logger.LogSection(Registration.SystemName, level, e, message, LoggingType.log);

        /// <summary>
        /// MdmIsWorking is an object used by the AirWatch REST API to verify if the enrollment REST API is active and running at the target.
        /// <para>If MdmIsWorking.Status = false, the enrollment REST API at the target is not running or worse the integration might be disabled.</para>
        /// </summary>
        /// <param name="client">http client</param>
        /// <returns>bool</returns>
        private static async Task<bool> IsEnrollmentRestApiActiveAsync(IHttpClient client)
        {
            // An empty URI requests the client's base address itself, which answers with the
            // status object described above.
            var response = await client.GetAsync(string.Empty)
                .ConfigureAwait(false);
            
            try
            {
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = await response.Content.ReadAsStringAsync()
                        .ConfigureAwait(false);
                    
                    // Active only when the body contains the text "Status": true, including the
                    // space after the colon. A body with any other status text yields false.
                    return responseContent.CaseInsensitiveContains("\"Status\": true");
                }
                // A non-success status also counts as inactive, so Scan stops with its
                // AirWatchException rather than with an HTTP error.
                return false;
            }
            finally
            {
                response?.Dispose();
            }
        }
    }
}
