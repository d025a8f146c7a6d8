/*
 * Adds an extension that reports whether a DataColumn's data type is a built-in numeric type.
 */
using System;
using System.Data;
using System.Linq;

namespace ExtensionMethods {
    public static class MyExtensions {
        public static bool IsNumeric(this DataColumn col) {
            if (col == null) {
                return false;
            }
            // char, bool and string columns are absent from this list, so they report false.
            return new[] {
                typeof(byte), typeof(decimal), typeof(double), typeof(short), typeof(int), typeof(long),
                typeof(sbyte), typeof(float), typeof(ushort), typeof(uint), typeof(ulong)
            }.Contains(col.DataType);
        }
    }
}
