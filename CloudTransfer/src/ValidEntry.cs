/*
 * Constant string entry with a fixed name whose text is its stored string; the shared Instance has
 * a null layout and value.
 */
using System;

internal sealed class ValidEntry : TypedEntry<String>
{
    internal ValidEntry(ElementLayout layout, string value)
        : base(StringLookup.GetString(-588469022), layout, value)
    { }

    internal static readonly ValidEntry Instance = new ValidEntry(null, null);

    internal override bool IsConstant()
    {
        return true;
    }

    internal override string GetText()
    {
        return this.GetStringValue();
    }
}
