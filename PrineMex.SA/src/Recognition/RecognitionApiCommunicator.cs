/*
 * Talks to the recognition, risk insight/NVD, catalog and software normalization HTTP services.
 * Each public method builds a request body, passes it to GetRawResponseFromApi, and deserializes
 * the returned JSON with Newtonsoft into domain objects. GetRawResponseFromApi sends one attempt
 * through SendWebReqToGetResultFromApi, then SendApiRequestWithErrorHandlingAsync classifies the
 * outcome: it retries timeouts and 503 responses with capped exponential back-off, and turns 401,
 * 404 and network failures into exceptions. Successful bodies are checked for HTML before they are
 * returned, and they are dumped to files when the SaveRecognitionApiJson setting is 1. For device
 * recognition, CreateInputDevice turns each queued RecognitionInfo into an InputDevice by running
 * one setter per fingerprint category, and each setter logs and swallows its own failures.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using PrineMex.ISA.Recognition;
using PrineMex.Logging;
using PrineMex.SA.Recognition.Dtos;
using PrineMex.SA.Recognition.Dtos.RiskInsight;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using PassiveScanning = Ralvorix.PassiveScanning;

namespace PrineMex.SA.Recognition
{
    public partial class RecognitionApiCommunicator : IRecognitionApiCommunicator
    {
        /// <summary>
        /// Supplies MaxRetries, InitialRetryDelayInSec, MaxIntervalInSec, TimeoutInSec and
        /// UserAgent, which every HTTP attempt and retry reads.
        /// </summary>
        private readonly RecognitionApiCommunicatorOptions _options;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Turns the recognition type string into an asset type, which is then written out as its
        /// numeric value.
        /// </summary>
        private readonly IAssetTypeMapper _assetTypeMapper;
        /// <summary>
        /// Used only when the SaveRecognitionApiJson setting is 1, to write request and response
        /// text.
        /// </summary>
        private readonly IJsonToFileSaver _jsonToFileSaver;
        /// <summary>
        /// Sent as the LsAccountToken content header by GenerateHttpContent whenever the
        /// configuration token is null or empty.
        /// </summary>
        private string _nsToken;
        /// <summary>
        /// Evaluates to "HIGH", the enum member name upper-cased, and is passed as the severity
        /// option of every risk insight query.
        /// </summary>
        private static readonly string NvdCpeSeverity = nameof(RiskInsightSeverity.High).ToUpper();

        /// <summary>
        /// Lists the non-success statuses that get special handling. Any other non-success status,
        /// such as 500, becomes Unknown in SendWebReq; it is logged, not retried, and yields an
        /// empty body. Only the Timeout and ServiceUnavailable entries lead to retries.
        /// </summary>
        private static readonly Dictionary<HttpStatusCode, ApiResultErrorCode> StatusCodeToErrorCode = new Dictionary<HttpStatusCode, ApiResultErrorCode>
        {
            { HttpStatusCode.NotFound, ApiResultErrorCode.NotFound },
            { HttpStatusCode.GatewayTimeout, ApiResultErrorCode.Timeout },
            { HttpStatusCode.ServiceUnavailable, ApiResultErrorCode.ServiceUnavailable },
            { HttpStatusCode.BadRequest, ApiResultErrorCode.BadRequest },
            { HttpStatusCode.Unauthorized, ApiResultErrorCode.UnAuthorized }
        };

        public RecognitionApiCommunicator(
            IAssetTypeMapper assetTypeMapper,
            IHttpClientFactory httpClientFactory,
            IDateTimeService dateTimeService,
            RecognitionApiCommunicatorOptions options,
            IJsonToFileSaver jsonToFileSaver)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetTypeMapper = assetTypeMapper ?? throw new ArgumentNullException(nameof(assetTypeMapper));
            _jsonToFileSaver = jsonToFileSaver ?? throw new ArgumentNullException(nameof(jsonToFileSaver));

            BuildNvdCpeSeverityMapping();
        }
        
        /// <summary>
        /// Builds a risk insight query from the OS information and CPEs, posts it, and returns the
        /// parsed result with OsInformation attached. When IncludeNvdInformation is exactly "true",
        /// the result is then enriched with NVD data through further GET calls. Every failure is
        /// logged under the Nvd section with the operation GUID and rethrown.
        /// </summary>
        public async Task<DetectedRiskInsightResult> SendRiskInsightRequest(
            RecognitionConfiguration config,
            RiskInsightOSInformation osInformation,
            List<string> cpeList)
        {
            var operationGuid = Guid.NewGuid();
            var riskInsightQuery = GenerateRiskInsightQuery(osInformation, cpeList);

            // GenerateRiskInsightQuery drops blank and duplicate CPEs. A list such as [" ", ""]
            // therefore leaves zero CPEs, and the method returns an empty result without any HTTP
            // call.
            if ((riskInsightQuery.RiskInsightInventory?.RiskInsightAsset?.RiskInsightCpes?.Count ?? 0) == 0)
            {
                return new DetectedRiskInsightResult();
            }

            try
            {
                Logger.LogSection(LogSection.Nvd, LogLevel.Debug, $"Start get recognition results from recognition API | The operation guid is {operationGuid}", LoggingType.ApplicationInsight);
                Logger.LogSection(LogSection.Nvd, LogLevel.Trace, $"The devices that will be sent to the recognition API [{operationGuid}] CPEs: {string.Join(",", cpeList)}", LoggingType.ApplicationInsight);

                // The request path logs its own errors under the Recognition section, while this
                // method's catches log under Nvd.
                var rawResponse = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(riskInsightQuery), config, RecognitionApiSettings.RiskInsightApiUrl, operationGuid, LogSection.Recognition);
                // An empty body is what GetRawResponseFromApi returns for BadRequest and Unknown.
                // It deserializes to null and is replaced by an empty result, so callers get an
                // object rather than null.
                var riskInsightResult = JsonConvert.DeserializeObject<DetectedRiskInsightResult>(rawResponse) ?? new DetectedRiskInsightResult();
                // Attached after deserialization, so the result always carries the OS information
                // that was sent.
                riskInsightResult.OsInformation = osInformation;

                // The comparison is exact and case-sensitive, so "True" or a missing key skips the
                // NVD lookup.
                if (ConfigurationManager.AppSettings["IncludeNvdInformation"] == "true")
                {
                    await FillNvdCpesForRiskInsightResult(config, riskInsightResult);
                }

                return riskInsightResult;
            }
            catch (JsonException ex)
            {
                // JSON errors get their own message. The broader catch below handles everything
                // else, including the TimeOutException, NotReachableException and
                // UnauthorizedException raised by the retry logic.
                var message = $"Risk Insight service resulted in an invalid response. The operation guid is {operationGuid}";
                LogApiException(message, ex, LogSection.Nvd);

                throw;
            }
            catch (Exception ex)
            {
                var message = $"An unexpected exception occurred. The operation guid is {operationGuid}";
                LogApiException(message, ex, LogSection.Nvd);

                throw;
            }
        }

        /// <summary>
        /// Looks up NVD details for the vulnerabilities that risk insight returned, which are keyed
        /// by CPE. It returns early when there are none; otherwise it walks the dictionary chunk by
        /// chunk, sending one GET per chunk with its own operation GUID. It stops at the first
        /// failing chunk because every catch rethrows.
        /// </summary>
        private async Task FillNvdCpesForRiskInsightResult(RecognitionConfiguration config, DetectedRiskInsightResult detectedRiskInsightResult)
        {
            var detectedRiskInsightMatchVulnerability = detectedRiskInsightResult
                .DetectedRiskInsightMatch?
                .DetectedRiskInsightMatchAsset?
                .Vulnerabilities ?? new Dictionary<string, DetectedRiskInsightMatchVulnerability>();

            if (detectedRiskInsightMatchVulnerability.Count == 0)
            {
                return;
            }

            // Utils.Chunk is called with 20 as the chunk size, and the using declaration disposes
            // the enumerator when the loop ends or throws.
            using var chunks = Utils.Chunk(detectedRiskInsightMatchVulnerability, 20)
                .GetEnumerator();
            
            while (chunks.MoveNext())
            {
                var current = chunks.Current;

                var operationGuid = Guid.NewGuid();
                // Joins the CPE keys of the chunk with commas, so keys a and b give "a,b". A null
                // chunk yields an empty string, which the check below skips.
                var nvdCpes = string.Join(",", current?.Select(x => x.Key).ToList() ?? new List<string>());

                if (string.IsNullOrWhiteSpace(nvdCpes))
                {
                    continue;
                }

                try
                {
                    // Every chunk is applied through ProcessNvdInformation to the same result
                    // object that the caller receives.
                    await GetNvdInformationFromApi(config, detectedRiskInsightResult, operationGuid, nvdCpes);
                }
                catch (JsonException ex)
                {
                    var message = $"NVD API service response resulted in an invalid response. The operation guid is {operationGuid}";
                    LogApiException(message, ex, LogSection.Nvd);

                    throw;
                }
                catch (Exception ex)
                {
                    var message = $"NVD API service resulted in an unexpected exception. The operation guid is {operationGuid}";
                    LogApiException(message, ex, LogSection.Nvd);

                    throw;
                }
            }
        }

        /// <summary>
        /// Sends a GET with an empty body to the NVD URL template filled with the comma-joined
        /// CPEs, then deserializes the reply into a dictionary of NVD nodes and hands it to
        /// ProcessNvdInformation. Because the method is GET, SendWebReq puts the configuration
        /// token in a client header instead of on the content.
        /// </summary>
        private async Task GetNvdInformationFromApi(
            RecognitionConfiguration config,
            DetectedRiskInsightResult detectedRiskInsightResult,
            Guid operationGuid,
            string nvdCpes)
        {
            Logger.LogSection(LogSection.Nvd, LogLevel.Debug, $"Start get Nvd info from API service in chunks. The operation guid is {operationGuid}", LoggingType.ApplicationInsight);
            Logger.LogSection(LogSection.Nvd, LogLevel.Trace, $"The operation guid is {operationGuid}\nCpes that are sent in this chunk\n {nvdCpes}", LoggingType.ApplicationInsight);

            // The CPEs travel in the URL through string.Format, so RiskInsightNvdApiUrl must
            // contain a {0} placeholder for them to be sent.
            var dic = await GetRawResponseFromApi(
                HttpMethod.Get,
                cpe: string.Empty,
                config: config,
                url: string.Format(RecognitionApiSettings.RiskInsightNvdApiUrl, nvdCpes),
                operationGuid: operationGuid,
                logSection: LogSection.Recognition);
            
            // An empty body deserializes to null and falls back to an empty dictionary, so
            // ProcessNvdInformation still runs.
            var nvdInformationDictionary = JsonConvert.DeserializeObject<Dictionary<string, RiskInsightNvdInformationNode>>(dic)
                                           ?? new Dictionary<string, RiskInsightNvdInformationNode>();

            detectedRiskInsightResult?.ProcessNvdInformation(nvdInformationDictionary);
        }

        /// <summary>
        /// Wraps fixed query options, including the HIGH severity, around one asset built from the
        /// OS information and the cleaned CPE list. Cleaning removes null, empty and
        /// whitespace-only entries and then duplicates, compared ordinally: ["a", " ", "b", "a"]
        /// becomes a list holding "a" and "b".
        /// </summary>
        private RiskInsightQuery GenerateRiskInsightQuery(
            RiskInsightOSInformation osInformation,
            List<string> cpeList)
        {
            return new RiskInsightQuery
            {
                RiskInsightContext = new RiskInsightContext(
                    new RiskInsightOptions(
                        true, 
                        10000,
                        string.Empty,
                        string.Empty, 
                        NvdCpeSeverity)),
                RiskInsightInventory = new RiskInsightInventory(
                    new RiskInsightAsset(osInformation, cpeList
                        .Where(item => !string.IsNullOrWhiteSpace(item))
                        .Distinct()
                        .ToList())
                )};
        }

        /// <summary>
        /// Converts each queued item into an InputDevice, posts the whole batch to the recognition
        /// API in one request, and maps every returned device to a DeviceRecognition or an
        /// AssetRecognition according to targetType. Failures are logged with the operation GUID
        /// and rethrown. An empty body ends in an empty list because GetTargetData accepts a null
        /// result.
        /// </summary>
        public async Task<IList<IRecognitionData>> GetRecognitionResults(
            IReadOnlyCollection<RecognitionInfo> recognitionQueueItems,
            RecognitionConfiguration config,
            RecognitionTargetType targetType = RecognitionTargetType.Device)
        {
            var recognitionQuery = GenerateRecognitionQueryPost(recognitionQueueItems);

            var operationGuid = Guid.NewGuid();

            try
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "Start get recognition results from recognition API | The operation guid is " + operationGuid, LoggingType.ApplicationInsight);
                // The trace log lists the MACs in the same order as the queue items.
                Logger.LogSection(LogSection.Recognition, LogLevel.Trace, "The devices that will be sent to the recognition API [" + operationGuid + "] " + string.Join(",", recognitionQuery.Devices.Select(x => x.Mac)), LoggingType.ApplicationInsight);

                var recognitionResult = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(recognitionQuery), config, RecognitionApiSettings.RecognitionApiUrl, operationGuid, LogSection.Recognition);
                var result = JsonConvert.DeserializeObject<DevRecogResult>(recognitionResult);

                return GetTargetData(result, targetType);
            }
            catch (JsonException ex)
            {
                LogApiException("The recognition service result operation is an invalid response. The operation guid is " + operationGuid, ex, LogSection.Recognition);

                throw;
            }
            catch (Exception ex)
            {
                LogApiException("An exception during recognition process. The operation guid is " + operationGuid, ex, LogSection.Recognition);
                throw;
            }
        }
        
        /// <summary>
        /// Posts one device object that is already serialized, wrapped so it forms a one-element
        /// JSON array, and returns the first mapped DeviceRecognition. Unlike the batch method, it
        /// never throws: any exception is logged under the Import section and null is returned.
        /// Null is also returned when the response lists no devices.
        /// </summary>
        public async Task<IRecognitionData> GetRecognitionResultFromDeviceJson(string deviceJson, string mac, RecognitionConfiguration config)
        {
            // For example, {"mac":"x"} becomes [{"mac":"x"}]. The text is sent as it is, without
            // any further serialization.
            var deviceJsonWithoutBrackets = $"[{deviceJson}]";
            var operationGuid = Guid.NewGuid();

            try
            {
                Logger.LogSection(LogSection.Import, LogLevel.Debug, $"Calling the recognition API with operation guid {operationGuid} for device with mac {mac}", LoggingType.ApplicationInsight);
                var recognitionResult = await GetRawResponseFromApi(HttpMethod.Post, deviceJsonWithoutBrackets, config, RecognitionApiSettings.RecognitionApiUrl, operationGuid, LogSection.Import);

                var data = GetTargetData(JsonConvert.DeserializeObject<DevRecogResult>(recognitionResult), RecognitionTargetType.Device);

                return data?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Import, LogLevel.Error, ex, $"An exception occurred while fetching the recognition API data with operation guid {operationGuid} for device with mac {mac}", LoggingType.ApplicationInsight);
            }
            return null;
        }

        /// <summary>
        /// This method retrieves catalog brand details from the catalog API for the provided IDs.
        /// </summary>
        /// <param name="config">Recognition config</param>
        /// <param name="brandIds">brand IDs to retrieve</param>
        public async Task<IList<CatalogBrand>> GetCatalogBrands(IEnumerable<long> brandIds, RecognitionConfiguration config)
        {
            try
            {
                // All three catalog lookups post to the same CatalogApiUrl; they differ only in
                // which id list of CatalogLookup is filled.
                var catalogLookup = new CatalogLookup
                {
                    BrandIds = brandIds.ToList()
                };

                // Guid.Empty makes SendWebReqToGetResultFromApi leave the operation text out of
                // the duration log.
                string data = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(catalogLookup), config, RecognitionApiSettings.CatalogApiUrl, Guid.Empty, LogSection.Recognition);
                // A null or empty response produces an empty list rather than null.
                return GetCatalogBrandData(JsonConvert.DeserializeObject<CatalogLookupResult>(data));
            }
            catch (JsonException ex)
            {
                LogApiException("The catalog service results to an invalid operation.", ex, LogSection.Recognition);
                throw;
            }
            catch (Exception ex)
            {
                LogApiException("An exception during brands retrieval process.", ex, LogSection.Recognition);
                throw;
            }
        }

        /// <summary>
        /// This method retrieves catalog model details from the catalog API for the provided IDs.
        /// </summary>
        /// <param name="config">Recognition config</param>
        /// <param name="modelIds">model IDs to retrieve</param>
        public async Task<IList<CatalogModel>> GetCatalogModels(
            IEnumerable<long> modelIds,
            RecognitionConfiguration config)
        {
            try
            {
                var catalogLookup = new CatalogLookup
                {
                    ModelIds = modelIds.ToList(),
                };

                string data = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(catalogLookup), config, RecognitionApiSettings.CatalogApiUrl, Guid.Empty, LogSection.Recognition);
                return GetCatalogModelData(JsonConvert.DeserializeObject<CatalogLookupResult>(data));
            }
            catch (JsonException ex)
            {
                LogApiException("The catalog service results to an invalid operation.", ex, LogSection.Recognition);
                throw;
            }
            catch (Exception ex)
            {
                LogApiException("An exception during models retrieval process.", ex, LogSection.Recognition);
                throw;
            }
        }

        /// <summary>
        /// This method retrieves catalog os details from the catalog API for the provided IDs.
        /// </summary>
        /// <param name="config">Recognition config</param>
        /// <param name="osIds">OS IDs to retrieve</param>
        public async Task<IList<CatalogOs>> GetCatalogOses(IEnumerable<long> osIds, RecognitionConfiguration config)
        {
            try
            {
                var catalogLookup = new CatalogLookup
                {
                    OsIds = osIds.ToList()
                };

                string data = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(catalogLookup), config, RecognitionApiSettings.CatalogApiUrl, Guid.Empty, LogSection.Recognition);
                return GetCatalogOsData(JsonConvert.DeserializeObject<CatalogLookupResult>(data));
            }
            catch (JsonException ex)
            {
                LogApiException("The catalog service results to an invalid operation.", ex, LogSection.Recognition);
                throw;
            }
            catch (Exception ex)
            {
                LogApiException("An exception during os retrieval process.", ex, LogSection.Recognition);
                throw;
            }
        }

        /// <summary>
        /// Retrieve a list of <see cref="CatalogSoftware"/> from software normalization API
        /// </summary>
        /// <param name="softwareToNormalize"></param>
        /// <param name="config"></param>
        /// <returns>Normalized software</returns>
        public async Task<IList<CatalogSoftware>> GetCatalogSoftware(IEnumerable<SoftwareInventoryLookup> softwareToNormalize, RecognitionConfiguration config, AssetTypes assetType)
        {
            try
            {
                // The lookups are materialized once. A null sequence throws ArgumentNullException
                // inside the try, where the general catch logs and rethrows it.
                var softwareLookup = new CatalogSoftwareLookup
                {
                    Inventories = softwareToNormalize.ToList()
                };

                string data = await GetRawResponseFromApi(HttpMethod.Post, JsonSerializers.SerializeObjectWithoutNullValues(softwareLookup), config, RecognitionApiSettings.SoftwareNormalizationApiUrl, Guid.Empty, LogSection.Catalog);
                // The asset type is not sent to the API; it is only stamped onto each returned
                // entry.
                return GetSoftwareCatalogData(JsonConvert.DeserializeObject<SoftwareNormalizationLookupResult>(data), assetType);
            }
            catch (JsonException ex)
            {
                LogApiException("The catalog service results to an invalid operation.", ex, LogSection.Catalog);
                throw;
            }
            catch (Exception ex)
            {
                LogApiException("An exception during os retrieval process.", ex, LogSection.Catalog);
                throw;
            }
        }
        
        /// <summary>
        /// Maps every device in the response, including those whose recognition is null. Those are
        /// logged at Information level and become entries that carry the MAC and the mapper's
        /// result for a null type. A null response or a null device list gives an empty list.
        /// </summary>
        private IList<IRecognitionData> GetTargetData(DevRecogResult result, RecognitionTargetType targetType)
        {
            var data = new List<IRecognitionData>();

            if (result?.Devices != null)
            {
                foreach (var device in result.Devices)
                {
                    if (device.Recognition == null)
                    {
                        Logger.LogSection(LogSection.Recognition, LogLevel.Information, "The recognition API returned a null recognition for device with mac " + device.Mac, LoggingType.ApplicationInsight);
                    }
                    data.Add(GetRecognitionTargetData(device, targetType));
                }
            }

            return data;
        }

        /// <summary>
        /// Copies the recognition fields into the domain type that targetType selects. The two
        /// branches are identical except that Asset also sets DeviceId, leaving it null when the
        /// response carried Guid.Empty. Type is the mapped asset type formatted with "D", so it is
        /// stored as its integer text, such as "3", rather than as a member name. Any other target
        /// type throws ArgumentOutOfRangeException.
        /// </summary>
        private IRecognitionData GetRecognitionTargetData(OutputDevice device, RecognitionTargetType targetType)
        {
            return targetType switch
            {
                RecognitionTargetType.Device => new Domain.Recognition.DeviceRecognition
                {
                    MacAddress = device.Mac,
                    Brand = device.Recognition?.Brand,
                    MacVendor = device.Recognition?.MacVendor,
                    Model = device.Recognition?.Model,
                    Rank = device.Recognition?.Rank,
                    RecogType = device.Recognition?.RecogType,
                    TypeGroupName = device.Recognition?.TypeGroupName,
                    Type = _assetTypeMapper.MapStringToAssetType(device.Recognition?.Type).ToString("D"),
                    TypeName = device.Recognition?.TypeName,
                    OsBuild = device.Recognition?.OsBuild,
                    OsName = device.Recognition?.OsName,
                    OsVersion = device.Recognition?.OsVer,
                    Serial = device.Recognition?.Serial,
                    TypeId = device.Recognition?.TypeId,
                    BrandId = device.Recognition?.BrandId,
                    ModelId = device.Recognition?.ModelId,
                    OsId = device.Recognition?.OsId,
                    HwCpe = device.Recognition?.HwCpe,
                    FwCpe = device.Recognition?.FwCpe,
                    OsCpe = device.Recognition?.OsCpe,
                    SpecificType = device.Recognition?.SpecificType,
                    SpecificTypeName = device.Recognition?.SpecificTypeName,
                    OperationModes = device.Recognition?.OperationModes?.Select(x => (Domain.Recognition.OperationMode)x).ToList()
                },
                RecognitionTargetType.Asset => new AssetRecognition
                {
                    MacAddress = device.Mac,
                    Brand = device.Recognition?.Brand,
                    MacVendor = device.Recognition?.MacVendor,
                    Model = device.Recognition?.Model,
                    Rank = device.Recognition?.Rank,
                    RecogType = device.Recognition?.RecogType,
                    TypeGroupName = device.Recognition?.TypeGroupName,
                    Type = _assetTypeMapper.MapStringToAssetType(device.Recognition?.Type).ToString("D"),
                    TypeName = device.Recognition?.TypeName,
                    OsBuild = device.Recognition?.OsBuild,
                    OsName = device.Recognition?.OsName,
                    OsVersion = device.Recognition?.OsVer,
                    Serial = device.Recognition?.Serial,
                    TypeId = device.Recognition?.TypeId,
                    BrandId = device.Recognition?.BrandId,
                    ModelId = device.Recognition?.ModelId,
                    OsId = device.Recognition?.OsId,
                    HwCpe = device.Recognition?.HwCpe,
                    FwCpe = device.Recognition?.FwCpe,
                    OsCpe = device.Recognition?.OsCpe,
                    SpecificType = device.Recognition?.SpecificType,
                    SpecificTypeName = device.Recognition?.SpecificTypeName,
                    OperationModes = device.Recognition?.OperationModes?.Select(x => (Domain.Recognition.OperationMode)x).ToList(),
                    DeviceId = device.DeviceId == Guid.Empty ? null : device.DeviceId
                },
                _ => throw new ArgumentOutOfRangeException(nameof(targetType), targetType, @"The target type is not defined in the recognition service"),
            };
        }

        /// <summary>
        /// Pre-sizes the list to the number of brands and converts each dictionary value, ignoring
        /// the keys. Each entry asks the date service for the time separately, so entries in one
        /// batch can carry slightly different timestamps.
        /// </summary>
        private IList<CatalogBrand> GetCatalogBrandData(CatalogLookupResult result)
        {
            var catalogData = new List<CatalogBrand>(result?.Brands?.Count ?? 0);

            if (result?.Brands != null)
            {
                catalogData.AddRange(
                    result.Brands.Select(brand =>
                        brand.Value.ToCatalogBrand().SetLastOnlineUpdateTimeUtc(_dateTimeService.GetUtcDateTime())));
            }

            return catalogData;
        }

        /// <summary>
        /// Follows the brand mapping pattern for the Models dictionary, with a per-entry timestamp.
        /// </summary>
        private IList<CatalogModel> GetCatalogModelData(CatalogLookupResult result)
        {
            var catalogData = new List<CatalogModel>(result?.Models?.Count ?? 0);

            if (result?.Models != null)
            {
                catalogData.AddRange(
                    result.Models.Select(model =>
                        model.Value.ToCatalogModel().SetLastOnlineUpdateTimeUtc(_dateTimeService.GetUtcDateTime())));
            }

            return catalogData;
        }

        /// <summary>
        /// Follows the same pattern for the Oses dictionary; a null result or a null dictionary
        /// gives an empty list.
        /// </summary>
        private IList<CatalogOs> GetCatalogOsData(CatalogLookupResult result)
        {
            var catalogData = new List<CatalogOs>(result?.Oses?.Count ?? 0);

            if (result?.Oses != null)
            {
                catalogData.AddRange(
                    result.Oses.Select(os =>
                        os.Value.ToCatalogOs().SetLastOnlineUpdateTimeUtc(_dateTimeService.GetUtcDateTime())));
            }

            return catalogData;
        }

        private IList<CatalogSoftware> GetSoftwareCatalogData(SoftwareNormalizationLookupResult result, AssetTypes assetType)
        {
            // One catalog entry per raw hash, gathering the ids of every software it stands for.
            return result?.Inventories?.SelectMany(assetResult => assetResult.CatalogSoftwares).GroupBy(cs => cs.RawHash).Select(group =>
            {
                // AssetType is stored as the enum's integer value, and the timestamp is read once
                // per raw-hash group. A null result or null Inventories yields an empty list.
                var catalogSoftware = new CatalogSoftware { AssetType = (int)assetType, LastOnlineUpdateTimeUtc = _dateTimeService.GetUtcDateTime() };
                foreach (var cs in group)
                {
                    // CopyTo is applied for each entry of the group in turn, onto the one shared
                    // target created above.
                    cs.CopyTo(catalogSoftware);
                }

                return catalogSoftware;
            }).ToList() ?? new List<CatalogSoftware>(0);
        }

        /// <summary>
        /// Central request path used by every public method. It packs the body, token and URL into
        /// a fresh ApiRequestContext, sends once, and lets SendApiRequestWithErrorHandlingAsync
        /// retry or throw. The body is read only when the final code is None. For BadRequest or
        /// Unknown, the only other codes that come back without an exception, it returns an empty
        /// string, which callers then deserialize.
        /// </summary>
        private async Task<string> GetRawResponseFromApi(HttpMethod method, string cpe, RecognitionConfiguration config, string url, Guid operationGuid, LogSection logSection)
        {
            // The context is created per call, so RetryCount starts at 0 for every request and is
            // never shared between concurrent calls.
            var apiRequestContext = new ApiRequestContext
            {
                Cpe = cpe,
                Token = config.Token,
                Url = url
            };

            var apiResults = await SendWebReqToGetResultFromApi(method, apiRequestContext, operationGuid, logSection);
            // The first attempt's result goes in; the result that comes back may belong to a later
            // attempt.
            apiResults = await SendApiRequestWithErrorHandlingAsync(method, apiRequestContext, apiResults, operationGuid, logSection);

            var apiResponse = string.Empty;

            if (apiResults.ResultErrorCode == ApiResultErrorCode.None)
            {
                // The response is disposed after its body is read, and also when one of the
                // validations throws.
                using (apiResults.ApiResponseMessage)
                {
                    // The HTML checks run before the body is returned or saved. An HTML error page
                    // therefore raises NotReachableException instead of failing later in JSON
                    // parsing.
                    ValidateHttpResponse(apiResults.ApiResponseMessage, apiRequestContext.Url);
                    apiResponse = await apiResults.ApiResponseMessage.Content.ReadAsStringAsync();
                    ValidateApiResponseContent(apiResponse, apiRequestContext.Url);

                    // When the setting is 1, the request body and the response are written
                    // together under "RecognitionApi" with a new GUID as the name. Any other
                    // value, or a missing setting (default 0), writes nothing.
                    if (ConfigurationReader.GetIntSetting("SaveRecognitionApiJson", 0) == 1)
                    {
                        _jsonToFileSaver.WriteJsonToFile(new List<string>(2) { cpe, apiResponse }, "RecognitionApi", Guid.NewGuid().ToString());
                    }
                }
            }
            else if (ConfigurationReader.GetIntSetting("SaveRecognitionApiJson", 0) == 1)
            {
                // For failed calls only the request body is saved, since no response text was
                // read.
                _jsonToFileSaver.WriteJsonToFile(new List<string>(1) { cpe }, "RecognitionApi", Guid.NewGuid().ToString());
            }

            return apiResponse;
        }

        /// <summary>
        /// Throws NotReachableException when the Content-Type media type contains "text/html",
        /// compared without regard to case. Responses with no content or no Content-Type header
        /// pass unchecked.
        /// </summary>
        private static void ValidateHttpResponse(HttpResponseMessage response, string apiUrl)
        {
            if (response.Content == null)
            {
                return;
            }

            var mediaType = response.Content.Headers?.ContentType?.MediaType;
            if (mediaType != null && mediaType.Contains("text/html", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotReachableException(
                    apiUrl,
                    new InvalidOperationException("Received HTML response instead of expected data. The service may be temporarily unavailable or the URL may be incorrect."));
            }
        }

        /// <summary>
        /// A second HTML guard for pages sent under another content type. After leading whitespace
        /// is skipped, a body that starts with "&lt;!DOCTYPE" or "&lt;html" in any case throws. For
        /// example, "\n  &lt;HTML&gt;..." is rejected while {"a":1} passes. An empty body also
        /// passes and later deserializes to null.
        /// </summary>
        private static void ValidateApiResponseContent(string apiResponse, string apiUrl)
        {
            if (string.IsNullOrEmpty(apiResponse))
            {
                return;
            }

            var trimmedContent = apiResponse.AsSpan().TrimStart();
            if (trimmedContent.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase) ||
                trimmedContent.StartsWith("<html", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotReachableException(
                    apiUrl,
                    new InvalidOperationException("Received HTML content instead of expected JSON response. The service may be temporarily unavailable or the URL may be incorrect."));
            }
        }

        /// <summary>
        /// Decides what to do with one attempt's outcome. Unknown and BadRequest are logged and
        /// returned unchanged, UnAuthorized throws UnauthorizedException, NotFound (which also
        /// covers network errors) throws NotReachableException, and None passes through. Timeout
        /// and ServiceUnavailable are retried by recursion until another code appears or RetryCount
        /// reaches MaxRetries. With MaxRetries 3 and only timeouts, RetryCount goes 1, 2, 3: two
        /// retries are sent, three requests are made in total, and the third check throws
        /// TimeOutException.
        /// </summary>
        private async Task<GetResultFromApiResults> SendApiRequestWithErrorHandlingAsync(HttpMethod method, ApiRequestContext apiRequestContext, GetResultFromApiResults prevApiResults, Guid operationGuid, LogSection logSection)
        {
            if (prevApiResults.ResultErrorCode is ApiResultErrorCode.Unknown or ApiResultErrorCode.BadRequest)
            {
                Logger.LogSection(logSection, LogLevel.Error, HandleApiRequestExceptions(prevApiResults, operationGuid), LoggingType.ApplicationInsight);
                return prevApiResults;
            }

            if (prevApiResults.ResultErrorCode == ApiResultErrorCode.UnAuthorized)
            {
                Logger.LogSection(logSection, LogLevel.Error, HandleApiRequestExceptions(prevApiResults, operationGuid), LoggingType.ApplicationInsight);
                throw new UnauthorizedException();
            }

            if (prevApiResults.ResultErrorCode == ApiResultErrorCode.NotFound)
            {
                Logger.LogSection(logSection, LogLevel.Error, HandleApiRequestExceptions(prevApiResults, operationGuid), LoggingType.ApplicationInsight);
                throw new NotReachableException(apiRequestContext.Url, prevApiResults.ApiResultException);
            }

            if (prevApiResults.ResultErrorCode != ApiResultErrorCode.Timeout && prevApiResults.ResultErrorCode != ApiResultErrorCode.ServiceUnavailable)
            {
                return prevApiResults;
            }

            // RetryCount lives on the shared context, so each recursive level sees the increments
            // made by the levels above it.
            apiRequestContext.RetryCount++;

            // With MaxRetries of 1 or less no retry is sent, and the switch below throws at once.
            if (apiRequestContext.RetryCount < _options.MaxRetries)
            {
                prevApiResults = await SendAndTryCatchWebReq(method, apiRequestContext, prevApiResults, operationGuid, logSection);
                // The recursive call handles the new outcome. If it throws, the exception passes
                // straight up through every level.
                prevApiResults = await SendApiRequestWithErrorHandlingAsync(method, apiRequestContext, prevApiResults, operationGuid, logSection);
            }

            // A retryable code reaches this point only when the retries ran out. A successful
            // retry arrives here as None, and a later BadRequest or Unknown arrives unchanged;
            // both are returned.
            switch (prevApiResults.ResultErrorCode)
            {
                case ApiResultErrorCode.Timeout:
                    throw new TimeOutException(RecognitionApiSettings.RecognitionApiUrl, prevApiResults.ApiResultException, string.Empty);
                // ServiceUnavailable is also surfaced as a TimeOutException and differs from a
                // timeout only by its message.
                case ApiResultErrorCode.ServiceUnavailable:
                    throw new TimeOutException(RecognitionApiSettings.RecognitionApiUrl, prevApiResults.ApiResultException, "The recognition service is temporarily unavailable");
            }

            return prevApiResults;
        }

        /// <summary>
        /// Builds the log text for a failed attempt. When an HTTP response exists, the text ends
        /// with the status name and number, such as "it returns BadRequest (400)". When the attempt
        /// failed with an exception and has no response, the hint comes from the error code
        /// instead.
        /// </summary>
        private static string HandleApiRequestExceptions(GetResultFromApiResults apiRequestResult, Guid operationGuid)
        {
            string exceptionMessage;
            var exceptionErrorMessage = $"The recognition service results to an invalid API operation. The operation guid is {operationGuid}";

            if (apiRequestResult.ApiResponseMessage != null)
            {
                var statusCode = apiRequestResult.ApiResponseMessage.StatusCode;
                exceptionMessage = $"{exceptionErrorMessage}, it returns {statusCode} ({(int)statusCode})";
            }
            else
            {
                exceptionMessage = HandleAdditionalErrorRequirements(apiRequestResult.ResultErrorCode, exceptionErrorMessage);
            }

            return exceptionMessage;
        }

        /// <summary>
        /// Appends one hint per error code to the base message; codes without a listed case fall to
        /// the default hint.
        /// </summary>
        private static string HandleAdditionalErrorRequirements(ApiResultErrorCode apiRequestResult, string exceptionErrorMessage)
        {
            return apiRequestResult switch
            {
                ApiResultErrorCode.None => $"{exceptionErrorMessage}. No error code was returned",
                ApiResultErrorCode.Timeout => $"{exceptionErrorMessage}. The recognition service reached the server timeout",
                ApiResultErrorCode.NotFound => $"{exceptionErrorMessage}. Make sure we got the correct Api Url",
                ApiResultErrorCode.BadRequest => $"{exceptionErrorMessage}. Make sure the recognition API content data was formatted correctly",
                ApiResultErrorCode.UnAuthorized => $"{exceptionErrorMessage}. Make sure to pass the correct token"
                ,
                ApiResultErrorCode.ServiceUnavailable => $"{exceptionErrorMessage}. Temporary outage of the recognition service",
                _ => $"{exceptionErrorMessage}. Not yet handled http status code"
            };
        }

        /// <summary>
        /// Waits for the back-off delay, then sends a fresh attempt. The delay in seconds is
        /// 2^(RetryCount-1) times InitialRetryDelayInSec, capped at MaxIntervalInSec, and then
        /// converted to minutes. With values 5 and 30, the retries wait 5, 10, 20 and then 30
        /// seconds (40 is capped), logged as about 0.083, 0.167, 0.333 and 0.5 minutes.
        /// </summary>
        private async Task<GetResultFromApiResults> SendAndTryCatchWebReq(HttpMethod method, ApiRequestContext apiRequestContext, GetResultFromApiResults prevApiResults, Guid operationGuid, LogSection logSection)
        {
            var delayInMinutes = Math.Min(_options.MaxIntervalInSec, Math.Pow(2d, apiRequestContext.RetryCount - 1) * _options.InitialRetryDelayInSec) / 60d;

            Logger.LogSection(logSection, LogLevel.Warning, $"{HandleApiRequestExceptions(prevApiResults, operationGuid)}. Retrying in {delayInMinutes} minutes", LoggingType.ApplicationInsight);

            // The previous response is disposed before waiting, because it is no longer referenced
            // once the new attempt's result replaces it.
            prevApiResults.ApiResponseMessage?.Dispose();
            await Task.Delay(TimeSpan.FromMinutes(delayInMinutes));

            // Exceptions other than the two caught in SendWebReqToGetResultFromApi propagate out
            // of the whole retry chain.
            return await SendWebReqToGetResultFromApi(method, apiRequestContext, operationGuid, logSection);
        }

        /// <summary>
        /// Performs one attempt and turns the two expected transport failures into codes instead of
        /// exceptions. TaskCanceledException, which HttpClient raises when its timeout expires,
        /// becomes Timeout and is retried. HttpRequestException becomes NotFound and ends in
        /// NotReachableException. In both cases ApiResponseMessage stays null and the exception is
        /// kept for the later throw.
        /// </summary>
        private async Task<GetResultFromApiResults> SendWebReqToGetResultFromApi(HttpMethod method, ApiRequestContext apiRequestContext, Guid operationGuid, LogSection logSection)
        {
            var operationText = operationGuid != Guid.Empty ? $"Operation {operationGuid}" : string.Empty;

            // Its callback reports the elapsed time to LogRequestDuration with the section and the
            // operation text; Guid.Empty leaves that text blank.
            using var performanceLogging = new PerformanceLogging(elapsed => LogRequestDuration(logSection, operationText, elapsed));

            var apiResults = new GetResultFromApiResults();

            try
            {
                // The content is built for GET attempts too, and it is disposed as soon as the
                // send completes.
                using var content = GenerateHttpContent(apiRequestContext);
                apiResults = await SendWebReq(method, apiRequestContext, content);
            }
            catch (TaskCanceledException ex)
            {
                apiResults.ResultErrorCode = ApiResultErrorCode.Timeout;
                apiResults.ApiResultException = ex;
            }
            catch (HttpRequestException ex)
            {
                apiResults.ResultErrorCode = ApiResultErrorCode.NotFound;
                apiResults.ApiResultException = ex;
            }

            return apiResults;
        }

        /// <summary>
        /// Creates a new client per attempt, with TimeoutInSec as its timeout and an optional
        /// User-Agent header. A POST sends the content; any other method is sent as a GET. The
        /// status is then classified: 2xx gives None, a mapped status gives its code, and anything
        /// else gives Unknown. The response stays on the result for the caller to read and dispose.
        /// </summary>
        private async Task<GetResultFromApiResults> SendWebReq(HttpMethod method, ApiRequestContext apiRequestContext, HttpContent content)
        {
            var apiResults = new GetResultFromApiResults();

            using var httpClient = _httpClientFactory.CreateClient(null, null).SetTimeOut(TimeSpan.FromSeconds(_options.TimeoutInSec));

            if (!string.IsNullOrWhiteSpace(_options.UserAgent))
            {
                httpClient.AddHeader("User-Agent", _options.UserAgent);
            }

            HttpResponseMessage response;

            if (method == HttpMethod.Post)
            {
                response = await httpClient.PostAsync(apiRequestContext.Url, content);
            }
            else
            {
                // GET requests carry no content, so the reseller token goes on the client headers
                // instead.
                httpClient.AddHeader("LsResellerToken", apiRequestContext.Token);
                response = await httpClient.GetAsync(apiRequestContext.Url);
            }

            apiResults.ApiResponseMessage = response;

            if (response.IsSuccessStatusCode)
            {
                apiResults.ResultErrorCode = ApiResultErrorCode.None;
            }
            else if (StatusCodeToErrorCode.ContainsKey(response.StatusCode))
            {
                apiResults.ResultErrorCode = StatusCodeToErrorCode[response.StatusCode];
            }
            else
            {
                apiResults.ResultErrorCode = ApiResultErrorCode.Unknown;
            }

            return apiResults;
        }

        /// <summary>
        /// Wraps the body as UTF-8 application/json and attaches exactly one token header:
        /// LsResellerToken with the configuration token when one is present, otherwise
        /// LsAccountToken with _nsToken.
        /// </summary>
        private HttpContent GenerateHttpContent(ApiRequestContext apiRequestContext)
        {
            var content = new StringContent(apiRequestContext.Cpe, Encoding.UTF8, "application/json");

            if (string.IsNullOrEmpty(apiRequestContext.Token))
            {
                content.Headers.Add("LsAccountToken", _nsToken);
            }
            else
            {
                content.Headers.Add("LsResellerToken", apiRequestContext.Token);
            }

            return content;
        }

        /// <summary>
        /// Create <see cref="InputDevice"/> data structure with given <see cref="RecognitionInfo"/>.
        /// </summary>
        /// <param name="item"></param>
        /// <returns>The Created Input Device</returns>
        internal static InputDevice CreateInputDevice(RecognitionInfo item)
        {
            InputDevice device = new InputDevice
            {
                Mac = item.MacAddress,
                State = item.State
            };

            // With FingV3 off, every device gets the same fixed NUID, the same one given to the
            // single network in GenerateFingV3DisabledRecognitionQueryPost.
            if (FeatureTogglesProvider.IsFingV3Enabled is false)
            {
                device.NUID = "99999999-9999-9999-9999-999999999999";
            }

            if (item is null)
            {
                return device;
            }

            // Null fingerprints are removed once here. The list is materialized so each setter
            // below scans the same filtered list instead of re-running the query.
            var fingerprints = item.DeviceFingerPrints.Where(fp => fp is not null).ToList();
            
            // An explicit DeviceId on the item wins. Only when it is the default value is the
            // first DeviceFingerPrint that carries a DeviceId used.
            if (item.DeviceId != default)
            {
                device.DeviceId = item.DeviceId;
            }
            else
            {
                SetDeviceGuidData(fingerprints.OfType<DeviceFingerPrint>(), device);
            }
            // The setters are independent, and each one catches and logs its own errors. A
            // malformed fingerprint of one category therefore leaves the other categories of the
            // device intact.
            SetNetBiosData(fingerprints, device);
            SetDhcpInfo(fingerprints, device);
            SetDhcpv6Info(fingerprints, device);
            SetHttpUserAgents(fingerprints, device);
            SetBonjourServices(fingerprints, device);
            SetSnmpData(fingerprints, device);
            SetUpnpData(fingerprints, device);
            SetHttpData(fingerprints, device);
            SetFtpData(fingerprints, device);
            SetSshData(fingerprints, device);
            SetTelnetData(fingerprints, device);
            SetOpenTcpPorts(fingerprints, device);
            SetSmbData(fingerprints, device);
            SetCdpData(fingerprints, device);
            SetLldpData(fingerprints, device);

            // Credential-based data (WMI, SCCM, Intune, Linux, Mac, vCenter/ESXi) is added only
            // when this toggle is on; otherwise the device keeps just the protocol data set above.
            if (FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled is false)
            {
                return device;
            }
            
            SetCsWmiData(fingerprints, device);
            SetCsSccmData(fingerprints, device);
            SetCsIntuneData(fingerprints, device);
            SetCsLinuxData(fingerprints, device);
            SetCsMacData(fingerprints, device);
            SetCsVcenterEsxiData(fingerprints, device);

            return device;
        }

        /// <summary>
        /// Generate a <see cref="DevRecogQuery"/> object with given <see cref="RecognitionInfo"/>
        /// </summary>
        /// <param name="recognitionQueueItems">List of <see cref="RecognitionInfo"/>(Info about discovered device)</param>
        /// <returns>Generated Recognition Query Post Object</returns>
        private static DevRecogQuery GenerateRecognitionQueryPost(IReadOnlyCollection<RecognitionInfo> recognitionQueueItems)
        {
            List<InputDevice> devices = new List<InputDevice>(recognitionQueueItems.Count);

            // Devices keep the order of the queue items.
            devices.AddRange(recognitionQueueItems.Select(CreateInputDevice));

            if (FeatureTogglesProvider.IsFingV3Enabled)
            {
                return new DevRecogQuery
                {
                    Devices = devices,
                };
            }

            return GenerateFingV3DisabledRecognitionQueryPost(devices);
        }

        /// <summary>
        /// Builds the query used when FingV3 is off: the devices plus one network record of
        /// constant values. The record's NUID equals the fixed NUID that CreateInputDevice gives
        /// every device.
        /// </summary>
        private static DevRecogQuery GenerateFingV3DisabledRecognitionQueryPost (IList<InputDevice> devices)
        {
            return new DevRecogQuery
            {
                Devices = devices,
                Networks = new List<InputNetwork>
                {
                    new InputNetwork
                    {
                        NUID = "99999999-9999-9999-9999-999999999999",
                        NetAddress = "255.255.255.0",
                        InternetIp = "0.0.0.0",
                        GatewayMac = "00:00:00:00:00:00",
                        GatewayIp = "0.0.0.0",
                        DnsIp = "0.0.0.0"
                    }
                }
            };
        }

        /// <summary>
        /// Uses the first NetBIOS fingerprint in list order. Its JSON supplies both the device
        /// hostname and the NetBIOS name, which is taken from NameInDomain. If the JSON
        /// deserializes to null, the device is left untouched.
        /// </summary>
        private static void SetNetBiosData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var netBiosFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.Netbios);
                if (netBiosFingerPrint == null)
                {
                    return;
                }

                var netBiosData = JsonConvert.DeserializeObject<NetbiosData>(netBiosFingerPrint.Data);

                if (netBiosData == null)
                {
                    return;
                }

                device.Hostname = netBiosData.HostName;
                device.Netbios = new Netbios
                {
                    Name = netBiosData.NameInDomain
                };
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering NetBIOS data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Deserializes the first UPnP fingerprint and stores it as a one-element collection; any
        /// later UPnP fingerprint in the list is ignored.
        /// </summary>
        private static void SetUpnpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var upnpFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.Upnp);
                if (upnpFingerPrint == null)
                {
                    return;
                }

                var upnpInfo = JsonConvert.DeserializeObject<Upnp>(upnpFingerPrint.Data);

                if (upnpInfo != null)
                {
                    device.Upnp = [upnpInfo];
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering UPNP data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Copies only NativeOs and NativeLM from the first SMB fingerprint.
        /// </summary>
        private static void SetSmbData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var smbFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.SMB);
                if (smbFingerprint == null)
                {
                    return;
                }

                var smbInfo = JsonConvert.DeserializeObject<PassiveScanning.Domain.SmbData>(smbFingerprint.Data);

                if (smbInfo != null)
                {
                    device.Smb = new Smb
                    {
                        NativeOS = smbInfo.NativeOs,
                        NativeLM = smbInfo.NativeLM
                    };
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering SMB data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Converts the first CDP fingerprint through Cdp.MapFromCdpData. Any exception from
        /// parsing or mapping is logged as Critical, and the device is left without CDP data.
        /// </summary>
        private static void SetCdpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var cdpFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.Cdp);
                if (cdpFingerPrint == null)
                {
                    return;
                }

                var cdpInfo = JsonConvert.DeserializeObject<PassiveScanning.Domain.Parsers.CdpData>(cdpFingerPrint.Data);

                if (cdpInfo != null)
                {
                    device.Cdp = Dtos.CDP.Cdp.MapFromCdpData(cdpInfo);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering CDP data", device.Mac, ex);
            }
        }

        private static void SetLldpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var lldpFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.Lldp);
                if (lldpFingerPrint == null)
                {
                    return;
                }

                var lldpInfo = JsonConvert.DeserializeObject<PassiveScanning.Domain.Parsers.LldpData>(lldpFingerPrint.Data);

                if (lldpInfo != null)
                {
                    // The global-qualified name selects the DTO Lldp type in
                    // PrineMex.SA.Recognition.Dtos.Lldp.
                    device.Lldp = global::PrineMex.SA.Recognition.Dtos.Lldp.Lldp.MapFromLldpData(lldpInfo);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering LLDP data", device.Mac, ex);
            }
        }

        /// <summary>
        /// The CSWSLV1And2 category feeds CsWmi, wrapped in InputDataWindows. SCCM and Intune data
        /// use InputData, and Linux and Mac data use InputDataOther.
        /// </summary>
        private static void SetCsWmiData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csWslFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSWSLV1And2);
                if (csWslFingerPrint == null)
                {
                    return;
                }

                var systemCsWslData = JsonConvert.DeserializeObject<SystemRecognitionData>(csWslFingerPrint.Data);

                if (systemCsWslData != null)
                {
                    device.CsWmi = new InputDataWindows(systemCsWslData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS WSL data", device.Mac, ex);
            }
        }

        private static void SetCsSccmData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csSccmFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSCCMV1And2);
                if (csSccmFingerPrint == null)
                {
                    return;
                }

                var systemCsSccmData = JsonConvert.DeserializeObject<SystemRecognitionData>(csSccmFingerPrint.Data);

                if (systemCsSccmData != null)
                {
                    device.CsSccm = new InputData(systemCsSccmData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS Sccm data", device.Mac, ex);
            }
        }

        private static void SetCsIntuneData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csIntuneFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSWindowsIntune);
                if (csIntuneFingerPrint == null)
                {
                    return;
                }

                var systemCsIntuneData = JsonConvert.DeserializeObject<SystemRecognitionData>(csIntuneFingerPrint.Data);

                if (systemCsIntuneData != null)
                {
                    device.CsIntune = new InputData(systemCsIntuneData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS Intune data", device.Mac, ex);
            }
        }

        private static void SetCsLinuxData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csLinuxFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSLinux);
                if (csLinuxFingerprint == null)
                {
                    return;
                }

                var systemCsLinuxData = JsonConvert.DeserializeObject<SystemRecognitionData>(csLinuxFingerprint.Data);

                if (systemCsLinuxData != null)
                {
                    device.CsLinux = new InputDataOther(systemCsLinuxData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS Linux data", device.Mac, ex);
            }
        }
        /// <summary>
        /// One category serves two targets. The fingerprint's Protocol decides whether the data
        /// goes to CsEsxi (Esxi) or to CsVcenter (any other value), so at most one of the two is
        /// set per call.
        /// </summary>
        private static void SetCsVcenterEsxiData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csVcenterData = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSVCenter);
                if (csVcenterData == null)
                {
                    return;
                }

                var systemCsVcenterData = JsonConvert.DeserializeObject<SystemRecognitionData>(csVcenterData.Data);

                if (systemCsVcenterData is null)
                {
                    return;
                }

                if (csVcenterData.Protocol == (long)AgentlessType.Esxi)
                {
                    device.CsEsxi = new InputData(systemCsVcenterData);
                }
                else
                {
                    device.CsVcenter = new InputData(systemCsVcenterData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS vCenter and Esxi data", device.Mac, ex);
            }
        }

        private static void SetCsMacData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var csMacFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.CSMac);
                if (csMacFingerprint == null)
                {
                    return;
                }

                var systemCsMacData = JsonConvert.DeserializeObject<SystemRecognitionData>(csMacFingerprint.Data);

                if (systemCsMacData != null)
                {
                    device.CsMac = new InputDataOther(systemCsMacData);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Agentless CS Mac data", device.Mac, ex);
            }
        }

        /// <summary>
        /// The deserialized Snmp object is stored as it is, without mapping.
        /// </summary>
        private static void SetSnmpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var snmpFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.SNMP);

                if (snmpFingerprint == null)
                {
                    return;
                }

                var snmpInfo = JsonConvert.DeserializeObject<Snmp>(snmpFingerprint.Data);

                if (snmpInfo != null)
                {
                    device.Snmp = snmpInfo;
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering SNMP data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Turns the HTTP fingerprint's JSON list into HttpServer entries appended to
        /// device.HttpServers, one per item. Items recognized as security proxies are skipped and
        /// logged, with server and title cut to 100 characters. If one item throws, the catch ends
        /// the loop and keeps the servers already added.
        /// </summary>
        private static void SetHttpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var httpFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.HTTP);

                if (httpFingerprint == null)
                {
                    return;
                }

                var httpInfoList = JsonConvert.DeserializeObject<List<HttpInfo>>(httpFingerprint.Data);
                if (httpInfoList is null)
                {
                    return;
                }

                // Exclusions are reloaded from the HttpServerFilter.ExcludedPortsList app setting
                // through a static HttpInfo method on every call, before any item is checked.
                HttpInfo.InitializeExclusionsFromConfig(ConfigurationManager.AppSettings["HttpServerFilter.ExcludedPortsList"]);
                foreach (var httpInfo in httpInfoList)
                {
                    if (httpInfo.IsFromSecurityProxy())
                    {
                        Logger.LogSection(LogSection.Recognition, LogLevel.Warning,
                            $"Skipping HTTP and TLS info from the device because it is a SWG proxy.Server: {Safe(httpInfo.HttpServer, 100)}, Title: {Safe(httpInfo.HttpTitle, 100)}, Mac: {device.Mac}. The iteration will skip the current item and proceed to the next one when the SWG Proxy HTTP Server or HTTP Title information is detected in the list of HTTP servers.",
                            LoggingType.ApplicationInsight);
                        continue;
                    }

                    var server = new global::PrineMex.SA.Recognition.Dtos.HttpServer
                    {
                        // Ssl is true only for HttpProtocol.Https. The list properties are copied
                        // with ToList and stay null when their source is null.
                        Port = httpInfo.Port,
                        Ssl = httpInfo.HttpProtocol == HttpProtocol.Https,
                        Server = httpInfo.HttpServer,
                        Title = httpInfo.HttpTitle,
                        FaviconMD5 = httpInfo.FaviconMd5,
                        Cookies = httpInfo.Cookies?.ToList(),
                        HttpsX509Issuers = httpInfo.HttpsCertificateIssuers?.ToList(),
                        HttpsX509Subjects = httpInfo.HttpsCertificateSubjects?.ToList(),
                        wwwAuth = httpInfo.HttpHeaderWwwAuthenticate?.ToList(),
                    };

                    device.HttpServers.Add(server);
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering HTTP Servers data", device.Mac, ex);
            }
        }
        
        /// <summary>
        /// FTP, SSH and Telnet fingerprints hold the banner as plain text, so Data is used
        /// directly, without JSON parsing.
        /// </summary>
        private static void SetFtpData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var ftpFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.FTP);
                if (ftpFingerPrint == null)
                {
                    return;
                }

                device.Ftp = new Ftp
                {
                    Banner = ftpFingerPrint.Data
                };
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering FTP data", device.Mac, ex);
            }
        }

        private static void SetSshData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var sshFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.SSH);
                if (sshFingerprint == null)
                {
                    return;
                }

                device.Ssh = new Ssh
                {
                    Banner = sshFingerprint.Data
                };
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering SSH data", device.Mac, ex);
            }
        }

        private static void SetTelnetData(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var telnetFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.TELNET);
                if (telnetFingerPrint == null)
                {
                    return;
                }

                device.Telnet = new Telnet
                {
                    Banner = telnetFingerPrint.Data
                };
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering TELNET data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Data must be a JSON array of integers, such as "[22,80,443]". Null JSON leaves
        /// OpenTcpPorts as it was.
        /// </summary>
        private static void SetOpenTcpPorts(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var openPortsFingerPrint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.OpenTCPPorts);
                if (openPortsFingerPrint == null)
                {
                    return;
                }

                var openPortList = JsonConvert.DeserializeObject<List<int>>(openPortsFingerPrint.Data);

                if (openPortList != null)
                {
                    device.OpenTcpPorts = openPortList;
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Open TCP ports data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Bonjour is set only when the list has at least one service, so an empty array "[]"
        /// leaves it unset.
        /// </summary>
        private static void SetBonjourServices(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var bonjourFingerprint = fingerprints.FirstOrDefault(fp => fp is not null && fp.Category == (long)FingerprintCategory.Bonjour);
                if (bonjourFingerprint == null)
                {
                    return;
                }

                var bonjourList = JsonConvert.DeserializeObject<List<Domain.Bonjour.BonjourService>>(bonjourFingerprint.Data);
                if (bonjourList.Any())
                {
                    device.Bonjour = new Dtos.Bonjour()
                    {
                        Services = bonjourList
                    };
                }
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Bonjour data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Keeps at most 20 user-agent fingerprints, newest LastActivityUtcTimestamp first, and
        /// each Data string becomes one agent; with 25 fingerprints the 5 oldest are dropped. On
        /// success the property is replaced, with an empty list when there are none.
        /// </summary>
        private static void SetHttpUserAgents(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                device.HttpUserAgents = fingerprints.Where(x => x?.Category == (long)FingerprintCategory.HttpUserAgent)
                    .OrderByDescending(fp => fp?.LastActivityUtcTimestamp).Take(20).Select(
                        o => new HttpUserAgent()
                        {
                            UserAgent = o.Data
                        }).ToList();
            }
            catch(Exception ex)
            {
                HandleException("Error occurred while gathering HTTP user agent data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Picks the DHCPv6 fingerprint with the earliest LastActivityUtcTimestamp, since OrderBy
        /// sorts ascending, and maps it through Dhcp6.MapFromDhcp6Info.
        /// </summary>
        private static void SetDhcpv6Info(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var dhcpInfo = fingerprints
                    .Where(fp => fp?.Category == (long)FingerprintCategory.DHCPv6)
                    .OrderBy(fp => fp?.LastActivityUtcTimestamp).FirstOrDefault();

                if (dhcpInfo == null)
                {
                    return;
                }

                var dhcpv6Info = JsonConvert.DeserializeObject<PassiveScanning.Domain.Dhcpv6Info>(dhcpInfo.Data);

                device.Dhcp6 = Dtos.Dhcp6.MapFromDhcp6Info(dhcpv6Info);
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering DHCPv6 data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Uses the same earliest-first selection as DHCPv6. The hostname, parameters, vendor and
        /// Mud values are copied into a new Dhcp.
        /// </summary>
        private static void SetDhcpInfo(IEnumerable<IFingerPrint> fingerprints, InputDevice device)
        {
            try
            {
                var dhcpInfo = fingerprints
                    .Where(fp => fp?.Category == (long)FingerprintCategory.DHCPv4)
                    .OrderBy(fp => fp?.LastActivityUtcTimestamp).FirstOrDefault();

                if (dhcpInfo == null)
                {
                    return;
                }

                var dhcpv4Info = JsonConvert.DeserializeObject<PassiveScanning.Domain.Dhcpv4Info>(dhcpInfo.Data);

                device.Dhcp = new Dhcp()
                {
                    Hostname = dhcpv4Info.DhcpHostName,
                    Params = dhcpv4Info.DhcpParameters,
                    Vendor = dhcpv4Info.DhcpVendor,
                    Mud = dhcpv4Info.Mud
                };
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Dhcp and Dhcpv6 data", device.Mac, ex);
            }
        }

        /// <summary>
        /// Only DeviceFingerPrint instances are considered. The first one with a DeviceId supplies
        /// it; if there is none, device.DeviceId is left unchanged.
        /// </summary>
        private static void SetDeviceGuidData(IEnumerable<DeviceFingerPrint> fingerPrints, InputDevice device)
        {
            try
            {
                var firstDeviceFingerPrint = fingerPrints.FirstOrDefault(x => x is not null && x.DeviceId is not null);

                if (firstDeviceFingerPrint is null)
                {
                    return;
                }

                device.DeviceId = firstDeviceFingerPrint.DeviceId.Value;
            }
            catch (Exception ex)
            {
                HandleException("Error occurred while gathering Device Guid data", device.Mac, ex);
            }
        }

        /// <summary>
        /// The three exception types this class throws for timeouts, unreachable services and
        /// authorization are logged without a stack trace; every other exception is logged with
        /// full detail.
        /// </summary>
        private static void LogApiException(string message, Exception exception, LogSection logSection)
        {
            if (exception is TimeOutException or NotReachableException or UnauthorizedException)
            {
                Logger.LogSectionWithoutAnyStackTrace(logSection, LogLevel.Error, exception, message, LoggingType.ApplicationInsight);

                return;
            }
            Logger.LogSection(logSection, LogLevel.Error, exception, message, LoggingType.ApplicationInsight);
        }
        
        /// <summary>
        /// Setter failures are logged as Critical under the Recognition section with the MAC
        /// appended. They are not rethrown, so device creation carries on.
        /// </summary>
        private static void HandleException(string errorDetail, string mac, Exception ex)
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Critical, ex, $"{errorDetail} for {mac}", LoggingType.ApplicationInsight);
        }

        /// <summary>
        /// To prevent logging unnecessarily large chunks of information, we limit the maximum number of characters to print.
        /// </summary>
        /// <param name="text">Read from HTTP.</param>
        /// <param name="maxLength">Maximum number of characters to take from a longer string.</param>
        /// <returns>The original string or a truncated version.</returns>
        private static string Safe(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            if (text.Length > maxLength)
            {
                // For example, a 150-character server header with maxLength 100 logs its first 100
                // characters followed by " TRUNCATED ...". Null or empty text is returned
                // unchanged.
                return text.Substring(0, maxLength) + " TRUNCATED ...";
            }
            return text;
        }

        /// <summary>
        /// Outcome of one attempt. None stands for any 2xx status; the other codes come from
        /// StatusCodeToErrorCode or from the two transport exceptions, and Unknown covers any other
        /// status.
        /// </summary>
        private enum ApiResultErrorCode
        {
            None = 0,
            Timeout = 1,
            NotFound = 2,
            ServiceUnavailable = 3,
            BadRequest = 4,
            UnAuthorized = 5,
            Unknown = 6
        }

        /// <summary>
        /// Result of one attempt. ApiResponseMessage is null when a transport exception was caught;
        /// in that case ApiResultException holds the exception.
        /// </summary>
        private sealed class GetResultFromApiResults
        {
            public ApiResultErrorCode ResultErrorCode { get; set; }

            public Exception ApiResultException { get; set; }

            public HttpResponseMessage ApiResponseMessage { get; set; }
        }

        /// <summary>
        /// Per-call request state shared by every retry of that call: the body text (in Cpe), the
        /// token, the URL and the retry counter.
        /// </summary>
        private sealed class ApiRequestContext
        {
            public string Cpe { get; set; }

            public string Token { get; set; }

            public int RetryCount { get; set; }

            public string Url { get; set; }
        }
    }
}
