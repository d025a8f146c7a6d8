/*
 * Queries and removes scan error rows for assets, mostly through Entity Framework on a
 * caller-supplied context and partly through raw SQL on the D_ERR_ScanErrors table. The two
 * removal methods load matching rows, mark each for deletion and commit them in one SaveChanges,
 * returning early without saving when nothing matches. The count by server name and the update by
 * asset id go through the IDB abstraction instead of the context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetErrorRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AssetError>(dbContextFactory), IAssetErrorRepository
    {
        public IList<AssetError> GetErrorsByAssetId(int assetId, IDbContext context)
        {
            return FindBy(a => a.AssetId == assetId, context);
        }

        public IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            return FindBy(a => a.AssetId == assetId && a.Errortype == type, context);
        }

        public void RemoveCredentialAndConnectionAndVmwareErrors(int assetId, IDbContext context)
        {
            using ContextManager contextManager = new ContextManager(DbContextFactory, context, null);
            // All errors for the asset are loaded first; the three-type filter below runs in
            // memory on this list.
            List<AssetError> source = GetDbSet(contextManager.Context).Where(a => a.AssetId == assetId).ToList();
            if (!source.Any()) return;

            List<AssetError> list = source.Where(a => a.Errortype == AssetErrorType.Vmware
               || a.Errortype == AssetErrorType.Connection
               || a.Errortype == AssetErrorType.Credential).ToList();
            if (!list.Any()) return;

            foreach (AssetError item in list)
            {
                contextManager.Context.Delete(item);
            }
            // One SaveChanges commits every deletion together after the loop.
            contextManager.Context.SaveChanges();
        }

        public int GetTotalErrorsByServerName(string serverName, IDB database, IDbContext context)
        {
            // COUNT(*) comes back as a boxed int, so the cast unboxes it; rows are matched on
            // ServerName only.
            return (int)database.ExecuteScalar("SELECT COUNT(*) FROM [dbo].[D_ERR_ScanErrors] WHERE [ServerName] =@ServerName", new[]
            {
                DB.Instance.NewDBParameter("@ServerName", serverName)
            });
        }

        public void RemoveErrorByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            using ContextManager contextManager = new ContextManager(DbContextFactory, context, null);
            List<AssetError> list = GetDbSet(contextManager.Context).Where(a => a.AssetId == assetId && a.Errortype == type).ToList();
            if (!list.Any()) return;

            foreach (AssetError item in list)
            {
                contextManager.Context.Delete(item);
            }
            contextManager.Context.SaveChanges();
        }

        public void DeleteOldScanErrors(int assetId, IDB db, IDbConnection sqlCon)
        {
            // Runs on the given connection, outside any EF context, changing only rows for the
            // asset whose Errortype matches the @Error value.
            db.ExecuteNonQuery(sqlCon, "UPDATE D_ERR_ScanErrors SET Intype = @Intype WHERE AssetId= @AssetId AND Errortype =@Error", new[]
            {
                db.NewDBParameter("@AssetId", assetId),
                db.NewDBParameter("@Error", 36)
            });
        }
    }
}
