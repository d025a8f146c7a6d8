/*
 * SQL Server service startup modes with fixed values; no member has value 1.
 */
namespace LS.Models.SQL_Server
{
  public enum StartupType
  {
    Other = 0,
    Automatic = 2,
    Manual = 3,
    Disabled = 4
  }
}
