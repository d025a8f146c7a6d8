/*
 * Contract for scanning a Citrix pool with host credentials, a MAC address filter and the database
 * date. The connection outcome comes back through an out parameter.
 */
using System;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Filters;

namespace PrineMex.ISA
{
	public interface ICitrixClient
	{
		CitrixPool ScanCitrix(string hostname, string username, string password,
			IFilter<string> macAddressBlackListFilter, DateTime dbDate,
			out CitrixConnectionResult connectionResult);
	}
}
