/*
 * Exposes a settable list of credential mapping objects on implementers.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto.ScanningTargetCredentials
{
	public interface IHasCredentials
	{
		List<SystemCredentialMappingDto> Credentials { get; set; }
	}
}
