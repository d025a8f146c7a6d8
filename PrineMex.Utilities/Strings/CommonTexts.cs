namespace PrineMex.Utilities.Strings
{
    /// <summary>
    /// Fixed texts written into recognition data (the Mac fingerprint reader gives make and OS name as Apple).
    /// </summary>
    public static class CommonTexts
    {
        public const string Apple = "Apple";
    }
}
