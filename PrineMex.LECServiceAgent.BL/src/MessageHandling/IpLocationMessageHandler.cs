/*
 * Applies IP location add, update and remove messages to the on-premises store and answers each
 * with one acknowledgement. Add and update messages share one upsert path. It looks the record up
 * by on-prem id and then by cloud id, and maps it from the DTO. It then checks for a parsable,
 * ordered, non-overlapping address range and a name before saving. After a save it refreshes asset
 * locations and sends a cache update. Removal moves assets to location -1 before deleting, and
 * validation failures and exceptions come back through the acknowledgement rather than being
 * thrown.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.IpLocation;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.IpAddresses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class IpLocationMessageHandler: MessageHandler<IpLocation, IpLocationDto>
    {
        /// <summary>
        /// Every lookup through this repository is no-tracking, so changes are written back
        /// explicitly with UpdateAndSave and AddAndSave.
        /// </summary>
        private readonly IIpLocationRepository repository;
        /// <summary>
        /// Keeps asset locations in step with the ranges: assets are reassigned on delete,
        /// reevaluated on update and set for a new location on add.
        /// </summary>
        private readonly IAssetRepository assetRepository;

        public IpLocationMessageHandler(IIpLocationRepository repository, IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory, IScanConfig scanConfig, ILogging logging, IAssetRepository assetRepository)
            : base(dbContextFactory, systemUpdateRepository,
                dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
            this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        }

        protected override IEnumerable<LecMessageResult> HandleAdd(IpLocationDto param, IDbConnection dbConnection)
        {
            try
            {
                // The context wraps the caller's connection and is disposed once the result list
                // is built; the private upsert runs entirely inside it.
                using (var context = this.DbContextFactory.Create(dbConnection, 41, "AddIpLocation::IpLocationMessageHandler", this.GetType().Name))
                {
                    // The acknowledgement starts out successful; the upsert turns Success off and
                    // sets ResultMessage if a check fails, and sets OnPremId only when a row is
                    // saved.
                    var result = this.CreateAcknowledgement(OnPremToLecMessageAction.AddIpLocation, param.CloudId, param.IpLocationId.ToString());

                    // This runs the shared upsert, so an add message for a location that already
                    // exists by id or cloud id updates that location instead of adding a second
                    // one.
                    this.HandleUpdate(param, context, result);

                    return new List<LecMessageResult>()
                    {
                        result
                    };
                }
            }
            catch (Exception ex)
            {
                // Any exception, from lookup, validation or saving, becomes a failed
                // acknowledgement carrying the exception instead of propagating to the caller.
                return new List<LecMessageResult>()
                {
                    this.CreateAcknowledgement(OnPremToLecMessageAction.AddIpLocation, param.CloudId, param.IpLocationId.ToString(), false, ex)
                };
            }
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(IpLocationDto param, IDbConnection dbConnection)
        {
            try
            {
                using (var context = this.DbContextFactory.Create(dbConnection, 58, "UpdateIpLocation::IpLocationMessageHandler", this.GetType().Name))
                {
                    var result = this.CreateAcknowledgement(OnPremToLecMessageAction.UpdateIpLocation, param);

                    // An update for a location that can't be found by id or cloud id creates it
                    // through the add branch.
                    this.HandleUpdate(param, context, result);

                    return new List<LecMessageResult>()
                    {
                        result
                    };
                }
            }
            catch (Exception ex)
            {
                return new List<LecMessageResult>()
                {
                    this.CreateAcknowledgement(OnPremToLecMessageAction.UpdateIpLocation, param, null, false, ex)
                };
            }
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(IpLocationDto param, IDbConnection dbConnection)
        {
            try
            {
                using (var context = this.DbContextFactory.Create(dbConnection, 75, "RemoveIpLocation::IpLocationMessageHandler", this.GetType().Name))
                {
                    // Looked up by on-prem id first, then by cloud id.
                    var item = this.GetIpLocation(param, context);

                    if (item is null)
                    {
                        return new List<LecMessageResult>
                        {
                            this.CreateAcknowledgement(OnPremToLecMessageAction.RemoveIpLocation, param,
                                $"An IpLocation with cloudId {param.CloudId} and IpLocationId {param.IpLocationId} was not found.", false)
                        };
                    }

                    var id = item.Id;

                    // Id -1 is the location that assets are moved to on removal, so it can't
                    // itself be removed.
                    if (id == -1)
                    {
                        return new List<LecMessageResult>
                        {
                           this.CreateAcknowledgement(OnPremToLecMessageAction.RemoveIpLocation, param, "Cant delete Default Ip Location", false)
                        };
                    }

                    // Assets are moved to -1 before the row is removed, so no asset is left
                    // pointing at a deleted location.
                    this.assetRepository.UpdateAssetLocation(id, -1, context);

                    this.repository.RemoveBy(t => t.Id == id, context);

                    this.HandleCacheUpdate(context);

                    var result = new List<LecMessageResult>()
                    {
                        this.CreateAcknowledgement(OnPremToLecMessageAction.RemoveIpLocation, param.CloudId, id.ToString())
                    };

                    return result;
                }
            }
            catch (Exception ex)
            {
                return new List<LecMessageResult>
                {
                    this.CreateAcknowledgement(OnPremToLecMessageAction.RemoveIpLocation, param, null, false, ex)
                };
            }
        }

        /// <summary>
        /// Example: a DTO with IpLocationId 7 and cloud id C updates row 7 if it exists, otherwise
        /// the row with cloud id C, and if neither exists a new row is built and added.
        /// </summary>
        private void HandleUpdate(IpLocationDto dto, IDbContext context, LecMessageResult result)
        {
            var item = this.GetIpLocation(dto, context);

            if (item is null)
            {
                var domain = MapIpLocation(dto);

                this.HandleAdd(domain, context, result);

                return;
            }

            MapIpLocation(dto, item);

            // The record's own id is excluded so its previous range is not counted as an overlap
            // with itself.
            var others = this.repository.FindByAsNoTracking(t => t.Id != item.Id, context);

            if (ValidateIpLocation(item, others, result))
            {
                this.repository.UpdateAndSave(item, context);

                // Reached only after a successful save, since a changed range can move assets
                // between locations; on a failed check nothing is written and no cache update is
                // sent.
                this.assetRepository.ReevaluateAssetLocations(context);

                this.HandleCacheUpdate(context);

                result.OnPremId = item.Id.ToString();
            }
        }

        /// <summary>
        /// Validates against every stored location before saving; OnPremId is read after AddAndSave
        /// rather than before it.
        /// </summary>
        private void HandleAdd(IpLocation domain, IDbContext context, LecMessageResult result)
        {
            var all = this.repository.GetAllAsNoTracking(context);

            if (ValidateIpLocation(domain, all, result))
            {
                this.repository.AddAndSave(domain, context);

                result.OnPremId = domain.Id.ToString();

                this.assetRepository.UpdateAssetLocation(domain, context);

                this.HandleCacheUpdate(context);
            }
        }

        /// <summary>
        /// The address checks run before the name check, so only the first failing rule's message
        /// ends up on the result.
        /// </summary>
        private static bool ValidateIpLocation(IpLocation domain, IList<IpLocation> others, LecMessageResult result)
        {
            if (!CheckOverlap(domain, others, result))
            {
                return false;
            }

            if (!CheckName(domain, result))
            {
                return false;
            }

            return true;
        }

        private static bool CheckName(IpLocation domain, LecMessageResult result)
        {
            if (string.IsNullOrWhiteSpace(domain.IPLocation))
            {
                result.Success = false;
                result.ResultMessage = "Name is required";
                return false;
            }

            return true;
        }

        private static bool CheckOverlap(IpLocation domain, IList<IpLocation> others, LecMessageResult result)
        {
            // The text is re-parsed here because mapping stores 0 when parsing fails, so StartIp
            // alone can't show that the address was bad.
            if (string.IsNullOrWhiteSpace(domain.RealStart) || IpTools.IPtoIPnumeric(domain.RealStart) == null)
            {
                result.Success = false;
                result.ResultMessage = "Start Ip is required";
                return false;
            }

            if (string.IsNullOrWhiteSpace(domain.RealEnd) || IpTools.IPtoIPnumeric(domain.RealEnd) == null)
            {
                result.Success = false;
                result.ResultMessage = "End Ip is required";
                return false;
            }

            // Compares the numeric forms, for example StartIp 20 with EndIp 10 is rejected, while
            // equal start and end (a single address) passes.
            if (domain.EndIp < domain.StartIp)
            {
                result.Success = false;
                result.ResultMessage = "End Ip can not be lower than Start Ip";
                return false;
            }

            // Ranges are inclusive, so two ranges that only share an end address still overlap,
            // for example 10 to 20 against 20 to 30.
            var overlapping = others.Where(i =>
                i.StartIp <= domain.EndIp &&
                i.EndIp >= domain.StartIp).Select(t => t.IPLocation).ToList();

            // Every overlapping location's name is listed in the message, joined by commas.
            if (overlapping.Any())
            {
                result.Success = false;
                result.ResultMessage = "There is another IP Location with a IP Range (" + string.Join(", ", overlapping);
                return false;
            }

            return true;
        }

        private void HandleCacheUpdate(IDbContext context)
        {
            // Marks IP location data as changed so cached copies get refreshed.
            SystemUpdateRepository.UpdateCacheItems(context, SystemUpdate.IpLocation);
        }

        private IpLocation GetIpLocation(IpLocationDto dto, IDbContext dbContext)
        {
            IpLocation item = null;

            // The id lookup comes first; the cloud id is the fallback when no id was sent or no
            // row has it, an empty cloud id skips the fallback, and with duplicates the first
            // match wins.
            if (dto.IpLocationId is not null)
            {
                item = this.repository.FindByAsNoTracking(t => t.Id == dto.IpLocationId.Value, dbContext)?.FirstOrDefault();
            }

            if (item is null && !string.IsNullOrEmpty(dto.CloudId))
            {
                item = this.repository
                    .FindByAsNoTracking(t => t.CloudId == dto.CloudId, dbContext)?.FirstOrDefault();
            }

            return item;
        }


        private static IpLocation MapIpLocation(IpLocationDto dto)
        {
            // A DTO without IpLocationId yields Id 0.
            var item = new IpLocation
            {
                Id = dto.IpLocationId ?? default,
                CloudId = dto.CloudId
            };

            MapIpLocation(dto, item);

            return item;
        }

        private static void MapIpLocation(IpLocationDto dto, IpLocation domain)
        {
            domain.IPLocation = dto.IpLocation;
            domain.RealStart = dto.RealStart;
            domain.RealEnd = dto.RealEnd;
            // Unparsable addresses become 0 here instead of failing; CheckOverlap rejects them
            // afterwards by re-parsing the text fields.
            domain.StartIp = IpTools.IPtoIPnumeric(dto.RealStart) ?? 0;
            domain.EndIp = IpTools.IPtoIPnumeric(dto.RealEnd) ?? 0;
        }
    }
}
