/*
 * Pairs a nullable on-premises id with a settable string cloud id.
 */
namespace PrineMex.LECServiceAgent.Domain.Dto
{
	public interface ICloudDto
	{
		long? OnPremId { get; }

		string CloudId { get; set; }
	}
}
