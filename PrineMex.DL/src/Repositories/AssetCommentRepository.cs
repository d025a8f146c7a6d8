/*
 * Reads asset comments through the base repository's entity set on a caller-supplied context,
 * either one by its id or all for an asset.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetCommentRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AssetComment>(dbContextFactory), IAssetCommentRepository
    {
        public AssetComment GetComment(int commentId, IDbContext context)
        {
            // Yields null when no comment has the id.
            return GetDbSet(context).FirstOrDefault(x => x.Id == commentId);
        }

        public IList<AssetComment> GetCommentForAssetId(int assetId, IDbContext context)
        {
            return GetDbSet(context).Where(x => x.AssetId == assetId).ToList();
        }
    }
}
