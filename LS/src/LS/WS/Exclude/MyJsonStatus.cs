namespace LS.WS.Exclude
{
    /// <summary>JSON answer carrying one number (a report's total; -1 when it could not be counted).</summary>
    public class MyJsonStatus
    {
        public int Status { get; set; }
    }
}
