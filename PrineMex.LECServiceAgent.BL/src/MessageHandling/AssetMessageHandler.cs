/*
 * Applies asset messages to the on-prem database and answers each one with a list of
 * LecMessageResult acknowledgements. Add and update share one path: the asset's state and type are
 * resolved first, then the DTO is mapped onto an existing Asset or a new one, which is then saved.
 * Delete and the named actions first look the asset up by its on-prem id and then by its cloud id.
 * The actions write a chevent row, ping the asset, remove the asset or mark it as existing, or
 * start a resync of its groups. Failures inside the handlers are turned into failed
 * acknowledgements instead of being thrown.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.LECServiceAgent.Interfaces.IBL.MasterData;
using PrineMex.Syncer.Triggers;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.IpAddresses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using PrineMex.Syncer.Resync;

namespace PrineMex.LECServiceAgent.BL.MessageHandling;

/// <summary>
/// Message handler for Asset entities carried as AssetDto; the base class supplies the context
/// factory, date service, scan configuration and TypeName used below.
/// </summary>
public class AssetMessageHandler : MessageHandler<Asset, AssetDto>
{
    private readonly IAssetRepository assetRepository;

    private readonly IAssetStateManager assetStateManager;

    private readonly IAssetTypeManager assetTypeManager;

    /// <summary>
    /// Runs the dependent-data cleanup that comes before an asset row is removed, in both delete
    /// paths.
    /// </summary>
    private readonly ICleanup cleanup;

    /// <summary>
    /// Raw database access used for the chevent insert, the cfgmgt lookup and the connection string
    /// handed to resync.
    /// </summary>
    private readonly IDB db;

    private readonly IAssetGroupRepository assetGroupRepository;

    private readonly IAssetMacAddressManager assetMacAddressManager;

    private readonly IResyncService resyncService;

    /// <summary>
    /// Every dependency kept in this class is null-checked here; the rest are passed to the base
    /// class, which exposes the scan configuration and the date service.
    /// </summary>
    public AssetMessageHandler(IAssetRepository assetRepository, IScanConfig scanConfig, IAssetStateManager assetStateManager, IAssetTypeManager assetTypeManager, ICleanup cleanup, IDbContextFactory dbContextFactory, ISystemUpdateRepository systemUpdateRepository, IDB db, IDateTimeService dateTimeService, ICloudConfigurationRepository cloudConfigurationRepository, IAssetGroupRepository assetGroupRepository, IAssetMacAddressManager assetMacAddressManager, IRoundTripJobExecutorFactory jobExecutorFactory, ILogging logging, IResyncService resyncService)
        : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
    {
        this.assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
        this.assetStateManager = assetStateManager ?? throw new ArgumentNullException("assetStateManager");
        this.assetTypeManager = assetTypeManager ?? throw new ArgumentNullException("assetTypeManager");
        this.cleanup = cleanup ?? throw new ArgumentNullException("cleanup");
        this.db = db ?? throw new ArgumentNullException("db");
        this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException("assetGroupRepository");
        this.assetMacAddressManager = assetMacAddressManager ?? throw new ArgumentNullException("assetMacAddressManager");
        this.resyncService = resyncService ?? throw new ArgumentNullException("resyncService");
    }

    /// <summary>
    /// The list starts empty and collects any failed acknowledgements from the state and type
    /// lookups. When those fail, the helper returns null and only those failures go back; otherwise
    /// a success acknowledgement carrying the on-prem asset id is appended. Any exception adds one
    /// failed acknowledgement to whatever is already in the list.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAdd(AssetDto param, IDbConnection dbConnection)
    {
        List<LecMessageResult> list = new List<LecMessageResult>();
        try
        {
            using IDbContext dbContext = base.DbContextFactory.Create(dbConnection, 68, "", "HandleAdd");
            Asset asset = PostOrPutOnPremResourceGetOrCreateAtOnPrem(param, dbContext, list);
            if (asset != null)
            {
                list.Add(CreateAcknowledgement(OnPremToLecMessageAction.Add, param.CloudId, asset.Id.ToString()));
            }
            return list;
        }
        catch (Exception ex)
        {
            list.Add(CreateAcknowledgement(OnPremToLecMessageAction.Add, param.CloudId, null, success: false, ex));
            return list;
        }
    }

    /// <summary>
    /// Takes the same path as HandleAdd, so an update for an asset that cannot be found creates it
    /// instead of failing.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleUpdate(AssetDto param, IDbConnection dbConnection)
    {
        List<LecMessageResult> list = new List<LecMessageResult>();
        try
        {
            using IDbContext dbContext = base.DbContextFactory.Create(dbConnection, 91, "", "HandleUpdate");
            Asset asset = PostOrPutOnPremResourceGetOrCreateAtOnPrem(param, dbContext, list);
            if (asset != null)
            {
                list.Add(CreateAcknowledgement(OnPremToLecMessageAction.Update, param.CloudId, asset.Id.ToString()));
            }
            return list;
        }
        catch (Exception ex)
        {
            list.Add(CreateAcknowledgement(OnPremToLecMessageAction.Update, param, null, success: false, ex));
            return list;
        }
    }

    /// <summary>
    /// Deleting an asset that cannot be found is still acknowledged as a success, so a repeated
    /// delete message does not produce an error.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleDelete(AssetDto param, IDbConnection dbConnection)
    {
        try
        {
            using IDbContext dbContext = base.DbContextFactory.Create(dbConnection, 113, "", "HandleDelete");
            Asset asset = GetAsset(param, dbContext);
            if (asset != null)
            {
                // The cleanup runs on the asset's id before its row is removed through the
                // repository.
                cleanup.DeleteAssetList(dbConnection, dbContext, new List<int> { asset.Id });
                assetRepository.RemoveBy((Asset x) => x.Id == asset.Id, dbContext);
            }
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Delete, param) };
        }
        catch (Exception ex)
        {
            return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Delete, param, null, success: false, ex) };
        }
    }

    /// <summary>
    /// The context and the asset lookup sit outside the try block, so exceptions they raise reach
    /// the caller instead of becoming acknowledgements.
    /// </summary>
    protected override IEnumerable<LecMessageResult> HandleAction(AssetDto param, IDbConnection dbConnection, string action, string operationId)
    {
        List<LecMessageResult> list = new List<LecMessageResult>();
        using IDbContext dbContext = base.DbContextFactory.Create(dbConnection, 134, "", "HandleAction");
        Asset asset = GetAsset(param, dbContext);
        if (asset == null)
        {
            // A group update can run without a local asset, as long as the DTO carries an on-prem
            // id; that id is then used for the resync.
            if (action == "UpdateAssetGroups" && param.OnPremId.HasValue)
            {
                SetAssetGroupsOnAssets(null, param, list, operationId);
            }
            else
            {
                list.Add(GetNotSetResult(param, OnPremToLecMessageAction.HandleAction));
            }
            return list;
        }
        try
        {
            // Action names are compared case-sensitively. An unrecognised action matches no case
            // and returns an empty list.
            switch (action)
            {
                case "reportbusy":
                case "locked":
                    // Both report actions insert a chevent row and differ only in the code written
                    // to its warnfactor column: 2 here, 5 for the next pair.
                    HandleReportBusyAction(asset, param, dbConnection, 2, list);
                    break;
                case "newport":
                case "new":
                    HandleReportBusyAction(asset, param, dbConnection, 5, list);
                    break;
                case "poll":
                    HandlePollAction(asset, param, list);
                    break;
                case "reqslocked":
                case "pingit":
                    HandleReqsHaveLocksAction(asset, param, dbConnection, dbContext, list);
                    break;
                case "UpdateAssetGroups":
                    SetAssetGroupsOnAssets(asset, param, list, operationId);
                    break;
            }
        }
        catch (Exception ex)
        {
            list.Add(CreateAcknowledgement(OnPremToLecMessageAction.HandleAction, param, null, success: false, ex));
        }
        return list;
    }

    /// <summary>
    /// The state is resolved before the type, and both lookups append their failures to result.
    /// Checking the whole list afterwards stops the save when either lookup failed, and both
    /// failures are reported together.
    /// </summary>
    private Asset PostOrPutOnPremResourceGetOrCreateAtOnPrem(AssetDto param, IDbContext dbContext, List<LecMessageResult> result)
    {
        AssetState assetState = GetAssetState(param, dbContext, result);
        AssetType assetType = GetAssetType(param, dbContext, result);
        if (result.Any((LecMessageResult x) => !x.Success))
        {
            return null;
        }
        Asset asset = GetAsset(param, dbContext);
        if (asset == null)
        {
            Asset asset2 = ConvertDtoToDomain(param, assetType, assetState);
            // The MAC address list is rebuilt from the single Mac value on both the create and the
            // update path.
            asset2.AssetMacAddresses = assetMacAddressManager.FillMacAddressesWithNewMacAddress(asset2.Mac, dbContext);
            DateTime databaseDateTime = DateTimeService.GetDatabaseDateTime();
            asset2.Firstseen = databaseDateTime;
            // The asset must be saved before it joins the default group, because the group call
            // uses the Id assigned by that save.
            assetRepository.AddAndSave(asset2, dbContext);
            assetGroupRepository.AddAssetsToDefaultGroup(new int[1] { asset2.Id }, dbContext);
            return asset2;
        }
        // On update, Firstseen is left as it was and only the mapped fields are overwritten.
        ConvertDtoToDomain(param, asset, assetType, assetState);
        asset.AssetMacAddresses = assetMacAddressManager.FillMacAddressesWithNewMacAddress(asset.Mac, dbContext);
        assetRepository.UpdateAndSave(asset, dbContext);
        return asset;
    }

    /// <summary>
    /// Looks the asset up by on-prem AssetId first, then by CloudId. For example, AssetId 12 with
    /// no matching row and CloudId "abc" falls back to the cloud-id lookup. Returns null when
    /// neither value is given or neither matches.
    /// </summary>
    private Asset GetAsset(AssetDto param, IDbContext dbContext)
    {
        Asset asset = null;
        if (param.AssetId.HasValue)
        {
            asset = assetRepository.GetAssetByIds(new List<int> { param.AssetId.Value }, dbContext)?.FirstOrDefault();
        }
        if (asset == null && !string.IsNullOrEmpty(param.CloudId))
        {
            asset = assetRepository.GetAssetByCloudIds(new List<string> { param.CloudId }, dbContext)?.FirstOrDefault();
        }
        return asset;
    }

    private LecMessageResult GetNotSetResult(AssetDto param, OnPremToLecMessageAction actionType)
    {
        // When AssetId is null, the text reads "Asset not found with Id=", with nothing after the
        // equals sign.
        return LecMessageResult.CreateFailAcknowledgement(actionType, param.CloudId, param.AssetId.ToString(), TypeName, $"Asset not found with Id={param.AssetId}");
    }

    /// <summary>
    /// A DTO without an asset type gets a placeholder with Id 0 that is not read from the database.
    /// Only a failed lookup of a given type returns null, and that adds a failed acknowledgement.
    /// </summary>
    private AssetType GetAssetType(AssetDto param, IDbContext dbContext, List<LecMessageResult> result)
    {
        AssetType assetType;
        if (param.AssetType != null)
        {
            assetType = assetTypeManager.GetAssetType(param.AssetType, dbContext);
        }
        else
        {
            assetType = new AssetType();
            assetType.Id = 0;
        }
        if (assetType == null)
        {
            result.Add(CreateAcknowledgement(OnPremToLecMessageAction.Add, param.CloudId, null, success: false, null, "Unable to retrieve AssetType from OnPrem Database"));
        }
        return assetType;
    }

    /// <summary>
    /// The state comes from the nested AssetCustom DTO. When it is absent, a placeholder with Id 1
    /// is used, and that matches the fallback used later when the custom record is filled.
    /// </summary>
    private AssetState GetAssetState(AssetDto param, IDbContext dbContext, List<LecMessageResult> result)
    {
        AssetStateDto assetStateDto = param.AssetCustom?.State;
        AssetState assetState;
        if (assetStateDto != null)
        {
            assetState = assetStateManager.GetAssetState(assetStateDto, dbContext);
        }
        else
        {
            assetState = new AssetState();
            assetState.Id = 1;
        }
        if (assetState == null)
        {
            result.Add(CreateAcknowledgement(OnPremToLecMessageAction.Add, param.CloudId, null, success: false, null, "Unable to retrieve AssetState from OnPrem Database"));
        }
        return assetState;
    }

    /// <summary>
    /// Writes a chevent row through raw SQL on the given connection, outside the EF context. The
    /// server column falls back to this scan server when the asset has none. Errors become a failed
    /// acknowledgement carrying the innermost exception message.
    /// </summary>
    private void HandleReportBusyAction(Asset asset, AssetDto param, IDbConnection dbConnection, int statusCode, ICollection<LecMessageResult> result)
    {
        try
        {
            db.ExecuteNonQuery(dbConnection, "INSERT INTO chevent (id,warnfactor,server) VALUES (@id, @cf, @server)", db.NewDBParameter("@id", asset.Id), db.NewDBParameter("@cf", statusCode), db.NewDBParameter("@server", asset.Scanserver ?? ScanConfig.ThisServer));
            result.Add(LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName, null));
        }
        catch (Exception ex)
        {
            result.Add(LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName, ex.GetInnermostExceptionMessage(string.Empty)));
        }
    }

    private void HandleReqsHaveLocksAction(Asset asset, AssetDto param, IDbConnection dbConnection, IDbContext dbContext, ICollection<LecMessageResult> result)
    {
        try
        {
            // ShouldDeleteAsset is nullable, so only an explicit true deletes; both null and false
            // mark the asset's cloud status as Existing.
            if (param.ShouldDeleteAsset == true)
            {
                cleanup.DeleteAssetList(dbConnection, dbContext, new List<int> { asset.Id });
                assetRepository.RemoveBy((Asset x) => x.Id == asset.Id, dbContext);
                // SaveChanges is called explicitly on this delete path, after the cleanup and the
                // removal.
                dbContext.SaveChanges();
                result.Add(LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName));
            }
            else
            {
                assetRepository.UpsertCloudStatus(dbConnection, asset.Id, CloudStatus.Existing);
                result.Add(LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName));
            }
        }
        catch (Exception ex)
        {
            // The failure acknowledgement here takes its cloud id from the stored asset instead of
            // from the DTO.
            result.Add(LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.HandleAction, asset.CloudId, asset.Id.ToString(), TypeName, ex.GetInnermostExceptionMessage(string.Empty)));
        }
    }

    /// <summary>
    /// Needs an id to resync. It uses the local asset's id when present, otherwise the DTO's
    /// OnPremId, and reports "not set" when neither exists. For example, asset null and OnPremId 42
    /// resyncs "42".
    /// </summary>
    private void SetAssetGroupsOnAssets(Asset asset, AssetDto param, ICollection<LecMessageResult> result, string operationId)
    {
        string text = asset?.Id.ToString() ?? param.OnPremId?.ToString() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(text))
        {
            result.Add(GetNotSetResult(param, OnPremToLecMessageAction.HandleAction));
            return;
        }
        string arg = asset?.CloudId ?? param.CloudId;
        try
        {
            // The async resync is waited on synchronously, which blocks this thread until it
            // completes. GetAwaiter().GetResult() rethrows the task's own exception, so the catch
            // below sees it unwrapped.
            resyncService.Resync(db.ConnectionString, RootEntity.Asset, text, param.CloudId, operationId).GetAwaiter().GetResult();
            result.Add(LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.HandleAction, arg, text, TypeName));
        }
        catch (Exception ex)
        {
            result.Add(LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.HandleAction, arg, text, TypeName, ex.GetInnermostExceptionMessage(string.Empty)));
        }
    }

    /// <summary>
    /// Picks a ping target by asset type. A retry is only allowed when an FQDN is set, and the
    /// cfgmgt check only when there is an FQDN or a name. The resulting PingStatus is sent back as
    /// JSON in the success acknowledgement.
    /// </summary>
    private void HandlePollAction(Asset asset, AssetDto param, ICollection<LecMessageResult> result)
    {
        try
        {
            string text = GetIpOrNameForPing(asset);
            bool shouldPingByIpIfResultIsDestinationHostUnreachable = !string.IsNullOrWhiteSpace(asset.FQDN);
            bool hasFqdnOrAssetName = !string.IsNullOrWhiteSpace(asset.FQDN) || !string.IsNullOrWhiteSpace(asset.AssetName);
            PingStatus pingStats = new PingStatus();
            GetPollStatus(text, shouldPingByIpIfResultIsDestinationHostUnreachable, asset, hasFqdnOrAssetName, pingStats);
            result.Add(LecMessageResult.CreateSuccessAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName, JsonConvert.SerializeObject(pingStats)));
        }
        catch (Exception ex)
        {
            result.Add(LecMessageResult.CreateFailAcknowledgement(OnPremToLecMessageAction.HandleAction, param.CloudId, asset.Id.ToString(), TypeName, ex.GetInnermostExceptionMessage(string.Empty)));
        }
    }

    /// <summary>
    /// An empty target leaves pingStats untouched, so Result stays None when no ping is ever sent.
    /// Each attempt waits up to 4000 ms, and any exception, such as a name that cannot be resolved,
    /// counts as Failed.
    /// </summary>
    private static void Ping(string ip, Ping ping, PingStatus pingStats)
    {
        if (string.IsNullOrEmpty(ip))
        {
            return;
        }
        try
        {
            PingReply pingReply = ping.Send(ip, 4000);
            if (pingReply != null && pingReply.Status == IPStatus.Success)
            {
                pingStats.Result = PingResult.Success;
                // An IPv6 reply still counts as Success but records no TTL; only IPv4 replies set
                // IsIpv4 and TllReply for the cfgmgt comparison.
                if (pingReply.Address.AddressFamily != AddressFamily.InterNetwork)
                {
                    return;
                }
                pingStats.IsIpv4 = true;
                pingStats.TllReply = pingReply.Options.Ttl;
            }
            else
            {
                pingStats.Result = PingResult.Failed;
            }
        }
        catch
        {
            pingStats.Result = PingResult.Failed;
        }
    }

    /// <summary>
    /// CloudId is assigned only when a new asset is built, so updates never change an existing
    /// asset's cloud id.
    /// </summary>
    private Asset ConvertDtoToDomain(AssetDto param, AssetType assetType, AssetState assetState)
    {
        Asset asset = new Asset();
        asset.CloudId = param.CloudId;
        ConvertDtoToDomain(param, asset, assetType, assetState);
        return asset;
    }

    /// <summary>
    /// Copies the DTO onto domain for both new and existing assets. Fields that the DTO can leave
    /// unset, such as the IP address and AssetUnique, keep their previous values on update.
    /// </summary>
    private void ConvertDtoToDomain(AssetDto dto, Asset domain, AssetType dbAssetType, AssetState dbState)
    {
        domain.AssetName = dto.AssetName;
        domain.AssetNameLock = dto.AssetNameLock;
        domain.AssetTypeLock = dto.AssetTypeLock;
        domain.Description = dto.Description;
        domain.Descriptionlock = dto.DescriptionLock;
        // Link-local and CGNAT addresses are not stored, so on update the asset keeps its previous
        // IPAddress and IPNumeric.
        if (!IpTools.IsLinkLocal(dto.IpAddress) && !IpTools.IsCgnat(dto.IpAddress))
        {
            domain.IPAddress = dto.IpAddress;
            domain.IPNumeric = IpTools.IPtoIPnumeric(dto.IpAddress);
        }
        domain.Scanserver = (string.IsNullOrWhiteSpace(dto.ScanServer) ? ScanConfig.ThisServer : dto.ScanServer);
        domain.FQDN = dto.Fqdn;
        domain.Mac = dto.MacAddress?.ToUpper();
        domain.ManualMAC = dto.ManualMac;
        // A missing database type maps to asset type 0.
        domain.Assettype = (AssetTypes)((dbAssetType == null) ? 0 : dbAssetType.Id);
        // Windows assets with no domain get "WORKGROUP". Other asset types keep the DTO value,
        // even when it is empty or null.
        domain.Domain = ((domain.Assettype == AssetTypes.Windows && string.IsNullOrEmpty(dto.Domain)) ? "WORKGROUP" : dto.Domain);
        // The first existing custom record is updated in place, and the list is then replaced by a
        // list holding only that record.
        AssetCustom assetCustom = ConvertDtoCustomToDomain(dto, dbState, domain.AssetCustom?[0]);
        domain.AssetCustom = new List<AssetCustom> { assetCustom };
        int? locationIdForIp = ScanConfig.TsysIPLocations?.GetLocationIdForIp(domain.IPAddress);
        // The location is looked up from the IP address stored on the asset, which can be the
        // previous one. A missing result or 0 becomes -1; for example, a lookup returning 7 stores
        // 7, and one returning 0 stores -1.
        domain.LocationID = ((locationIdForIp.HasValue && locationIdForIp != 0) ? locationIdForIp.Value : (-1));
        // A unique value from the DTO always wins. Otherwise an existing value is kept, and only a
        // blank one is generated, after all other fields have been assigned.
        if (!string.IsNullOrEmpty(dto.AssetUnique))
        {
            domain.AssetUnique = dto.AssetUnique;
        }
        else if (string.IsNullOrWhiteSpace(domain.AssetUnique))
        {
            domain.AssetUnique = domain.CreateAssetUnique();
        }
    }

    /// <summary>
    /// assetDto.AssetCustom must not be null here, since it is read without a check. AssetID is set
    /// only when the DTO carries an on-prem id, so a new asset's custom record gets no AssetID from
    /// the DTO. Each nullable date is converted from cloud time with its table and column name, and
    /// null stays null.
    /// </summary>
    private AssetCustom ConvertDtoCustomToDomain(AssetDto assetDto, AssetState dbState, AssetCustom assetCustom)
    {
        if (assetCustom == null)
        {
            assetCustom = new AssetCustom();
        }
        if (assetDto.AssetId.HasValue)
        {
            assetCustom.AssetID = assetDto.AssetId.Value;
        }
        assetCustom.PurchaseDate = ((!assetDto.AssetCustom.PurchaseDate.HasValue) ? assetDto.AssetCustom.PurchaseDate : DateTimeService.ConvertFromLec(assetDto.AssetCustom.PurchaseDate.Value, "tblAssetCustom", nameof(assetCustom.PurchaseDate)));
        assetCustom.PurchaseDateLock = assetDto.AssetCustom.PurchaseDateLock;
        assetCustom.Warrantydate = ((!assetDto.AssetCustom.WarrantyDate.HasValue) ? assetDto.AssetCustom.WarrantyDate : DateTimeService.ConvertFromLec(assetDto.AssetCustom.WarrantyDate.Value, "tblAssetCustom", nameof(assetCustom.Warrantydate)));
        assetCustom.WarrantyDateLock = assetDto.AssetCustom.WarrantyDateLock;
        assetCustom.Location = assetDto.AssetCustom.Location;
        assetCustom.LocationLock = assetDto.AssetCustom.LocationLock;
        assetCustom.DnsName = assetDto.AssetCustom.DnsName;
        assetCustom.Manufacturer = assetDto.AssetCustom.Manufacturer;
        assetCustom.ManufacturerLock = assetDto.AssetCustom.ManufacturerLock;
        assetCustom.Contact = assetDto.AssetCustom.Contact;
        assetCustom.ContactLock = assetDto.AssetCustom.ContactLock;
        assetCustom.Model = assetDto.AssetCustom.Model;
        assetCustom.ModelLock = assetDto.AssetCustom.ModelLock;
        assetCustom.Serialnumber = assetDto.AssetCustom.Serialnumber;
        assetCustom.SerialnumberLock = assetDto.AssetCustom.SerialnumberLock;
        assetCustom.SystemSku = assetDto.AssetCustom.SystemSku;
        assetCustom.LockSystemSku = assetDto.AssetCustom.LockSystemSku;
        assetCustom.PreventCleanup = assetDto.AssetCustom.PreventCleanup;
        assetCustom.State = dbState?.Id ?? 1;
        assetCustom.LastFullbackup = ((!assetDto.AssetCustom.LastFullBackup.HasValue) ? assetDto.AssetCustom.LastFullBackup : DateTimeService.ConvertFromLec(assetDto.AssetCustom.LastFullBackup.Value, "tblAssetCustom", nameof(assetCustom.LastFullbackup)));
        assetCustom.LastFullimage = ((!assetDto.AssetCustom.LastFullImage.HasValue) ? assetDto.AssetCustom.LastFullImage : DateTimeService.ConvertFromLec(assetDto.AssetCustom.LastFullImage.Value, "tblAssetCustom", nameof(assetCustom.LastFullimage)));
        assetCustom.LastPatched = ((!assetDto.AssetCustom.LastPatched.HasValue) ? assetDto.AssetCustom.LastPatched : DateTimeService.ConvertFromLec(assetDto.AssetCustom.LastPatched.Value, "tblAssetCustom", nameof(assetCustom.LastPatched)));
        assetCustom.Building = assetDto.AssetCustom.Building;
        assetCustom.Department = assetDto.AssetCustom.Department;
        assetCustom.Branchoffice = assetDto.AssetCustom.BranchOffice;
        assetCustom.BarCode = assetDto.AssetCustom.BarCode;
        assetCustom.OrderNumber = assetDto.AssetCustom.OrderNumber;
        return assetCustom;
    }

    /// <summary>
    /// Non-Windows assets are pinged by IP address. Windows assets are pinged by FQDN, then by
    /// AssetName, and an empty result makes the ping a no-op.
    /// </summary>
    private static string GetIpOrNameForPing(Asset asset)
    {
        if (asset.Assettype != AssetTypes.Windows)
        {
            return asset.IPAddress;
        }
        if (!string.IsNullOrWhiteSpace(asset.FQDN))
        {
            return asset.FQDN;
        }
        if (string.IsNullOrWhiteSpace(asset.AssetName))
        {
            return string.Empty;
        }
        return asset.AssetName;
    }

    /// <summary>
    /// A single Ping instance serves both attempts and is disposed at the end.
    /// </summary>
    private void GetPollStatus(string ip, bool shouldPingByIpIfResultIsDestinationHostUnreachable, Asset asset, bool hasFqdnOrAssetName, PingStatus pingStats)
    {
        using Ping ping = new Ping();
        Ping(ip, ping, pingStats);
        // When the first attempt fails and an FQDN exists, the second attempt uses AssetName and
        // overwrites the result of the first.
        if (pingStats.Result == PingResult.Failed && shouldPingByIpIfResultIsDestinationHostUnreachable)
        {
            ip = asset.AssetName;
            Ping(ip, ping, pingStats);
        }
        // The cfgmgt check runs only after a successful ping of an asset that has an FQDN or a
        // name.
        if (!hasFqdnOrAssetName || pingStats.Result != PingResult.Success)
        {
            return;
        }
        try
        {
            using DataTable dataTable = db.ExecuteDataset("SELECT * FROM AssetExt WHERE Username LIKE 'cfgmgt' AND Assetid = @assetId", db.NewDBParameter("@assetId", asset.Id));
            if (dataTable == null || dataTable.Rows.Count <= 0)
            {
                return;
            }
            string value = Utils.FixDbNull<string>(dataTable.Rows[0]["Value"]);
            // A reply TTL above the stored threshold turns Success into CfgMgt. For example, a
            // threshold of 64 with TTL 128 gives CfgMgt, and TTL 60 stays Success. Only IPv4
            // replies are compared.
            if (pingStats.IsIpv4 && !string.IsNullOrWhiteSpace(value) && int.TryParse(value, out var result) && pingStats.TllReply > result)
            {
                pingStats.Result = PingResult.CfgMgt;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Outcome of one poll, filled in by Ping and GetPollStatus and then serialized into the
    /// acknowledgement.
    /// </summary>
    private sealed class PingStatus
    {
        public PingResult Result { get; set; }

        public bool IsIpv4 { get; set; }

        public int TllReply { get; set; }
    }

    /// <summary>
    /// None remains when no ping was sent, because the target was empty.
    /// </summary>
    private enum PingResult
    {
        None,
        Success,
        Failed,
        CfgMgt
    }
}
