/*
 * Declares running a regular sync for a cloud configuration, resetting policies, and raising
 * events when the ProcessState changes.
 */
using System;

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using PrineMex.Domain.Lec;
using Domain.CloudJobs;

public interface IRegularSyncManager
{
    void Process(CloudConfiguration cloudConfiguration);
    void ResetPolicies();

    event EventHandler<ProcessState> NotifyStatusChanged;
}
