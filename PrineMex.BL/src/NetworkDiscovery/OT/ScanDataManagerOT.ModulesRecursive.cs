/*
 * Flattens a module tree depth first. Bus configs are taken in Index order, and each module comes
 * before the modules on its own child bus configs.
 */
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.Domain.OT;

namespace PrineMex.BL.NetworkDiscovery.OT;

public partial class ScanDataManagerOT : IScanDataManagerOT
{
    private static IEnumerable<Module> GetModulesRecursive(List<BusConfig> busConfigs)
    {
        foreach (var module in busConfigs.OrderBy(bc => bc.Index).SelectMany(bc => bc.Modules))
        {
            yield return module;

            foreach (var childModule in GetModulesRecursive(module.BusConfigs))
            {
                yield return childModule;
            }
        }
    }
}
