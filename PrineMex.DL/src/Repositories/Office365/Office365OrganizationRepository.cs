/*
 * Reads and deletes Office 365 organization records through Entity Framework Core, using a generic
 * repository base. GetByTenantId finds one organization by tenant identifier and by default
 * eager-loads its child collections. RemoveAndSave deletes those children, then the organization,
 * and saves once. Because the delete path reads every child collection directly, its input should
 * come from the full load. Both methods do their work through a ContextManager built from the
 * factory and the caller's IDbContext.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;
using PrineMex.Logging;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Office365
{
    public class Office365OrganizationRepository : RepositoryBase<Office365Organization>, IOffice365OrganizationRepository
    {
        public Office365OrganizationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Filters on TenantId, not the primary key, and returns the first match.
        /// </summary>
        public Office365Organization GetByTenantId(Guid tenantId, IDbContext context, bool includeChildRelations = true)
        {
            // The manager is disposed when the block ends, after the query has run.
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var query = GetDbSet(contextManager.Context);
                // With false, only the organization row is read and its collections are left
                // unloaded. Such an entity is not fit for RemoveAndSave.
                if (includeChildRelations)
                {
                    // Licenses is included twice so that both its Users and its ServicePlans are
                    // loaded. A single ThenInclude chain reaches only one of them.
                    query = query
                        .Include(x => x.Domains)
                        .Include(x => x.Users)
                        .Include(x => x.Groups).ThenInclude(x => x.Users)
                        .Include(x => x.Mailboxes)
                        .Include(x => x.Licenses).ThenInclude(x => x.Users)
                        .Include(x => x.Licenses).ThenInclude(x => x.ServicePlans)
                        .Include(x => x.AssignedPlans)
                        .Include(x => x.Contacts)
                        .Include(x => x.ActiveSyncDevices);
                }

                // FirstOrDefault returns null when no organization has this tenant, so callers
                // must check the result.
                return query.FirstOrDefault(x => x.TenantId == tenantId);
            }
        }

        /// <summary>
        /// Marks every loaded child and the organization for deletion in the same context, then
        /// saves them together.
        /// </summary>
        public void RemoveAndSave(Office365Organization organization, IDbContext context)
        {
            // A null organization is a silent no-op: nothing is logged, deleted or saved.
            if (organization == null)
            {
                return;
            }
            Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Remove office365 organization Id: {organization.Id}, TenantId: {organization.TenantId}", LoggingType.Debug);
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Each collection's Count is read before it is used, so every collection must be
                // non-null, as GetByTenantId with includeChildRelations set to true provides.
                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Domains.Count} domains from organization Id: {organization.Id}", LoggingType.Debug);
                // Looping over an array copy keeps the loop valid if Delete changes the navigation
                // collection while it runs.
                foreach (var domain in organization.Domains.ToArray())
                {
                    contextManager.Context.Delete(domain);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Licenses.Count} licenses from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var license in organization.Licenses.ToArray())
                {
                    Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {license.ServicePlans.Count} serviceplans from organization Id: {organization.Id}, License Id: {license.Id}", LoggingType.Debug);
                    // A license's service plans are deleted before the license itself.
                    foreach (var servicePlan in license.ServicePlans.ToArray())
                    {
                        contextManager.Context.Delete(servicePlan);
                    }

                    contextManager.Context.Delete(license);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Mailboxes.Count} mailboxes from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var mailbox in organization.Mailboxes.ToArray())
                {
                    contextManager.Context.Delete(mailbox);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Groups.Count} groups from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var group in organization.Groups.ToArray())
                {
                    contextManager.Context.Delete(group);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Users.Count} users from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var user in organization.Users.ToArray())
                {
                    contextManager.Context.Delete(user);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.AssignedPlans.Count} assignedplans from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var assingedplan in organization.AssignedPlans.ToArray())
                {
                    contextManager.Context.Delete(assingedplan);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.Contacts.Count} contacts from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var contact in organization.Contacts.ToArray())
                {
                    contextManager.Context.Delete(contact);
                }

                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Removing {organization.ActiveSyncDevices.Count} ActiveSyncDevices from organization Id: {organization.Id}", LoggingType.Debug);
                foreach (var activesyncdevice in organization.ActiveSyncDevices.ToArray())
                {
                    contextManager.Context.Delete(activesyncdevice);
                }

                // The organization is deleted only after all of its children have been marked.
                contextManager.Context.Delete(organization);
                // A single SaveChanges sends every marked deletion at once. If it fails, the
                // exception propagates and the final log line is skipped.
                contextManager.Context.SaveChanges();
                Logger.LogSection(LogSection.Office365, LogLevel.Trace, $"Saved remove office365 organization Id: {organization.Id}", LoggingType.Debug);
            }
        }
    }
}
