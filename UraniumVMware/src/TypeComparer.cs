using System;

internal static class TypeComparer
{
	/// <summary>
	/// Compares type shapes and treats constructed generics as equal to their definitions, so
	/// List&lt;int&gt; matches List&lt;string&gt;.
	/// </summary>
	public static bool AreTypesEqual(Type left, Type right)
	{
		if (left == right)
		{
			return true;
		}
		if (left == null || right == null)
		{
			return false;
		}
		if (left.IsByRef)
		{
			if (!right.IsByRef)
			{
				return false;
			}
			return AreTypesEqual(left.GetElementType(), right.GetElementType());
		}
		if (right.IsByRef)
		{
			return false;
		}
		if (left.IsPointer)
		{
			if (!right.IsPointer)
			{
				return false;
			}
			return AreTypesEqual(left.GetElementType(), right.GetElementType());
		}
		if (right.IsPointer)
		{
			return false;
		}
		if (left.IsArray)
		{
			if (!right.IsArray)
			{
				return false;
			}
			// Only rank is compared, so int[] and int[*] count as equal.
			if (left.GetArrayRank() != right.GetArrayRank())
			{
				return false;
			}
			return AreTypesEqual(left.GetElementType(), right.GetElementType());
		}
		if (right.IsArray)
		{
			return false;
		}
		if (left.IsGenericType && !left.IsGenericTypeDefinition)
		{
			left = left.GetGenericTypeDefinition();
		}
		if (right.IsGenericType && !right.IsGenericTypeDefinition)
		{
			right = right.GetGenericTypeDefinition();
		}
		if (left == right)
		{
			return true;
		}
		return false;
	}
}
