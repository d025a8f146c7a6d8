/*
 * Serves IpRangeScanningTargetCredential data through its interface; every member is inherited
 * from RepositoryBase with the injected factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class IpRangeScanningTargetCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<IpRangeScanningTargetCredential>(dbContextFactory), IIpRangeScanningTargetCredentialRepository;
