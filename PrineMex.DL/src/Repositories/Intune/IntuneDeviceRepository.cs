/*
 * Reads Intune device records with their applications or action results, and bulk-inserts
 * device-to-application link rows. Each method wraps the supplied context in a ContextManager that
 * is disposed when the method returns. The link insert skips EF change tracking and sends raw SQL
 * over the context's connection in batches.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Intune;
using PrineMex.IDL.Intune;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Intune
{
    public class IntuneDeviceRepository : RepositoryBase<IntuneDevice>, IIntuneDeviceRepository
    {
        public IntuneDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IntuneDevice? FindByAssetId(int id, IDbContext context)
        {
            return FirstOrDefault(x => x.AssetId == id, context);
        }

        public int? GetAssetIdByAzureAdDeviceId(Guid azureAdDeviceId, IDbContext? context, bool disableTracking = false)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            // With disableTracking the device is loaded untracked, so edits to it are not saved by
            // the context. Both branches match by comparing the GUIDs' string forms.
            var device =  disableTracking
                ? GetDbSet(contextManager.Context).AsNoTracking()
                    .FirstOrDefault(x => x.AzureADDeviceId.ToString() == azureAdDeviceId.ToString())
                : GetDbSet(contextManager.Context).FirstOrDefault(x => x.AzureADDeviceId.ToString() == azureAdDeviceId.ToString());

            // Null when no device has that Azure AD device ID.
            return device?.AssetId;
        }

        public List<IntuneApplication> GetApplications(int intuneDeviceId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            var dbSet = GetDbSet(contextManager.Context);
            // Loads the device and its applications in one untracked SQL query, so the returned
            // list is detached from the context.
            var device = dbSet.AsNoTracking()
                .AsSingleQuery()
                .Include(x => x.IntuneApplications)
                .FirstOrDefault(x => x.Id == intuneDeviceId);
            // A missing device yields an empty list rather than null.
            return device?.IntuneApplications ?? [];
        }

        public List<DeviceActionResult> GetActionResults(int intuneDeviceId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            var dbSet = GetDbSet(contextManager.Context);
            var device = dbSet.AsNoTracking()
                .AsSingleQuery()
                .Include(x => x.DeviceActionResults)
                .FirstOrDefault(x => x.Id == intuneDeviceId);
            return device?.DeviceActionResults ?? [];
        }

        public void AddOrUpdateIntuneDeviceApplicationMappings(List<Tuple<int, int>> intuneDeviceApplicationMappingsToCreate, IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);

            var connection = (contextManager.Context as Microsoft.EntityFrameworkCore.DbContext)?.Database?.GetDbConnection();

            // Batches of at most 1000 pairs, one statement each: 2500 pairs run as 1000, 1000 and
            // 500, and an empty list runs nothing.
            foreach (var intuneDeviceApplicationMappingToCreate in intuneDeviceApplicationMappingsToCreate.Chunk(1000))
            {
                // Build the values part of the query dynamically
                string values = intuneDeviceApplicationMappingToCreate
                    .Select(x => $"({x.Item1},{x.Item2})")
                    .Aggregate((current, next) => $"{current}, {next}");

                // Build the INSERT statement
                string query = "INSERT INTO dbo.IntuneDevice_IntuneApplication (IntuneDeviceId, IntuneApplicationId) SELECT ids.IntuneDeviceId, ids.IntuneApplicationId FROM (VALUES " +
                    $"{values}" +
                    ") AS ids (IntuneDeviceId, IntuneApplicationId) EXCEPT SELECT IntuneDeviceId, IntuneApplicationId FROM dbo.IntuneDevice_IntuneApplication;";

                DB.Instance.ExecuteNonQuery(connection, query);
            }
        }
    }
}
