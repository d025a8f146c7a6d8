/*
 * Exposes AwsRegion data through IAwsRegionRepository using only the behaviour inherited from
 * RepositoryBase, with no queries of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.AWS;


namespace PrineMex.DL.Repositories.AWS
{

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The context is disposed in the ContextManager")]
    public class AwsRegionRepository : RepositoryBase<AwsRegion>, IAwsRegionRepository
    {

        /// <summary>
        /// Only forwards the factory to the base constructor.
        /// </summary>
        public AwsRegionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

    }

}
