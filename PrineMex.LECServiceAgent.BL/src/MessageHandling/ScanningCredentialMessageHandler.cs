/*
 * Applies credential add, update and delete messages to the local system-credential store. Add and
 * update share one upsert path. That path takes a named distributed lock and converts the DTO to
 * an entity. It decrypts each incoming secret with the cloud encryption manager and re-encodes it
 * with the local credential encryption. It then updates a row matched by Id or CloudId, keeping
 * stored secrets the message left empty, or inserts a new row. Delete removes by Id or, failing
 * that, by CloudId. Each successful write flags the credential cache item, and every path answers
 * with one acknowledgement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.DistributedLocking;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class ScanningCredentialMessageHandler : MessageHandler<SystemCredential, SystemCredentialDto>
{
    /// <summary>
    /// Used for the lookups in FindExisting and in delete-by-CloudId, as well as for every add,
    /// update and remove call.
    /// </summary>
    private readonly ISystemCredentialRepository _systemCredentialRepository;
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// Decrypts each non-blank secret as it arrives in the message, before EncryptSecrets
    /// re-encodes it with the local credential encryption.
    /// </summary>
    private readonly ICloudEncryptionManager _cloudEncryptionManager;
    /// <summary>
    /// Supplies the named lock held by the add and update path while it writes.
    /// </summary>
    private readonly IDistributedLockProvider _distributedLockProvider;

    /// <summary>
    /// The repository, date-time service and cloud encryption manager throw ArgumentNullException
    /// when null; the other services go straight to the base handler.
    /// </summary>
    public ScanningCredentialMessageHandler(
        ISystemCredentialRepository systemCredentialRepository,
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        IScanConfig scanConfig,
        ILogging logging,
        ICloudEncryptionManager cloudEncryptionManager,
        IDistributedLockProvider distributedLockProvider) : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        this._systemCredentialRepository = systemCredentialRepository ?? throw new ArgumentNullException(nameof (systemCredentialRepository));
        this._dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof (dateTimeService));
        this._cloudEncryptionManager = cloudEncryptionManager ?? throw new ArgumentNullException(nameof (cloudEncryptionManager));
        this._distributedLockProvider = distributedLockProvider;
    }

    protected override IEnumerable<LecMessageResult> HandleAdd(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        // Add and update run the same upsert; only the action recorded in the acknowledgement
        // differs.
        return HandleUpsert(credentialDto, dbConnection, OnPremToLecMessageAction.Add);
    }

    /// <summary>
    /// Always returns a list holding exactly one acknowledgement. It reports success after the
    /// write and cache flag, and failure when the lock is not acquired or any step throws.
    /// </summary>
    protected IEnumerable<LecMessageResult> HandleUpsert(
        SystemCredentialDto credentialDto,
        IDbConnection dbConnection,
        OnPremToLecMessageAction action)
    {
        try
        {
            using (IDistributedLock distributedLock = _distributedLockProvider.Create("Push/SystemCredential", DistributedLockMode.SharedLocks))
            {
                // If the lock cannot be acquired within the timeout given here, nothing is written
                // and a failed acknowledgement without an exception is returned.
                if (!distributedLock.Acquire(60000))
                    return new List<LecMessageResult>
                    {
                        CreateAcknowledgement(action, credentialDto, null, false, null, null)
                    };

                // Must run before EncryptSecrets, which encodes through
                // ScanConfig.CredentialEncryption and stamps ScanConfig.CredentialEncryptionHash.
                ScanConfig.SetupCredentialEncryptionManager(dbConnection, DB.Instance);

                using (IDbContext context = DbContextFactory.Create(dbConnection, 63, "Cloud", "LEC_ServiceAgent"))
                {
                    SystemCredential entity = ToEntity(credentialDto);
                    // Secrets are re-encoded before the lookup. Values that KeepExistingSecrets
                    // later copies from the stored row are already in local form and are never
                    // encoded twice.
                    EncryptSecrets(entity);
                    SystemCredential systemCredential = FindExisting(entity, context, _systemCredentialRepository);
                    if (systemCredential != null)
                    {
                        // A message with no Id that matched by CloudId takes the stored row's Id,
                        // so the update lands on that row instead of failing to find one.
                        if (entity.Id == 0 && systemCredential.Id != 0)
                            entity.Id = systemCredential.Id;
                        KeepExistingSecrets(entity, systemCredential);
                        _systemCredentialRepository.UpdateAndSave(entity, context);
                    }
                    else
                        _systemCredentialRepository.AddAndSave(entity, context);
                    // Runs in the same context after either the update or the insert has been
                    // saved.
                    InvalidateCredentialCache(context);
                }

                return new List<LecMessageResult>
                {
                    CreateAcknowledgement(action, credentialDto, null, true, null, null)
                };
            }
        }
        catch (Exception ex)
        {
            // Any exception becomes a failed acknowledgement carrying that exception, including
            // the one DecryptCredential throws when the feature toggle is off.
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(action, credentialDto, null, false, ex, null)
            };
        }
    }

    protected override IEnumerable<LecMessageResult> HandleUpdate(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        return HandleUpsert(credentialDto, dbConnection, OnPremToLecMessageAction.Update);
    }

    protected override IEnumerable<LecMessageResult> HandleDelete(SystemCredentialDto credentialDto, IDbConnection dbConnection)
    {
        SystemCredential entity = ToEntity(credentialDto);
        IEnumerable<LecMessageResult> lecMessageResults;
        try
        {
            using (IDbContext context = DbContextFactory.Create(dbConnection, 104, "Cloud", "LEC_ServiceAgent"))
            {
                // Deletes by Id when the message carries one; otherwise the row is first looked up
                // by CloudId and then removed. Any exception on either branch yields a failed
                // acknowledgement.
                if (entity.Id != 0)
                    _systemCredentialRepository.RemoveBy(credential => credential.Id == entity.Id, context);
                else
                    _systemCredentialRepository.RemoveAndSave(_systemCredentialRepository.FirstOrDefault(credential => credential.CloudId == entity.CloudId, context), context);
                InvalidateCredentialCache(context);
                lecMessageResults = new List<LecMessageResult>
                {
                    CreateAcknowledgement(OnPremToLecMessageAction.Delete, credentialDto, success: true)
                };
            }
        }
        catch (Exception ex)
        {
            lecMessageResults = new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Delete, credentialDto, success: false, exception: ex)
            };
        }
        return lecMessageResults;
    }

    /// <summary>
    /// Marks the SystemCredentials cache item as updated through the system-update repository,
    /// using the caller's context.
    /// </summary>
    private void InvalidateCredentialCache(IDbContext context)
    {
        SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.SystemCredentials);
    }

    /// <summary>
    /// Copies each DTO field onto a new entity, with a null PrivacyProtocol or AuthenticationDigest
    /// becoming its type's default value, then normalises the credential type.
    /// </summary>
    private SystemCredential ToEntity(SystemCredentialDto dto)
    {
        var systemCredential = new SystemCredential()
        {
            Id = dto.CredId,
            Name = dto.CredName,
            Username = dto.Username,
            Password = dto.Password,
            Credtype = dto.Credtype,
            Blank = dto.Blank,
            Flags = dto.Flags,
            Password2 = dto.Password2,
            IsGlobalKey = dto.GlobalKey,
            SshKey = dto.SshKey,
            KeyHash = dto.KeyHash,
            AzureApplicationId = dto.AzureApplicationId,
            IntuneApplicationId = dto.IntuneApplicationId,
            JsonKey = dto.JsonKey,
            ApiURL = dto.ApiUrl,
            ApiKey = dto.ApiKey,
            SccmServer = dto.SccmServer,
            Context = dto.Context,
            CloudId = dto.CloudId,
            CertificateThumbprint = dto.CertificateThumbprint,
            PrivacyProtocol = dto.PrivacyProtocol.GetValueOrDefault(),
            AuthenticationDigest = dto.AuthenticationDigest.GetValueOrDefault()
        };
        systemCredential = ApplySshSubType(systemCredential);
        return systemCredential;
    }

    /// <summary>
    /// Looks up by Id only when it is positive, and falls back to CloudId when that finds nothing.
    /// For example, Id 12 with no row 12 returns the row sharing the message's CloudId. Both reads
    /// are no-tracking; the caller takes only the Id and secrets from the result.
    /// </summary>
    private SystemCredential FindExisting(SystemCredential entity, IDbContext context, ISystemCredentialRepository repository)
    {
        SystemCredential systemCredential = null;
        if (entity.Id > 0)
            systemCredential = repository.FindByAsNoTracking(credential => credential.Id == entity.Id, context).FirstOrDefault();
        if (systemCredential == null)
            systemCredential = repository.FindByAsNoTracking(credential => credential.CloudId == entity.CloudId, context).FirstOrDefault();
        return systemCredential;
    }

    /// <summary>
    /// Type 3 gets the SSH subtype. Type 6 gets the SSH_keyfile subtype and is stored as 3, so an
    /// incoming 6 ends up as Credtype 3 with SSH_keyfile. Any other type passes through with
    /// SshSubType left as it was.
    /// </summary>
    private SystemCredential ApplySshSubType(SystemCredential credential)
    {
        if (credential.Credtype == 3)
        {
            credential.SshSubType = SshCredentialSubType.SSH;
            credential.Credtype = 3;
        }
        else if (credential.Credtype == 6)
        {
            credential.SshSubType = SshCredentialSubType.SSH_keyfile;
            credential.Credtype = 3;
        }
        return credential;
    }

    private void EncryptSecrets(SystemCredential credential)
    {
        // An empty or whitespace Password is stored as an empty string with Blank forced true;
        // KeepExistingSecrets uses that pair to restore the stored password. Password2, ApiKey,
        // JsonKey and SshKey are re-encoded only when non-blank.
        if (!string.IsNullOrWhiteSpace(credential.Password))
            credential.Password = ScanConfig.CredentialEncryption.EncodePassword(DecryptCredential(credential.Password));
        else
        {
            credential.Password = string.Empty;
            credential.Blank = true;
        }
        if (!string.IsNullOrWhiteSpace(credential.Password2))
            credential.Password2 = ScanConfig.CredentialEncryption.EncodePassword(DecryptCredential(credential.Password2));
        if (!string.IsNullOrWhiteSpace(credential.ApiKey))
            credential.ApiKey = ScanConfig.CredentialEncryption.EncodePassword(DecryptCredential(credential.ApiKey));
        if (!string.IsNullOrWhiteSpace(credential.JsonKey))
            credential.JsonKey = ScanConfig.CredentialEncryption.EncodePassword(DecryptCredential(credential.JsonKey));
        if (!string.IsNullOrWhiteSpace(credential.SshKey))
            credential.SshKey = ScanConfig.CredentialEncryption.EncodePassword(DecryptCredential(credential.SshKey));
        // Every upserted row is stamped with the current local key hash, KeyHashValid set to true
        // and the database time.
        credential.KeyHash = ScanConfig.CredentialEncryptionHash;
        credential.KeyHashValid = true;
        credential.LastChanged = _dateTimeService.GetDatabaseDateTime();
    }

    private string DecryptCredential(string value)
    {
        // A credential with any non-blank secret fails the whole upsert while the toggle is off;
        // one whose secrets are all blank never reaches this check.
        if (!FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
            throw new Exception("Credential encryption feature is disabled.");
        return _cloudEncryptionManager.DecryptCredential(value);
    }

    /// <summary>
    /// Fills in secrets the message left empty from the stored row. Password is restored only when
    /// it is empty and Blank is set, and Blank then follows the stored value. For example, an
    /// incoming "" with a stored "abc" gives Password "abc" and Blank false. Every other secret is
    /// copied only when the incoming value is empty and the stored one is not.
    /// </summary>
    private static void KeepExistingSecrets(SystemCredential credential, SystemCredential existing)
    {
        if (existing == null)
            return;
        if (string.IsNullOrEmpty(credential.Password) && credential.Blank)
        {
            credential.Password = existing.Password;
            credential.Blank = string.IsNullOrEmpty(existing.Password);
        }
        if (string.IsNullOrEmpty(credential.Password2) && !string.IsNullOrEmpty(existing.Password2))
            credential.Password2 = existing.Password2;
        if (string.IsNullOrEmpty(credential.ApiKey) && !string.IsNullOrEmpty(existing.ApiKey))
            credential.ApiKey = existing.ApiKey;
        if (string.IsNullOrEmpty(credential.JsonKey) && !string.IsNullOrEmpty(existing.JsonKey))
            credential.JsonKey = existing.JsonKey;
        // Returns early when the incoming SSH key is present or the stored one is empty, so the
        // copy below runs under the same rule as the other secrets.
        if (!string.IsNullOrEmpty(credential.SshKey) || string.IsNullOrEmpty(existing.SshKey))
            return;
        credential.SshKey = existing.SshKey;
    }
}
