/*
 * Contract for the recognition service. It sends queued items or one device's JSON for
 * recognition, looks up catalog brands, models, OSes and software, and sends risk-insight
 * requests. Every call is asynchronous and takes a RecognitionConfiguration.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using PrineMex.Utilities.BaseClasses;
using PrineMex.SA.Recognition.Dtos.RiskInsight;

namespace PrineMex.ISA.Recognition
{
    public interface IRecognitionApiCommunicator
    {
        /// <summary>
        /// The target type defaults to Live when the caller does not pass one.
        /// </summary>
        Task<IList<IRecognitionData>> GetRecognitionResults(
            IReadOnlyCollection<RecognitionInfo> recognitionQueueItems,
            RecognitionConfiguration config,
            RecognitionTargetType targetType = RecognitionTargetType.Live);

        Task<IRecognitionData> GetRecognitionResultFromDeviceJson(string deviceJson, string mac, RecognitionConfiguration config);

        Task<IList<CatalogBrand>> GetCatalogBrands(IEnumerable<long> brandIds, RecognitionConfiguration config);

        Task<IList<CatalogModel>> GetCatalogModels(IEnumerable<long> modelIds, RecognitionConfiguration config);

        Task<IList<CatalogOs>> GetCatalogOses(IEnumerable<long> osIds, RecognitionConfiguration config);

        /// <summary>
        /// Software lookups also take the asset type, unlike the id-based catalog lookups above.
        /// </summary>
        Task<IList<CatalogSoftware>> GetCatalogSoftware(
            IEnumerable<SoftwareInventoryLookup> softwareToNormalize, RecognitionConfiguration config,
            AssetTypes assetType);
        
        /// <summary>
        /// Sends OS information and a list of CPE strings, and returns the detected risk insights.
        /// </summary>
        Task<DetectedRiskInsightResult> SendRiskInsightRequest(RecognitionConfiguration config, RiskInsightOSInformation osInformation,  List<string> cpeList);
    }
}
