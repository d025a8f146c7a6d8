/*
 * Holds a Workspace ONE UEM scan's organization groups, devices and users as settable lists. None
 * of them is initialized here, so any may be null.
 */
using System.Collections.Generic;
using System.Text.Json;
using PrineMex.Domain.VMwareWorkspaceOneUem;

namespace PrineMex.ISA;

public class VMwareWorkspaceOneUemScanResult
{
    public List<VMwareWorkspaceOneUemOrganizationGroup> OrganizationGroups { get; set; }

    public List<VMwareWorkspaceOneUemDevice> Devices { get; set; }
    
    public List<VMwareWorkspaceOneUemUser> Users { get; set; }
}
