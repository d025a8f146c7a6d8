namespace PrineMex.Utilities
{
    public static class ServiceDateTimes
    {
        /// <summary>
        /// The earliest date a SQL Server datetime column holds.
        /// </summary>
        public static readonly DateTime Min = new DateTime(1753, 1, 1);
    }
}
