using PrineMex.Domain.Privacy;
using System.Threading.Tasks;

namespace PrineMex.IBL;

/// <summary>
/// Provides access to the metrics related endpoints in the cloud
/// </summary>
public interface IMetricsCloudCommunicator
{
    /// <summary>
    /// Request the what-to-send settings related to the provided ralvorix version
    /// </summary>
    /// <param name="whatToSendRequest">the "What to send request" holding the ralvorix version and anonymization-level</param>
    /// <returns>the "What to send" settings linked to the provided version</returns>
    Task<WhatToSendResponse> GetWhatToSendAsync(WhatToSendRequest whatToSendRequest);

    /// <summary>
    /// Send the results to the cloud
    /// </summary>
    /// <param name="handleResultsRequest">The "Handle results request"</param>
    /// <returns>The "Handle results" response</returns>
    Task<HandleResultsReponse> SendResultsAsync(HandleResultsRequest handleResultsRequest);

    /// <summary>
    /// Request aggregated metric summary notifications related to the provided ralvorix version
    /// </summary>
    /// <param name="getNotificationsRequest">the metrics notification request</param>
    /// <returns>the "Get metrics notifications" response that contains list of notifications to be displayed</returns>
    Task<GetNotificationsResponse> GetNotificationsAsync(GetNotificationsRequest getNotificationsRequest);
}
