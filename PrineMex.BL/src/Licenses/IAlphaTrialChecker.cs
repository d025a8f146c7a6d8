using PrineMex.Domain.Enums;
using PrineMex.Utilities.Encryption;
using System;
using System.Runtime.Versioning;

namespace PrineMex.BL.Licenses;

/// <summary>
/// Alpha trial dates are kept in the registry.
/// </summary>
public interface IAlphaTrialChecker
{
	/// <summary>
	/// Returns the start date for the alpha version or null.
	/// </summary>
	DateTime? GetAlphaStartDateFromRegistry(string registryKey);

	/// <summary>
	/// Returns true when alpha date is still valid.
	/// </summary>
	bool IsValidAlphaDate();
}
