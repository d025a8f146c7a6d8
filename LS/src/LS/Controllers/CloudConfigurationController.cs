/*
 * Wraps CloudConfigurationRepository so that four credential fields of each CloudConfiguration are
 * encrypted with DataEncryption before they reach the repository and decrypted after they are read
 * back: RefreshToken, AccessToken, InstallKey and ClientKey. The remaining methods pass their
 * arguments straight to the repository and return its result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS.DAL;
using LS.Encryption;
using LS.Models.Cloud;

namespace LS.Controllers
{
    public partial class CloudConfigurationController
    {
        private readonly CloudConfigurationRepository _enterpriseCloudRepository;

        public CloudConfigurationController(CloudConfigurationRepository enterpriseCloudRepository)
        {
            // A null repository throws ArgumentNullException at construction, so every method can
            // use the field without checking it.
            _enterpriseCloudRepository = enterpriseCloudRepository ?? throw new ArgumentNullException(nameof(enterpriseCloudRepository));
        }

        public void DeleteConfiguration(int cloudConfigurationId)
        {
            _enterpriseCloudRepository.DeleteConfiguration(cloudConfigurationId);
        }

        public List<CloudConfiguration> GetConfigurations(string serverName = "")
        {
            // An empty serverName is handed to the repository as is, and which configurations it
            // then selects is decided there.
            List<CloudConfiguration> cloudConfigurations = _enterpriseCloudRepository.GetConfigurations(serverName);

            DataEncryption decryption = new DataEncryption();

            // Decryption overwrites the four fields on the objects the repository returned, so the
            // list handed back holds plain values.
            foreach (CloudConfiguration item in cloudConfigurations)
            {
                item.RefreshToken = decryption.Decrypt(item.RefreshToken);
                item.AccessToken = decryption.Decrypt(item.AccessToken);
                item.InstallKey = decryption.Decrypt(item.InstallKey);
                item.ClientKey = decryption.Decrypt(item.ClientKey);
            }

            return cloudConfigurations;
        }

        public int AddConfiguration(CloudConfiguration configuration)
        {
            DataEncryption encryption = new DataEncryption();
            // The caller's object is modified in place, so after this call it holds the encrypted
            // values rather than the plain ones it was passed with.
            configuration.RefreshToken = encryption.Encrypt(configuration.RefreshToken);
            configuration.AccessToken = encryption.Encrypt(configuration.AccessToken);
            configuration.InstallKey = encryption.Encrypt(configuration.InstallKey);
            configuration.ClientKey = encryption.Encrypt(configuration.ClientKey);
            return _enterpriseCloudRepository.AddConfiguration(configuration);
        }

        public void ChangeConfigurationScanServer(int cloudConfigurationId, string serverName)
        {
            _enterpriseCloudRepository.ChangeConfigurationScanServer(cloudConfigurationId, serverName);
        }

        public DataTable GetBasicConfiugrationInfo()
        {
            return _enterpriseCloudRepository.GetBasicConfiugrationInfo();
        }

        public bool HasRalvorixuserDbCreatorMsSqlServerRole(bool isSqlServer)
        {
            return _enterpriseCloudRepository.HasRalvorixuserDbCreatorMsSqlServerRole(isSqlServer);
        }
    }
}
