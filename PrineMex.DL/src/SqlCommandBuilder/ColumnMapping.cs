/*
 * Immutable description of how one entity property maps to a table column.
 */
namespace PrineMex.DL.SqlCommandBuilder;

public sealed record ColumnMapping(string PropertyName, string PropertyTypeName, bool IsEnumType, string ColumnName, bool IsStoreGeneratedIdentity);
