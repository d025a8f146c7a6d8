namespace LS.Models.Powershell
{
    /// <summary>
    /// A named category with an icon.
    /// </summary>
    public class PowershellCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
