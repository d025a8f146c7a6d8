/*
 * Extends the Container repository base with queries that go from containers to their instances
 * and assets, keyed by region code, VPC id lists or integer ids, and adds a bulk removal by asset
 * ids. Every member runs through an IDbContext that the caller passes in.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.AWS
{
    public interface IContainerRepository : IRepositoryBase<Container>
    {
        List<Container> GetContainersByRegion(string regionCode, IDbContext context);

        List<Container> GetContainersByVpcId(List<string> vpcIds, IDbContext context);

        /// <summary>
        /// Returns Instance rows rather than Container rows, filtered by the same kind of VPC id
        /// list that GetContainersByVpcId accepts.
        /// </summary>
        List<Instance> GetInstancesByVpcId(List<string> vpcIds, IDbContext context);

        List<Instance> GetAllContainerInstances(IDbContext context);

        List<Asset> GetAllContainerAssets(IDbContext context);

        Container FindByAssetId(int assetId, IDbContext context);

        Instance GetInstanceByAssetId(int assetId, IDbContext context);

        Container GetContainerByContainerId(int containerId, IDbContext context);

        void RemoveAwsRecordsByAssetIds(List<int> assetIds, IDbContext context);
    }
}
