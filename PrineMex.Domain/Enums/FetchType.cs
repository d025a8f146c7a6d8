using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Used when fetching groups to determine if assets in the group should be included.
    /// </summary>
    [ComVisible(false)]
    public enum FetchType
    {
        /// <summary>
        /// Sets how much is loaded with a group: the group alone, its assets, or everything.
        /// </summary>
        NoChildren = 0,
        Assets = 1,
        Full = 2,

        // How much the other repositories load; each repository reads only its own members.
        None,
        Shallow,
        Deep,
        Metadata,
        Simple,
        SimpleWithNetworks,
        FullDetails,
        Lean,
        GetByAssetId,
        GetBySccmServerId,
        Base,
        Extended,
        Basic,
        BasicAssetAndRelationships,
        SubCollections,
        // The SCCM save's name for loading the server alone (the repository's Lean).
        NOTHING = Lean,
        // The Workspace ONE rescan's name for loading a device with its asset (the device repository's Base).
        Asset = Base
    }
}
