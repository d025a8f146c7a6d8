/*
 * Datacenter repository: all data access is inherited from the generic base and exposed through
 * its interface.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;

namespace PrineMex.DL.Repositories.Vmware;

public class DatacenterRepository(IDbContextFactory dbContextFactory) : RepositoryBase<DataCenter>(dbContextFactory), IDatacenterRepository;
