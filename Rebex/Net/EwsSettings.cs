using Rebex.Net;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public class EwsSettings : SslSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EwsSettings"/> class.
		/// </summary>
		public EwsSettings()
		{
		}

		internal TlsParameters ConvertToParameters()
		{
			return this.ToParameters();
		}

		CultureInfo culture;
		CultureInfo cachedInvariantCulture;

		EwsImpersonation impersonation;

		bool raiseEventsFromCurrentThread;


		/// <summary>
		/// Gets or sets the culture info settings to use when accessing the server.
		/// </summary>
		public CultureInfo Culture
		{
			get { return culture; }
			set { culture = value; }
		}

		/// <summary>
		/// Returns Culture if it has been set, otherwise the value given to the setter. The setter
		/// never changes Culture itself, and the getter returns null until either one has been
		/// assigned.
		/// </summary>
		internal CultureInfo CultureOrInvariant
		{
			get
			{
				if (Culture == null)
					return cachedInvariantCulture;
				else
					return Culture;
			}
			set
			{
				cachedInvariantCulture = value;
			}
		}

		/// <summary>
		/// Gets or sets the impersonation settings of the EWS object when accessing an Exchange Web Service (EWS).
		/// </summary>
		public EwsImpersonation Impersonation
		{
			get { return impersonation; }
			set { impersonation = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to raise events from the current thread.
		/// </summary>
		///
		/// <value><b>True</b> if events should be raised from the current thread, <b>false</b>
		/// otherwise.</value>
		public bool RaiseEventsFromCurrentThread
		{
			get { return raiseEventsFromCurrentThread; }
			set { raiseEventsFromCurrentThread = value; }
		}
	}
}
