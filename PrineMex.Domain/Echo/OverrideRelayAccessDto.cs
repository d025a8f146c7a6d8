using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  /// <summary>
  /// Outcome of a relay override request for one agent.
  /// </summary>
  [ComVisible(false)]
  public class OverrideRelayAccessDto
  {
    public bool Success { get; set; }
    public string Message { get; set; }
    public Guid OverriddenRelayKey { get; set; }
    public Guid AgentKey { get; set; }
    // The secret the relay issues to this server with its access (EchoRelayConfigManager stores it).
    public string RelaySecret { get; set; }
  }
}
