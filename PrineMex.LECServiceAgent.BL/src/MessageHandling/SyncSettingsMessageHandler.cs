/*
 * Handles sync-settings messages, and only updates change anything. Add and Delete just record an
 * acknowledgement with success false. HandleUpdate reads the current configuration and copies each
 * setting present in the DTO onto it. It also collects those settings as a property-name
 * dictionary, and passes both the configuration and the dictionary to
 * UpdateMultipleConfigProperties inside a new context. Each handler returns the list that its
 * acknowledgements were added to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public class SyncSettingsMessageHandler(IDbContextFactory dbContextFactory, 
    ISystemUpdateRepository systemUpdateRepository, IDateTimeService dateTimeService,
    ICloudConfigurationRepository cloudConfigurationRepository, IRoundTripJobExecutorFactory jobExecutorFactory, 
    IScanConfig scanConfig, ILogging logging) : MessageHandler<SyncSettingsDto, SyncSettingsDto>(dbContextFactory, 
        systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
{
    protected override IEnumerable<LecMessageResult> HandleAdd(SyncSettingsDto param, IDbConnection dbConnection)
    {
        var resultList = new List<LecMessageResult>();
        // The null-conditional operators mean a null param is still acknowledged, with null ids,
        // instead of throwing.
        AddAcknowledgement(OnPremToLecMessageAction.Add, param?.CloudId, param?.OnPremId.ToString(), resultList,
            TypeName, false);
        
        return resultList;
    }
    
    protected override IEnumerable<LecMessageResult> HandleDelete(SyncSettingsDto param, IDbConnection dbConnection)
    {
        var resultList = new List<LecMessageResult>();
        AddAcknowledgement(OnPremToLecMessageAction.Delete, param?.CloudId, param?.OnPremId.ToString(), 
            resultList, TypeName, false);
        
        return resultList;
    }


    /// <summary>
    /// Updates the settings on the agent based on the received update. <br/> Every update contains all the SyncSettings.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleUpdate(SyncSettingsDto param, IDbConnection dbConnection)
    {
        var resultList = new List<LecMessageResult>();
        try
        {
            // The configuration is read before any context is created. When it is absent, a
            // failure acknowledgement is added and the method returns early.
            var cloudConfiguration = GetCurrentCloudConfiguration();
            if (cloudConfiguration == null)
            {
                AddAcknowledgement(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId?.ToString(), resultList,
                    TypeName, false, resultMessage: "No active CloudConfiguration found");
                return resultList;
            }

            // Besides building the dictionary, this call also sets the matching fields on
            // cloudConfiguration itself.
            var propertiesToUpdate = BuildUpdatedProperties(cloudConfiguration, param);
            // This context is created without the dbConnection argument, unlike the handlers that
            // open theirs on the message's connection.
            using var context = DbContextFactory.Create(
                memberName: nameof(HandleUpdate), sourceFilePath: "SyncSettingsMessageHandler.cs");
            CloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, propertiesToUpdate, context);
            AddAcknowledgement(OnPremToLecMessageAction.Update, param.CloudId, param.OnPremId?.ToString(), resultList,
                TypeName, true);
        }
        catch (Exception ex)
        {
            // param is accessed with ?. here because a null param makes the earlier param.CloudId
            // throw, and that exception lands in this block.
            AddAcknowledgement(OnPremToLecMessageAction.Update, param?.CloudId, param?.OnPremId?.ToString(), resultList,
                TypeName, false, exception: ex);
        }
        return resultList;
    }

    private static Dictionary<string, object?> BuildUpdatedProperties(PrineMex.Domain.Lec.CloudConfiguration currentConfig, 
        SyncSettingsDto syncSettingsDto)
    {
        var result = new Dictionary<string, object?>();
        
        // Only settings that have a value are applied. For example, SyncIntervalInSeconds 300 sets
        // JournalSyncInterval to 300 and yields {"JournalSyncInterval": 300}. A null value yields
        // an empty dictionary, which is still passed on and still acknowledged as success.
        if (syncSettingsDto.SyncIntervalInSeconds.HasValue)
        {
            currentConfig.JournalSyncInterval = syncSettingsDto.SyncIntervalInSeconds;
            result.Add(nameof(PrineMex.Domain.Lec.CloudConfiguration.JournalSyncInterval),
                syncSettingsDto.SyncIntervalInSeconds);
        }
        
        return result;
    }
}
