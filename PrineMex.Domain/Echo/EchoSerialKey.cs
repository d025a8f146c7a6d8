/*
 * A set of serial keys for one product, tied to an Echo config by id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoSerialKey : EntityBase
  {
    #region Properties

    public Guid EchoConfigId { get; set; }
    public string Product { get; set; }
    public List<SystemSerial> SerialKeys { get; set; }

    #endregion

  }
}
