namespace RenleRix.Lib.Unopinionated
{
    /// <summary>
    /// The logging settings that DbLogging, their only reader, reads: errors are written to the installation's own
    /// database (the two texts DbLogging hands to NewDbConnection only name the caller): the service's errors into
    /// tsyserrors, which the console's server log lists, an asset's scan errors into tblErrors.
    /// </summary>
    public static class AppSettings
    {
        public const string LOGDB_CONNECTION_STRING = "ralvorix";

        public const string LOGDB_TYPE = "SqlServer";

        public const string EVENT_LOGGING_SQL = "INSERT INTO tsyserrors (Errortype, Errormsg, Scanserver, Added) VALUES (@Type, @Message, @ScanServer, GETDATE())";

        public const string LOGERROR_INSERT_SQL = "INSERT INTO tblErrors (AssetID, ErrorText, ErrorType, Lastchanged) VALUES (@AssetId, @Reason, @Type, GETDATE())";
    }
}
