using PrineMex.IBL.Linux;

namespace PrineMex.BL.Linux;

public partial class LinuxScanningManager : ILinuxScanningManager
{
}
