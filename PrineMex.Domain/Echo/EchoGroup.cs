/*
 * A group of Echo assets with its status, urls, schedule and scanning flags.
 */
using System;
using PrineMex.Domain.Enums;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoGroup : EntityBase
  {
    #region Properties

    public bool Default { get; set; }
    public DateTime? Created { get; set; }
    public DateTime LastChanged { get; set; }
    public int? ScheduleId { get; set; }
    public EchoAssetGroupStatus Status { get; set; }
    public string Name { get; set; }

    public List<EchoAsset> EchoAssets { get; set; }
    public List<EchoGroupUrl> EchoGroupUrls { get; set; }
    public virtual SystemSchedule Schedule { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Starts as Enabled with empty asset and url lists. LastChanged copies Created instead of
    /// reading the clock again, so both hold the same instant.
    /// </summary>
    public EchoGroup()
    {
      Status = EchoAssetGroupStatus.Enabled;
      Created = System.DateTime.Now;
      LastChanged = Created.Value;

      EchoAssets = new List<EchoAsset>();
      EchoGroupUrls = new List<EchoGroupUrl>();
    }

    #endregion
    /// <summary>
    /// The nullable flags stay null until set, while AutoUpdate defaults to false.
    /// </summary>
    public bool? AllowPerformanceScanning { get; set; }
    public bool AutoUpdate { get; set; }
    public bool? IsExclusive { get; set; }
    public bool? ScanserverUpdate { get; set; }
  }
}
