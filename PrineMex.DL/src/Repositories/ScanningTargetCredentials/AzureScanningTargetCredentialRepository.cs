/*
 * Serves AzureScanningTargetCredential data through its interface; with no members of its own, all
 * data access comes from RepositoryBase and the injected factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class AzureScanningTargetCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<AzureScanningTargetCredential>(dbContextFactory), IAzureScanningTargetCredentialRepository;
