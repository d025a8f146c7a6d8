/*
 * Gives vCenter models a settable integer Id.
 */
namespace LS.Models.vCenter
{
  public interface IGeneral
  {
    int Id { get; set; }
  }
}
