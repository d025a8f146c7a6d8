/*
 * Copies typed values from the current SqlDataReader row into an object's properties by
 * reflection, one column per call. A read loop can therefore offer each column to several mapping
 * calls, and only the call whose names match acts on it. The string-named overloads do the work,
 * and the expression overloads take both names from a member access and forward to them.
 */
using System;
using System.Data;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.Toolkit
{
    /// <summary>
    /// Each helper writes the reader column into the named property only when dbField matches
    /// dbProperty, ignoring case.
    /// </summary>
    public static class SqlDataReaderExtension
    {
        public static void MapStringReader<T>(this SqlDataReader reader, int currentIndex, T entity, string dbField, string dbProperty, string classProperty)
        {
            // With dbField "LastSeen" and dbProperty "lastseen" the names match. The property is
            // looked up on the runtime type of entity, and if classProperty does not exist there,
            // SetValue fails with a NullReferenceException.
            if (string.Equals(dbField, dbProperty, StringComparison.InvariantCultureIgnoreCase))
            {
                // A DB null leaves the property at its current value rather than clearing it.
                if (!reader.IsDBNull(currentIndex))
                    entity.GetType().GetProperty(classProperty)!.SetValue(entity, reader.GetString(currentIndex));
            }
        }

        /// <summary>
        /// GetDateTime does no conversion, so a column that is not a date type throws rather than
        /// being parsed.
        /// </summary>
        public static void MapDateTimeReader<T>(this SqlDataReader reader, int currentIndex, T entity, string dbField, string dbProperty, string classProperty)
        {
            if (string.Equals(dbField, dbProperty, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!reader.IsDBNull(currentIndex))
                    entity.GetType().GetProperty(classProperty)!.SetValue(entity, reader.GetDateTime(currentIndex));
            }
        }

        /// <summary>
        /// GetBoolean expects a bit column; an int column holding 0 or 1 throws instead of being
        /// converted.
        /// </summary>
        public static void MapBooleanReader<T>(this SqlDataReader reader, int currentIndex, T entity, string dbField, string dbProperty, string classProperty)
        {
            if (string.Equals(dbField, dbProperty, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!reader.IsDBNull(currentIndex))
                    entity.GetType().GetProperty(classProperty)!.SetValue(entity, reader.GetBoolean(currentIndex));
            }
        }

        // The forms below take the property as an expression; the column must carry its name.
        public static void MapStringReader<T, TProperty>(this SqlDataReader reader, int currentIndex, T entity, Expression<Func<T, TProperty>> property, string dbField)
            => reader.MapStringReader(currentIndex, entity, dbField, NameOf(property), NameOf(property));

        public static void MapDateTimeReader<T, TProperty>(this SqlDataReader reader, int currentIndex, T entity, Expression<Func<T, TProperty>> property, string dbField)
            => reader.MapDateTimeReader(currentIndex, entity, dbField, NameOf(property), NameOf(property));

        public static void MapBooleanReader<T, TProperty>(this SqlDataReader reader, int currentIndex, T entity, Expression<Func<T, TProperty>> property, string dbField)
            => reader.MapBooleanReader(currentIndex, entity, dbField, NameOf(property), NameOf(property));

        public static void MapEnumReader<T, K>(this SqlDataReader reader, int currentIndex, T entity, Expression<Func<T, K>> property, string dbField)
            => reader.MapEnumReader<T, K>(currentIndex, entity, dbField, NameOf(property), NameOf(property));

        /// <summary>
        /// The cast throws for anything other than a plain member access. For example, x =&gt;
        /// x.Count + 1 fails, and so does an int property with TProperty as object, because its
        /// body is a Convert node.
        /// </summary>
        private static string NameOf<T, TProperty>(Expression<Func<T, TProperty>> property)
            => ((MemberExpression)property.Body).Member.Name;

        /// <summary>
        /// The column is read as a 32-bit int and turned into K with Enum.ToObject, which throws if
        /// K is not an enum. It does not check that K defines the value, so 7 is stored even when
        /// no member has that value.
        /// </summary>
        public static void MapEnumReader<T, K>(this SqlDataReader reader, int currentIndex, T entity,
            string dbField, string dbProperty, string classProperty)
        {
            if (string.Equals(dbField, dbProperty, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!reader.IsDBNull(currentIndex))
                    entity.GetType().GetProperty(classProperty)!.SetValue(entity, Enum.ToObject(typeof(K), reader.GetInt32(currentIndex)));
            }
        }
    }
}
