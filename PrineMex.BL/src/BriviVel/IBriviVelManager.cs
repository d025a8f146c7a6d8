/*
 * Turns a request stream and remote address into an AgentQueueItem.
 */
using PrineMex.Domain.Echo;

namespace PrineMex.BL.BriviVel
{
    public interface IBriviVelManager
    {
        AgentQueueItem HandleBriviVelRequest(System.IO.Stream dataStream, string remoteAddress);
    }
}
