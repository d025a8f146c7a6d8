/*
 * Lets Azure models expose a settable integer resource group ID.
 */
namespace LS.Models.Azure
{
  public interface IHasResourceGroup
  {
    int ResourceGroupId { get; set; }
  }
}
