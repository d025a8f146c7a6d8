using System;
using System.Runtime.InteropServices;

/// <summary>
/// Contains extended information about a property's "range", such as it's minimum
/// or set values.
/// </summary>
[ComVisible(false)]
public sealed class PropertyDescriptionInfo
{
    #region Private fields

    private string displayText;
    private Nullable<EnumeratedValueType> enumeratedType;
    private object rangeMin;
    private object rangeSet;
    private object value;

    /// <summary>
    /// Every value below is fetched from this native object on first use and then cached.
    /// </summary>
    private IPropertyEnumType2 propEnumType;

    #endregion

    #region Internal constructors

    /// <summary>
    /// Create an object to hold details about a
    /// property's range
    /// </summary>
    /// <param name="propertyEnum">Native property enum instance</param>
    internal PropertyDescriptionInfo(IPropertyEnumType2 propertyEnum)
    {
        this.SetPropertyEnum(propertyEnum);
    }

    private void SetPropertyEnum(IPropertyEnumType2 value)
    {
        this.propEnumType = value;
    }

    private IPropertyEnumType2 GetPropertyEnum()
    {
        return this.propEnumType;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Gets the display text.
    /// </summary>
    public string GetDisplayText()
    {
        // Null means not fetched yet. If the native call yields null, it is called again on every
        // request.
        if (this.displayText == null)
        {
            this.GetPropertyEnum().GetDisplayText(out this.displayText);
        }

        return this.displayText;
    }

    /// <summary>
    /// Gets the type of the enumerated value.
    /// </summary>
    public EnumeratedValueType GetEnumType()
    {
        // A nullable field is used so that a default enum value can still be told apart from a
        // value that has not been fetched.
        if (!this.enumeratedType.HasValue)
        {
            EnumeratedValueType enumType;
            this.GetPropertyEnum().GetEnumType(out enumType);
            this.enumeratedType = enumType;
        }

        return this.enumeratedType.Value;
    }

    /// <summary>
    /// Gets the range min value.
    /// </summary>
    public object GetRangeMinValue()
    {
        // A null result is not cached, so a property whose minimum is null goes back to the native
        // object on each call.
        if (this.rangeMin == null)
        {
            // The holder is disposed only after its value has been read out into the field.
            using (var wrapper = new ComStringHolder())
            {
                this.GetPropertyEnum().GetRangeMinValue(wrapper);
                this.rangeMin = wrapper.GetValue();
            }
        }

        return this.rangeMin;
    }

    /// <summary>
    /// Gets the range set value.
    /// </summary>
    public object GetRangeSetValue()
    {
        if (this.rangeSet == null)
        {
            using (var wrapper = new ComStringHolder())
            {
                this.GetPropertyEnum().GetRangeSetValue(wrapper);
                this.rangeSet = wrapper.GetValue();
            }
        }

        return this.rangeSet;
    }

    /// <summary>
    /// Gets the actual value.
    /// </summary>
    public object GetValue()
    {
        if (this.value == null)
        {
            using (var wrapper = new ComStringHolder())
            {
                this.GetPropertyEnum().GetValue(wrapper);
                this.value = wrapper.GetValue();
            }
        }

        return this.value;
    }
    #endregion
}
