/*
 * Serves IntuneV2ScanningTargetCredential data through its interface; with an empty body, all data
 * access comes from RepositoryBase and the injected factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class IntuneV2ScanningTargetCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<IntuneV2ScanningTargetCredential>(dbContextFactory), IIntuneV2ScanningTargetCredentialRepository;
