using PrineMex.Domain.Softwares;

namespace PrineMex.Domain.Linux.Extensions
{
    public static class SoftwareUniExtensions
    {
        /// <summary>The same catalogue entry: its id when both are stored, else name, publisher, application id and OS type.</summary>
        public static bool IsEqual(this SoftwareUni softwareUni, SoftwareUni other)
        {
            if (softwareUni == null || other == null)
                return ReferenceEquals(softwareUni, other);
            if (softwareUni.Id != 0 && other.Id != 0)
                return softwareUni.Id == other.Id;
            return string.Equals(softwareUni.SoftwareName, other.SoftwareName) && string.Equals(softwareUni.SoftwarePublisher, other.SoftwarePublisher) &&
                   string.Equals(softwareUni.ApplicationId, other.ApplicationId) && softwareUni.OSType == other.OSType;
        }
    }
}
