namespace PrineMex.Utilities
{
    /// <summary>
    /// Service, UTC and database clock, and conversions between database time and UTC.
    /// </summary>
    public interface IDateTimeService : DateSources.IDateSource
    {
        /// <summary>The licence checks (trial and licence factories, agent trial checker) read the database clock.</summary>
        DateTime DateSources.IDateSource.GetDate() => GetDatabaseDateTime();

        DateTime GetDbHour(bool includeMinutes = true, bool includeSeconds = true, int addHours = 0);
        double GetCurrentServiceAndUtcTimeDifference();
        double GetDatabaseAndUtcTimeDifference();
        int GetDatabaseAndUtcTimeDifferenceInMinutes();
        HashSet<string> GetDatabaseFieldsNotConvertedForLec();
        DateTime GetServiceDateTime();
        DateTime GetServiceMinDateTime();
        DateTime GetServiceDate();
        DateTime GetUtcDateTime();
        DateTime GetDatabaseDateTime();
        DateTime DatabaseToUtcDateTime(DateTime input);
        DateTime UtcToDatabaseDateTime(DateTime input);
        DateTime ConvertForLec(DateTime input, string table, string field);
        DateTime ConvertFromLec(DateTime input, string table, string field);
        string GetServiceIsoDateWithOffset();
        bool IsDateTimeField(string table, string field);
        void Reset();
        DateTime GetMaxDateTime();
    }
}
