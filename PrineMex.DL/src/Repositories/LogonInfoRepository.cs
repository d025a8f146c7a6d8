using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>The LogonInfo Repository.</summary>
    public class LogonInfoRepository : RepositoryBase<LogonInfo>, ILogonInfoRepository
    {
        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="LogonInfoRepository" /> class.</summary>
        /// <param name="dbContextFactory">The db context factory.</param>
        public LogonInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        #endregion

        /// <summary>
        /// Returns every logon record whose AssetId matches, as a list. An asset with no logon
        /// records gives an empty list. The query runs on the given context, so the caller owns
        /// that context.
        /// </summary>
        public List<LogonInfo> GetLogonInfosByAssetId(int assetId, IDbContext context)
        {
            return FindBy(x => x.AssetId == assetId, context).ToList();
        }
    }
}
