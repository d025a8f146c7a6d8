using PrineMex.Logging;

namespace PrineMex.SA.AirWatch.EN
{
    /// <summary>
    /// The AirWatch agent's log section, also the name of its HTTP client and the system name its messages show.
    /// </summary>
    public static class Registration
    {
        public const LogSection SystemName = LogSection.AirWatch;
    }

    /// <summary>
    /// The REST resources the agent reads, relative to the credential's API URL (e.g. https://host/API/).
    /// </summary>
    public static class EnrollmentResources
    {
        public const string Devices = "mdm/devices";
        public const string Users = "system/users";
        public const string Organization_Groups = "system/groups";
    }
}
