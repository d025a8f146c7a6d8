/*
 * Serves DomainCredential data through IDomainCredentialRepository, with every member inherited
 * from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.IDL.ScanningTargetCredentials;

namespace PrineMex.DL.Repositories.ScanningTargetCredentials;

public class DomainCredentialRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<DomainCredential>(dbContextFactory), IDomainCredentialRepository;
