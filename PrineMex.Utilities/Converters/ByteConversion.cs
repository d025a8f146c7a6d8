namespace PrineMex.Utilities.Converters
{
    public static class ByteConversion
    {
        /// <summary>
        /// Each step is a factor 1024; Mb is another name for MB.
        /// </summary>
        public enum SizeUnits
        {
            Byte = 0,
            KB = 1,
            MB = 2,
            Mb = MB,
            GB = 3,
            TB = 4
        }

        public static decimal ConvertByteToSize(decimal value, SizeUnits unit)
        {
            for (var i = 0; i < (int)unit; i++)
            {
                value /= 1024;
            }

            return value;
        }
    }
}
