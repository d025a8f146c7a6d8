namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// One entry of HP's job request payload; names match its JSON fields.
    /// </summary>
    internal class HpJobRequest
    {
        public string serial { get; set; }

        public string product { get; set; }
    }
}
