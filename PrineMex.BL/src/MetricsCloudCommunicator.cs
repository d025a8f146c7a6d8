using Newtonsoft.Json;
using PrineMex.BL.Helper;
using PrineMex.Domain.Privacy;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL;

/// <summary>
/// The client of the vendor's metrics service, which PrivacyManager calls: each request is posted as JSON, through
/// the server's proxy, to the service's address (the appSettings MetricsApiUrl) and its answer read back. Without an
/// address nothing is sent and the answer is null, which the privacy manager takes as no answer.
/// </summary>
public class MetricsCloudCommunicator : IMetricsCloudCommunicator
{
    private readonly IScanConfig _scanConfig;
    private readonly string _baseUrl = SettingsHelper.AppSettings.GetSetting("MetricsApiUrl", string.Empty);

    public MetricsCloudCommunicator(IScanConfig scanConfig)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    public Task<WhatToSendResponse> GetWhatToSendAsync(WhatToSendRequest whatToSendRequest) =>
        PostAsync<WhatToSendResponse>("whattosend", whatToSendRequest);

    public Task<HandleResultsReponse> SendResultsAsync(HandleResultsRequest handleResultsRequest) =>
        PostAsync<HandleResultsReponse>("handleresults", handleResultsRequest);

    public Task<GetNotificationsResponse> GetNotificationsAsync(GetNotificationsRequest getNotificationsRequest) =>
        PostAsync<GetNotificationsResponse>("notifications", getNotificationsRequest);

    private async Task<T> PostAsync<T>(string call, object request) where T : class
    {
        if (string.IsNullOrWhiteSpace(_baseUrl))
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"No metrics service address (MetricsApiUrl) is set: {call} is not sent");
            return null;
        }

        var answer = await WebRequestHelper.SendPostRequestAsync(_scanConfig, _baseUrl.MergeUrlSegments(call), JsonConvert.SerializeObject(request));
        return string.IsNullOrEmpty(answer) ? null : JsonConvert.DeserializeObject<T>(answer);
    }
}
