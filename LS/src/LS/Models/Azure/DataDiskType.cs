/*
 * Kinds of Azure data disk: none, OS, managed or unmanaged.
 */
namespace LS.Models.Azure
{
  public enum DataDiskType
  {
    None,
    Os,
    Managed,
    Unmanaged
  }
}
