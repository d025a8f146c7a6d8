/*
 * Wraps one value of a single runtime type per class, behind a typed Value property and the
 * untyped b property inherited from H. Callers read any wrapper as object through b and assign an
 * object that the setter converts or casts to the wrapped type. Numeric setters try explicit casts
 * from the other numeric types first and fall back to Convert. The array, method, pointer and
 * object wrappers cast or store directly. Each class returns its own fixed number from c, and
 * these numbers differ between the classes. ArrayElementReference, derived from ea, names one
 * array slot by Target and Index, reads and writes it live through c, and can copy, clone and
 * compare such references.
 */
using System;
using System.Reflection;

namespace ae.a
{
  internal sealed class ArrayValue : H
  {
    public ArrayValue()
    {
    }
    
    public Array Value
    {
      get
      {
        return this.nj;
      }
      set
      {
        this.nj = value;
      }
    }
    
    /// <summary>
    /// The getter hands back the stored array; the setter is a reference cast, so null is stored as
    /// is and any non-array object throws InvalidCastException.
    /// </summary>
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        this.Value = (Array)value;
      }
    }
    
    /// <summary>
    /// A fixed number per class; every sibling wrapper here returns a different one.
    /// </summary>
    public override int c
    {
      get
      {
        return 1;
      }
    }
  }
  internal sealed class BooleanValue : H
  {
    public BooleanValue()
    {
    }
    
    public bool Value
    {
      get
      {
        return this.nk;
      }
      set
      {
        this.nk = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      // Convert.ToBoolean parses "True" or "false" in any letter case, treats any nonzero number
      // as true, and turns null into false.
      set
      {
        this.Value = Convert.ToBoolean(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 2;
      }
    }
  }
  internal sealed class CharValue : H
  {
    public CharValue()
    {
    }
    
    public char Value
    {
      get
      {
        return this.nm;
      }
      set
      {
        this.nm = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      // Convert.ToChar maps an integer code to its character, so 65 becomes 'A', and accepts a
      // one-character string; bool and floating-point inputs throw InvalidCastException, and null
      // gives '\0'.
      set
      {
        this.Value = Convert.ToChar(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 6;
      }
    }
  }
  internal sealed class EnumValue : H
  {
    /// <summary>
    /// A null argument falls back to am's Value cast to Enum, so the instance starts with an enum
    /// whose type the b setter can parse into.
    /// </summary>
    public EnumValue(Enum value)
    {
      this.nn = (value ?? (Enum)EnumValue.am.Value);
    }
    
    public Enum Value
    {
      get
      {
        return this.nn;
      }
      set
      {
        // Null is rejected because the b setter calls GetType on the current Value.
        if (value == null)
        {
          throw new ArgumentException();
        }
        this.nn = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      // Parsing into the current Value's type keeps the wrapped enum type fixed. For example, with
      // Value of DayOfWeek.Monday, assigning 5 or "Friday" both yield Friday, while a name not in
      // DayOfWeek throws ArgumentException.
      set
      {
        this.Value = (Enum)Enum.Parse(this.Value.GetType(), value.ToString());
      }
    }
    
    public override int c
    {
      get
      {
        return 24;
      }
    }
  }
  internal sealed class DoubleValue : H
  {
    public DoubleValue()
    {
    }
    
    public double Value
    {
      get
      {
        return this.no;
      }
      set
      {
        this.no = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        this.Value = Convert.ToDouble(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 17;
      }
    }
  }
  internal sealed class SingleValue : H
  {
    public SingleValue()
    {
    }
    
    public float Value
    {
      get
      {
        return this.np;
      }
      set
      {
        this.np = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      // Convert.ToSingle narrows doubles and decimals to the nearest float, so 0.1 is stored as
      // the closest float value rather than exactly.
      set
      {
        this.Value = Convert.ToSingle(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 10;
      }
    }
  }
  internal sealed class ByteValue : H
  {
    public ByteValue()
    {
    }
    
    public byte Value
    {
      get
      {
        return this.nq;
      }
      set
      {
        this.nq = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      // Explicit casts run in an unchecked context by default, keeping the low 8 bits: int 300
      // becomes 44 and -1 becomes 255. Floats and doubles truncate toward zero, so 3.9 becomes 3,
      // and out-of-range floating values give an unspecified result instead of an exception.
      set
      {
        if (value is short)
        {
          this.Value = (byte)((short)value);
          return;
        }
        if (value is int)
        {
          this.Value = (byte)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (byte)((long)value);
          return;
        }
        if (value is ushort)
        {
          this.Value = (byte)((ushort)value);
          return;
        }
        if (value is uint)
        {
          this.Value = (byte)((uint)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (byte)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (byte)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (byte)((double)value);
          return;
        }
        // Types not listed above, such as byte, sbyte, decimal, bool and string, go to
        // Convert.ToByte. It rounds decimals to nearest even and throws OverflowException outside
        // 0 to 255, for example on sbyte -1; null gives 0.
        this.Value = Convert.ToByte(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 22;
      }
    }
  }
  internal sealed class Int16Value : H
  {
    public Int16Value()
    {
    }
    
    public short Value
    {
      get
      {
        return this.ns;
      }
      set
      {
        this.ns = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Unchecked casts keep the low 16 bits: int 70000 becomes 4464 and ushort 65535 becomes
        // -1. short, byte, sbyte, decimal and strings fall through to Convert.ToInt16, which
        // throws OverflowException when out of range.
        if (value is int)
        {
          this.Value = (short)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (short)((long)value);
          return;
        }
        if (value is ushort)
        {
          this.Value = (short)((ushort)value);
          return;
        }
        if (value is uint)
        {
          this.Value = (short)((uint)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (short)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (short)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (short)((double)value);
          return;
        }
        this.Value = Convert.ToInt16(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 15;
      }
    }
  }
  internal sealed class Int32Value : H
  {
    public Int32Value()
    {
    }
    
    public int Value
    {
      get
      {
        return this.nt;
      }
      set
      {
        this.nt = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Narrowing keeps the low 32 bits: long 4294967297 becomes 1 and uint 4294967295 becomes
        // -1, while double -2.7 truncates to -2. int itself, short, byte and decimal reach
        // Convert.ToInt32, and null gives 0.
        if (value is long)
        {
          this.Value = (int)((long)value);
          return;
        }
        if (value is ushort)
        {
          this.Value = (int)((ushort)value);
          return;
        }
        if (value is uint)
        {
          this.Value = (int)((uint)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (int)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (int)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (int)((double)value);
          return;
        }
        this.Value = Convert.ToInt32(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 7;
      }
    }
  }
  internal sealed class Int64Value : H
  {
    public Int64Value()
    {
    }
    
    public long Value
    {
      get
      {
        return this.nu;
      }
      set
      {
        this.nu = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Only ulong and floating types need casts here: ulong 18446744073709551615 becomes -1.
        // Every signed integer and the smaller unsigned ones widen losslessly through
        // Convert.ToInt64.
        if (value is ulong)
        {
          this.Value = (long)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (long)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (long)((double)value);
          return;
        }
        this.Value = Convert.ToInt64(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 11;
      }
    }
  }
  internal sealed class SByteValue : H
  {
    public SByteValue()
    {
    }
    
    public sbyte Value
    {
      get
      {
        return this.nv;
      }
      set
      {
        this.nv = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // byte 200 becomes -56 and int 130 becomes -126, since only the low 8 bits are kept as a
        // signed value.
        if (value is byte)
        {
          this.Value = (sbyte)((byte)value);
          return;
        }
        if (value is short)
        {
          this.Value = (sbyte)((short)value);
          return;
        }
        if (value is int)
        {
          this.Value = (sbyte)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (sbyte)((long)value);
          return;
        }
        if (value is ushort)
        {
          this.Value = (sbyte)((ushort)value);
          return;
        }
        if (value is uint)
        {
          this.Value = (sbyte)((uint)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (sbyte)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (sbyte)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (sbyte)((double)value);
          return;
        }
        this.Value = Convert.ToSByte(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 9;
      }
    }
  }
  internal sealed class UInt16Value : H
  {
    public UInt16Value()
    {
    }
    
    public ushort Value
    {
      get
      {
        return this.nw;
      }
      set
      {
        this.nw = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Negative inputs wrap: short -1 becomes 65535 and int 65536 becomes 0. byte, sbyte and
        // ushort fall through to Convert.ToUInt16, which throws OverflowException on negative
        // sbyte.
        if (value is short)
        {
          this.Value = (ushort)((short)value);
          return;
        }
        if (value is int)
        {
          this.Value = (ushort)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (ushort)((long)value);
          return;
        }
        if (value is uint)
        {
          this.Value = (ushort)((uint)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (ushort)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (ushort)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (ushort)((double)value);
          return;
        }
        this.Value = Convert.ToUInt16(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 0;
      }
    }
  }
  internal sealed class UInt32Value : H
  {
    public UInt32Value()
    {
    }
    
    public uint Value
    {
      get
      {
        return this.nx;
      }
      set
      {
        this.nx = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // int -1 becomes 4294967295 and long 4294967296 becomes 0; ushort, byte and uint go
        // through Convert.ToUInt32.
        if (value is short)
        {
          this.Value = (uint)((short)value);
          return;
        }
        if (value is int)
        {
          this.Value = (uint)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (uint)((long)value);
          return;
        }
        if (value is ulong)
        {
          this.Value = (uint)((ulong)value);
          return;
        }
        if (value is float)
        {
          this.Value = (uint)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (uint)((double)value);
          return;
        }
        this.Value = Convert.ToUInt32(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 21;
      }
    }
  }
  internal sealed class UInt64Value : H
  {
    public UInt64Value()
    {
    }
    
    public ulong Value
    {
      get
      {
        return this.ny;
      }
      set
      {
        this.ny = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Signed inputs are sign-extended before reinterpretation, so short -1 and int -1 both
        // become 18446744073709551615.
        if (value is short)
        {
          this.Value = (ulong)((short)value);
          return;
        }
        if (value is int)
        {
          this.Value = (ulong)((int)value);
          return;
        }
        if (value is long)
        {
          this.Value = (ulong)((long)value);
          return;
        }
        if (value is float)
        {
          this.Value = (ulong)((float)value);
          return;
        }
        if (value is double)
        {
          this.Value = (ulong)((double)value);
          return;
        }
        this.Value = Convert.ToUInt64(value);
      }
    }
    
    public override int c
    {
      get
      {
        return 19;
      }
    }
  }
  internal sealed class MethodValue : H
  {
    public MethodValue()
    {
    }
    
    public MethodBase Value
    {
      get
      {
        return this.nz;
      }
      set
      {
        this.nz = value;
      }
    }
    
    /// <summary>
    /// Reads the runtime method handle of Value, so Value must be set first or the call throws
    /// NullReferenceException.
    /// </summary>
    public IntPtr GetFunctionPointer()
    {
      return this.Value.MethodHandle.GetFunctionPointer();
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Reference cast: null is kept, and any object that is not a MethodBase throws
        // InvalidCastException.
        this.Value = (MethodBase)value;
      }
    }
    
    public override int c
    {
      get
      {
        return 23;
      }
    }
  }
  internal sealed class IntPtrValue : H
  {
    public IntPtrValue()
    {
    }
    
    public IntPtr Value
    {
      get
      {
        return this.od;
      }
      set
      {
        this.od = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Unboxing needs exactly a boxed IntPtr: a boxed int or long throws InvalidCastException,
        // and null throws NullReferenceException.
        this.Value = (IntPtr)value;
      }
    }
    
    public override int c
    {
      get
      {
        return 14;
      }
    }
  }
  internal sealed class UIntPtrValue : H
  {
    public UIntPtrValue()
    {
    }
    
    public UIntPtr Value
    {
      get
      {
        return this.oe;
      }
      set
      {
        this.oe = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Same unboxing rule as IntPtrValue: only a boxed UIntPtr is accepted.
        this.Value = (UIntPtr)value;
      }
    }
    
    public override int c
    {
      get
      {
        return 8;
      }
    }
  }
  internal sealed class ObjectValue : H
  {
    public ObjectValue()
    {
    }
    
    public object Value
    {
      get
      {
        return this.oh;
      }
      set
      {
        this.oh = value;
      }
    }
    
    public override object b
    {
      get
      {
        return this.Value;
      }
      set
      {
        // Stored without conversion, including null, so no assignment to b here throws.
        this.Value = value;
      }
    }
    
    public override int c
    {
      get
      {
        return 4;
      }
    }
  }
  /// <summary>
  /// Refers to a slot rather than holding a value, so reads through c see later writes to the array
  /// by any code.
  /// </summary>
  internal sealed class ArrayElementReference : ea
  {
    public ArrayElementReference()
    {
    }
    
    public Array Target
    {
      get
      {
        return this.ol;
      }
      set
      {
        this.ol = value;
      }
    }
    
    public long Index
    {
      get
      {
        return this.om;
      }
      set
      {
        this.om = value;
      }
    }
    
    /// <summary>
    /// Target must be one-dimensional and Index inside its bounds, or GetValue and SetValue throw.
    /// SetValue also throws InvalidCastException when the value does not fit the element type.
    /// </summary>
    public override object c
    {
      get
      {
        return this.ol.GetValue(this.om);
      }
      set
      {
        this.ol.SetValue(value, this.om);
      }
    }
    
    /// <summary>
    /// Returns 3, the same number the copy method below demands from the reference it copies.
    /// </summary>
    public override int d
    {
      get
      {
        return 3;
      }
    }
    
    /// <summary>
    /// Makes this reference point at the same array slot as other and copies a, then returns this
    /// so the call can be chained.
    /// </summary>
    public override H hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(H other)
    {
      // c is copied from other after Target and Index are set, so it writes to the new element.
      int j = other.c;
      // Any other c value throws ArgumentOutOfRangeException before the cast; a passing object of
      // another class would still fail the cast with InvalidCastException.
      if (j != 3)
      {
        throw new ArgumentOutOfRangeException();
      }
      ArrayElementReference source = (ArrayElementReference)other;
      this.Target = source.Target;
      this.Index = source.Index;
      this.c = source.c;
      base.a = source.a;
      return this;
    }
    
    /// <summary>
    /// Builds an independent reference to the same array and index. Because the array is shared,
    /// writes through either reference reach the same element. Target and Index are set before c in
    /// the initializer, so the c setter has a slot to write to.
    /// </summary>
    public override H hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE()
    {
      return new ArrayElementReference
      {
        Target = this.ol,
        Index = this.om,
        a = base.a,
        c = this.c
      };
    }
    
    /// <summary>
    /// Equal when Index matches and both point at the same array instance, compared by reference
    /// rather than by element contents. Index is checked first, and an ea of another class throws
    /// InvalidCastException.
    /// </summary>
    public override bool fz6rw5gme5dzh7b7jh7d99rbmnyexhrnLeZWv3hjWszRkcwMjOMGrd(ea other)
    {
      ArrayElementReference source = (ArrayElementReference)other;
      return this.Index == source.Index && this.Target == source.Target;
    }
  }
}
