using System;

/// <summary>
/// Class to represent a literal value.
/// </summary>
internal sealed class RawObjectValue : Microsoft.Data.OData.ODataValue
{
    /// <summary>
    /// The actual instance value.
    /// </summary>
    private object instanceValue;

    /// <summary>
    /// Constructs a literal value.
    /// </summary>
    /// <param name="value">The literal value; must be of a primitive type.</param>
    public RawObjectValue(object value)
    {
        // Null and non-primitive values are both rejected, so GetValue never returns null and
        // always returns a primitive.
        if (value == null)
        {
            throw new ArgumentNullException(ErrorMessages2.ValueRequired(), (Exception)null);
        }

        if (!ProviderLookup.IsPrimitiveType(value.GetType()))
        {
            throw new ResolutionException(ErrorMessages2.UnexpectedLiteralType(value.GetType()));
        }

        this.SetValue(value);
    }

    /// <summary>
    /// Gets the instance value.
    /// </summary>
    /// <returns>The instance value.</returns>
    public object GetValue()
    {
        return this.instanceValue;
    }

    private void SetValue(object value)
    {
        this.instanceValue = value;
    }
}
