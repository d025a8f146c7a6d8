using System.Collections.Generic;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Implements <see cref="ISnmpInfoRepository"/> providing CRUD options for the database entries in the
    /// <see cref="SnmpInfo"/> table and creation/access of objects of type <see cref="SnmpInfo"/>.
    /// </summary>
    public class SnmpInfoRepository : RepositoryBase<SnmpInfo>, ISnmpInfoRepository
    {
        /// <inheritdoc />
        public SnmpInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc />
        public IList<SnmpInfo> GetByAssetId(int assetId, IDbContext context)
        {
            // An asset with no records yields an empty list rather than null.
            return FindBy(w => w.AssetID == assetId, context);
        }

        public bool MacInUse(string macAddress, IDbContext context)
        {
            // The address is matched by plain equality on IfMacaddress, with no reformatting, so a
            // value written in another form than the stored one is not found.
            return Any(w => w.IfMacaddress == macAddress, context);
        }

        /// <inheritdoc />
        public IList<SnmpInfo> GetAllSnmpInfos(IDbContext context) => GetAll(context);
    }
}
