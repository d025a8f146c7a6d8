/*
 * Wraps an integer counter kept within 0 to 999999 that wraps around on increment and decrement.
 * The ++ and -- operators change the instance in place and return that same object, so every
 * reference to it sees the new value. Comparisons against an int return false when the instance is
 * null. Equality between instances compares values of the exact same type.
 */
using System;
using System.Diagnostics;
using App.Strings;

[DebuggerDisplay("SequenceNumber: {Value}")]
public class SequenceNumber
{
    public const int MaxValue = 999999;
    public const int MinValue = 0;

    int mSn;

    public SequenceNumber(int sn)
    {
        // Rejects values outside the range at construction, so the counter starts valid and Next
        // and Previous keep it valid.
        if (sn > MaxValue || sn < MinValue)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetSequenceNumberOutOfRange());
        }

        mSn = sn;
    }

    /// <summary>
    /// Wraps at the top: 999998 becomes 999999, and 999999 becomes 0.
    /// </summary>
    SequenceNumber Next()
    {
        if (this.Value < MaxValue)
        {
            mSn++;
        }
        else
        {
            mSn = MinValue;
        }

        return this;
    }

    /// <summary>
    /// Wraps at the bottom: 0 becomes 999999.
    /// </summary>
    SequenceNumber Previous()
    {
        if (this.Value > MinValue)
        {
            mSn--;
        }
        else
        {
            mSn = MaxValue;
        }
        return this;
    }

    // Сводка:
    //     Gets the value of this sequence number
    public int Value
    {
        get
        {
            return mSn;
        }
    }

    /// <summary>
    /// Increment of the sequence number
    /// </summary>
    public static SequenceNumber operator ++(SequenceNumber sn)
    {
        return sn.Next();
    }

    /// <summary>
    /// Decrement of the sequence number
    /// </summary>
    public static SequenceNumber operator --(SequenceNumber sn)
    {
        return sn.Previous();
    }

    public static bool operator ==(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value == rhv;
    }

    public static bool operator ==(int lhv, SequenceNumber rhv)
    {
        return rhv == lhv;
    }

    /// <summary>
    /// Also false for a null instance, so a null is neither equal nor unequal to any int.
    /// </summary>
    public static bool operator !=(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value != rhv;
    }

    public static bool operator !=(int lhv, SequenceNumber rhv)
    {
        return rhv != lhv;
    }

    public static bool operator >(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value > rhv;
    }

    public static bool operator <(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value < rhv;
    }

    public static bool operator >=(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value >= rhv;
    }

    public static bool operator <=(SequenceNumber lhv, int rhv)
    {
        return (object)lhv != null && lhv.Value <= rhv;
    }

    /// <summary>
    /// Expects other to be non-null; Equals ensures this before calling it.
    /// </summary>
    protected bool ValueEquals(SequenceNumber other)
    {
        return mSn == other.mSn;
    }
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(obj, null))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // Requires an exact type match, so a derived instance never equals a base instance with
        // the same value.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return ValueEquals((SequenceNumber)obj);
    }
    /// <summary>
    /// Returns the raw value, which matches ValueEquals: equal values give equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return mSn;
    }
}
