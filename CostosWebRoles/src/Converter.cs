using System;
using System.Runtime.CompilerServices;

public static class Converter
{
    #region DBTools

    /// <summary>
    /// Extracts the value contents from the passed object as the templated type.
    /// If the passed value is null or DBNull, return the default. Otherwise
    /// attempt to cast it. If this fails, return the default.
    /// </summary> <typeparam name="T">The convert to type</typeparam>
    /// <param name="o">The convert from value</param>
    /// <returns>Then converted value or default if conversion failed</returns>
    public static T ConvertOrDefault<T>( object o )
    {
        // Any failed cast, including an invalid cast or unboxing to a different value type, is
        // swallowed so the caller gets default(T) rather than an exception.
        try {
            // Null and DBNull are both treated as "no value" so database reads map to default(T).
            if ( o == null || o is DBNull )
                return default( T );

            return (T) o;
        }
        catch {
            return default( T );
        }
    }

    #endregion
}
