using System;

namespace Rebex.Net
{
	/// <summary>
	/// Chooses the GSS-API/SSPI mechanism (Negotiate, Kerberos, NTLM), the target name and the
	/// credentials for a GSSAPI login; null credentials stand for the current user.
	/// </summary>
	public class GssApiProvider
	{
		private readonly object[] _parameters;

		private GssApiProvider(params object[] parameters)
		{
			_parameters = parameters;
		}

		public static GssApiProvider GetSspiProvider(string mechanism, string targetName, string userName, string password, string domain)
		{
			if (mechanism == null)
				throw new ArgumentNullException("mechanism");
			return new GssApiProvider(mechanism, targetName, userName, password, domain);
		}

		/// <summary>
		/// The parameters in the order GetSspiProvider takes them: 0 mechanism, 1 target name,
		/// 2 user name, 3 password, 4 domain.
		/// </summary>
		internal object GetParameter(int index)
		{
			return _parameters[index];
		}
	}
}
