using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Base expression reader. It reads no fields and only consumes the element, which lets derived
	/// readers hand off unknown elements without losing their place.
	/// </summary>
	class FCC : HE
	{
		#region XmlReader
		public FCC(string ns) : base(ns)
		{
		}

		public static FCC UE(string ns)
		{
			FCC reader = ZE.R<FCC>(ns);
			if (reader == null)
			{
				reader = new FCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public void WE(XmlReader dr, SearchExpression obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (YE) AE(dr);
			} while (RE(dr));
		}
		#endregion
	}
}
