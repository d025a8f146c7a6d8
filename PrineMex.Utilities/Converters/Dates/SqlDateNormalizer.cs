namespace PrineMex.Utilities.Converters.Dates
{
    /// <summary>
    /// The bounds of the dates the database stores (the SCCM save drops install dates below MinDate and writes Linux
    /// install dates as text in FORMAT).
    /// </summary>
    public static class SqlDateNormalizer
    {
        /// <summary>The first day a SQL Server datetime column holds.</summary>
        public static readonly DateTime MinDate = new DateTime(1753, 1, 1);

        /// <summary>The text form of a date stored in a text column (sortable, invariant).</summary>
        public const string FORMAT = "yyyy-MM-dd HH:mm:ss";
    }
}
