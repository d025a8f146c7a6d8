/*
 * Looks up a single IoMT device by its unique string, IP address or asset ID. Each lookup returns
 * the first match or null, and its ContextManager is disposed on return.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.IoMT;
using PrineMex.IDL.IoMT;

namespace PrineMex.DL.Repositories.IoMT
{
    public class IomtDeviceRepository : RepositoryBase<IomtDevice>, IIomtDeviceRepository
    {
        public IomtDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IomtDevice? GetByDeviceUnique(string deviceUnique, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            // The query has no ordering, so if several rows share a value it does not fix which
            // one FirstOrDefault returns.
            var result = (from s in GetDbSet(contextManager.Context)
                where s.DeviceUnique == deviceUnique
                select s).FirstOrDefault();

            return result;
        }

        public IomtDevice? GetByIpAddress(string ipAddress, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            // Matches the Ipaddress column against the string as passed, and no parsing or
            // normalisation of the address happens here.
            var result = (from s in GetDbSet(contextManager.Context)
                where s.Ipaddress == ipAddress
                select s).FirstOrDefault();

            return result;
        }

        public IomtDevice? GetByAssetId(int assetId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);

            var result = (from s in GetDbSet(contextManager.Context)
                where s.AssetId == assetId
                select s).FirstOrDefault();

            return result;
        }
    }
}
