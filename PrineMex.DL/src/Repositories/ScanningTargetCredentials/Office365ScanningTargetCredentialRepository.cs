/*
 * Serves Office365ScanningTargetCredential data through its interface; the class declares no
 * members, so all data access comes from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class Office365ScanningTargetCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<Office365ScanningTargetCredential>(dbContextFactory), IOffice365ScanningTargetCredentialRepository;
