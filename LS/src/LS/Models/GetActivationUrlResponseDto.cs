namespace LS.Models
{
    /// <summary>Answer of the licence API's activationurl call. The lowercase name matches the JSON field.</summary>
    public class GetActivationUrlResponseDto
    {
        public string baseURL { get; set; }
    }
}
