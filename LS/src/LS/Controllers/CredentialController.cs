/*
 * Forwards credential creation, deletion, global updates and name checks to the
 * CredentialRepository given at construction, adding no logic of its own. All arguments, including
 * the optional intuneAppId and azureAppId, reach the repository unchanged.
 */
using System;
using LS.DAL;
using LS.Enums;

namespace LS.Controllers
{
    public class CredentialController
    {
        private readonly CredentialRepository _credentialRepository;

        public CredentialController(CredentialRepository credentialRepository)
        {
            // Construction fails with ArgumentNullException when no repository is given, so later
            // calls never reach a null field.
            _credentialRepository = credentialRepository ?? throw new ArgumentNullException(nameof(credentialRepository));
        }


        public int AddCredential(string credentialName, string username, string password, bool isGlobal,
                                        CredentialType credentialType, bool blank, int? keyHash, string intuneAppId = null)
        {
            // The int returned by the repository is passed back unchanged. keyHash may be null,
            // and intuneAppId defaults to null when omitted.
            return _credentialRepository.AddCredential(credentialName, username, password, isGlobal,
                        credentialType, blank, keyHash, intuneAppId);
        }

        public void DeleteCredential(int credentialId)
        {
           _credentialRepository.DeleteCredential(credentialId);
        }

        public void UpdateGlobalCredential(string username, string password, CredentialType credentialType, int? keyHash, string intuneAppId = null, string azureAppId = null)
        {
            _credentialRepository.UpdateGlobalCredential(username, password, credentialType, keyHash, intuneAppId, azureAppId);
        }
        
        public bool CredentialExists(string credname)
        {
            return _credentialRepository.CredentialExists(credname);
        }

        /// <summary>
        /// This overload also hands credid to the repository alongside the name, and how that id
        /// affects the check is decided there.
        /// </summary>
        public bool CredentialExists(string credname, int credid)
        {
            return _credentialRepository.CredentialExists(credname, credid);
        }
     }
}
