/*
 * Extends the shared repository base for FeatureUni with a query for unused records and a removal
 * keyed on a number of days.
 */
using PrineMex.Domain.Features;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Features;

public interface IFeatureUniRepository : IRepositoryBase<FeatureUni>
{
    IEnumerable<FeatureUni> GetAllUnusedFeatureUnis(IDbContext dbContext);

    void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
}
