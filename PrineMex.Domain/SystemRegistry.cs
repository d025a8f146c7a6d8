/*
 * One registry entry: root key, path, value and an enabled flag, keyed by RegId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemRegistry
  {
    public int RegId { get; set; }
    public string Rootkey { get; set; }
    public string RegPath { get; set; }
    public string Regvalue { get; set; }
    public bool Enabled { get; set; }
  }
}
