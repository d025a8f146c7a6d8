using PrineMex.Domain.Enums;
using PrineMex.Domain.ResourceApi;

namespace PrineMex.IBL.ResourceApi;
/// <summary>
/// Contract only; lookups are keyed by ResourceType, so each type maps to at most one stored file
/// whose hash, id and content are read separately.
/// </summary>
public interface IResourceApiManager
{
    /// <summary>
    /// Source address used when checking for a newer resource file; the interface itself does not
    /// define its format.
    /// </summary>
    string FetchNewResourceUrl { get; }
    /// <summary>
    /// Get resource file from database by resource type
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    ExternalResource GetResourceFileByResourceType(ResourceType type);

    /// <summary>
    /// Get resource file hash by resource type, this will help to compare if file is changed
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string GetResourceFileHashByResourceType(ResourceType type);
    /// <summary>
    /// Get Id of saved file by resource type ( OUI/OID), it will help dowload the file as well
    /// To confirm that our file is not saved into database
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    long? GetIdByResourceTypeIfResourceFileExist(ResourceType type);
    /// <summary>
    /// Needs for static IPs: check if new resource is available, save if so, and return it. 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fileHash"></param>
    /// <returns></returns>
    ExternalResource CheckIfNewResourceIsAvailableRetrieveAndSaveOrUpdate(ResourceType type, string fileHash);
}
