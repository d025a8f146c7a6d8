/*
 * SQL Server service states, numbered 1 to 7 from Stopped to Paused.
 */
namespace LS.Models.SQL_Server
{
  public enum State
  {
    Stopped = 1,
    StartPending = 2,
    StopPending = 3,
    Running = 4,
    ContinuePending = 5,
    PausePending = 6,
    Paused = 7
  }
}
