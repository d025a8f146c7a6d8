/*
 * Finds brand ids that recognitions reference but the catalog lacks, and catalog brands last
 * updated online before a given time; both queries run through ManageContext with the caller's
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
    public class CatalogBrandRepository : RepositoryBase<CatalogBrand>, ICatalogBrandRepository {
        public CatalogBrandRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }

        public List<long> GetNewBrandIds(IDbContext context) {
            return this.ManageContext(context, c => {
                // Union drops duplicates: catalog {1,2}, devices {2,5}, assets {5,7} give
                // {1,2,5,7}; null and non-positive recognition ids are skipped.
                var allRelevantBrandIds = c.Set<CatalogBrand>().Select(s => (long)s.Id).Union(c.Set<DeviceRecognition>()
                    .Where(s => s.BrandId != null && s.BrandId > 0).Select(s => s.BrandId.Value).Union(
                        c.Set<AssetRecognition>().Where(s => s.BrandId != null && s.BrandId > 0)
                            .Select(s => s.BrandId.Value)));
                // Removing ids still in the catalog leaves {5,7}.
                return allRelevantBrandIds.Where(i => !c.Set<CatalogBrand>().Select(s => (long)s.Id).Contains(i)).ToList();
            });
        }

        public List<long> GetOldBrandIds(DateTime referenceDateTime, IDbContext context) {
            // Strict comparison: a brand updated exactly at referenceDateTime is not old.
            return this.ManageContext(context,
                c => c.Set<CatalogBrand>().AsNoTracking().Where(s => s.LastOnlineUpdateTimeUtc < referenceDateTime)
                    .Select(s => (long)s.Id).ToList());
        }
    }
}
