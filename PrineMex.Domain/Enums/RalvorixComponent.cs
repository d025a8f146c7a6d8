using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Component whose configuration environment is looked up.
    /// </summary>
    [ComVisible(false)]
    public enum RalvorixComponent
    {
        RalvoRix,
        Service,
        ServiceAgent,
        ApiService,
        Identification,
        Master,
        Slave
    }
}
