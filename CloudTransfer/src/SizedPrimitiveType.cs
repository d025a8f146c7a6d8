/*
 * Primitive type description that adds an optional maximum length, where null means no length was
 * given.
 */
using Microsoft.Data.Edm;

sealed class SizedPrimitiveType : PrimitiveTypeBase
{
	private readonly int? maxLength;

	public SizedPrimitiveType(EdmPrimitiveTypeKind primitiveKind, int? maxLength, string name, bool isNullable, ElementLayout elementLayout) : base(primitiveKind, name, isNullable, elementLayout)
	{
		this.maxLength = maxLength;
	}

	public int? GetMaxLength()
	{
		return this.maxLength;
	}
}
