/*
 * Wraps an enum as a node with type code 19, replacing null with a private placeholder value.
 */
using System;

internal sealed class EnumWrapper : TypedNode
{
	private enum FallbackEnum
	{
		Value
	}

	private Enum wrapped;

	public EnumWrapper()
		: base(19)
	{
	}

	public EnumWrapper(Enum value)
		: this()
	{
		wrapped = value ?? (Enum)FallbackEnum.Value;
	}
}
