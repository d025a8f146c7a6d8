using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Base;

namespace PrineMex.DL.Repositories
{
    public sealed class ExtendedDisplayUniRepository : RepositoryBase<ExtendedDisplayUni>, IExtendedDisplayUniRepository
    {
        public ExtendedDisplayUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Find existing extended display unis database with model and manufacturer
        /// </summary>
        /// <param name="model">Device model</param>
        /// <param name="manufacturer">Device manufacturer</param>
        /// <param name="context">IDbContext to work with</param>
        /// <returns>ExtendedDisplayUni</returns>
        public ExtendedDisplayUni GetByModelAndManufacturer(string model, string manufacturer, IDbContext context)
        {
            // Both values must match exactly as the database compares them; a null argument does
            // not match null columns by this equality, and when several rows match, which one is
            // returned is not fixed.
            var extendedDisplayUni = GetDbSet(context).FirstOrDefault(x => x.Model == model && x.Manufacturer == manufacturer);
            return extendedDisplayUni;
        }

        /// <summary>
        /// Check if there is at least one extended display uni in DB
        /// </summary>
        /// <param name="context">IDbContext to work with</param>
        /// <returns>Boolean</returns>
        public bool IsExtendedDisplayDataInDb(IDbContext context)
        {
            // Fetches at most one row to test for existence, so the check does not depend on table
            // size.
            var extendedDisplayUni = GetDbSet(context).FirstOrDefault();
            return extendedDisplayUni != null;
        }

        /// <summary>
        /// Get all the extended display unis that are unlinked
        /// </summary>
        /// <param name="context">IDbContext to work with</param>
        /// <returns>List of ExtendedDisplayUni</returns>
        public List<ExtendedDisplayUni> GetAllUnlinkedExtendedDisplayUnis(IDbContext context)
        {
            // Include loads the AssetCustoms collection for every returned display; the Count
            // filter runs in the database, so only displays with no linked asset are read.
            return GetDbSet(context)
                .Include(x => x.AssetCustoms)
                .Where(x => x.AssetCustoms.Count == 0).ToList(); 
        }
    }
}
