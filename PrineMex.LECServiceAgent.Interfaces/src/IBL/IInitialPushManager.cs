/*
 * Declares the initial push for a cloud configuration and preparing change tracking from a
 * connection string and date-time info.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;


using PrineMex.Domain.Lec;
using PrineMex.Syncer.Configuration;

[System.CLSCompliant(false)]
public interface IInitialPushManager
{
    void DoInitialPush(CloudConfiguration cloudConfiguration);

    void PrepareChangeTracking(string connectionString, DateTimeInfo dateTimeInfo);
}
