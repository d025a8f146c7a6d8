/*
 * Scans a Microsoft 365 tenant through Microsoft Graph and builds an Office365Organization that
 * holds its licensed users, domains, licenses, assigned plans, contacts and groups.
 * ScanOffice365Async drives the whole flow over one HTTP client. It fetches Graph objects through
 * GetDataWithNextLinkAsync or GetAsync, turns each one into a domain object with a MapTo method,
 * and then links the objects to each other. The user list built first is shared state for every
 * later step: licenses, assigned plans and group membership are matched against it, and the global
 * administrator flag is set on those same user objects. Group members must be attached before
 * global administrators are resolved, because role members that are groups are expanded through
 * those attached users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PrineMex.Domain;
using PrineMex.Domain.Http;
using PrineMex.Domain.MsGraph;
using PrineMex.Domain.Office365;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.ISA;
using PrineMex.SA.MsGraph;
using Microsoft.Graph;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Organization = Microsoft.Graph.Organization;
using Domain = Microsoft.Graph.Domain;
using Group = Microsoft.Graph.Group;

namespace PrineMex.SA
{
    /// <summary>
    /// Office 365 agent
    /// </summary>
    [CLSCompliant(false)]
    public partial class Office365V2Agent: MsGraphAgentBase, IOffice365V2Agent
    {
        /// <summary>
        /// Base address for every query. It must end with a slash because the methods append paths
        /// such as "users" or "domains" straight onto it. SetEndpoint replaces it, so it has to be
        /// called before a scan for the new address to apply.
        /// </summary>
        private string _endpointUrl = "https://graph.microsoft.com/beta/";
        
        public Office365V2Agent(IHttpClientFactory httpClientFactory) : base(httpClientFactory, LogSection.MsGraphAgent)
        {

        }

        /// <summary>
        /// Supplies the relative organization path to the base class's credential validation.
        /// GetGraphOrganization appends the same path to the endpoint.
        /// </summary>
        protected override string RetrieveCredentialValidationPath()
        {
            return "organization";
        }

        public Office365Organization ScanOffice365(MsGraphCredential credential)
        {
            // Blocks the calling thread until the async scan completes. Because GetResult is used,
            // an exception from the scan surfaces as itself rather than wrapped in an
            // AggregateException.
            return ScanOffice365Async(credential).GetAwaiter().GetResult();
        }

        public void SetEndpoint(Utilities.BaseClasses.ExchangeEnvironmentName exchangeEnvironmentName)
        {
            // The environment name decides the Graph address. A missing trailing slash is added
            // below so that appending "users" forms a separate path segment instead of being glued
            // onto the last one.
            _endpointUrl = exchangeEnvironmentName.GetMsGraphUrl();

            if (!_endpointUrl.EndsWith("/"))
            {
                _endpointUrl += "/";
            }
        }

        /// <summary>
        /// Scan a Office 365 based on provided credential
        /// </summary>
        /// <param name="credential"></param>
        /// <returns><see cref="Office365Organization"/> </returns>
        public async Task<Office365Organization> ScanOffice365Async(MsGraphCredential credential)
        {
            // One client serves every request of the scan. The using declaration disposes it when
            // the method returns, whether it finishes normally or with an exception.
            using var httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);

            // Users are fetched first because the license, assigned plan, group member and global
            // administrator steps below all match against usersGraph or usersO365.
            var usersGraph = await GetGraphUsersAsync(httpClient).ConfigureAwait(false);

            var usersO365 = GetO365Users(usersGraph);

            var O365Domains = await GetO365DomainsAsync(httpClient).ConfigureAwait(false);

            // Both user lists are passed: license assignments are read from the Graph users, while
            // each license stores the matching mapped users.
            var O365Licenses = await GetO365LicensesAsync(httpClient, usersO365, usersGraph).ConfigureAwait(false);

            var O365AssignedPlans = GetO365AssignedPlans(usersO365);

            var O365Contacts = await GetO365ContactsAsync(httpClient).ConfigureAwait(false);

            var O365Groups = await GetO365GroupsAsync(httpClient).ConfigureAwait(false);

            // This must run before GetGlobalAdministratorsAsync, which expands role members that
            // are groups through the Users lists filled here.
            await AddO365GroupMembersAsync(httpClient, O365Groups, usersO365).ConfigureAwait(false);

            // Sets IsGlobalAdministrator on the objects inside usersO365 in place, so the users
            // attached to the organization below already carry the flag.
            await GetGlobalAdministratorsAsync(httpClient, usersO365, O365Groups).ConfigureAwait(false);

            var O365Organization = await GetO365OrganizationAsync(httpClient).ConfigureAwait(false);
            // GetO365OrganizationAsync logs and returns null on any failure. The scan still
            // succeeds in that case, with an organization that carries only the credential's
            // tenant id plus the collections gathered above.
            if (O365Organization == null)
            {
                O365Organization = new Office365Organization()
                {
                    TenantId = credential.TenantId
                };
            }

            // The collections are attached after the null check, so the fetched organization and
            // the fallback organization both receive them.
            O365Organization.Domains = O365Domains;
            O365Organization.Users = usersO365;
            O365Organization.Licenses = O365Licenses;
            O365Organization.AssignedPlans = O365AssignedPlans;
            O365Organization.Contacts = O365Contacts;
            O365Organization.Groups = O365Groups;

            return O365Organization;
        }

        /// <summary>
        /// Get users from Graph
        /// </summary>
        /// <param name="httpClient"></param>
        /// <returns>list of <see cref="UserExtendedProperties"/> </returns>
        [CLSCompliant(false)]
        public async Task<List<UserExtendedProperties>> GetGraphUsersAsync(IHttpClient httpClient)
        {
            Log("Start getting graph users", LogLevel.Debug);

            // The filter requests only users with at least one assigned license, so unlicensed
            // accounts never enter the scan. The select list includes creationType and
            // refreshTokensValidFromDateTime for UserExtendedProperties, and expanding manager
            // supplies the object that MapToOffice365User reads for ManagerUpn.
            var query = $"{_endpointUrl}users?$filter=assignedLicenses/$count ne 0&$Count=true&$select=accountEnabled,ageGroup,assignedLicenses,assignedPlans,businessPhones,city,companyName,consentProvidedForMinor,creationType,department,displayName,givenName,userType,faxNumber,immutableId,jobTitle,mail,mailNickname,mobilePhone,officeLocation,onPremisesDistinguishedName,onPremisesImmutableId,onPremisesLastSyncDateTime,onPremisesSecurityIdentifier,onPremisesSyncEnabled,otherMails,passwordPolicies,passwordProfile,postalCode,preferredLanguage,refreshTokensValidFromDateTime,state,streetAddress,usageLocation,userPrincipalName&$expand=manager";
            var graphUsers = await GetDataWithNextLinkAsync<UserExtendedProperties>(httpClient, query, "UserPrincipalName").ConfigureAwait(false);

            return graphUsers;
        }

        /// <summary>
        /// Get all Office365 users based on graph users
        /// </summary>
        /// <param name="usersGraph"></param>
        /// <returns>list of <see cref="Office365User"/> </returns>
        [CLSCompliant(false)]
        public List<Office365User> GetO365Users(List<UserExtendedProperties> usersGraph)
        {
            Log("Mapping OnPremises users:", LogLevel.Debug);

            List<Office365User> users = new();
            // Each user goes through MapToOffice365User. That method rethrows, so one user that
            // cannot be mapped aborts the whole list.
            users.AddRange(usersGraph.Select(MapToOffice365User).ToList());

            Log($"Amount of users to be scanned: {users.Count}", LogLevel.Debug);

            return users;
        }

        /// <summary>
        /// Get all assigned plans existing in all users
        /// </summary>
        /// <param name="o365Users"></param>
        /// <returns>list of <see cref="Office365AssignedPlan"/></returns>
        public List<Office365AssignedPlan> GetO365AssignedPlans(List<Office365User> o365Users)
        {
            Log("Start getting assigned plans.", LogLevel.Debug);

            try
            {
                List<Office365AssignedPlan> returnList = new();

                // Plans are copied per user without merging: a plan held by three users appears
                // three times, and an empty user list gives an empty result.
                foreach (Office365User user in o365Users)
                {
                    // Reads the plans that MapToOffice365User appended to each user, so no further
                    // Graph request is needed here.
                    returnList.AddRange(user.AssignedPlans);
                }

                Log($"Total assigned plans added: {returnList.Count}", LogLevel.Debug);

                return returnList;

            }
            catch (Exception ex)
            {
                Log("Something went wrong during getting assigned plans: " + ex.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Get office 365 domains
        /// </summary>
        /// <param name="httpClient"></param>
        /// <returns>list of <see cref="Office365Domain"/> </returns>
        public async Task<List<Office365Domain>> GetO365DomainsAsync(IHttpClient httpClient)
        {
            Log("Start getting domains", LogLevel.Debug);

            var office365Domains = new List<Office365Domain>();

            var query = $"{_endpointUrl}domains";
            var domainsGraph = await GetDataWithNextLinkAsync<Microsoft.Graph.Domain>(httpClient, query, "Id").ConfigureAwait(false);
            // Each Graph domain is converted by MapToOffice365Domain. A mapping failure is logged
            // there and rethrown, which aborts the domain list.
            office365Domains.AddRange(domainsGraph.Select(MapToOffice365Domain).ToList());

            Log($"Total domains added: {office365Domains.Count}", LogLevel.Debug);

            return office365Domains;
        }

        /// <summary>
        /// Get office 365 licenses
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="o365Users"></param>
        /// <param name="graphUsers"></param>
        /// <returns>list of <see cref="Office365License"/></returns>
        [CLSCompliant(false)]
        public async Task<List<Office365License>> GetO365LicensesAsync(IHttpClient httpClient, List<Office365User> o365Users, List<UserExtendedProperties> graphUsers)
        {
            Log("Start getting licenses.", LogLevel.Debug);
            try
            {
                List<Office365License> licences = new();

                string queryLicense = _endpointUrl + "subscribedSkus";
                var licensesGraph = await GetDataWithNextLinkAsync<SubscribedSku>(httpClient, queryLicense, "SkuPartNumber").ConfigureAwait(false);
                // Each SKU is mapped with both user lists so that the license can carry the users
                // it is assigned to. Any failure is logged below and rethrown, which aborts the
                // scan.
                licences.AddRange(licensesGraph.Select(licenseGraph => MapToOffice365License(licenseGraph, o365Users, graphUsers)).ToList());

                Log($"Total licences added: {licences.Count}", LogLevel.Debug);

                return licences;
            }
            catch (Exception exception)
            {
                Log($"Failed to scan licences; Exception message: {exception.Message}; Stack trace:{exception.StackTrace}", LogLevel.Error);
                throw;
            }

        }

        /// <summary>
        /// Get office 365 contacts
        /// </summary>
        /// <param name="httpClient"></param>
        /// <returns>list of <see cref="Office365Contact"/> </returns>
        public async Task<List<Office365Contact>> GetO365ContactsAsync(IHttpClient httpClient)
        {
            Log("Start getting contacts.", LogLevel.Debug);

            try
            {
                List<Office365Contact> contacts = new();

                var queryContacts = $"{_endpointUrl}contacts";
                var contactsGraph = await GetDataWithNextLinkAsync<Microsoft.Graph.Contact>(httpClient, queryContacts, "DisplayName").ConfigureAwait(false);
                // Each contact is reduced to its display name and joined addresses by
                // MapToOffice365Contact.
                contacts.AddRange(contactsGraph.Select(MapToOffice365Contact).ToList());

                Log($"Total contacts added: {contacts.Count}", LogLevel.Debug);

                return contacts;
            }
            catch (Exception exception)
            {
                Log($"Failed to scan contacts; Exception message: {exception.Message}; Stack trace:{exception.StackTrace}", LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Get office 365 groups
        /// </summary>
        /// <param name="httpClient"></param>
        /// <returns>list of <see cref="Office365Group"/> </returns>
        public async Task<List<Office365Group>> GetO365GroupsAsync(IHttpClient httpClient)
        {
            Log("Start getting groups.", LogLevel.Debug);

            try
            {
                List<Office365Group> groups = new();

                var queryContacts = $"{_endpointUrl}groups";
                var groupsGraph = await GetDataWithNextLinkAsync<Group>(httpClient, queryContacts, "DisplayName").ConfigureAwait(false);
                // The groups created here have no members yet. AddO365GroupMembersAsync fills
                // their Users lists afterwards.
                groups.AddRange(groupsGraph.Select(MapToOffice365Group).ToList());

                Log($"Total groups added: {groups.Count}", LogLevel.Debug);

                return groups;
            }
            catch (Exception exception)
            {
                Log($"Failed to scan groups; Exception message: {exception.Message}; Stack trace:{exception.StackTrace}", LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Get members for provided groups and add them to the provided groups
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="office365Groups"></param>
        /// <param name="users"></param>
        /// <returns></returns>
        public async Task AddO365GroupMembersAsync(IHttpClient httpClient, List<Office365Group> office365Groups, List<Office365User> users)
        {
            Log("Start getting group members", LogLevel.Debug);

            // Members are collected per group ObjectId for all groups first, then resolved to
            // scanned users in a single pass.
            Dictionary<Guid, List<User>> groupMembers = new();

            var total = 0;
            try
            {
                // Sends one members request per group, in list order. A failure on any group
                // leaves the method before any group has received members.
                foreach (var group in office365Groups)
                {
                    var queryContacts = $"{_endpointUrl}groups/{group.ObjectId}/members";
                    var currentGroupMembers = await GetDataWithNextLinkAsync<User>(httpClient, queryContacts, "DisplayName").ConfigureAwait(false);

                    groupMembers[group.ObjectId] = currentGroupMembers;

                    total++;
                }
            }
            catch (Exception ex)
            {
                // total counts the groups fetched before the failure, so it equals the zero-based
                // position of the group whose request failed.
                Log($"Could not retrieve group {total} members, exception: {ex.Message}, Stacktrace: {ex.StackTrace}", LogLevel.Debug);
                throw;
            }

            // With an empty group list the resolving step is skipped, and nothing is changed.
            if (groupMembers.Keys.Count > 0)
            {
                FindMemberGroupPerO356Group(office365Groups, groupMembers, users);
            }
        }

        private static void FindMemberGroupPerO356Group(List<Office365Group> office365Groups, Dictionary<Guid, List<User>> groupMembers, List<Office365User> users)
        {
            // Lookup of scanned users by ObjectId. If two users share an ObjectId, the later one
            // overwrites the earlier one.
            var allUsers = new Dictionary<Guid, Office365User>();
            foreach (var user in users)
            {
                allUsers[user.ObjectId] = user;
            }

            foreach (var office365Group in office365Groups)
            {
                // A group without an entry in groupMembers keeps the Users list it already had.
                if (!groupMembers.ContainsKey(office365Group.ObjectId))
                {
                    continue;
                }
                
                // Each member id is parsed as a GUID and replaced by the scanned user with that
                // ObjectId. Members absent from users, such as nested groups or unlicensed
                // accounts, resolve to null and are filtered out. For example, members A, B and C,
                // where only A and C were scanned, give Users = [A, C].
                office365Group.Users = groupMembers[office365Group.ObjectId].Select(member => allUsers.GetValueOrDefault(Guid.Parse(member.Id))).Where(user => user != null).ToList();
            }
        }

        /// <summary>
        /// Queries all users that are identified as a GlobalAdministrator
        /// </summary>
        public async Task GetGlobalAdministratorsAsync(IHttpClient httpClient, List<Office365User> users, List<Office365Group> groups)
        {
            Log("Start getting Global Administrators", LogLevel.Debug);

            // An empty or missing role id ends the method without touching any user's
            // IsGlobalAdministrator value.
            var globalAdministratorGroupId = await GetGlobalAdministratorRoleIdAsync(httpClient).ConfigureAwait(false);
            if (string.IsNullOrEmpty(globalAdministratorGroupId))
            {
                Log("Global Administrator role not activated in tenant", LogLevel.Debug);
                return;
            }

            // The group member lists must already be filled at this point, because role members
            // that are groups are expanded from them.
            var globalAdministratorMembersGuids = await GetGlobalAdministratorMembersAsync(httpClient, globalAdministratorGroupId, groups).ConfigureAwait(false);

            UpdateUserIsGlobalAdministratorProperty(users, globalAdministratorMembersGuids);
            
            // Counts only users whose flag is true, which includes any that were already true
            // before this call.
            Log($"Total 'Global Administrators' found: {users.Count(u => u.IsGlobalAdministrator == true)}", LogLevel.Debug);
        }

        /// <summary>
        /// Gets the directory role (not to be confused with its ID) of the Global Administrator.
        /// In a new tenant, the GlobalAdministrative role is still null if a user didn't log in to Azure yet
        /// </summary>
        public async Task<string> GetGlobalAdministratorRoleIdAsync(IHttpClient httpClient)
        {
            try
            {
                // Looks the role up by display name instead of by a fixed id.
                var query = $"{_endpointUrl}directoryRoles?$filter=DisplayName eq 'Global Administrator'";

                var response = await GetAsync(httpClient, query).ConfigureAwait(false);

                var jsonResponse = JObject.Parse(response.Content);
                // Takes the id of the first entry in the "value" array. A missing or empty array
                // yields null, which the caller treats as the role not being active.
                var roleId = jsonResponse["value"]?.FirstOrDefault()?["id"]?.ToString();

                return roleId;
            }
            catch (Exception e)
            {
                // Parsing or request failures are logged and rethrown. Unlike the organization
                // lookup, they abort the scan.
                Log($"Something went wrong in getting the GlobalAdministratorRoleId: {e.GetInnermostExceptionMessage()}", LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Gets all the memberIds (excluding those of groups) that are in the GlobalAdmin directory role
        /// </summary>
        public async Task<List<Guid>> GetGlobalAdministratorMembersAsync(IHttpClient httpClient, string? globalAdministratorGroupId, List<Office365Group> groups)
        {
            // The doubled braces survive interpolation as a literal {0}, which string.Format then
            // replaces with the role id. For example, role id "r1" gives
            // ".../directoryRoles/r1/members".
            var queryMembers = string.Format($"{_endpointUrl}directoryRoles/{{0}}/members", globalAdministratorGroupId);

            var globalAdministratorGroup = await GetDataWithNextLinkAsync<DirectoryObject>(httpClient, queryMembers, "@odata.type").ConfigureAwait(false);

            var globalAdministratorMembersGuids = new List<Guid>();
            foreach (var member in globalAdministratorGroup)
            {
                // Only members whose runtime type is exactly User are counted directly. Every
                // other member is treated as a possible group and looked up among the scanned
                // groups.
                if (member.GetType() == typeof(User))
                {
                    globalAdministratorMembersGuids.Add(Guid.Parse(member.Id));
                    continue;
                }

                // A member that matches no scanned group contributes nothing, because officeGroup
                // is null and the null check below skips it.
                var officeGroup = groups.Find(group => group.ObjectId == Guid.Parse(member.Id));

                // Uses the group's already resolved Users, so only scanned users are added. Groups
                // nested inside that group were dropped during member resolution and are not
                // expanded.
                var groupMembers = officeGroup?.Users.Select(u => u.ObjectId);
                if (groupMembers != null)
                {
                    globalAdministratorMembersGuids.AddRange(groupMembers);
                }
            }

            // A user who is a direct member and also belongs to a member group is listed once.
            return globalAdministratorMembersGuids.Distinct().ToList();
        }

        /// <summary>
        /// For all users belonging to any GlobalAdmin role, update the IsGlobalAdministrator property
        /// </summary>
        public static void UpdateUserIsGlobalAdministratorProperty(List<Office365User> users, List<Guid> globalAdministratorMembersGuids)
        {
            // With no administrators found, the method returns early and leaves every user
            // unchanged.
            if (globalAdministratorMembersGuids.Count == 0)
            {
                return;
            }
            
            users.ForEach(user =>
            {
                // The flag is only ever set to true, never cleared. Users not in the list keep
                // whatever value they already had.
                if (globalAdministratorMembersGuids.Contains(user.ObjectId))
                {
                    user.IsGlobalAdministrator = true;
                }
            });
        }

        /// <summary>
        /// Get office 365 organization
        /// </summary>
        /// <param name="httpClient"></param>
        /// <returns><see cref="Office365Organization"/> </returns>
        public async Task<Office365Organization?> GetO365OrganizationAsync(IHttpClient httpClient)
        {
            Log("Start getting organization", LogLevel.Debug);

            try
            {
                // Fetching and parsing share the catch below, so a failed request, empty content
                // or a missing first entry all lead to a null result.
                var organization = GetGraphOrganizationContent(await GetGraphOrganization(httpClient).ConfigureAwait(false));

                var organizationO365 = MapToOffice365Organization(organization);

                Log("Total organization retrieved: 1", LogLevel.Debug);

                return organizationO365;
            }
            catch (Exception exception)
            {
                Log($"Something went wrong during getting organization: {exception.GetInnermostExceptionMessage()}", LogLevel.Error);
                // Returning null instead of rethrowing lets ScanOffice365Async build a fallback
                // organization from the credential.
                return null;
            }
        }

        private async Task<LsHttpResponse> GetGraphOrganization(IHttpClient httpClient)
        {
            var organizationResponse = await GetAsync(httpClient, $"{_endpointUrl}organization").ConfigureAwait(false);

            // Empty content is turned into an exception, which GetO365OrganizationAsync catches.
            if (string.IsNullOrEmpty(organizationResponse.Content))
            {
                throw new Office365V2Exception("No organization found. " + organizationResponse.Content);
            }

            return organizationResponse;
        }

        private static Organization GetGraphOrganizationContent(LsHttpResponse response)
        {
            var jsonResponse = JObject.Parse(response.Content);
            // Reads only the first entry of the "value" array. If that entry is missing, an empty
            // string is passed on, so the null check below reports the failure.
            var organization = JsonConvert.DeserializeObject<Organization>(jsonResponse["value"]?[0]?.ToString() ?? string.Empty);

            if (organization == null)
            {
                throw new Office365V2Exception($"No organization found. {jsonResponse}");
            }

            return organization;
        }

        /// <summary>
        /// Map Office 365 GRAPH user onto a Office 365 LSUser
        /// </summary>
        /// <param name="userGraph"></param>
        /// <returns><see cref="Office365User"/> </returns>
        [CLSCompliant(false)]
        public Office365User MapToOffice365User(UserExtendedProperties userGraph)
        {
            try
            {
                // Plans are mapped before the user object is built. A plan lacking
                // AssignedDateTime or ServicePlanId therefore aborts the mapping of this user, and
                // with it the scan.
                var assignedPlans = userGraph.AssignedPlans.Select(MapToOffice365AssignedPlan).ToList();

                // Cutoff for the refresh token timestamp. Values at or before it are stored as
                // null and so are treated as unset; for example, DateTimeOffset.MinValue becomes
                // null.
                var mimimalDate = new DateTime(2000, 1, 1);

                // Guid.Parse throws for an Id that is not a GUID. OtherMails ["a","b"] becomes "a,
                // b", and an empty or null list becomes an empty string. PasswordProfile is stored
                // as serialized JSON. Only the first business phone is kept. ManagerUpn takes a
                // user manager's UPN, or the mail of a manager that is an OrgContact. The
                // .DateTime conversions drop the offset. A null refresh timestamp compares false
                // against the cutoff and still ends up null.
                Office365User office365User = new()
                {
                    ObjectId = Guid.Parse(userGraph.Id),
                    UserPrincipalName = userGraph.UserPrincipalName,
                    DisplayName = userGraph.DisplayName,
                    Mail = userGraph.Mail,
                    AccountEnabled = userGraph.AccountEnabled,
                    AgeGroup = userGraph.AgeGroup,
                    City = userGraph.City,
                    Company = userGraph.CompanyName,
                    ConsentProvidedForMinor = userGraph.ConsentProvidedForMinor,
                    CreationType = userGraph.CreationType,
                    Department = userGraph.Department,
                    DirSyncEnabled = userGraph.OnPremisesSyncEnabled,
                    FacsimileTelephoneNumber = userGraph.FaxNumber,
                    GivenName = userGraph.GivenName,
                    ImmutableId = userGraph.OnPremisesImmutableId,
                    IsLicensed = userGraph.AssignedLicenses.Any(),
                    JobTitle = userGraph.JobTitle,
                    LastDirSyncTime = userGraph.OnPremisesLastSyncDateTime?.DateTime,
                    LegalAgeGroupClassification = userGraph.LegalAgeGroupClassification,
                    MailNickName = userGraph.MailNickname,
                    Mobile = userGraph.MobilePhone,
                    OnPremisesSecurityIdentifier = userGraph.OnPremisesSecurityIdentifier,
                    OtherMails = userGraph.OtherMails.IsNullOrEmpty() ? string.Empty : userGraph.OtherMails.Select(s => s).Aggregate((s, s1) => s + ", " + s1),
                    PasswordPolicies = userGraph.PasswordPolicies,
                    PasswordProfile = userGraph.PasswordProfile == null ? null : JsonConvert.SerializeObject(userGraph.PasswordProfile),
                    PhysicalDeliveryOfficeName = userGraph.OfficeLocation,
                    PostalCode = userGraph.PostalCode,
                    PreferredLanguage = userGraph.PreferredLanguage,
                    State = userGraph.State,
                    Street = userGraph.StreetAddress,
                    TelephoneNumber = userGraph.BusinessPhones.Any() ? userGraph.BusinessPhones.First() : null,
                    UsageLocation = userGraph.UsageLocation,
                    ManagerUpn = (userGraph.Manager as Microsoft.Graph.User)?.UserPrincipalName ?? (userGraph.Manager as Microsoft.Graph.OrgContact)?.Mail,
                    UserType = userGraph.UserType,
                    DistinguishedName = userGraph.OnPremisesDistinguishedName,
                    ResetPasswordOnNextLogon = userGraph.PasswordProfile?.ForceChangePasswordNextSignIn,
                    Name = userGraph.OnPremisesSamAccountName,
                    RefreshTokensValidFromDateTime = userGraph.RefreshTokensValidFromDateTime?.DateTime <= mimimalDate ? null : userGraph.RefreshTokensValidFromDateTime?.DateTime,
                };

                // The plans mapped at the start are appended to the user's AssignedPlans, which
                // GetO365AssignedPlans later flattens across all users.
                office365User.AssignedPlans.AddRange(assignedPlans);

                return office365User;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping user: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH domain onto a Office 365 LSDomain
        /// </summary>
        /// <param name="domainGraph"></param>
        /// <returns><see cref="Office365Domain"/> </returns>
        [CLSCompliant(false)]
        public Office365Domain MapToOffice365Domain(Microsoft.Graph.Domain domainGraph)
        {
            try
            {
                // The domain Id serves as the domain name. SupportedServices
                // ["Email","Sharepoint"] becomes "Email, Sharepoint", and an empty list becomes an
                // empty string. State is null when Graph returns no state object.
                return new Office365Domain()
                {
                    DomainName = domainGraph.Id,
                    AuthenticationType = domainGraph.AuthenticationType,
                    IsAdminManaged = domainGraph.IsAdminManaged,
                    IsDefault = domainGraph.IsDefault,
                    IsInitial = domainGraph.IsInitial,
                    IsRoot = domainGraph.IsRoot,
                    IsVerified = domainGraph.IsVerified,
                    SupportedServices = domainGraph.SupportedServices.IsNullOrEmpty() ? string.Empty : domainGraph.SupportedServices.Select(s => s).Aggregate((s, s1) => s + ", " + s1),
                    State = domainGraph.State?.Status,
                    AvailabilityStatus = domainGraph.AvailabilityStatus
                };
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping domain: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH AssignedPlan onto a Office 365 LSAssigned
        /// </summary>
        /// <param name="assignedPlanGraph"></param>
        /// <returns><see cref="Office365AssignedPlan"/> </returns>
        [CLSCompliant(false)]
        public Office365AssignedPlan MapToOffice365AssignedPlan(AssignedPlan assignedPlanGraph)
        {
            try
            {
                var assignedPlan = new Office365AssignedPlan();

                // AssignedDateTime and ServicePlanId are both required. A missing value raises
                // ArgumentException, which is logged below and rethrown through
                // MapToOffice365User.
                if (assignedPlanGraph.AssignedDateTime == null)
                {
                    throw new ArgumentException("AssignedDateTime not provided.");
                }

                // .DateTime keeps the clock time and drops the offset.
                assignedPlan.AssignedTimeStamp = assignedPlanGraph.AssignedDateTime.Value.DateTime;
                assignedPlan.CapabilityStatus = assignedPlanGraph.CapabilityStatus;
                assignedPlan.Service = assignedPlanGraph.Service;

                if (!assignedPlanGraph.ServicePlanId.HasValue)
                {
                    throw new ArgumentException("ServicePlanId not provided.");
                }

                assignedPlan.ServicePlanId = assignedPlanGraph.ServicePlanId.Value;

                return assignedPlan;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping assigned plan: " + exception.GetInnermostExceptionMessage(),
                    LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH license onto a Office 365 LSLicense
        /// </summary>
        /// <param name="licenseGraph"></param>
        /// <param name="o365Users"></param>
        /// <param name="graphUsers"></param>
        /// <returns><see cref="Office365License"/> </returns>
        [CLSCompliant(false)]
        public Office365License MapToOffice365License(SubscribedSku licenseGraph, List<Office365User> o365Users, List<UserExtendedProperties> graphUsers)
        {
            try
            {
                var license = new Office365License();

                // SkuId is required because it identifies the license and is the key
                // FindLicensedUsersForSkuId uses to find assigned users.
                if (!licenseGraph.SkuId.HasValue)
                    throw new ArgumentException("SkuId not provided.");

                license.SkuId = licenseGraph.SkuId.Value;
                license.CapabilityStatus = licenseGraph.CapabilityStatus;
                license.AppliesTo = licenseGraph.AppliesTo;
                // Missing counts default to 0 instead of failing the mapping.
                license.ConsumedUnits = licenseGraph.ConsumedUnits.GetValueOrDefault();
                license.SkuPartNumber = licenseGraph.SkuPartNumber;
                license.PrepaidUnitsEnabled = licenseGraph.PrepaidUnits.Enabled.GetValueOrDefault();
                license.PrepaidUnitsSuspended = licenseGraph.PrepaidUnits.Suspended.GetValueOrDefault();
                license.PrepaidUnitsWarning = licenseGraph.PrepaidUnits.Warning.GetValueOrDefault();
                // Each service plan must carry a ServicePlanId, otherwise
                // MapToOffice365ServicePlan throws and this license fails.
                license.ServicePlans.AddRange(licenseGraph.ServicePlans.Select(MapToOffice365ServicePlan).ToList());

                license.Users.AddRange(FindLicensedUsersForSkuId(licenseGraph, o365Users, graphUsers));
                return license;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping license: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        private static List<Office365User> FindLicensedUsersForSkuId(SubscribedSku licenseGraph, List<Office365User> o365Users, List<UserExtendedProperties> graphUsers)
        {
            var usersForLicense = new List<Office365User>();

            // Selects the Graph users whose assigned licenses include this SKU, then matches each
            // one to its mapped user by parsing the Id. For example, two of three users holding
            // the SKU gives a list of those two. This relies on o365Users having been built from
            // the same graphUsers.
            foreach (var user in graphUsers.Where(userGraph => userGraph.AssignedLicenses.Any(assignedLic => assignedLic.SkuId == licenseGraph.SkuId)))
            {
                var identifiedUser = o365Users.Find(o365User => Guid.Parse(user.Id) == o365User.ObjectId);
                // A Graph user with no mapped counterpart is skipped rather than added as null.
                if (identifiedUser != null)
                {
                    usersForLicense.Add(identifiedUser);
                }
            }

            return usersForLicense;
        }

        /// <summary>
        /// Map Office 365 GRAPH contact onto a Office 365 LSContact
        /// </summary>
        /// <param name="contactGraph"></param>
        /// <returns><see cref="Office365Contact"/> </returns>
        [CLSCompliant(false)]
        public Office365Contact MapToOffice365Contact(Contact contactGraph)
        {
            try
            {
                // Addresses are joined with ";", unlike the ", " used for users and domains. Two
                // addresses "a" and "b" give "a;b", and no addresses give an empty string.
                return new Office365Contact()
                {
                    DisplayName = contactGraph.DisplayName,
                    Mail = contactGraph.EmailAddresses.IsNullOrEmpty() ? string.Empty : contactGraph.EmailAddresses.Select(s => s.Address).Aggregate((s, s1) => s + ";" + s1)
                };
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping contact: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH group onto a Office 365 LSGroup
        /// </summary>
        /// <param name="groupGraph"></param>
        /// <returns><see cref="Office365Group"/> </returns>
        [CLSCompliant(false)]
        public Office365Group MapToOffice365Group(Group groupGraph)
        {
            try
            {
                // Matches only values whose first character is not s or S. The 200 ms timeout
                // raises RegexMatchTimeoutException, which the catch below logs and rethrows.
                Regex patternSMTP = new("^([^sS]).*", RegexOptions.None, TimeSpan.FromMilliseconds(200));

                // Addresses starting with "SMTP:" or "smtp:" are dropped and ones starting with
                // "X500:" are kept. An empty string has no first character, so it does not match
                // and is dropped too.
                List<string> filteredProxyAddresses = groupGraph.ProxyAddresses.Where(proxy => patternSMTP.IsMatch(proxy)).ToList();

                // Guid.Parse throws for a non-GUID Id. Missing enabled flags become false, and the
                // kept proxy addresses are joined with ";", or become an empty string when none
                // remain.
                Office365Group office365Group = new()
                {
                    ObjectId = Guid.Parse(groupGraph.Id),
                    DisplayName = groupGraph.DisplayName,
                    Description = groupGraph.Description,
                    MailEnabled = groupGraph.MailEnabled.GetValueOrDefault(),
                    SecurityEnabled = groupGraph.SecurityEnabled.GetValueOrDefault(),
                    Mail = groupGraph.Mail,
                    MailNickname = groupGraph.MailNickname,
                    ProxyAddresses = filteredProxyAddresses.IsNullOrEmpty() ? string.Empty : filteredProxyAddresses.Select(proxy => proxy).Aggregate((proxy, proxy1) => $"{proxy};{proxy1}"),
                };

                return office365Group;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping group: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH servicePlan onto a Office 365 ZaldeLia
        /// </summary>
        /// <param name="servicePlanInfoGraph"></param>
        /// <returns><see cref="Office365ServicePlan"/></returns>
        [CLSCompliant(false)]
        public Office365ServicePlan MapToOffice365ServicePlan(ServicePlanInfo servicePlanInfoGraph)
        {
            try
            {
                Office365ServicePlan servicePlan = new();

                // A missing ServicePlanId raises ArgumentException, so GetValueOrDefault below
                // never has to fall back to an empty GUID.
                if (!servicePlanInfoGraph.ServicePlanId.HasValue)
                    throw new ArgumentException("ServicePlanId not provided.");

                servicePlan.ServicePlanId = servicePlanInfoGraph.ServicePlanId.GetValueOrDefault();
                servicePlan.ServicePlanName = servicePlanInfoGraph.ServicePlanName;
                servicePlan.ProvisioningStatus = servicePlanInfoGraph.ProvisioningStatus;
                servicePlan.AppliesTo = servicePlanInfoGraph.AppliesTo;

                return servicePlan;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping servicePlan: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Map Office 365 GRAPH organization onto a Office 365 LSOrganization
        /// </summary>
        /// <param name="organizationGraph"></param>
        /// <returns><see cref="Office365Organization"/> </returns>
        [CLSCompliant(false)]
        public Office365Organization MapToOffice365Organization(Organization organizationGraph)
        {
            try
            {
                // TenantId is parsed from the Graph Id. The two-letter code goes to Country and
                // the full country name to CountryName. TelephoneNumber is the first business
                // phone, or null when there is none.
                var organization = new Office365Organization()
                {
                    TenantId = Guid.Parse(organizationGraph.Id),
                    Displayname = organizationGraph.DisplayName,
                    Country = organizationGraph.CountryLetterCode,
                    City = organizationGraph.City,
                    CountryName = organizationGraph.Country,
                    PostalCode = organizationGraph.PostalCode,
                    State = organizationGraph.State,
                    Street = organizationGraph.Street,
                    TelephoneNumber = organizationGraph.BusinessPhones.FirstOrDefault(),
                    CompanyLastDirSyncTime = organizationGraph.OnPremisesLastSyncDateTime?.DateTime,
                    DirSyncEnabled = organizationGraph.OnPremisesSyncEnabled
                };
                return organization;
            }
            catch (Exception exception)
            {
                Log("Something went wrong during mapping organization: " + exception.GetInnermostExceptionMessage(), LogLevel.Error);
                throw;
            }
        }
    }
}
