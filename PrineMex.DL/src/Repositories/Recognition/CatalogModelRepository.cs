/*
 * Finds model ids that device or asset recognitions reference but the model catalog lacks, and
 * catalog models last updated online before a given time, each via ManageContext with the caller's
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition {
    public class CatalogModelRepository : RepositoryBase<CatalogModel>, ICatalogModelRepository {
        public CatalogModelRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<long> GetNewModelIds(IDbContext context) {
            return this.ManageContext(context, c => {
                // Model ids are already long, so no cast; only positive, non-null recognition ids
                // join the deduplicating union.
                var allRelevantModelIds = c.Set<CatalogModel>().Select(s => s.Id).Union(c.Set<DeviceRecognition>()
                    .Where(s => s.ModelId != null && s.ModelId > 0).Select(s => s.ModelId.Value).Union(
                        c.Set<AssetRecognition>().Where(s => s.ModelId != null && s.ModelId > 0)
                            .Select(s => s.ModelId.Value)));
                // With catalog {3}, devices {3,8}, the result is {8}.
                return allRelevantModelIds.Where(i => !c.Set<CatalogModel>().Select(s => s.Id).Contains(i)).ToList();
            });
        }

        public List<long> GetOldModelIds(DateTime referenceDateTime, IDbContext context) {
            // Rows updated exactly at referenceDateTime are excluded.
            return this.ManageContext(context,
                c => c.Set<CatalogModel>().AsNoTracking().Where(s => s.LastOnlineUpdateTimeUtc < referenceDateTime)
                    .Select(s => s.Id).ToList());
        }
    }
}
