namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>
    /// A scan's outcome: the scanned data as JSON (Result) when it succeeded, else the error text and the title of
    /// the box that shows it.
    /// </summary>
    public class ScanResult
    {
        public bool Success { get; set; }
        public string Result { get; set; }
        public string Error { get; set; }
        public string ErrorTitle { get; set; }

        public bool IsSuccess() => Success;

        public string GetBodyJson() => Result;

        public string GetMessage() => Error;

        public string GetErrorDetails() => ErrorTitle;
    }
}
