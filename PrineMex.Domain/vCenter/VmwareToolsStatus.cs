namespace PrineMex.Domain.vCenter
{
    /// <summary>
    /// Stored codes of the VMware Tools states, as the web console reads them back.
    /// </summary>
    public enum VmwareToolsStatus : byte
    {
        unknown = 0,
        not_installed = 1,
        not_running = 2,
        ok = 3,
        old = 4
    }

    public enum VmwareToolsRunningStatus : byte
    {
        unknown = 0,
        executing_scripts = 1,
        not_running = 2,
        running = 3
    }

    public enum VmwareToolsVersionStatus : byte
    {
        unknown = 0,
        current = 1,
        need_upgrade = 2,
        not_installed = 3,
        unmanaged = 4
    }
}
