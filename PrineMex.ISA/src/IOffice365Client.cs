/*
 * Contract for scanning Office 365 with a credential list from a named scan server, and for
 * running its prerequisites.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Office365;

namespace PrineMex.ISA
{
	public interface IOffice365Client
	{
		Office365ScanResult ScanOffice365(List<SystemCredential> credentials,
			string scanServer);

		Office365PrerequisitesResult PerformPrerequisites();
	}
}
