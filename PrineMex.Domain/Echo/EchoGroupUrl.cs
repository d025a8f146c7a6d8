/*
 * Links a group, by id, to a scan server, with a sort position.
 */
using System;
using PrineMex.Domain.Echo;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoGroupUrl : EntityBase
  {
    #region Properties

    public Guid EchoGroupId { get; set; }
    public AsServer ScanServer { get; set; }
    public int SortOrder { get; set; }

    #endregion
  }
}
