/*
 * Repository for AssetServiceUni that adds no members; all its data access comes from
 * RepositoryBase, built from the supplied context factory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories
{
    public class AssetServiceUniRepository : RepositoryBase<AssetServiceUni>
    {
        public AssetServiceUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
