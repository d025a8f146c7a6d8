using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
	/// <summary>
	/// Interface for asset comments
	/// </summary>
	public interface IAssetCommentRepository : IRepositoryBase<AssetComment>
	{
        /// <summary>
        /// Gets the comment by the comment id
        /// </summary>
        /// <param name="commentId">The comment id</param>
        /// <param name="context">The context</param>
        /// <returns></returns>
        AssetComment GetComment(int commentId, IDbContext context);

        /// <summary>
        /// Gets the comments.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context</param>
        /// <returns></returns>
        IList<AssetComment> GetCommentForAssetId(int assetId, IDbContext context);
	}
}
