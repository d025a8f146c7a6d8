namespace LS.Models.Powershell
{
    /// <summary>
    /// One cell of a script result: a column value for an asset. RowIndex orders the rows that
    /// belong to the same asset and definition.
    /// </summary>
    public class PowershellResult
    {
        public int PowershellResultId { get; set; }
        public int PowershellColumnDefinitionId { get; set; }
        public int PowershellDefinitionId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int AssetId { get; set; }
        public int RowIndex { get; set; }
        public string Value { get; set; }
    }
}
