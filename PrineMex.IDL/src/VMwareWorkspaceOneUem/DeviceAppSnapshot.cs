using System;
using System.Collections.Generic;

using PrineMex.Domain.VMwareWorkspaceOneUem;

namespace PrineMex.IDL.VMwareWorkspaceOneUem
{
    /// <summary>
    /// The model representing a snapshot of a device and its installed applications at the end of a VMware Workspace One UEM scan.
    /// </summary>
    /// <param name="LastSeen">The last time the device sent device related data to the UEM server (e.g. apps, patches, ...)</param>
    /// <param name="Applications">The data of all the apps installed on the device.</param>
    public sealed record DeviceAppSnapshot(DateTime? LastSeen, List<VMwareWorkspaceOneUemApplication> Applications);
}
