/*
 * A job manager that sends installation data to LEC, optionally only the server status.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Domain.Lec;

public interface IInstallationDataManager : IJobManager
{
    void SendInstallationDataToLec(CloudConfiguration cloudConfig, bool sendOnlyServerStatus);
}
