namespace PrineMex.Utilities.DateSources
{
    /// <summary>
    /// Static access to the service's date service, for code that has none injected. Until the
    /// service registers its own (Initialize), the machine's clock is used.
    /// </summary>
    public static class DateTimeServiceHelper
    {
        private static IDateTimeService _dateTimeService = new DummyDateTimeService();

        public static void Initialize(IDateTimeService dateTimeService)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public static DateTime GetDatabaseDateTime() => _dateTimeService.GetDatabaseDateTime();
    }
}
