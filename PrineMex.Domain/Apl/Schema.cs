namespace PrineMex.Domain.Apl
{
    /// <summary>
    /// Schemas whose mappings take the schema name from the member name.
    /// </summary>
    public enum Schema
    {
        lec
    }
}
