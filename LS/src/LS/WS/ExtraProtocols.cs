/*
 * Two enums: server run states numbered 1 to 7, and extra protocols numbered 0 to 4, each with a
 * display description.
 */
using System.ComponentModel;

namespace LS.WS
{
  public enum ServerState
  {
    Starting = 1,
    Started = 2,
    Stopping = 3,
    Stopped = 4,
    Pausing = 5,
    Paused = 6,
    Continuing = 7
  }

  public enum ExtraProtocols
  {
    [Description("FTP")]
    FTP = 0,
    [Description("Pop3")]
    Pop3 = 1,
    [Description("Nntp")]
    Nntp = 2,
    [Description("Smtp")]
    Smtp = 3,
    [Description("Imap")]
    Imap = 4
  }
}
