/*
 * Contract for scanning ChromeOS devices with a user and a JSON service account. The scan yields a
 * sequence of device lists, and an optional device id narrows both calls.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA
{
	public interface IChromeOsServiceAgent
	{
		IEnumerable<List<ChromeOs>> ScanChromeOsDevices(string user,
			string jsonServiceAccount, string deviceId = null);

		CredentialCheckResult IsValidCredential(SystemCredential credential, string deviceId = null);
	}
}
