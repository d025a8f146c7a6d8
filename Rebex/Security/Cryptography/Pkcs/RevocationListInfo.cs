using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Contains the update dates of a certificate revocation list.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class RevocationListInfo
	{
		private DateTime thisUpdate;
		private DateTime nextUpdate;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Rebex.Security.Cryptography.Pkcs.RevocationListInfo"/> class.
		/// </summary>
		public RevocationListInfo() 
		{
			// Local time truncated to whole minutes, so 10:42:37.5 becomes 10:42:00. The next
			// update is seven days after that.
			DateTime time = System.DateTime.Now;
			// The result has Kind Unspecified, which ToUniversalTime treats as local time in the
			// setters.
			this.thisUpdate = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
			this.nextUpdate = this.thisUpdate.AddDays(7.0);
		}

		/// <summary>
		/// Gets or sets the effective date of the revocation list.
		/// </summary>
		/// <value>Effective date.</value>
		/// <exception cref="System.ArgumentException">The assigned value is not valid.</exception>
		public DateTime ThisUpdate
		{
			get { return thisUpdate; }
			set
			{
				// The year is checked after conversion to UTC, so a local time just after midnight
				// on the first day of 1970, in a zone ahead of UTC, still counts as 1969 and is
				// rejected.
				if (value.ToUniversalTime().Year < 1970)
				{
					throw new ArgumentException("Invalid date.", "value");
				}
				thisUpdate = value;
			}
		}

		/// <summary>
		/// Gets or sets the expiration date of the revocation list.
		/// </summary>
		/// <value>Expiration date.</value>
		/// <exception cref="System.ArgumentException">The assigned value is not valid.</exception>
		public DateTime NextUpdate
		{
			get { return nextUpdate; }
			set
			{
				if (value.ToUniversalTime().Year < 1970)
				{
					throw new ArgumentException("Invalid date.", "value");
				}
				nextUpdate = value;
			}
		}
	}
}
