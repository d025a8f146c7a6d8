using PrineMex.Domain.AWS.EC2;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AWS
{
    public interface IAwsRegionRepository : IRepositoryBase<AwsRegion>
    {
    }
}
