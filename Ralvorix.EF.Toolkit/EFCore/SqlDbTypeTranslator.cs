namespace Ralvorix.EF.Toolkit.EFCore
{
    /// <summary>
    /// SQL Server column type names for HasColumnType.
    /// </summary>
    public static class SqlDbTypeTranslator
    {
        public const string VarChar = "varchar";
    }
}
