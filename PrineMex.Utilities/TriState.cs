/*
 * Three-valued logic with shared True, False and Null instances, stored as the sbyte values 1, -1
 * and 0. With the order False < Null < True, & takes the minimum and | the maximum. ! flips the
 * sign, so Null stays Null. == and != return a TriState that is Null whenever either side is Null,
 * while Equals compares values and returns bool. operator true and false let instances be used in
 * if and with && and ||.
 */
using System;

namespace PrineMex.Utilities
{
    public class TriState
    {
        public static readonly TriState Null = new TriState(0);
        public static readonly TriState False = new TriState(-1);
        public static readonly TriState True = new TriState(1);
        private readonly sbyte value;

        private TriState(int value)
        {
            this.value = (sbyte) value;
        }

        public bool IsNull => this.value == 0;
        public bool IsFalse => this.value < 0;
        public bool IsTrue => this.value > 0;

        public static implicit operator TriState(bool x)
        {
            return x ? True : False;
        }

        /// <summary>
        /// Only True and False convert to bool; Null throws InvalidOperationException.
        /// </summary>
        public static explicit operator bool(TriState x)
        {
            if (x.value == 0)
            {
                throw new InvalidOperationException();
            }

            return x.value > 0;
        }

        /// <summary>
        /// Both operands are read, so a null reference on either side throws. Null == Null also
        /// gives Null, not True.
        /// </summary>
        public static TriState operator ==(TriState x, TriState y)
        {
            if (x.value == 0 || y.value == 0)
            {
                return Null;
            }

            return x.value == y.value ? True : False;
        }

        public static TriState operator !=(TriState x, TriState y)
        {
            if (x.value == 0 || y.value == 0)
            {
                return Null;
            }

            return x.value != y.value ? True : False;
        }

        /// <summary>
        /// This builds a new instance rather than returning a shared one; Equals still matches it
        /// by value.
        /// </summary>
        public static TriState operator !(TriState x)
        {
            return new TriState(-x.value);
        }

        /// <summary>
        /// Examples: True &amp; Null = min(1, 0) = Null, and False &amp; Null = min(-1, 0) = False.
        /// </summary>
        public static TriState operator &(TriState x, TriState y)
        {
            return new TriState(x.value < y.value ? x.value : y.value);
        }

        public static TriState operator |(TriState x, TriState y)
        {
            return new TriState(x.value > y.value ? x.value : y.value);
        }

        /// <summary>
        /// In an if, only True passes. For x &amp;&amp; y, C# returns x without evaluating y only
        /// when operator false(x) holds, that is, when x is False; a Null x still goes on to x
        /// &amp; y.
        /// </summary>
        public static bool operator true(TriState x)
        {
            return x.value > 0;
        }

        public static bool operator false(TriState x)
        {
            return x.value < 0;
        }

        /// <summary>
        /// Unlike ==, this gives a plain bool, and Null equals Null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TriState))
            {
                return false;
            }

            return this.value == ((TriState) obj).value;
        }

        public override int GetHashCode()
        {
            // The hash is the stored value, so instances that are equal by value hash alike.
            return this.value;
        }

        public override string ToString()
        {
            if (this.value > 0)
            {
                return "TriState.True";
            }

            return this.value < 0 ? "TriState.False" : "TriState.Null";
        }
    }
}
