/*
 * Contract for request outcomes: a success flag, error message list and ErrorCode.
 */
using System.Collections.Generic;
using PrineMex.LECServiceAgent.Domain.Enums;

namespace PrineMex.LECServiceAgent.Domain
{
	public interface ILecRequest
	{
		bool RequestResult { get; set; }

		List<string> ErrorMessages { get; set; }

		ErrorCode ErrorCode { get; set; }
	}
}
