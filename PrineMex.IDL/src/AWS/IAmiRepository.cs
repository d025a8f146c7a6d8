/*
 * Extends the shared Ami repository base with a lookup by AMI id string and a query for Amis that
 * have no instances.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.AWS
{
    public interface IAmiRepository : IRepositoryBase<Ami>
    {
        Ami FindByAmiId(string amiId, IDbContext context);

        List<Ami> GetAmisThatHaveNoInstances(IDbContext context);
    }
}
