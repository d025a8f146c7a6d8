namespace PrineMex.Domain.Intune
{
    /// <summary>
    /// The Intune containers one Intune V2 scan read, with the errors met on the way.
    /// </summary>
    public class IntuneV2ScanResult
    {
        public List<IntuneContainer> Containers { get; set; } = new List<IntuneContainer>();
        public List<Error> Errors { get; set; } = new List<Error>();
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
