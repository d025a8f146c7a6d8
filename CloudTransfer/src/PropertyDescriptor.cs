/// <summary>
/// Holds an integer key and a fixed version; equality, hashing and text depend only on the key, so
/// descriptors differing only in version count as equal.
/// </summary>
internal sealed class PropertyDescriptor
{
    private int key;
    private readonly int version;

    public PropertyDescriptor(int key, int version)
    {
        this.SetKey(key);
        this.version = version;
    }

    public int GetKey()
    {
        return this.key;
    }

    /// <summary>
    /// Hash codes follow the key, so changing it after adding the descriptor to a hashed collection
    /// leaves it filed under the old key.
    /// </summary>
    public void SetKey(int key)
    {
        this.key = key;
    }

    public int GetVersion()
    {
        return this.version;
    }

    public override bool Equals(object o)
    {
        PropertyDescriptor item = o as PropertyDescriptor;
        if ((object)item == null)
        {
            return false;
        }
        return this.EqualsKey(item);
    }

    /// <summary>
    /// A null argument throws NullReferenceException; Equals and the operators screen out null
    /// first.
    /// </summary>
    public bool EqualsKey(PropertyDescriptor other)
    {
        return (other.GetKey() == this.GetKey());
    }

    public static bool operator ==(PropertyDescriptor descriptor, PropertyDescriptor other)
    {
        if (object.ReferenceEquals(descriptor, other))
        {
            return true;
        }
        // Casting to object compares references without recursing into this operator.
        if ((object)descriptor == null || (object)other == null)
        {
            return false;
        }
        return descriptor.EqualsKey(other);
    }

    public static bool operator !=(PropertyDescriptor descriptor, PropertyDescriptor other)
    {
        return !(descriptor == other);
    }

    public override int GetHashCode()
    {
        return this.GetKey().GetHashCode();
    }

    public override string ToString()
    {
        return this.GetKey().ToString();
    }
}
