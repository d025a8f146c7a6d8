/*
 * Handles cloud encryption messages. Only HandleAction does real work: when a current cloud
 * configuration exists, it asks the encryption manager for a new encryption, saves its keys, sends
 * the public key to the cloud, and acknowledges the update. Add, update and delete messages touch
 * neither the database nor the keys and only return a success acknowledgement. Every result is
 * collected through AddAcknowledgement with this handler's TypeName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class CloudEncryptionMessageHandling : MessageHandler<CloudEncryption, CloudEncryptionDto>
{
    private readonly ICloudEncryptionManager _cloudEncryptionManager;

    public CloudEncryptionMessageHandling(
        IDbContextFactory dbContextFactory,
        ICloudEncryptionManager cloudEncryptionManager,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        IScanConfig scanConfig,
        ILogging logging)
        : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        _cloudEncryptionManager = cloudEncryptionManager ?? throw new ArgumentNullException(nameof(cloudEncryptionManager));
    }

    /// <summary>
    /// Any exception from the configuration lookup or the key steps is turned into a failed
    /// CloudEncryptionUpdateAcknowledgement.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAction(
        CloudEncryptionDto param,
        IDbConnection dbConnection,
        string action,
        string operationId)
    {
        var resultData = new List<LecMessageResult>();

        try
        {
            // With no current configuration there is nowhere to send a key, so a failed
            // UpdatedAcknowledgement carrying ExceptionMessage is returned before any keys are
            // generated.
            var existing = GetCurrentCloudConfiguration();
            if (existing == null)
            {
                AddAcknowledgement(
                    OnPremToLecMessageAction.UpdatedAcknowledgement,
                    param.CloudId,
                    param?.OnPremId.ToString(),
                    resultData,
                    TypeName,
                    false,
                    null,
                    ExceptionMessage);
                return resultData;
            }

            // The keys are saved before the public key is sent. If sending throws, SaveKeys has
            // already run, and the catch block reports a failure.
            var encryption = _cloudEncryptionManager.GenerateCloudEncryption();
            _cloudEncryptionManager.SaveKeys(encryption);
            _cloudEncryptionManager.SendPublicKeyToCloud(existing, encryption.PublicKey);

            AddAcknowledgement(
                OnPremToLecMessageAction.CloudEncryptionUpdateAcknowledgement,
                param.CloudId,
                param?.OnPremId.ToString(),
                resultData,
                TypeName);
        }
        catch (Exception e)
        {
            AddAcknowledgement(
                OnPremToLecMessageAction.CloudEncryptionUpdateAcknowledgement,
                param?.CloudId,
                param?.OnPremId.ToString(),
                resultData,
                TypeName,
                false,
                e);
        }

        return resultData;
    }

    /// <summary>
    /// Acknowledges success without generating or saving any keys.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAdd(CloudEncryptionDto param, IDbConnection dbConnection)
    {
        var resultData = new List<LecMessageResult>();

        AddAcknowledgement(
            OnPremToLecMessageAction.CloudEncryptionUpdateAcknowledgement,
            param?.CloudId,
            param?.OnPremId.ToString(),
            resultData,
            TypeName);

        return resultData;
    }

    /// <summary>
    /// Returns a success DeleteAcknowledge; nothing is removed.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleDelete(CloudEncryptionDto param, IDbConnection dbConnection)
    {
        var resultData = new List<LecMessageResult>();

        AddAcknowledgement(
            OnPremToLecMessageAction.DeleteAcknowledge,
            param?.CloudId,
            param?.OnPremId.ToString(),
            resultData,
            TypeName);

        return resultData;
    }

    /// <summary>
    /// Returns a success UpdatedAcknowledgement with no key rotation; rotation happens only in
    /// HandleAction.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleUpdate(CloudEncryptionDto param, IDbConnection dbConnection)
    {
        var resultData = new List<LecMessageResult>();

        AddAcknowledgement(
            OnPremToLecMessageAction.UpdatedAcknowledgement,
            param?.CloudId,
            param?.OnPremId.ToString(),
            resultData,
            TypeName);

        return resultData;
    }
}
