/*
 * Manages an RSA key pair that lets the cloud encrypt credentials which only this service can
 * read. GenerateCloudEncryption creates a fresh 4096-bit pair. It keeps the private key as XML in
 * CurrentKeys and the public key Base64-encoded, ready for SendPublicKeyToCloud to push over a
 * GraphQL client. SaveInitialPushCurrentKeys and SaveKeys persist the keys in a single database
 * row, and SaveKeys also moves the old current key into PreviousKeys. DecryptCredential reads its
 * keys from the scan configuration's cache rather than the database, so both save methods mark
 * that cache item as updated.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Logging;
using System;
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.LECServiceAgent.BL;

public sealed class CloudEncryptionManager : ICloudEncryptionManager
{
    /// <summary>
    /// Each persisting method opens its own context from this factory and disposes it before
    /// returning.
    /// </summary>
    private readonly IDbContextFactory _dbContextFactory;
    private readonly ISystemUpdateRepository _systemUpdateRepository;
    private readonly ICloudEncryptionRepository _cloudEncryptionRepository;
    private readonly IScanConfig _scanConfig;
    private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
    private readonly IMultiregionManager _multiregionManager;

    public CloudEncryptionManager(
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        ICloudEncryptionRepository cloudEncryptionRepository,
        IScanConfig scanConfig,
        IEnterpriseServiceAgent enterpriseServiceAgent,
        IMultiregionManager multiregionManager)
    {
        // Every dependency is required; a null argument throws ArgumentNullException naming it, so
        // later methods never check these fields for null.
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
        _cloudEncryptionRepository = cloudEncryptionRepository ?? throw new ArgumentNullException(nameof(cloudEncryptionRepository));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
        _multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
    }

    /// <summary>
    /// Builds a new RSA instance from the XML private key in CurrentKeys on each call;
    /// cloudEncryption must not be null.
    /// </summary>
    public RSA GetCurrentRSA(CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Getting current RSA.", LoggingType.Official);

        return CreateRSACSP(cloudEncryption.CurrentKeys);
    }

    public void RemoveCloudEncryption()
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Removing cloud encryption.", LoggingType.Official);
        // The context is disposed right after every stored cloud encryption row is removed and
        // saved.
        using (IDbContext dbContext = _dbContextFactory.Create(47))
        {
            _cloudEncryptionRepository.RemoveAllAndSave(dbContext);
        }
    }

    /// <inheritdoc/>
    public RSA GetPreviousRSA(CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Getting previous RSA.", LoggingType.Official);

        // A previous key exists only after SaveKeys has rotated an existing row, so null, empty or
        // whitespace-only PreviousKeys is rejected with ArgumentException before any XML parsing.
        if (string.IsNullOrWhiteSpace(cloudEncryption.PreviousKeys))
        {
            throw new ArgumentException("There is no previous rsa key.", nameof(cloudEncryption.PreviousKeys));
        }

        return CreateRSACSP(cloudEncryption.PreviousKeys);
    }

    public CloudEncryption GenerateCloudEncryption()
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Generating cloud encryption.", LoggingType.Official);

        RSA rsa = CreateRSACSP();
        // Passing false exports only the public parameters; passing true also includes the private
        // ones, which is the XML that CreateRSACSP(string) later loads.
        string publicKey = rsa.ToXmlString(false);
        string privateKey = rsa.ToXmlString(true);
        // The XML public key is UTF-8 encoded and then Base64 encoded into one plain string for
        // sending, while the private key stays as raw XML.
        string cloudEncrypted = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(publicKey));

        // public key is base64 encoded
        return new CloudEncryption { PublicKey = cloudEncrypted, CurrentKeys = privateKey };
    }

    public void SendPublicKeyToCloud(CloudConfiguration cloudConfiguration, string publicKey)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Sending public key to cloud.", LoggingType.Official);
        // The client targets the edge GraphQL URL from the current multiregion config and is
        // disposed once the key has been sent.
        using (IGraphQLClient client = _enterpriseServiceAgent.CreateClient(_multiregionManager.GetConfig().EdgeGraphQLUrl, _scanConfig))
        {
            _enterpriseServiceAgent.SendCloudEncryptionPublicKey(client, cloudConfiguration, publicKey);
        }
    }

    /// <inheritdoc/>
    public void SaveInitialPushCurrentKeys(CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Saving initial push keys.", LoggingType.Official);

        using (IDbContext dbContext = _dbContextFactory.Create(103))
        {
            // If a row exists, only its CurrentKeys is overwritten and its PreviousKeys and
            // PublicKey stay as stored; otherwise the passed object is stored as it is.
            CloudEncryption dbCloudEncryption = _cloudEncryptionRepository.GetCloudEncryption(dbContext);
            if (dbCloudEncryption != null)
            {
                Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "CloudEncryption is present in the database.", LoggingType.Official);
                dbCloudEncryption.CurrentKeys = cloudEncryption.CurrentKeys;
            }
            else
            {
                dbCloudEncryption = cloudEncryption;
            }

            _cloudEncryptionRepository.AddOrUpdateCurrentKeys(dbCloudEncryption, dbContext);

            // Marks the cloud-encryption cache item as updated after the save, so cached key
            // copies can be refreshed.
            _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudEncryption);
        }
    }

    /// <inheritdoc/>
    public void SaveKeys(CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Saving push keys.", LoggingType.Official);

        using (IDbContext dbContext = _dbContextFactory.Create(129))
        {
            CloudEncryption dbCloudEncryption = _cloudEncryptionRepository.GetCloudEncryption(dbContext);
            if (dbCloudEncryption != null)
            {
                Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "CloudEncryption is present in the database.", LoggingType.Official);
                // The stored current key must be copied before it is overwritten, or both fields
                // would hold the new key; for example, stored A and incoming B give Previous A and
                // Current B. When no row exists, no previous key is set.
                dbCloudEncryption.PreviousKeys = dbCloudEncryption.CurrentKeys;
                dbCloudEncryption.CurrentKeys = cloudEncryption.CurrentKeys;
            }
            else
            {
                dbCloudEncryption = cloudEncryption;
            }

            _cloudEncryptionRepository.AddOrUpdateCurrentKeys(dbCloudEncryption, dbContext);

            _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudEncryption);
        }
    }

    public string DecryptCredential(string credential)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Decrypting credential.", LoggingType.Official);

        // Keys come from the cache, so a key saved but not yet cached is not used here.
        CloudEncryption cloudEncryption = _scanConfig.CloudEncryptionCache.CreateCloudEncryptionFromCache();

        string decryptedCredential = string.Empty;
        // The credential is a comma-separated list of Base64 chunks, each decrypted separately and
        // concatenated in order, so "X,Y" yields Decrypt(X) followed by Decrypt(Y). Invalid Base64
        // throws FormatException here, but a chunk that fails decryption adds an empty string.
        foreach (string stringPart in credential.Split(','))
        {
            byte[] encoded = Convert.FromBase64String(stringPart);
            string decoded = Decrypt(encoded, cloudEncryption);
            decryptedCredential = decryptedCredential + decoded;
        }

        return decryptedCredential;
    }

    /// <summary>
    /// Creates a new 4096-bit RSA instance.
    /// </summary>
    /// <returns>The RSA instance.</returns>
    private static RSA CreateRSACSP()
    {
        // Each call generates a new random key pair.
        return RSA.Create(4096);
    }

    /// <summary>
    /// Creates a 4096-bit RSA instance loaded from the given XML keys.
    /// </summary>
    /// <param name="keys">Keys in XML format.</param>
    /// <returns>The RSA instance.</returns>
    private static RSA CreateRSACSP(string keys)
    {
        RSA rsa = RSA.Create(4096);
        // Importing replaces the key generated by Create with the one in the XML, which must
        // include private parameters for decryption to work.
        rsa.FromXmlString(keys);
        return rsa;
    }

    /// <summary>
    /// Decrypts the string based on RSA CSP.
    /// </summary>
    /// <param name="encrypted">Encrypted string.</param>
    /// <param name="cloudEncryption">Cloud encryption to be used.</param>
    /// <returns>Decrypted string.</returns>
    private string Decrypt(byte[] encrypted, CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Creating an RSA CSP instance.", LoggingType.Official);

        string decrypted = string.Empty;

        try
        {
            // Uses OAEP with SHA-256 padding, so the cloud side must encrypt with the same
            // padding; any failure here, such as a missing key or a wrong padding, is handled by
            // the catch below.
            byte[] unencryptedByteArray = GetCurrentRSA(cloudEncryption).Decrypt(encrypted, RSAEncryptionPadding.OaepSHA256);
            decrypted = System.Text.Encoding.UTF8.GetString(unencryptedByteArray, 0, unencryptedByteArray.Length);

            // An empty or whitespace result is still returned; it only produces a warning.
            if (string.IsNullOrWhiteSpace(decrypted))
            {
                Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Warning, "String returned is empty, please add a user to LECCredentials manually.", LoggingType.Official);
            }
        }
        catch (Exception ex)
        {
            // The exception is not rethrown: a warning is logged and an empty string is returned,
            // so callers see the same result as an empty decryption.
            Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Warning, ex.InnerException, "The LECService does not have decryptKey, please add a user to LECCredentials manually.", LoggingType.Official);
        }

        return decrypted;
    }

    private string CreateRSACSPPreviousKey(byte[] encrypted, CloudEncryption cloudEncryption)
    {
        Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Information, "Creating an RSA CSP instance.", LoggingType.Official);

        try
        {
            // Decrypts with the previous key using PKCS#1 v1.5 padding; unlike Decrypt, a failure
            // here, including a missing previous key, is logged and then rethrown.
            byte[] unencryptedByteArray = GetPreviousRSA(cloudEncryption).Decrypt(encrypted, RSAEncryptionPadding.Pkcs1);
            return System.Text.Encoding.UTF8.GetString(unencryptedByteArray);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.CloudEncryptionManager, LogLevel.Warning, ex.InnerException, "Failed to get previous rsa.", LoggingType.Official);
            throw;
        }
    }
}
