/*
 * HandleRecord is a sequential-layout struct whose six fields are set only by the internal
 * constructor and are then read through accessor methods. Two records are equal when all six
 * fields match. The hash code mixes the same six fields, so records that compare equal also
 * produce the same hash.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
[System.Runtime.InteropServices.ComVisible(false)]
public struct HandleRecord
{
   #region HandleRecord

   private IntPtr handle;
   private uint flags;
   private IntPtr context;
   private IntPtr userData;
   private int kind;
   private ClientRect owner;

   internal HandleRecord(IntPtr handle, uint flags, IntPtr context, IntPtr userData, int kind, ClientRect owner)
   {
      // Every field is set to its default first, and each one is then overwritten from the
      // arguments.
      this = new HandleRecord();

      this.handle = handle;
      this.flags = flags;
      this.context = context;
      this.userData = userData;
      this.kind = kind;
      this.owner = owner;
   }

   #endregion // HandleRecord

   #region Methods

   public IntPtr Handle()
   {
      return handle;
   }

   public uint Flags()
   {
      return flags;
   }

   public IntPtr Context()
   {
      return context;
   }

   public IntPtr UserData()
   {
      return userData;
   }

   public int Kind()
   {
      return kind;
   }

   public ClientRect Owner()
   {
      return owner;
   }

   public static bool operator ==(HandleRecord left, HandleRecord right)
   {
      // The comparison stops at the first field that differs; Owner is compared with the ==
      // operator of ClientRect.
      return left.Handle() == right.Handle() &&
             left.Flags() == right.Flags() &&
             left.Context() == right.Context() &&
             left.UserData() == right.UserData() &&
             left.Kind() == right.Kind() &&
             left.Owner() == right.Owner();
   }

   public static bool operator !=(HandleRecord left, HandleRecord right)
   {
      return !(left == right);
   }

   public override bool Equals(object obj)
   {
      // Null and boxed values of any other type return false before the unboxing cast is reached.
      if (obj == null || !(obj is HandleRecord))
      {
         return false;
      }

      return this == (HandleRecord) obj;
   }

   public override int GetHashCode()
   {
      IntPtr handleValue = Handle();
      int hash = handleValue.GetHashCode();

      // Each step multiplies the running hash by 31 and adds the next field's hash; for example, a
      // handle hash of 1 and a flags hash of 2 give 33.
      hash = hash * 31 + Flags().GetHashCode();
      hash = hash * 31 + Context().GetHashCode();
      hash = hash * 31 + UserData().GetHashCode();
      hash = hash * 31 + Kind().GetHashCode();
      hash = hash * 31 + Owner().GetHashCode();

      return hash;
   }

   #endregion // Methods
}
