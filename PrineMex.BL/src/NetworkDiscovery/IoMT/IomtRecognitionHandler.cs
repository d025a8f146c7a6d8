/*
 * Turns a device's stored fingerprint into a recognition request and, when the recognition service
 * answers, copies the matching brand, model and OS catalog records into the local database. The
 * public entry method runs a fixed sequence: decompress and parse the protobuf fingerprint, load
 * the recognition configuration for the environment chosen at construction, send a JSON form of
 * the fingerprint with a cleaned MAC, then fetch and upsert a catalog entry for each positive id
 * in the result. Each stage catches and logs its own exceptions; the first three turn failure into
 * a null result, while a failed upsert still lets the recognition result reach the caller. The
 * database context is passed in on every call and handed on to the configuration manager and
 * repositories, so the handler keeps no per-call state.
 */
using System.Configuration;
using K4os.Compression.LZ4;
using Google.Protobuf;
using Ralvorix.DataPlatform.Fingerprints;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IoMT;
using PrineMex.Domain.IT.Device;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.NetworkDiscovery.IoMT;
using PrineMex.IDL.IoMT;
using PrineMex.ISA.Recognition;
using PrineMex.Logging;
using PrineMex.SA.Recognition.Dtos;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.BL.NetworkDiscovery.IoMT;

public class IomtRecognitionHandler : IIomtRecognitionHandler
{
    private readonly IRecognitionApiCommunicator _recognitionApiCommunicator;
    private readonly IRecognitionConfigurationManager _recognitionConfigurationManager;
    private readonly IIomtCatalogBrandRepository _iomtCatalogBrandRepository;
    private readonly IIomtCatalogModelRepository _iomtCatalogModelRepository;
    private readonly IIomtCatalogOsRepository _iomtCatalogOsRepository;
    /// <summary>
    /// Fixed when the handler is built and used for every configuration lookup afterwards; changing
    /// the app setting needs a new instance.
    /// </summary>
    private readonly ConfigurationEnvironment _configurationEnvironment;

    public IomtRecognitionHandler(IRecognitionApiCommunicator recognitionApiCommunicator,
        IRecognitionConfigurationManager recognitionConfigurationManager,
        IIomtCatalogBrandRepository iomtCatalogBrandRepository,
        IIomtCatalogModelRepository iomtCatalogModelRepository,
        IIomtCatalogOsRepository iomtCatalogOsRepository)
    {
        _recognitionApiCommunicator = recognitionApiCommunicator;
        _recognitionConfigurationManager = recognitionConfigurationManager;
        _iomtCatalogBrandRepository = iomtCatalogBrandRepository;
        _iomtCatalogModelRepository = iomtCatalogModelRepository;
        _iomtCatalogOsRepository = iomtCatalogOsRepository;
        // A missing or non-integer setting falls back to Production; an integer such as "2" is
        // cast straight to the enum value 2.
        var environment = ConfigurationManager.AppSettings["Environment"];
        _configurationEnvironment = environment != null && int.TryParse(environment, out var environmentValue)
            ? (ConfigurationEnvironment)environmentValue
            : ConfigurationEnvironment.Production;
    }

    /// <summary>
    /// Returns null when the fingerprint is absent or unreadable, when configuration cannot be
    /// loaded, or when the request fails; upsert errors are swallowed, so a non-null result is
    /// returned even if the catalog was not updated.
    /// </summary>
    public async Task<IRecognitionData?> RecognizeAndUpsertCatalogAsync(Device device, IDbContext context)
    {
        var dto = BuildDevRecogInputDevice(device);
        if (dto == null)
            return null;

        // Loaded only after the fingerprint parses, so a device with no usable fingerprint never
        // touches the configuration store.
        var config = await GetRecognitionConfigurationAsync(context);
        if (config == null)
            return null;

        var result = await RecognizeWithOnlinePreferenceAsync(dto, device, config);
        if (result != null)
            await UpsertCatalogIfDeviceFoundAsync(result, config, context);
        return result;
    }

    /// <summary>
    /// Guards the parse with three limits: at most 1048576 compressed bytes, at most 10485760
    /// decompressed bytes, and a protobuf reader capped at the same 10485760 bytes with nesting
    /// depth 32. For example, a 2000000-byte compressed blob is rejected before decompression, and
    /// a 900000-byte blob that expands to 12000000 bytes is rejected before parsing. Every
    /// rejection or exception is logged and yields null.
    /// </summary>
    private DevRecogInputDevice? BuildDevRecogInputDevice(Device device)
    {
        var fingerprintBytes = device.DeviceFingerprint?.FingerprintBytes;
        // An empty byte array is treated the same as no fingerprint, so devices without one are
        // skipped quietly without an error log.
        if (fingerprintBytes == null || fingerprintBytes.Length == 0)
            return null;

        if (fingerprintBytes.Length > 1048576)
        {
            Log($"Fingerprint for {device.DeviceName} rejected: compressed size {fingerprintBytes.Length} bytes exceeds limit.", null, LogLevel.Error);
            return null;
        }

        try
        {
            // Expects the pickled layout written by LZ4Pickler.Pickle; other input throws and
            // lands in the catch below.
            var decompressedBytes = LZ4Pickler.Unpickle(fingerprintBytes);
            if (decompressedBytes.Length > 10485760)
            {
                Log($"Fingerprint for {device.DeviceName} rejected: decompressed size {decompressedBytes.Length} bytes exceeds limit.", null, LogLevel.Error);
                return null;
            }

            using var inputStream = new MemoryStream(decompressedBytes);
            // The size limit makes the reader throw instead of reading past 10485760 bytes, and
            // the recursion limit of 32 stops deeply nested messages; both errors are caught
            // below.
            using var codedInput = CodedInputStream.CreateWithLimits(inputStream, 10485760, 32);
            var dto = new DevRecogInputDevice();
            // Merging into a new, empty message means the result holds only what the fingerprint
            // contained.
            dto.MergeFrom(codedInput);
            Log($"Fingerprint for {device.DeviceName}: Fqdn={dto.Fqdn}, TcpPorts={dto.TcpPorts.Count}", null, LogLevel.Debug);
            return dto;
        }
        catch (Exception ex)
        {
            Log($"Failed to deserialize DevRecogInputDevice fingerprint for {device.DeviceName}: {ex.Message}", null, LogLevel.Error);
            return null;
        }
    }

    /// <summary>
    /// Builds the request shape the recognition service takes; an empty TCP port list becomes null
    /// so the null-skipping serializer leaves the field out instead of sending an empty array.
    /// </summary>
    private static SA.Recognition.Dtos.InputDevice MapInputDevice(DevRecogInputDevice dto, string mac)
    {
        var input = new SA.Recognition.Dtos.InputDevice
        {
            Mac = mac,
            Hostname = dto.Hostname,
            OpenTcpPorts = dto.TcpPorts?.Count > 0 ? dto.TcpPorts.ToList() : null
        };

        // Each protocol section (DICOM, HL7, POCT) is added only when the fingerprint has it, so a
        // device seen on none of these protocols sends just MAC, hostname and ports.
        if (dto.DicomInfo != null)
        {
            // Field names differ between the two models: ImplementationClassUid becomes ClassUid,
            // ImplementationVersion becomes VersionName, and StationName becomes Name.
            input.Dicom = new DicomInput
            {
                ClassUid = dto.DicomInfo.ImplementationClassUid,
                VersionName = dto.DicomInfo.ImplementationVersion,
                ApplicationEntity = dto.DicomInfo.ApplicationEntity,
                Manufacturer = dto.DicomInfo.Manufacturer,
                Model = dto.DicomInfo.Model,
                SerialNumber = dto.DicomInfo.SerialNumber,
                SoftwareVersion = dto.DicomInfo.SoftwareVersion,
                Name = dto.DicomInfo.StationName
            };
        }
        if (dto.Hl7Info != null)
        {
            input.Hl7 = new Hl7Input
            {
                ApplicationEntity = dto.Hl7Info.ApplicationEntity,
                StationName = dto.Hl7Info.StationName,
                Modality = dto.Hl7Info.Modality,
                DeviceType = dto.Hl7Info.DeviceType,
                SerialNumber = dto.Hl7Info.SerialNumber,
                Manufacturer = dto.Hl7Info.Manufacturer,
                SendingApplication = dto.Hl7Info.SendingApplication,
                SendingFacility = dto.Hl7Info.SendingFacility,
                ReceivingApplication = dto.Hl7Info.ReceivingApplication,
                ReceivingFacility = dto.Hl7Info.ReceivingFacility
            };
        }

        if (dto.PoctInfo != null)
        {
            input.Poct = new PoctInput
            {
                Name = dto.PoctInfo.Name,
                Manufacturer = dto.PoctInfo.Manufacturer,
                Model = dto.PoctInfo.Model,
                SerialNumber = dto.PoctInfo.SerialNumber,
                HardwareVersion = dto.PoctInfo.HardwareVersion,
                SoftwareVersion = dto.PoctInfo.SoftwareVersion
            };
        }

        return input;
    }

    private async Task<RecognitionConfiguration?> GetRecognitionConfigurationAsync(IDbContext context)
    {
        try
        {
            // Called with the environment read at construction and the caller's context.
            return await _recognitionConfigurationManager.GetRecognitionConfiguration(_configurationEnvironment, context);
        }
        catch (Exception ex)
        {
            // The exception object is passed to the logger here, unlike the fingerprint and
            // request failures, which log only the message.
            Log($"Failed to load recognition configuration: {ex.Message}", ex, LogLevel.Warn);
            return null;
        }
    }

    private async Task<IRecognitionData?> RecognizeWithOnlinePreferenceAsync(DevRecogInputDevice fingerprintDto, Device device, RecognitionConfiguration config)
    {
        try
        {
            // A null result from the cleaner becomes an empty string, so mapping and the request
            // always get a non-null MAC.
            var mac = new MacAddressCleaner().Convert(device.Mac) ?? string.Empty;
            var externalInput = MapInputDevice(fingerprintDto, mac);
            // Null values are dropped, so protocol sections that were never set and a null port
            // list do not appear in the JSON.
            var externalJson = JsonSerializers.SerializeObjectWithoutNullValues(externalInput);
            Log($"Recognition request (external JSON) for MAC {mac}", null, LogLevel.Debug);

            // The same cleaned MAC is passed both inside the JSON and as its own argument.
            return await _recognitionApiCommunicator.GetRecognitionResultFromDeviceJson(externalJson, mac, config);
        }
        catch (Exception ex)
        {
            Log($"Recognition request failed: {ex.Message}", null, LogLevel.Warn);
            return null;
        }
    }

    private async Task UpsertCatalogIfDeviceFoundAsync(IRecognitionData result, RecognitionConfiguration config, IDbContext context)
    {
        try
        {
            // The pattern "is > 0" skips null as well as zero or negative ids. For example,
            // BrandId 15, ModelId null and OsId 0 upsert only the brand. All three share one try,
            // so an exception during the brand upsert also skips the model and OS.
            if (result.BrandId is > 0)
                await UpsertBrandAsync(result.BrandId.Value, config, context);
            if (result.ModelId is > 0)
                await UpsertModelAsync(result.ModelId.Value, config, context);
            if (result.OsId is > 0)
                await UpsertOsAsync(result.OsId.Value, config, context);
        }
        catch (Exception ex)
        {
            Log($"❌ Error upserting IoMT catalog entries: {ex.Message}", ex, LogLevel.Warn);
        }
    }

    /// <summary>
    /// Asks the service for a one-id list and uses its first item; an empty or null reply logs an
    /// error and leaves the local row untouched. Otherwise an existing row with that id is
    /// overwritten and saved, or a new row is added and saved, so each call commits on its own.
    /// </summary>
    private async Task UpsertBrandAsync(long brandId, RecognitionConfiguration config, IDbContext context)
    {
        var brands = await _recognitionApiCommunicator.GetCatalogBrands([brandId], config);
        var brand = brands?.FirstOrDefault();
        if (brand == null)
        {
            Log($"Skipping upsert: no catalog brand returned for BrandId={brandId}.", null, LogLevel.Error);
            return;
        }


        var existing = _iomtCatalogBrandRepository.FindById(brandId, context);
        if (existing != null)
        {
            MapBrandToEntity(existing, brand);
            _iomtCatalogBrandRepository.UpdateAndSave(existing, context);
        }
        else
        {
            // The key comes from the returned record, so the local row is stored under the
            // catalog's own id.
            var entity = new IomtDeviceCatalogBrand { Id = brand.Id };
            MapBrandToEntity(entity, brand);
            _iomtCatalogBrandRepository.AddAndSave(entity, context);
        }
    }

    /// <summary>
    /// Overwrites every listed column with the fetched value, so a refresh replaces whatever the
    /// local row held; the Id is never touched here, so this also serves existing rows.
    /// </summary>
    private static void MapBrandToEntity(IomtDeviceCatalogBrand entity, CatalogBrand brand)
    {
        entity.Name = brand.Name;
        entity.CountryCode = brand.CountryCode;
        entity.Classes = brand.Classes;
        entity.LastUpdateTime = brand.LastUpdateTime;
        entity.LogoImageUrl = brand.LogoImageUrl;
        entity.BannerImageUrl = brand.BannerImageUrl;
        entity.WikipediaId = brand.WikipediaId;
        entity.WikipediaLangCode = brand.WikipediaLangCode;
        entity.WebsiteUrl = brand.WebsiteUrl;
        entity.SupportUrl = brand.SupportUrl;
        entity.SupportPhone = brand.SupportPhone;
        entity.FacebookAccount = brand.FacebookAccount;
        entity.TwitterAccount = brand.TwitterAccount;
        entity.InstagramAccount = brand.InstagramAccount;
        entity.PinterestAccount = brand.PinterestAccount;
        entity.YoutubeAccount = brand.YoutubeAccount;
        entity.LinkedInAccount = brand.LinkedInAccount;
        entity.WarrantyUrl = brand.WarrantyUrl;
        entity.WarrantyDirectUrl = brand.WarrantyDirectUrl;
        entity.CommunityUrl = brand.CommunityUrl;
        entity.MatchScore = brand.MatchScore;
        entity.LastOnlineUpdateTimeUtc = brand.LastOnlineUpdateTimeUtc;
    }

    /// <summary>
    /// Same fetch, find, then update-or-add pattern as the brand upsert, for the model repository.
    /// </summary>
    private async Task UpsertModelAsync(long modelId, RecognitionConfiguration config, IDbContext context)
    {
        var models = await _recognitionApiCommunicator.GetCatalogModels([modelId], config);
        var model = models?.FirstOrDefault();
        if (model == null)
        {
            Log($"Skipping upsert: no catalog model returned for ModelId={modelId}.", null, LogLevel.Error);
            return;
        }

        var existing = _iomtCatalogModelRepository.FindById(modelId, context);
        if (existing != null)
        {
            MapModelToEntity(existing, model);
            _iomtCatalogModelRepository.UpdateAndSave(existing, context);
        }
        else
        {
            // Keyed by the id of the returned model, as with brands.
            var entity = new IomtDeviceCatalogModel { Id = model.Id };
            MapModelToEntity(entity, model);
            _iomtCatalogModelRepository.AddAndSave(entity, context);
        }
    }

    /// <summary>
    /// Copies the model's catalog fields, including its TypeId, BrandId and FamilyId, onto the
    /// entity; the Id is left to the caller.
    /// </summary>
    private static void MapModelToEntity(IomtDeviceCatalogModel entity, CatalogModel model)
    {
        entity.Name = model.Name;
        entity.LastUpdateTime = model.LastUpdateTime;
        entity.TypeId = model.TypeId;
        entity.BrandId = model.BrandId;
        entity.ModelCodes = model.ModelCodes;
        entity.IsFamily = model.IsFamily;
        entity.FamilyId = model.FamilyId;
        entity.ReleaseDate = model.ReleaseDate;
        entity.EndOfSupportDate = model.EndOfSupportDate;
        entity.EndOfLifeDate = model.EndOfLifeDate;
        entity.ManualUrl = model.ManualUrl;
        entity.FaqUrl = model.FaqUrl;
        entity.Popularity = model.Popularity;
        entity.PriceClass = model.PriceClass;
        entity.ProductClass = model.ProductClass;
        entity.MatchScore = model.MatchScore;
        entity.SmartHomeAppleHomeKit = model.SmartHomeAppleHomeKit;
        entity.SmartHomeIftttHandle = model.SmartHomeIftttHandle;
        entity.SmartHomeHomeAssistantHandle = model.SmartHomeHomeAssistantHandle;
        entity.SmartHomeOpenHabHandle = model.SmartHomeOpenHabHandle;
        entity.SmartHomeAmazonAlexa = model.SmartHomeAmazonAlexa;
        entity.SmartHomeAmazonAlexaLanguageCodes = model.SmartHomeAmazonAlexaLanguageCodes;
        entity.SmartHomeGoogleAssistant = model.SmartHomeGoogleAssistant;
        entity.SmartHomeGoogleAssistantLanguageCodes = model.SmartHomeGoogleAssistantLanguageCodes;
        entity.LastOnlineUpdateTimeUtc = model.LastOnlineUpdateTimeUtc;
    }

    /// <summary>
    /// Same fetch, find, then update-or-add pattern as the brand and model upserts, for the OS
    /// repository.
    /// </summary>
    private async Task UpsertOsAsync(long osId, RecognitionConfiguration config, IDbContext context)
    {
        var oses = await _recognitionApiCommunicator.GetCatalogOses([osId], config);
        var os = oses?.FirstOrDefault();
        if (os == null)
        {
            Log($"Skipping upsert: no catalog OS returned for OsId={osId}.", null, LogLevel.Error);
            return;
        }

        var existing = _iomtCatalogOsRepository.FindById(osId, context);
        if (existing != null)
        {
            MapOsToEntity(existing, os);
            _iomtCatalogOsRepository.UpdateAndSave(existing, context);
        }
        else
        {
            // Keyed by the id of the returned OS record.
            var entity = new IomtDeviceCatalogOs { Id = os.Id };
            MapOsToEntity(entity, os);
            _iomtCatalogOsRepository.AddAndSave(entity, context);
        }
    }

    /// <summary>
    /// Copies the OS catalog fields, including MakeId and ParentId, onto the entity; the Id is left
    /// to the caller.
    /// </summary>
    private static void MapOsToEntity(IomtDeviceCatalogOs entity, CatalogOs os)
    {
        entity.Name = os.Name;
        entity.Version = os.Version;
        entity.Build = os.Build;
        entity.FullName = os.FullName;
        entity.LastUpdateTime = os.LastUpdateTime;
        entity.MakeId = os.MakeId;
        entity.ParentId = os.ParentId;
        entity.ReleaseDate = os.ReleaseDate;
        entity.EndOfSupportDate = os.EndOfSupportDate;
        entity.EndOfLifeDate = os.EndOfLifeDate;
        entity.LogoImageUrl = os.LogoImageUrl;
        entity.BannerImageUrl = os.BannerImageUrl;
        entity.WikipediaId = os.WikipediaId;
        entity.WikipediaLangCode = os.WikipediaLangCode;
        entity.WebsiteUrl = os.WebsiteUrl;
        entity.SupportUrl = os.SupportUrl;
        entity.SupportPhone = os.SupportPhone;
        entity.FacebookAccount = os.FacebookAccount;
        entity.TwitterAccount = os.TwitterAccount;
        entity.MatchScore = os.MatchScore;
        entity.LastOnlineUpdateTimeUtc = os.LastOnlineUpdateTimeUtc;
    }

    /// <summary>
    /// Every message from this handler goes to the IomtRecognitionHandler log section and is
    /// written to files only.
    /// </summary>
    private static void Log(string message, Exception? ex, LogLevel logLevel)
    {
        Logger.LogSection(LogSection.IomtRecognitionHandler, logLevel, ex, message, LoggingType.Files);
    }
}
