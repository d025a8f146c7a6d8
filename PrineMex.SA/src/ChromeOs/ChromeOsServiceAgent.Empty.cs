using System;
using PrineMex.ISA;

namespace PrineMex.SA.ChromeOs
{
    /// <summary>
    /// Provides the Chrome OS service agent API.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class ChromeOsServiceAgent : IChromeOsServiceAgent
    {
    }
}
