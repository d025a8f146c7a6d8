/*
 * Requires a readable and writable integer Id on implementing types.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
	public interface IDtoWithId
	{
		int Id { get; set; }
	}
}
