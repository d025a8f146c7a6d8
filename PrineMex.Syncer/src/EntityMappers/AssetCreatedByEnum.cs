/*
 * Lists asset origins with explicit integer values; Unknown is zero and the default.
 */
namespace PrineMex.Syncer.EntityMappers;

public enum AssetCreatedByEnum
{
    Unknown = 0,
    Ralvorix = 1,
    OnPremWebsite = 2,
    Import = 3,
    NetworkDiscovery = 4
}
