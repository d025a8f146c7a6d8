/*
 * Turns CSV field text into an int for CsvHelper. Text that int.TryParse rejects, such as empty
 * text, null or a number out of range, yields null instead of an exception.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;

// ReSharper disable once CheckNamespace

namespace PrineMex.BL.DatabaseCache
{
    public class IntConverter : DefaultTypeConverter
    {
        public IntConverter()
        {
        }

        public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            if (int.TryParse(text, out int returnvalue))
            {
                return returnvalue;
            }
            else
            {
                return null;
            }
        }
    }
}
