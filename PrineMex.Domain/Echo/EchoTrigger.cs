/*
 * A trigger of an Echo event, with delay, max and repeat times, an enabled flag and a schedule.
 * ScheduleId is a required int, while the Schedule reference may be unset.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Echo
{
  [ComVisible(false)]
  public class EchoTrigger : EntityBase
  {
    #region Properties

    public Guid EchoConfigId { get; set; }
    public string Name { get; set; }
    public int DelayTime { get; set; }
    public int MaxTime { get; set; }
    public int RepeatTime { get; set; }
    public bool Enabled { get; set; }
    public int ScheduleId { get; set; }
    public Guid EchoEventId { get; set; }

    // Navigation Properties
    public SystemSchedule Schedule { get; set; }
    public EchoEvent EchoEvent { get; set; }

    #endregion

  }
}
