namespace PrineMex.Domain.Softwares.Enum
{
    /// <summary>
    /// The Type a Linux software row stores (LinuxSoftware.Type, text). Default (what the
    /// SCCM save stores for a package it read) stores its own name.
    /// </summary>
    public static class LinuxSoftwareType
    {
        public const string Default = "Default";
    }
}
