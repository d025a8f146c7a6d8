/*
 * Repository for SecurityGroup entities; it adds no members of its own and relies entirely on what
 * RepositoryBase provides.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.AWS;

namespace PrineMex.DL.Repositories.AWS
{
    public class SecurityGroupRepository : RepositoryBase<SecurityGroup>, ISecurityGroupRepository
    {
        public SecurityGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }


    }
}
