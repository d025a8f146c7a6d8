/*
 * Manages hub links keyed by hub id. It handles linking, status requests, encrypting status
 * responses to a string, unlinking, listing approved links, processing hub status packages and
 * recording the last sync.
 */
using PrineMex.Domain.OT;

namespace PrineMex.IBL.NetworkDiscovery;

public interface ILinkManager
{
    void UnlinkRequest(Guid hubId);
    List<HubLink> GetApprovedHubLinks();
    Task<LinkStatusResponse?> LinkStatusRequest(LinkStatusRequest linkStatusRequest);
    void ProcessOtHubStatus(DataPackage dataPackage);
    HubLink? GetHubLink(Guid hubId);
    Task LinkingRequest(LinkingRequest linkingRequest);
    Task<string?> EncryptResponse(LinkStatusResponse linkingResponse);
    void UpdateLastSync(Guid hubId);
}
