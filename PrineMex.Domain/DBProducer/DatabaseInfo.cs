namespace PrineMex.Domain.DBProducer
{
    /// <summary>
    /// Where a database lives (file path or server\catalog) and its size as display text.
    /// </summary>
    public class DatabaseInfo
    {
        public string Connection { get; set; }
        public string Size { get; set; }
    }
}
