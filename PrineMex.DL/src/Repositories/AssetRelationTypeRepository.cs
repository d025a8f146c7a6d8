/*
 * Finds the largest Id among the asset relation types stored through a caller-supplied context,
 * and returns zero when there are none.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class AssetRelationTypeRepository : RepositoryBase<AssetRelationType>, IAssetRelationTypeRepository
    {
        public AssetRelationTypeRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        { }

        public int GetMaxId(IDbContext context)
        {
            var dbSet = GetDbSet(context);
            var pExpression = Expression.Parameter(typeof(AssetRelationType), "p");
            // This sorts by Id, highest first, using a lambda built from the Id getter. If the
            // stored Ids are 3, 7 and 5, the first row has Id 7. An empty set gives null, so the
            // method returns 0.
            return dbSet.OrderByDescending(Expression.Lambda<Func<AssetRelationType, int>>(Expression.Property(pExpression, typeof(AssetRelationType).GetMethod("get_Id")), pExpression)).FirstOrDefault()?.Id ?? 0;
        }
    }
}
