namespace Rebex.Exchange
{
	/// <summary>
	/// EWS schema enumeration MapiPropertyTypeType (types.xsd); the values are the names the parser and writer use.
	/// </summary>
	internal enum MapiPropertyTypeType
	{
		ApplicationTime,
		ApplicationTimeArray,
		Binary,
		BinaryArray,
		Boolean,
		CLSID,
		CLSIDArray,
		Currency,
		CurrencyArray,
		Double,
		DoubleArray,
		Error,
		Float,
		FloatArray,
		Integer,
		IntegerArray,
		Long,
		LongArray,
		Null,
		Object,
		ObjectArray,
		Short,
		ShortArray,
		SystemTime,
		SystemTimeArray,
		String,
		StringArray,
	}
}
