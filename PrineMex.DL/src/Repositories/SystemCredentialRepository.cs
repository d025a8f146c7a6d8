/*
 * Reads and updates SystemCredential rows through the inherited FindBy, GetAll and UpdateAndSave
 * helpers, each call working in the caller's IDbContext. Lookups filter by the integer credential
 * type or collect names, and the name check compares case-insensitively against rows of other
 * types only. UpdateGlobalCredential overwrites the first row of a given type and saves it, and
 * does nothing when no such row exists.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

#endregion

namespace PrineMex.DL.Repositories
{
    public class SystemCredentialRepository : RepositoryBase<SystemCredential>, ISystemCredentialRepository
    {
        #region Constructors

        public SystemCredentialRepository(IDbContextFactory dbContextFactory) : base (dbContextFactory) { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieves all SystemCredential instances by CredentialType
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public IList<SystemCredential> GetByCredentialType(int credentialType, IDbContext context)
        {
            return FindBy(p => p.Credtype == credentialType, context);
        }

        public IList<SystemCredential> GetByCredentialTypes(int[] credentialTypes, IDbContext context)
        {
            // Matches rows whose type is any value in the array, so {1, 3} returns rows of types 1
            // and 3, and an empty array returns none.
            return FindBy(p => credentialTypes.Contains(p.Credtype), context);
        }

        public bool DoesCurrentCredentialNameExistInDb(SystemCredential credential, IDbContext context)
        {
            // Rows of the credential's own type are skipped, so only other types can clash; both
            // names are lowercased, so "Admin" matches "admin".
            return GetAll(context).Where(p => p.Credtype != credential.Credtype)
                                  .Any(p => p.Name.ToLower() == credential.Name.ToLower());
        }

        public IList<string> GetExistingCredentialNames(IDbContext context)
        {
            return GetAll(context).Select(p => p.Name).ToList();
        }

        public void UpdateGlobalCredential(IDbContext context, PrineMex.Utilities.Credentials.CredentialType credentialType, string username, string password, int? keyHash, string intuneAppId = null, string azureAppId = null)
        {
            // The enum is cast to int to compare with the stored Credtype, and only the first
            // matching row is changed.
            SystemCredential credential = GetAll(context).FirstOrDefault(c => c.Credtype == (int)credentialType);
            if (credential != null)
            {
                // Username, password and key hash are overwritten every time, including with null.
                credential.Username = username;
                credential.Password = password;
                credential.KeyHash = keyHash;
                // A null ID keeps the stored value, while a string that is not a GUID makes the
                // Guid constructor throw before anything is saved.
                if (intuneAppId != null)
                {
                    credential.IntuneApplicationId = new Guid(intuneAppId);
                }
                if (azureAppId != null)
                {
                    credential.AzureApplicationId = new Guid(azureAppId);
                }
                UpdateAndSave(credential, context);
            }
        }

        #endregion
    }
}
