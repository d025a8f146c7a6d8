/*
 * Scans Office 365 tenants and writes the results to the database. Credentials are grouped by
 * tenant, scanned through the scanning manager, then saved in three steps: scan errors first, then
 * each organization, then the scanning target's status. Each organization is replaced rather than
 * merged: the row with the same tenant id is deleted and a new one is inserted with its child
 * rows. Group memberships, license users and assigned plans need database user ids, so they are
 * written only after users are inserted and their ids are read back into an ObjectId-to-id map.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.Office365;
using PrineMex.IDL;
using PrineMex.IDL.Office365;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Office365
{
	/// <summary>
	/// Coordinates scanning and persistence; all collaborators are injected and held for the
	/// instance's lifetime.
	/// </summary>
	public class Office365V2Manager : IOffice365V2Manager
	{
		readonly IOffice365V2ScanningManager _office365V2ScanningManager;
		readonly IOffice365OrganizationRepository _office365OrganizationRepository;
		readonly IOffice365V2ScanningTargetRepository _office365V2ScanningTargetRepository;
		readonly IOffice365ActiveSyncDeviceRepository _office365ActiveSyncDeviceRepository;
		readonly IOffice365AssignedPlanRepository _office365AssignedPlanRepository;
		readonly IOffice365ContactRepository _office365ContactRepository;
		readonly IOffice365DomainRepository _office365DomainRepository;
		readonly IOffice365GroupRepository _office365GroupRepository;
		readonly IOffice365LicenseRepository _office365LicenseRepository;
		readonly IOffice365MailboxRepository _office365MailboxRepository;
		readonly IOffice365UserRepository _office365UserRepository;
		readonly IOffice365ServicePlanRepository _office365ServicePlanRepository;
		readonly IScanConfig _scanConfig;
		readonly IDbContextFactory _dbContextFactory;
		readonly IDateTimeService _dateTimeService;
		readonly IErrorRepository _errorRepository;

		/// <summary>
		/// Each of the sixteen dependencies is checked, and a null one throws ArgumentNullException
		/// naming that parameter.
		/// </summary>
		public Office365V2Manager(
			IOffice365V2ScanningManager office365V2ScanningManager, 
			IErrorRepository errorRepository,
			IOffice365OrganizationRepository office365OrganizationRepository,
			IOffice365V2ScanningTargetRepository office365V2ScanningTargetRepository,
			IScanConfig scanConfig, 
			IDbContextFactory dbContextFactory,
			IDateTimeService dateTimeService,
			IOffice365ActiveSyncDeviceRepository office365ActiveSyncDeviceRepository,
			IOffice365AssignedPlanRepository office365AssignedPlanRepository,
			IOffice365ContactRepository office365ContactRepository,
			IOffice365DomainRepository office365DomainRepository,
			IOffice365GroupRepository office365GroupRepository,
			IOffice365LicenseRepository office365LicenseRepository,
			IOffice365MailboxRepository office365MailboxRepository,
			IOffice365UserRepository office365UserRepository,
			IOffice365ServicePlanRepository office365ServicePlanRepository)
		{
			_office365V2ScanningManager = office365V2ScanningManager ?? throw new ArgumentNullException(nameof(office365V2ScanningManager));
			_office365OrganizationRepository = office365OrganizationRepository ?? throw new ArgumentNullException(nameof(office365OrganizationRepository));
			_office365V2ScanningTargetRepository = office365V2ScanningTargetRepository ?? throw new ArgumentNullException(nameof(office365V2ScanningTargetRepository));
			_scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
			_dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
			_dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
			_errorRepository = errorRepository ?? throw new ArgumentNullException(nameof(errorRepository));
			_office365ActiveSyncDeviceRepository =
				office365ActiveSyncDeviceRepository ??
				throw new ArgumentNullException(nameof(office365ActiveSyncDeviceRepository));
			_office365AssignedPlanRepository =
				office365AssignedPlanRepository ?? throw new ArgumentNullException(nameof(office365AssignedPlanRepository));
			_office365ContactRepository =
				office365ContactRepository ?? throw new ArgumentNullException(nameof(office365ContactRepository));
			_office365DomainRepository =
				office365DomainRepository ?? throw new ArgumentNullException(nameof(office365DomainRepository));
			_office365GroupRepository =
				office365GroupRepository ?? throw new ArgumentNullException(nameof(office365GroupRepository));
			_office365UserRepository =
				office365UserRepository ?? throw new ArgumentNullException(nameof(office365UserRepository));
			_office365ServicePlanRepository =
				office365ServicePlanRepository ?? throw new ArgumentNullException(nameof(office365ServicePlanRepository));
			_office365LicenseRepository =
				office365LicenseRepository ?? throw new ArgumentNullException(nameof(office365LicenseRepository));
			_office365MailboxRepository =
				office365MailboxRepository ?? throw new ArgumentNullException(nameof(office365MailboxRepository));
		}

		/// <summary>
		/// Entry point for a full scan and save against one target. For example, credentials with
		/// tenant ids A, A, B become [[A, A], [B]], and the log reports two organizations. Saving
		/// runs even when the scan result reports errors, so those errors are stored too.
		/// </summary>
		public void ProcessOffice365(
			List<SystemCredential> credentials, 
			Office365V2ScanningTarget target)
		{
			Logger.LogSection(LogSection.Office365, LogLevel.Info, "Getting office365 credentials and scan...");
			var credentialsGroupedByTenantId = 
				credentials
					.GroupBy(c => c.TenantId)
					.Select(c => c.ToList())
					.ToList();
			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Processing {credentialsGroupedByTenantId.Count} organizations scans.");
			Office365ScanResult scanResult = ScanTenants(credentialsGroupedByTenantId, target);
			Save(scanResult, target.Id);
		}

		/// <summary>
		/// Builds fresh scanning properties on every call and always passes the Office365
		/// environment name. It is public and returns the result without saving, so callers can
		/// scan without persisting.
		/// </summary>
		public Office365ScanResult ScanTenants(List<List<SystemCredential>> credentialsGroupedByTenantId,
			Office365V2ScanningTarget target)
		{
			Office365V2ScanningProperties scanningProperties = GetScanningProperties();
			Office365ScanResult scanResult = _office365V2ScanningManager
				.ScanTenants(credentialsGroupedByTenantId, target, scanningProperties, ExchangeEnvironmentName.Office365);
			return scanResult;
		}

		/// <summary>
		/// Server name and the 64-bit flag both come from scan configuration for the server this
		/// code runs on.
		/// </summary>
		Office365V2ScanningProperties GetScanningProperties()
		{
			return new Office365V2ScanningProperties
			{
				ServerName = _scanConfig.ThisServer,
				Is64BitServer = _scanConfig.TsysAsServersCache.ThisServer.Is64BitServer
			};
		}

		/// <summary>
		/// Errors are stored in their own context before any organization work. The target update
		/// runs last. Organization-level exceptions are caught and logged inside SaveOrganization,
		/// so the target is updated even when some organizations failed.
		/// </summary>
		public void Save(Office365ScanResult scanResult, int targetId)
		{
			SaveScanningErrors(scanResult);
			SaveOrganization(scanResult);
			SaveOrganization(scanResult, targetId);
		}

		void SaveScanningErrors(Office365ScanResult scanResult)
		{
			using (IDbContext dbContext = _dbContextFactory.Create())
				_errorRepository.AddOrUpdateAndSave(scanResult.Errors, dbContext);
		}
 		
		/// <summary>
		/// Default for database commands in the save path (900 seconds, fifteen minutes) when the
		/// app setting is absent or blank.
		/// </summary>
		const int CommandTimeoutInSeconds = 900;

		/// <summary>
		/// Each organization is saved independently with its own context, so one failure does not
		/// stop the rest.
		/// </summary>
		void SaveOrganization(Office365ScanResult scanResult)
		{
			scanResult.Organizations.ForEach(SaveOrganization);
		}

		/// <summary>
		/// Deletes any stored organization with the same tenant id and commits that deletion before
		/// inserting the new data. Any exception here or in the nested save is logged and
		/// swallowed. When that happens, the organization may already be deleted without its
		/// replacement being fully written.
		/// </summary>
		void SaveOrganization(Office365Organization organization)
		{
			try
			{
				using (IDbContext dbContext = _dbContextFactory.Create())
				{
					Logger.LogSection(LogSection.Office365, LogLevel.Info, "Removing existing company from database...");
					Office365Organization existingOrganization = _office365OrganizationRepository.GetByTenantId(organization.TenantId, dbContext);

					// Read once and used both for the delete's SaveChanges and, below, as the
					// context-wide timeout for the inserts that follow.
					var commandTimeout = GetCommandTimeoutFromAppConfig();

					if (existingOrganization != null)
					{
						dbContext.Delete(existingOrganization);
						dbContext.SaveChanges(commandTimeout);
					}

					// Applied after the delete so that every later bulk insert on this context
					// uses the configured timeout.
					dbContext.SetCommandTimeout(commandTimeout);

					SaveOrganization(organization, dbContext);
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.Office365, LogLevel.Error, e, "Error while saving organization: " + e.GetInnermostExceptionMessage(string.Empty) + " - " + e.StackTrace);
			}
		}

		/// <summary>
		/// A value such as "1800" yields 1800, and a missing or whitespace-only value yields 900. A
		/// non-numeric value makes int.Parse throw, and the callers' catch blocks log that.
		/// </summary>
		int GetCommandTimeoutFromAppConfig()
		{
			string application = ConfigurationManager.AppSettings["Office365V2Manager_SaveToDb_CommandTimeout"];
			if (!string.IsNullOrWhiteSpace(application))
			{
				return int.Parse(application);
			}

			return CommandTimeoutInSeconds;
		}
		
		/// <summary>
		/// The new entity copies only the scalar organization fields and none of the child
		/// collections; the children are inserted separately below once the new id is known. If
		/// AddAndSave returns null or an id below 1, the method logs and returns, and no child rows
		/// are written.
		/// </summary>
		void SaveOrganization(Office365Organization organization, IDbContext dbContext)
		{
			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving company with tenant id {organization.TenantId} to database.");
			Office365Organization newOrganizationToSave = new Office365Organization
			{
				TenantId = organization.TenantId,
				Displayname = organization.Displayname,
				Country = organization.Country,
				City = organization.City,
				CountryName = organization.CountryName,
				PostalCode = organization.PostalCode,
				State = organization.State,
				Street = organization.Street,
				TelephoneNumber = organization.TelephoneNumber,
				CompanyLastDirSyncTime = organization.CompanyLastDirSyncTime,
				DirSyncEnabled = organization.DirSyncEnabled,
			};
			
			Office365Organization newOrganization = _office365OrganizationRepository.AddAndSave(newOrganizationToSave, dbContext);

			if (newOrganization == null || newOrganization.Id < 1)
			{
				Logger.LogSection(LogSection.Office365, LogLevel.Error, "Could not add company to database.");
				return;
			}
			// Stamps the new organization id on every child collection before any of them is bulk
			// inserted.
			organization.Domains.ForEach(domain => domain.OrganizationId = newOrganization.Id);
			organization.Users.ForEach(user => user.OrganizationId = newOrganization.Id);
			organization.Groups.ForEach(group => group.OrganizationId = newOrganization.Id);
			organization.Mailboxes.ForEach(mailbox => mailbox.OrganizationId = newOrganization.Id);
			organization.Licenses.ForEach(license => license.OrganizationId = newOrganization.Id);
			organization.AssignedPlans.ForEach(assignedplan => assignedplan.OrganizationId = newOrganization.Id);
			organization.Contacts.ForEach(assignedplan => assignedplan.OrganizationId = newOrganization.Id);
			organization.ActiveSyncDevices.ForEach(assignedplan => assignedplan.OrganizationId = newOrganization.Id);

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Domains.Count} domains for tenant {organization.TenantId}.");
			// Domains, users, groups, mailboxes, licenses, contacts and devices are all inserted
			// in chunks of 100 rows per bulk call.
			foreach (IEnumerable<Office365Domain> chunk in Utils.Chunk(organization.Domains, 100))
			{
				_office365DomainRepository.BulkInsertAndSave(chunk, dbContext);
			}

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Users.Count} users for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365User> chunk in Utils.Chunk(organization.Users, 100))
			{
				_office365UserRepository.BulkInsertAndSave(chunk, dbContext);
			}

			// Must follow the user inserts, because the map is read back from the database for
			// this organization. It supplies the user ids for group memberships, license users and
			// assigned plans.
			Dictionary<Guid, int> usersIdsByObjectId = _office365UserRepository.GetObjectIdToUserIdDictionary(newOrganization.Id, dbContext);

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Groups.Count} groups for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365Group> chunk in Utils.Chunk(organization.Groups, 100))
			{
				_office365GroupRepository.BulkInsertAndSave(chunk, dbContext);
			}

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving group memberships for tenant {organization.TenantId}.");
			// Runs after the group inserts, since group ids are looked up by ObjectId from the
			// saved rows. Failures inside are logged there and do not stop the mailbox and later
			// saves.
			SaveMemberships(organization.Groups, usersIdsByObjectId, dbContext);

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Mailboxes.Count} mailboxes for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365Mailbox> chunk in Utils.Chunk(organization.Mailboxes, 100))
			{
				_office365MailboxRepository.BulkInsertAndSave(chunk, dbContext);
			}

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Licenses.Count} licenses for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365License> chunk in Utils.Chunk(organization.Licenses, 100))
			{
				_office365LicenseRepository.BulkInsertAndSave(chunk, dbContext);
			}
			// Runs after the license inserts, because license ids are found by querying saved rows
			// by organization id and SkuId.
			SaveServicePlans(organization.Licenses, newOrganization.Id, usersIdsByObjectId, dbContext);

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.AssignedPlans.Count} assigned plans for tenant {organization.TenantId}.");
			// Assigned plans are written per user, and only for users that have any. If a user's
			// ObjectId is not in the map, the indexer throws KeyNotFoundException.
			// SaveOrganization's catch then ends the save for this organization, so contacts and
			// devices are not written.
			foreach (Office365User user in organization.Users.Where(user => user.AssignedPlans.Count > 0))
			{
				int newUserId = usersIdsByObjectId[user.ObjectId];
				user.AssignedPlans.ForEach(assignedPlan => assignedPlan.UserId = newUserId);

				foreach (IEnumerable<Office365AssignedPlan> assignedPlanChunk in Utils.Chunk(user.AssignedPlans, 100))
				{
					_office365AssignedPlanRepository.BulkInsertAndSave(assignedPlanChunk, dbContext);
				}
			}

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.Contacts.Count} contacts for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365Contact> chunk in Utils.Chunk(organization.Contacts, 100))
			{
				_office365ContactRepository.BulkInsertAndSave(chunk, dbContext);
			}

			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saving {organization.ActiveSyncDevices.Count} active sync devices for tenant {organization.TenantId}.");
			foreach (IEnumerable<Office365ActiveSyncDevice> chunk in Utils.Chunk(organization.ActiveSyncDevices, 100))
			{
				_office365ActiveSyncDeviceRepository.BulkInsertAndSave(chunk, dbContext);
			}
			Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Saves for company with tenant id {organization.TenantId} done.");
		}
		/// <summary>
		/// For each license with a non-empty ServicePlans list, finds the stored license id,
		/// inserts its plans, then links its users. An exception is logged and swallowed, which
		/// also skips every license not yet processed.
		/// </summary>
		void SaveServicePlans(List<Office365License> licenses, int organizationId, Dictionary<Guid, int> officeUserIdsByObjectId, IDbContext dbContext)
		{
			try
			{
				int commandTimeoutInSeconds = GetCommandTimeoutFromAppConfig();

				foreach (Office365License license in licenses.Where(l => l.ServicePlans != null && l.ServicePlans.Count > 0))
				{
					// Untracked query; FirstOrDefault()?.Id gives null when no stored license
					// matches, which leads to the warning and skip below.
					Nullable<int> licenseId = _office365LicenseRepository.FindByAsNoTracking(l => l.OrganizationId == organizationId && l.SkuId == license.SkuId, dbContext).FirstOrDefault()?.Id;

					if (!licenseId.HasValue)
					{
						Logger.LogSection(LogSection.Office365, LogLevel.Warning, $"NOT SAVING SERVICE PLANS Couldn't get valid licenceId for skuId: {license.SkuId}, organizationId: {organizationId}");
						continue;
					}

					InsertServicePlansIntoLicenses(dbContext, licenseId, license);

					SaveAssignedDevices(license, licenseId, commandTimeoutInSeconds, officeUserIdsByObjectId);
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.Office365, LogLevel.Error, e, "ERROR saving service plans:" + e.GetInnermostExceptionMessage(string.Empty) + " - " + e.StackTrace);
			}
		}

		/// <summary>
		/// Writes rows to Office365LicenseUser, one per license user whose ObjectId is in the user
		/// map; unmapped ObjectIds are silently left out. Object ids are processed 250 at a time,
		/// with one multi-row INSERT per chunk executed through DB.Instance, not through the passed
		/// context. For example, license 7 with mapped users 12 and 15 produces "VALUES (7, 12),(7,
		/// 15)". A return of -1 throws, and SaveServicePlans logs it.
		/// </summary>
		void SaveAssignedDevices(Office365License license, int? licenseId, int commandTimeoutInSeconds,
			Dictionary<Guid, int> officeUserIdsByObjectId)
		{
			List<Guid> assignedObjectIdsToLicense = license.Users.Select(l => l.ObjectId).ToList();

			Logger.LogSection(LogSection.Office365, LogLevel.Info,
				$"Updating assigned devices for license with id {licenseId}. Going to update {assignedObjectIdsToLicense.Count} users.");

			foreach (IEnumerable<Guid> assignedObjectIdsToLicenseChunk in Utils.Chunk(assignedObjectIdsToLicense, 250))
			{
				if (!assignedObjectIdsToLicenseChunk.Any())
				{
					continue;
				}

				var objectIds = assignedObjectIdsToLicenseChunk;
				// Lazy query: it is evaluated again by Any and by the foreach, and each evaluation
				// scans the whole map, checking membership against the chunk.
				IEnumerable<int> assignedOfficeIdsToLicenseChunk = officeUserIdsByObjectId
					.Where(userIdByObject => objectIds.Contains(userIdByObject.Key))
					.Select(userIdByObject => userIdByObject.Value);

				if (!assignedOfficeIdsToLicenseChunk.Any())
				{
					continue;
				}

				var sqlBuilder = new System.Text.StringBuilder("INSERT INTO [dbo].[Office365LicenseUser] (LicenseId, UserId) VALUES ");
				foreach (int i in assignedOfficeIdsToLicenseChunk)
				{
					sqlBuilder.Append($"({licenseId}, {i}),");
				}

				// Drops the comma left after the last value tuple.
				string sql = sqlBuilder.ToString().TrimEnd(',');
				int updated = DB.Instance.ExecuteNonQuery(sql, commandTimeoutInSeconds);
				if (updated == -1) throw new InvalidOperationException($"Could not import assigned users to license with skuId: {license.SkuId}");
			}
		}

		/// <summary>
		/// Sets LicenseId on every plan, then bulk inserts them in chunks of 250. The caller only
		/// reaches this with a licenseId that has a value, so .Value does not throw here.
		/// </summary>
		void InsertServicePlansIntoLicenses(IDbContext dbContext, int? licenseId, Office365License license)
		{
			Logger.LogSection(LogSection.Office365, LogLevel.Info,
				$"Saving service plans for license with id {licenseId}. Going to save {license.ServicePlans.Count} service plans.");

			license.ServicePlans.ForEach(plan => plan.LicenseId = licenseId.Value);

			foreach (IEnumerable<Office365ServicePlan> chunk in Utils.Chunk(license.ServicePlans, 250))
			{
				if (!chunk.Any())
				{
					continue;
				}

				_office365ServicePlanRepository.BulkInsertAndSave(chunk, dbContext);
			}
		}

		/// <summary>
		/// For each group with at least one user, looks up its stored id by ObjectId and writes
		/// memberships in chunks of 250 object ids. Any exception is logged, and the groups not yet
		/// processed are skipped.
		/// </summary>
		void SaveMemberships(List<Office365Group> groups, Dictionary<Guid, int> officeUserIdsByObjectId, IDbContext dbContext)
		{
			try
			{
				int commandTimeoutInSeconds = GetCommandTimeoutFromAppConfig();

				foreach (Office365Group group in groups.Where(group => group.Users.Count > 0))
				{
					int groupId = _office365GroupRepository.GetGroupIdByObjectId(group.ObjectId, dbContext);
					List<Guid> memberObjectIds = group.Users.Select(user => user.ObjectId).ToList();

					Logger.LogSection(LogSection.Office365, LogLevel.Info, $"Updating memberships for group with id {groupId}. Going to update {memberObjectIds.Count} users.");
					foreach (IEnumerable<Guid> memberObjectIdsChunk in Utils.Chunk(memberObjectIds, 250))
					{
						SaveMembershipsForMembers(officeUserIdsByObjectId, memberObjectIdsChunk, groupId, commandTimeoutInSeconds, group);
					}
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.Office365, LogLevel.Error, e, "Error while bulk inserting group memberships: " + e.GetInnermostExceptionMessage(string.Empty) + " - " + e.StackTrace);
			}
		}

		/// <summary>
		/// Inserts Office365GroupMember rows for the chunk's members found in the user map; members
		/// that are not found are left out. For example, group 3 with mapped users 10 and 11
		/// produces "VALUES (3, 10),(3, 11)". An empty chunk or no mapped members means no
		/// statement is run. A return of -1 throws with the group's display name.
		/// </summary>
		static void SaveMembershipsForMembers(
			Dictionary<Guid, int> officeUserIdsByObjectId,
			IEnumerable<Guid> memberObjectIdsChunk, int groupId,
			int commandTimeoutInSeconds, Office365Group group)
		{

			if (!memberObjectIdsChunk.Any())
			{
				return;
			}
			var objectIds = memberObjectIdsChunk;

			IEnumerable<int> membersIdsChunk = officeUserIdsByObjectId
				.Where(user => objectIds.Contains(user.Key))
				.Select(user => user.Value);

			if (!membersIdsChunk.Any())
			{
				return;
			}

			var sqlBuilder = new System.Text.StringBuilder("INSERT INTO [dbo].[Office365GroupMember] (GroupId, UserId) VALUES ");
			foreach (int userId in membersIdsChunk)
			{
				sqlBuilder.Append($"({groupId}, {userId}),");
			}

			string sql = sqlBuilder.ToString().TrimEnd(',');
			int updated = DB.Instance.ExecuteNonQuery(sql, commandTimeoutInSeconds);
			if (updated == -1) throw new InvalidOperationException($"Could not import memberships for group: {group.DisplayName}");
		}

		/// <summary>
		/// Updates the scanning target's status after the save. Duplicate error texts are removed
		/// before joining with newlines, so ["x", "y", "x"] becomes "x" and "y" on two lines.
		/// LastScanned uses the database's time, and ScanNow is cleared. If no target has this id,
		/// nothing changes. Exceptions here are not caught and reach the caller of Save.
		/// </summary>
		void SaveOrganization(Office365ScanResult scanResult, int targetId)
		{
			using (IDbContext dbContext = _dbContextFactory.Create())
			{
				Office365V2ScanningTarget target = _office365V2ScanningTargetRepository.GetByTargetId(targetId, dbContext);
				if (target != null)
				{
					target.ErrorText = string.Join(Environment.NewLine, scanResult.ScanningTargetErrors.Distinct());
					target.LastScanned = _dateTimeService.GetDatabaseDateTime();
					target.ScanNow = false;
					_office365V2ScanningTargetRepository.UpdateAndSave(target, dbContext);
				}
			}
		}
	}
}
