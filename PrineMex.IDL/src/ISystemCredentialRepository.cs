/*
 * SystemCredential repository contract with listings by one or several integer credential types, a
 * list of existing credential names, a name check for a given credential, and a global credential
 * update.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;
using PrineMex.Utilities.Credentials;

namespace PrineMex.IDL
{
    public interface ISystemCredentialRepository : IRepositoryBase<SystemCredential>
    {
        IList<SystemCredential> GetByCredentialType(int credentialType, IDbContext context);

        IList<SystemCredential> GetByCredentialTypes(int[] credentialTypes, IDbContext context);

        IList<string> GetExistingCredentialNames(IDbContext context);

        bool DoesCurrentCredentialNameExistInDb(SystemCredential credential, IDbContext context);

        /// <summary>
        /// Unlike the listings, this method takes a CredentialType enum instead of an int. keyHash
        /// is nullable, and both app ids default to null.
        /// </summary>
        void UpdateGlobalCredential(IDbContext context, CredentialType credentialType, string username, string password, int? keyHash, string intuneAppId = null, string azureAppId = null);
    }
}
