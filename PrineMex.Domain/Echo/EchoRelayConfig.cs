/*
 * Settings and status of a relay: keys, scan server, sync times, validation, override and disable
 * requests, and the last error text.
 */
using System;
using PrineMex.Domain.Enums;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoRelayConfig : EntityBase
  {
    #region Properties

    public bool Enabled { get; set; }
    public int? RetrySendAttempts { get; set; }
    public int? RetrySendTime { get; set; }
    public DateTime? Created { get; set; }
    public DateTime? LastChanged { get; set; }
    public Guid? RelayKey { get; set; }
    public AsServer ScanServer { get; set; }
    public DateTime? LastDataSync { get; set; }
    public DateTime? LastConfigSync { get; set; }
    public Guid? AgentKey { get; set; }
    public bool RequestValidation { get; set; }
    public bool RequestOverride { get; set; }
    public bool OverrideAvailable { get; set; }
    public bool RequestDisable { get; set; }
    public string RelayErrorMessage { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Sets 3 retry attempts, a RetrySendTime of 60 and Created to now. Enabled and the request
    /// flags start false, and LastChanged stays null.
    /// </summary>
    public EchoRelayConfig()
    {
      RetrySendAttempts = 3;
      RetrySendTime = 60;
      Created = System.DateTime.Now;
    }

    #endregion
    public string RelaySecret { get; set; }
    public int? RelaySecretKeyHash { get; set; }
  }
}
