/*
 * Base class for message handlers whose entity and dto both carry cloud ids. It adds a helper that
 * finds a related entity by the dto's on-prem id first and falls back to its cloud id.
 */
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

public abstract class CloudMessageHandler<T, TDto> : MessageHandler<T, TDto>
    where T : class, ICloud
    where TDto : class, ICloudDto
{
    protected CloudMessageHandler(
        IDbContextFactory dbContextFactory,
        ISystemUpdateRepository systemUpdateRepository,
        IDateTimeService dateTimeService,
        ICloudConfigurationRepository cloudConfigurationRepository,
        IRoundTripJobExecutorFactory jobExecutorFactory,
        IScanConfig scanConfig,
        ILogging logging) : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
    }

    /// <summary>
    /// FindById runs only when OnPremId is not 0L; an OnPremId of 0 goes straight to the CloudId
    /// query. The method returns the first CloudId match, or null when neither lookup finds
    /// anything.
    /// </summary>
    protected TOther GetRelatedObject<TOther>(TDto dto, IDbContext context, IRepositoryBase<TOther> repository, string objectName = "object") where TOther : class, ICloud
    {
        TOther relatedObject = default;

        if (dto.OnPremId != 0L)
        {
            relatedObject = repository.FindById(dto.OnPremId, context);
        }

        if (relatedObject == null)
        {
            relatedObject = repository.FindByAsNoTracking(x => x.CloudId == dto.CloudId, context).FirstOrDefault();
        }

        return relatedObject;
    }
}
