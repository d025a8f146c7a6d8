/*
 * Updates warranty API key records selected by a type string: the request count, the last-scan
 * time with an error flag, and the status text.
 */
using System;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Warranty
{
	public interface IWarrantyApiKeyRepository : IRepositoryBase<WarrantyApiKey>
	{
		void UpdateRequests(string type, int requests, IDbContext context);
		void UpdateLastScan(string type, DateTime dbDateTime, bool error, IDbContext context);
		void UpdateStatus(string type, string status, IDbContext context);
	}
}
