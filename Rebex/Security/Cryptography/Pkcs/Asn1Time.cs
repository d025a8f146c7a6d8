using System;
using System.Globalization;
using System.Text;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An ASN.1 time (RFC 5280 4.1.2.5): UTCTime for the years 1950 to 2049, GeneralizedTime
	/// otherwise, in UTC.
	/// </summary>
	internal class Asn1Time : PrimitiveNode
	{
		public Asn1Time()
		{
		}

		public Asn1Time(DateTime time)
			: base(time.ToUniversalTime().Year >= 1950 && time.ToUniversalTime().Year < 2050 ? Asn1Type.UtcTime : Asn1Type.GeneralizedTime, Format(time.ToUniversalTime()))
		{
		}

		private static byte[] Format(DateTime time)
		{
			string format = time.Year >= 1950 && time.Year < 2050 ? "yyMMddHHmmss'Z'" : "yyyyMMddHHmmss'Z'";
			return Encoding.ASCII.GetBytes(time.ToString(format, CultureInfo.InvariantCulture));
		}

		public override void LoadHeader(Asn1Type type, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.AnyTime, type, constructed);
			base.LoadHeader(type, constructed, length);
		}

		/// <summary>
		/// The time in UTC.
		/// </summary>
		public DateTime ToDateTime()
		{
			string value = Encoding.ASCII.GetString(Contents);
			// two-digit years 50 to 99 are read as 1950 to 1999, 00 to 49 as 2000 to 2049
			if (Type == Asn1Type.UtcTime)
				return DateTime.ParseExact(value, new[] { "yyMMddHHmmss'Z'", "yyMMddHHmm'Z'" }, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
			return DateTime.ParseExact(value, new[] { "yyyyMMddHHmmss'Z'", "yyyyMMddHHmmss.FFFFFFF'Z'" }, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
	}
}
