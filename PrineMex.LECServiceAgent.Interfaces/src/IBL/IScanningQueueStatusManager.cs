/*
 * A job manager that sends the scanning queue status to LEC for a configuration.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Domain.Lec;

public interface IScanningQueueStatusManager : IJobManager
{
    void SendScanningQueueStatusToLec(CloudConfiguration cloudConfig);
}
