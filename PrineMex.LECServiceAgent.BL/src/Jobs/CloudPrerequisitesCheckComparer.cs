using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Compares two cloud prerequisites checks by their results (not by id, server or times), and
    /// tells per result whether the latest check differs from the one last sent. A missing earlier
    /// check counts as different in every result.
    /// </summary>
    public class CloudPrerequisitesCheckComparer : IEqualityComparer<CloudPrerequisitesCheck>
    {
        public bool Equals(CloudPrerequisitesCheck x, CloudPrerequisitesCheck y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            var diff = CreateCloudPrerequisitesCheckDiff(x, y);
            return !(diff.HasWebsiteInternetAccessNewValue || diff.HasWebsiteTls1Dot2NewValue || diff.HasServiceInternetAccessNewValue
                     || diff.HasServiceTLs1Dot2NewValue || diff.IsServiceUpNewValue || diff.HasItAssetDataPlatformEnoughCapacityNewValue
                     || diff.HasCorrectDatabaseRightsNewValue || diff.IsDatabaseHostedOnWindowsNewValue || diff.HasEnoughDiskSpaceNewValue
                     || diff.AutoFixTlsNewValue || diff.HasValidRalvorixLicenseNewValue)
                   && x.HasMinimumRalvorixVersion == y.HasMinimumRalvorixVersion;
        }

        public int GetHashCode(CloudPrerequisitesCheck obj) =>
            HashCode.Combine(obj.HasServiceTls1Dot2, obj.HasServiceInternetAccess, obj.HasWebsiteTls1Dot2, obj.HasWebsiteInternetAccess, obj.IsServiceUp, obj.HasValidRalvorixLicense, obj.HasMinimumRalvorixVersion);

        public CloudPrerequisitesCheckDiff CreateCloudPrerequisitesCheckDiff(CloudPrerequisitesCheck previous, CloudPrerequisitesCheck latest)
        {
            bool isNew = previous == null;
            return new CloudPrerequisitesCheckDiff
            {
                LatestCloudPrerequisitesCheck = latest,
                HasWebsiteInternetAccessNewValue = isNew || previous.HasWebsiteInternetAccess != latest.HasWebsiteInternetAccess,
                HasWebsiteTls1Dot2NewValue = isNew || previous.HasWebsiteTls1Dot2 != latest.HasWebsiteTls1Dot2,
                HasServiceInternetAccessNewValue = isNew || previous.HasServiceInternetAccess != latest.HasServiceInternetAccess,
                HasServiceTLs1Dot2NewValue = isNew || previous.HasServiceTls1Dot2 != latest.HasServiceTls1Dot2,
                IsServiceUpNewValue = isNew || previous.IsServiceUp != latest.IsServiceUp,
                HasItAssetDataPlatformEnoughCapacityNewValue = isNew || previous.HasItAssetDataPlatformEnoughCapacity != latest.HasItAssetDataPlatformEnoughCapacity,
                HasCorrectDatabaseRightsNewValue = isNew || previous.HasCorrectDatabaseRights != latest.HasCorrectDatabaseRights,
                IsDatabaseHostedOnWindowsNewValue = isNew || previous.IsDatabaseHostedOnWindows != latest.IsDatabaseHostedOnWindows,
                HasEnoughDiskSpaceNewValue = isNew || previous.HasEnoughDiskSpace != latest.HasEnoughDiskSpace,
                AutoFixTlsNewValue = isNew || previous.AutoFixTls != latest.AutoFixTls,
                HasValidRalvorixLicenseNewValue = isNew || previous.HasValidRalvorixLicense != latest.HasValidRalvorixLicense
            };
        }
    }

    /// <summary>
    /// One entry of the installers' versions API: the minimum service version of an environment,
    /// with its release date.
    /// </summary>
    public class RalvorixVersion
    {
        public string Version { get; set; }
        public string EnvironmentName { get; set; }
        public DateTime ReleasedOn { get; set; }
    }
}
