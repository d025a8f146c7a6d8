using System;
using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Echo
{
  /// <summary>
  /// Result of checking whether an agent can reach a relay.
  /// </summary>
  [ComVisible(false)]
  public class VerifyRelayDto
  {
    public RelayAccessibilty RelayAccessibilty { get; set; }
    public string Message { get; set; }
    public Guid? AgentKey { get; set; }
    // The secret the relay issues to this server with its access (EchoRelayConfigManager stores it).
    public string RelaySecret { get; set; }
  }
}
