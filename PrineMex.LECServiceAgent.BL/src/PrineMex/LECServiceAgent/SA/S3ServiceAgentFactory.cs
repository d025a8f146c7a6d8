/*
 * Gives a new, unconnected S3ServiceAgent on each call; callers must Connect it.
 */
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.SA
{
    public class S3ServiceAgentFactory : IS3ServiceAgentFactory
    {
        public IS3ServiceAgent Create()
        {
            return new S3ServiceAgent();
        }
    }
}
