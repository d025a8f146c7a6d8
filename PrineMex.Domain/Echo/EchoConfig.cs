/*
 * Holds a named configuration: enabled flag, retry settings, schedule, and lists of files,
 * registry entries, serials, group urls, Linux scan paths and wait times.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoConfig
  {
    #region Properties

    public string Name { get; set; }
    public bool? Enabled { get; set; }
    public int? RetrySendAttempts { get; set; }
    public int? RetrySendTime { get; set; }
    public DateTime? Created { get; set; }
    public DateTime? LastChanged { get; set; }

    public SystemSchedule Schedule { get; set; }
    public IList<SystemFile> SystemFiles { get; set; }
    public IList<SystemRegistry> SystemRegistries { get; set; }
    public IList<SystemSerial> SystemSerials { get; set; }
    public IList<EchoGroupUrl> EchoGroupUrls { get; set; }
    public IList<Linux.LinuxFileScanning> LinuxFileScanningPaths { get; set; }
    public List<ScannedItemInterval> WaitTimes { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Defaults to enabled, with 3 retry attempts and a RetrySendTime of 60, and creates empty
    /// file, registry, serial and url lists plus a new schedule. LinuxFileScanningPaths and
    /// WaitTimes stay null, so they must be allocated before anything is added to them.
    /// </summary>
    public EchoConfig()
    {
      Enabled = true;
      RetrySendAttempts = 3;
      RetrySendTime = 60;
      Created = System.DateTime.Now;
      LastChanged = System.DateTime.Now;

      SystemRegistries = new List<SystemRegistry>();
      SystemSerials = new List<SystemSerial>();
      SystemFiles = new List<SystemFile>();
      EchoGroupUrls = new List<EchoGroupUrl>();
      Schedule = new SystemSchedule();
    }

    #endregion
  }
}
