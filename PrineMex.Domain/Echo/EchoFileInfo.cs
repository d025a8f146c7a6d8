/*
 * A list of files tied to an Echo config by id and to a VersionId; Files starts null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoFileInfo : EntityBase
  {
    #region Properties

    public Guid EchoConfigId { get; set; }
    public int VersionId { get; set; }
    public List<SystemFile> Files { get; set; }

    #endregion
  }
}
