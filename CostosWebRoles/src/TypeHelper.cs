/*
 * Maps CLR types to integer codes and converts a type's pointer, by-ref and array wrappers to and
 * from a stack of modifiers. GetTypeModifiers builds that stack from a Type, and
 * ParseTypeModifiers builds it from a type name's suffixes. ApplyTypeModifiers pops the stack onto
 * a base type to rebuild the full type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class TypeHelper
{
	private static class PrimitiveCodeTable
	{
		/// <summary>
		/// Exact matches are tried first by GetTypeCode; 20 for UIntPtr is the code NativeUIntValue
		/// passes to its base.
		/// </summary>
		public static readonly Dictionary<Type, int> CodeByType = new Dictionary<Type, int>
		{
			{
				typeof(object),
				7
			},
			{
				typeof(byte),
				12
			},
			{
				typeof(sbyte),
				17
			},
			{
				typeof(short),
				26
			},
			{
				typeof(int),
				1
			},
			{
				typeof(long),
				13
			},
			{
				typeof(ushort),
				16
			},
			{
				typeof(uint),
				3
			},
			{
				typeof(ulong),
				14
			},
			{
				typeof(IntPtr),
				0
			},
			{
				typeof(UIntPtr),
				20
			},
			{
				typeof(float),
				22
			},
			{
				typeof(double),
				8
			},
			{
				typeof(bool),
				15
			},
			{
				typeof(char),
				6
			},
			{
				typeof(string),
				10
			}
		};
	}

	public static readonly Type ObjectType = typeof(object);

	public static readonly Type ValueTypeType = typeof(ValueType);

	public static readonly Type EnumType = typeof(Enum);

	public static readonly Type NullableType = typeof(Nullable<>);

	public static readonly Type VoidType = typeof(void);

	public static readonly Assembly CurrentAssembly = typeof(TypeHelper).Assembly;

	/// <summary>
	/// Only a closed Nullable type matches: int? does, the open Nullable&lt;&gt; definition does
	/// not.
	/// </summary>
	public static bool IsNullableType(Type @this)
	{
		return @this.IsGenericType && !@this.IsGenericTypeDefinition && @this.GetGenericTypeDefinition() == NullableType;
	}

	/// <summary>
	/// Strips every level: int[][] and int*&amp; both reduce to int.
	/// </summary>
	public static Type GetRootElementType(Type @this)
	{
		while (@this.HasElementType)
		{
			@this = @this.GetElementType();
		}
		return @this;
	}

	/// <summary>
	/// Strips one level and leaves arrays alone: int* gives int, int[] stays int[].
	/// </summary>
	public static Type StripElementType(Type @this)
	{
		if (@this.HasElementType && !@this.IsArray)
		{
			@this = @this.GetElementType();
		}
		return @this;
	}

	/// <summary>
	/// Walks from the outside in, so the innermost wrapper ends on top. For int[]* the pointer is
	/// pushed, then the array; ApplyTypeModifiers pops the array first to rebuild int[], then
	/// int[]*.
	/// </summary>
	public static Stack<TypeModifier> GetTypeModifiers(Type @this)
	{
		Stack<TypeModifier> stack = new Stack<TypeModifier>();
		Type type = @this;
		while (true)
		{
			if (type.IsArray)
			{
				stack.Push(new TypeModifier
				{
					oc = 2,
					od = type.GetArrayRank()
				});
			}
			else if (type.IsByRef)
			{
				stack.Push(new TypeModifier
				{
					oc = 1
				});
			}
			else
			{
				if (!type.IsPointer)
				{
					break;
				}
				stack.Push(new TypeModifier
				{
					oc = 0
				});
			}
			type = type.GetElementType();
		}
		return stack;
	}

	/// <summary>
	/// Reads suffixes from the end inward, pushing outermost-first like GetTypeModifiers. It stops
	/// at the first end that matches none of the suffixes.
	/// </summary>
	public static Stack<TypeModifier> ParseTypeModifiers(string source)
	{
		string text = source;
		Stack<TypeModifier> stack = new Stack<TypeModifier>();
		while (true)
		{
			if (text.EndsWith(StringTable.bfc(1552014420), StringComparison.Ordinal))
			{
				stack.Push(new TypeModifier
				{
					oc = 1
				});
				text = text.Substring(0, text.Length - 1);
				continue;
			}
			if (text.EndsWith(StringTable.bfc(1552014428), StringComparison.Ordinal))
			{
				stack.Push(new TypeModifier
				{
					oc = 0
				});
				text = text.Substring(0, text.Length - 1);
				continue;
			}
			if (text.EndsWith(StringTable.bfc(1552014436), StringComparison.Ordinal))
			{
				stack.Push(new TypeModifier
				{
					oc = 2,
					od = 1
				});
				text = text.Substring(0, text.Length - 2);
				continue;
			}
			if (!text.EndsWith(StringTable.bfc(1552014445), StringComparison.Ordinal))
			{
				break;
			}
			int rank = 1;
			int openIndex = -1;
			// Scans left from just before the last character: each comma adds one to the rank, the
			// first '[' ends the scan, and any other character throws. Two commas give rank 3.
			for (int index = text.Length - 2; index >= 0; index--)
			{
				switch (text[index])
				{
				case ',':
					rank++;
					break;
				case '[':
					openIndex = index;
					index = -1;
					break;
				default:
					throw new InvalidOperationException(StringTable.bfc(1552014454));
				}
			}
			// Reaching the start of the text without a '[' also throws.
			if (openIndex < 0)
			{
				throw new InvalidOperationException(StringTable.bfc(1552014340));
			}
			text = text.Substring(0, openIndex);
			stack.Push(new TypeModifier
			{
				oc = 2,
				od = rank
			});
		}
		return stack;
	}

	/// <summary>
	/// Empties the stack it is given. Rank 1 uses MakeArrayType() to make a plain vector, because
	/// MakeArrayType(1) makes a different rank-one multidimensional type.
	/// </summary>
	public static Type ApplyTypeModifiers(Type current, Stack<TypeModifier> direction)
	{
		Type type = current;
		while (direction.Count > 0)
		{
			TypeModifier modifier = direction.Pop();
			switch (modifier.oc)
			{
			case 2:
				type = ((modifier.od == 1) ? type.MakeArrayType() : type.MakeArrayType(modifier.od));
				break;
			case 1:
				type = type.MakeByRefType();
				break;
			case 0:
				type = type.MakePointerType();
				break;
			}
		}
		return type;
	}

	/// <summary>
	/// The table comes first, so string gets 10 rather than the reference-type 4. After it, int[]
	/// gives 9, a class 4, an enum 19, int? 5, and any other struct 25.
	/// </summary>
	public static int GetTypeCode(Type conversion)
	{
		int value;
		if (PrimitiveCodeTable.CodeByType.TryGetValue(conversion, out value))
		{
			return value;
		}
		if (conversion.IsArray)
		{
			return 9;
		}
		if (!conversion.IsValueType)
		{
			return 4;
		}
		if (conversion.IsSubclassOf(EnumType))
		{
			return 19;
		}
		if (IsNullableType(conversion))
		{
			return 5;
		}
		return 25;
	}
}
