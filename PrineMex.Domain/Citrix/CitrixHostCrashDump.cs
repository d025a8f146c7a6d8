/*
 * One crash dump record of a host, with its size and a non-nullable timestamp.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
  [ComVisible(false)]
  public class CitrixHostCrashDump
  {
    public int DumpId { get; set; }
    public int HostId { get; set; }    
    public long Size { get; set; }
    public DateTime Timestamp { get; set; }
  }
}
