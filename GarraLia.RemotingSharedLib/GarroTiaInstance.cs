namespace GarraLia.RemotingSharedLib
{
    /// <summary>
    /// The installed product: its name and the HKLM key its settings are kept under.
    /// </summary>
    public static class GarroTiaInstance
    {
        public const string Name = "GarroTia";

        public const string RegistryKeyPath = @"SOFTWARE\" + Name;
    }
}
