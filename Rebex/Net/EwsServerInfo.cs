/*
 * Describes the Exchange server from the version number it reports. The constructor sorts the
 * Version into an ExchangeVersion bucket, then derives a display name from that bucket.
 * ConvertToEws turns the bucket into the schema version used for requests. It sends unknown
 * servers as Exchange2007, and 2016 or later servers as Exchange2013_SP1. All three values are
 * fixed once the object is constructed.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public class EwsServerInfo
	{
		Version version;
		string productName;

		ExchangeVersion exchangeVersion;

		/// <summary>
		/// Order matters here, because ProductName is derived from ExchangeVersion, which must be
		/// set first. A null version throws when GetExchangeVersion reads Major.
		/// </summary>
		internal EwsServerInfo(Version version)
		{
			this.Version = version;
			this.ExchangeVersion = GetExchangeVersion(version);
			this.ProductName = GetProductName(this.ExchangeVersion);
		}


		internal ExchangeVersion ExchangeVersion
		{
			get { return this.exchangeVersion; }
			private set { this.exchangeVersion = value; }
		}


		public Version Version
		{
			get { return version; }
			private set { version = value; }
		}

		public string ProductName
		{
			get { return productName; }
			private set { productName = value; }
		}


		/// <summary>
		/// Every bucket GetExchangeVersion can return has a case here, so the default branch is not
		/// reached from the constructor.
		/// </summary>
		static string GetProductName(ExchangeVersion version)
		{
			switch (version)
			{
				case ExchangeVersion.Unknown:
					return "Exchange (unknown)";
				case ExchangeVersion.Exchange2007:
					return "Exchange 2007";
				case ExchangeVersion.Exchange2007_SP1:
					return "Exchange 2007 SP1";
				case ExchangeVersion.Exchange2007_SP2:
					return "Exchange 2007 SP2";
				case ExchangeVersion.Exchange2007_SP3:
					return "Exchange 2007 SP3";
				case ExchangeVersion.Exchange2010:
					return "Exchange 2010";
				case ExchangeVersion.Exchange2010_SP1:
					return "Exchange 2010 SP1";
				case ExchangeVersion.Exchange2010_SP2:
					return "Exchange 2010 SP2";
				case ExchangeVersion.Exchange2010_SP3:
					return "Exchange 2010 SP3";
				case ExchangeVersion.Exchange2013:
					return "Exchange 2013";
				case ExchangeVersion.Exchange2013_SP1:
					return "Exchange 2013 SP1";
				case ExchangeVersion.Exchange2016:
					return "Exchange 2016";
				case ExchangeVersion.ExchangeLater:
					return "Exchange (unknown later than 2013)";
				default:
					throw new ArgumentOutOfRangeException("Unsupported Exchange version.");
			}
		}

		/// <summary>
		/// Examples: 8.3 gives 2007 SP3, since any minor above 2 does; 14.5 gives 2010 SP3; 15.0
		/// build 846 gives 2013; 15.0 build 847 gives 2013 SP1; 15.1 and 15.2 give 2016; 16.0 gives
		/// ExchangeLater; 6.5 or 9.0 gives Unknown.
		/// </summary>
		static ExchangeVersion GetExchangeVersion(Version version)
		{
			switch (version.Major)
			{
				case 8:
					switch (version.Minor)
					{
						case 0:
							return ExchangeVersion.Exchange2007;
						case 1:
							return ExchangeVersion.Exchange2007_SP1;
						case 2:
							return ExchangeVersion.Exchange2007_SP2;
						default:
							return ExchangeVersion.Exchange2007_SP3;
					}

				case 14:
					switch (version.Minor)
					{
						case 0:
							return ExchangeVersion.Exchange2010;
						case 1:
							return ExchangeVersion.Exchange2010_SP1;
						case 2:
							return ExchangeVersion.Exchange2010_SP2;
						default:
							return ExchangeVersion.Exchange2010_SP3;
					}

				case 15:
					switch (version.Minor)
					{
						case 0:
							// Build 847 is the cut-off inside 15.0. Builds below it count as 2013,
							// and builds at or above it count as 2013 SP1.
							if (version.Build < 847)
								return ExchangeVersion.Exchange2013;
							else
								return ExchangeVersion.Exchange2013_SP1;
						case 1:
							// an Exchange 2016 server will have a 15.1.x.x version number
							return ExchangeVersion.Exchange2016;
						default:
							// later versions inherit from 2016
							return ExchangeVersion.Exchange2016;
					}

				default:
					// Only majors above 15 count as later. Gaps such as 9 through 13, and anything
					// below 8, stay Unknown.
					if (version.Major > 15)
						return ExchangeVersion.ExchangeLater;

					return ExchangeVersion.Unknown;
			}
		}

		/// <summary>
		/// Several buckets collapse to fewer schema levels. Unknown and 2007 send Exchange2007, and
		/// all 2007 service packs send 2007 SP1. 2010 SP2 and SP3 send 2010 SP2. 2013 SP1, 2016 and
		/// later all send 2013 SP1.
		/// </summary>
		internal Rebex.Exchange.ExchangeVersionType ConvertToEws()
		{
			switch (ExchangeVersion)
			{
				case ExchangeVersion.Unknown:
					return Rebex.Exchange.ExchangeVersionType.Exchange2007;
				case ExchangeVersion.Exchange2007:
					return Rebex.Exchange.ExchangeVersionType.Exchange2007;
				case ExchangeVersion.Exchange2007_SP1:
				case ExchangeVersion.Exchange2007_SP2:
				case ExchangeVersion.Exchange2007_SP3:
					return Rebex.Exchange.ExchangeVersionType.Exchange2007_SP1;
				case ExchangeVersion.Exchange2010:
					return Rebex.Exchange.ExchangeVersionType.Exchange2010;
				case ExchangeVersion.Exchange2010_SP1:
					return Rebex.Exchange.ExchangeVersionType.Exchange2010_SP1;
				case ExchangeVersion.Exchange2010_SP2:
				case ExchangeVersion.Exchange2010_SP3:
					return Rebex.Exchange.ExchangeVersionType.Exchange2010_SP2;
				case ExchangeVersion.Exchange2013:
					return Rebex.Exchange.ExchangeVersionType.Exchange2013;
				case ExchangeVersion.Exchange2013_SP1:
					return Rebex.Exchange.ExchangeVersionType.Exchange2013_SP1;
				case ExchangeVersion.Exchange2016:
					return Rebex.Exchange.ExchangeVersionType.Exchange2013_SP1;
				case ExchangeVersion.ExchangeLater:
					return Rebex.Exchange.ExchangeVersionType.Exchange2013_SP1;
				default:
					throw new ArgumentOutOfRangeException("Unsupported Exchange version.");
			}
		}
	}
}
