/*
 * ESXi cluster repository; all data access is inherited unchanged from the generic base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Repositories.Vmware;

public class EsxiClusterRepository(IDbContextFactory dbContextFactory) : RepositoryBase<EsxiCluster>(dbContextFactory);
