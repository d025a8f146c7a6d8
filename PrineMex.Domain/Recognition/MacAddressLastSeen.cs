namespace PrineMex.Domain.Recognition
{
    public class MacAddressLastSeen
    {
        public string MacAddress { get; set; }
        public DateTime LastSeen { get; set; }
    }
}
