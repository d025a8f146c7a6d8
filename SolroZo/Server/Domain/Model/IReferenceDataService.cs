/*
 * WCF contract for reference data: listing and updating companies and adding Client records;
 * UpdateCompany returns a Company rather than void.
 */
using Ralvorix.Echo.Server.Domain.Model;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Ralvorix.Echo.Server.Domain.Model
{
	[ComVisible(false)]
	[ServiceContract(Namespace = "")]
	public interface IReferenceDataService
	{
		[OperationContract]
		List<Company> GetCompanies();

		[OperationContract]
		Company UpdateCompany(Company company);

		[OperationContract]
		void AddClient(Client client);
	}
}
