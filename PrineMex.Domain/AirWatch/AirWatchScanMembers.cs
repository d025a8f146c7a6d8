using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.AirWatch
{
    // What the AirWatch save (075 AirWatchManager) reads and sets on the scanned entities: the
    // stamps of a save, the asset a device is stored as, and the user and group a device belongs to.

    public partial class AirWatchDevice
    {
        /// <summary>The asset the device is stored as.</summary>
        public Asset Asset { get; private set; }

        /// <summary>The stored AirWatch user (tblAirWatchUser) the device belongs to.</summary>
        public int? AirWatchUserId { get; private set; }

        /// <summary>The stored organization group (tblAirWatchOrganizationGroup) the device is in.</summary>
        public int? AirWatchOrganizationGroupId { get; private set; }

        /// <summary>The AirWatch id of the device's user (as the API gives it).</summary>
        [NotMapped]
        public int? UserAirWatchId => UserId;

        /// <summary>The login of the device's user.</summary>
        [NotMapped]
        public string UserLogin => UserName;

        /// <summary>The organization group uuid of the device's user, where the scan tells it.</summary>
        [NotMapped]
        public string UserGroupUuid { get; set; }

        /// <summary>The unique key of the asset the device is stored as.</summary>
        [NotMapped]
        public string AssetUnique => Asset?.AssetUnique;

        public void SetAsset(Asset asset) => Asset = asset;

        /// <summary>Links the device to the asset it was stored as.</summary>
        public void SetAssetProperties(Asset asset)
        {
            Asset = asset;
            AssetId = asset?.Id > 0 ? asset.Id : AssetId;
        }

        public void SetAirWatchUserId(int? airWatchUserId) => AirWatchUserId = airWatchUserId;

        public void SetAirWatchOrganizationGroupId(int? organizationGroupId) => AirWatchOrganizationGroupId = organizationGroupId;

        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;
    }

    public partial class AirWatchApplication
    {
        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;
    }

    public partial class AirWatchOrganizationGroup
    {
        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;
    }

    public partial class AirWatchUser
    {
        /// <summary>The user's login (its user name), as the devices name their user.</summary>
        [NotMapped]
        public string SamAccountName => UserName;

        /// <summary>The uuid of the user's organization group.</summary>
        [NotMapped]
        public string GroupGroupUuid => OrganizationGroupUuid;

        public void SetLastChanged(DateTime lastChanged) => LastChanged = lastChanged;
    }
}

namespace PrineMex.Domain
{
    public partial class AssetCustom
    {
        public void SetLastChanged(DateTime lastChanged) => Lastchanged = lastChanged;
    }

    public partial class SystemCredential
    {
        /// <summary>The credential's API URL (the AirWatch server it is for).</summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string URL => ApiURL;
    }
}
