namespace PrineMex.Utilities.DateSources
{
    /// <summary>
    /// IDateTimeService for use without a database: the "database" clock is this machine's local
    /// clock, and no field is excluded from conversion for the cloud.
    /// </summary>
    public class DummyDateTimeService : IDateTimeService
    {
        private readonly HashSet<string> _fieldsNotConverted = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

        public DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0)
        {
            var now = GetDatabaseDateTime().AddHours(addHours);
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, includeMinutes ? now.Minute : 0, includeSeconds ? now.Second : 0);
        }

        public double GetCurrentServiceAndUtcTimeDifference() => TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;

        public double GetDatabaseAndUtcTimeDifference() => GetCurrentServiceAndUtcTimeDifference();

        public int GetDatabaseAndUtcTimeDifferenceInMinutes() => (int)Math.Round(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes);

        public HashSet<string> GetDatabaseFieldsNotConvertedForLec() => _fieldsNotConverted;

        public DateTime GetServiceDateTime() => DateTime.Now;

        public DateTime GetServiceMinDateTime() => ServiceDateTimes.Min;

        public DateTime GetServiceDate() => DateTime.Today;

        public DateTime GetUtcDateTime() => DateTime.UtcNow;

        public DateTime GetDatabaseDateTime() => DateTime.Now;

        public DateTime DatabaseToUtcDateTime(DateTime input) => TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(input, DateTimeKind.Unspecified), TimeZoneInfo.Local);

        public DateTime UtcToDatabaseDateTime(DateTime input) => TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(input, DateTimeKind.Unspecified), TimeZoneInfo.Local);

        public DateTime ConvertForLec(DateTime input, string table, string field) => _fieldsNotConverted.Contains($"{table}.{field}") ? input : DatabaseToUtcDateTime(input);

        public DateTime ConvertFromLec(DateTime input, string table, string field) => _fieldsNotConverted.Contains($"{table}.{field}") ? input : UtcToDatabaseDateTime(input);

        public string GetServiceIsoDateWithOffset() => GetServiceDateTime().ToString("yyyy-MM-ddTHH:mm:sszzz");

        /// <summary>
        /// Without a database no column is known to be a date.
        /// </summary>
        public bool IsDateTimeField(string table, string field) => false;

        public void Reset()
        {
        }

        public DateTime GetMaxDateTime() => DateTime.MaxValue;
    }
}
