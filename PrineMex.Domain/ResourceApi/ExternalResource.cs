using PrineMex.Domain.Enums;

namespace PrineMex.Domain.ResourceApi
{
    /// <summary>
    /// A resource file fetched from the resource API, kept with its hash.
    /// </summary>
    public class ExternalResource
    {
        public long Id { get; set; }
        public string ResourceFileHash { get; set; }
        public byte[] ResourceFile { get; set; }
        public ResourceType Type { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
