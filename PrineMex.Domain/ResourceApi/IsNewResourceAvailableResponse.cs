namespace PrineMex.Domain.ResourceApi
{
    /// <summary>
    /// The resource service's answer to "is there a newer file of this resource than the one with this hash" (JSON),
    /// as ResourceApiManager reads it.
    /// </summary>
    public class IsNewResourceAvailableResponse
    {
        public bool? IsNewResourceAvailable { get; set; }
        public string FileHash { get; set; }
        public byte[] ResourceFile { get; set; }
        public string ErrorMessage { get; set; }
    }
}
