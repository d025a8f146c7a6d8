// Description:
// Manages the multi region configurations

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Collections.Generic;

using PrineMex.LECServiceAgent.Domain;

/// <summary>
/// Contract that gives all region configurations, the current configuration and the main region.
/// </summary>
public interface IMultiregionManager
{
    IEnumerable<MultiregionConfig> GetRegions();
    MultiregionConfig GetConfig();
    MultiregionConfig GetMainRegion();
}
