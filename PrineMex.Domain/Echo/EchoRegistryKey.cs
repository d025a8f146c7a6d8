/*
 * A set of registry entries tied to an Echo config by id, with a string RegId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoRegistryKey : EntityBase
  {
    #region Properties

    public Guid EchoConfigId { get; set; }
    public string RegId { get; set; }
    public List<SystemRegistry> RegistryKeys { get; set; }

    #endregion

  }
}
