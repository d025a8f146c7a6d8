/*
 * Ten value kinds, implicitly numbered 0 to 9, so the zero value is DateTime; the member name
 * DateTime lives in the enum's scope and does not clash with System.DateTime.
 */
using System;

namespace Rebex.Exchange
{
    internal enum UserConfigurationDictionaryObjectTypesType
    {
        DateTime,
        Boolean,
        Byte,
        String,
        Integer32,
        UnsignedInteger32,
        Integer64,
        UnsignedInteger64,
        StringArray,
        ByteArray
    }
}
