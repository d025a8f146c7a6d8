/*
 * Maps Office365V2ScanningTargetCredential onto IOffice365V2ScanningTargetCredentialRepository;
 * the class adds nothing, so every query and write comes from RepositoryBase using the injected
 * factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class Office365V2ScanningTargetCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<Office365V2ScanningTargetCredential>(dbContextFactory),
        IOffice365V2ScanningTargetCredentialRepository;
