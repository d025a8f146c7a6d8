using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using Rebex.Net;
namespace Rebex.Legacy
{
	/// <summary>
	/// Methods for language compatibility with old .NET languages.
	/// </summary>
	[ComVisible(false)]
	public static class SmtpExtensions
	{
		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginConnect(this Smtp instance, string serverName, AsyncCallback callback, object state)
		{
			// C# binds this call to Smtp's own BeginConnect, because an instance method beats an
			// extension method with the same applicable signature. Every wrapper in this class
			// relies on that rule: if Smtp stopped offering a matching overload, the call would
			// bind back to the wrapper itself and recurse until the stack overflowed.
			return instance.BeginConnect(serverName, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginConnect(this Smtp instance, string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, serverPort, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		public static IAsyncResult BeginConnect(this Smtp instance, string serverName, int serverPort, TlsParameters parameters, SmtpSecurity security, AsyncCallback callback, object state)
		{
			// The attributes hide this overload from editors and make callers get an obsolete
			// warning at compile time. Its behaviour is unchanged: it still passes the TLS
			// parameters and security mode straight to Smtp.
			return instance.BeginConnect(serverName, serverPort, parameters, security, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginConnect(this Smtp instance, string serverName, int serverPort, SslMode security, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, serverPort, security, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginConnect(this Smtp instance, string serverName, SslMode security, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, security, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static string EndConnect(this Smtp instance, IAsyncResult asyncResult)
		{
			// This ends a connect started by any BeginConnect overload above. Pass the
			// IAsyncResult that BeginConnect returned on this same instance.
			return instance.EndConnect(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginDisconnect(this Smtp instance, AsyncCallback callback, object state)
		{
			return instance.BeginDisconnect(callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static string EndDisconnect(this Smtp instance, IAsyncResult asyncResult)
		{
			return instance.EndDisconnect(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		public static IAsyncResult BeginSecure(this Smtp instance, TlsParameters parameters, AsyncCallback callback, object state)
		{
			return instance.BeginSecure(parameters, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSecure(this Smtp instance, AsyncCallback callback, object state)
		{
			return instance.BeginSecure(callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		public static void EndSecure(this Smtp instance, IAsyncResult asyncResult)
		{
			instance.EndSecure(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Rebex.Mime.MimeMessage mail, string sender, string recipients, AsyncCallback callback, object state)
		{
			// The MimeMessage, MailMessage, Stream and file-name overloads are chosen by the
			// argument's static type. A bare null as the first argument matches several of them
			// and will not compile without a cast.
			return instance.BeginSend(mail, sender, recipients, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Rebex.Mail.MailMessage mail, string sender, string recipients, AsyncCallback callback, object state)
		{
			return instance.BeginSend(mail, sender, recipients, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Rebex.Mime.MimeMessage mail, AsyncCallback callback, object state)
		{
			// With no sender or recipients given, they are left for Smtp to work out from the
			// message.
			return instance.BeginSend(mail, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Rebex.Mail.MailMessage mail, AsyncCallback callback, object state)
		{
			return instance.BeginSend(mail, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, string from, string to, string subject, string body, AsyncCallback callback, object state)
		{
			return instance.BeginSend(from, to, subject, body, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Stream input, string sender, string recipients, AsyncCallback callback, object state)
		{
			return instance.BeginSend(input, sender, recipients, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, Stream input, AsyncCallback callback, object state)
		{
			return instance.BeginSend(input, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, string fileName, AsyncCallback callback, object state)
		{
			// A lone string here is a file name, not message text. Text bodies go through the
			// from, to, subject and body overload.
			return instance.BeginSend(fileName, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSend(this Smtp instance, string fileName, string sender, string recipients, AsyncCallback callback, object state)
		{
			return instance.BeginSend(fileName, sender, recipients, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static void EndSend(this Smtp instance, IAsyncResult asyncResult)
		{
			// This ends a send started by any BeginSend overload, whatever form the message took.
			instance.EndSend(asyncResult);
		}

		/// <summary>
		/// Begins login.
		/// </summary>
		public static IAsyncResult BeginLogin(this Smtp instance, SmtpAuthentication method,
			AsyncCallback callback, object state)
		{
			// No credentials are passed here, only the authentication method.
			return instance.BeginLogin(method, callback, state);
		}

		/// <summary>
		/// Begins custom login.
		/// </summary>
		public static IAsyncResult BeginLogin(this Smtp instance, GssApiProvider provider,
			AsyncCallback callback, object state)
		{
			return instance.BeginLogin(provider, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginLogin(this Smtp instance, string userName, string password, SmtpAuthentication method, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(userName, password, method, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginLogin(this Smtp instance, string token, SmtpAuthentication method, AsyncCallback callback, object state)
		{
			// One string means a token and two strings mean user name and password, so the
			// argument count decides how the strings are used.
			return instance.BeginLogin(token, method, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginLogin(this Smtp instance, string userName, string password, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(userName, password, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static void EndLogin(this Smtp instance, IAsyncResult asyncResult)
		{
			instance.EndLogin(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static IAsyncResult BeginVerify(this Smtp instance, string to, AsyncCallback callback, object state)
		{
			// This is hidden from editors like the other verify and turn wrappers, but it still
			// forwards normally.
			return instance.BeginVerify(to, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static SmtpResponse EndVerify(this Smtp instance, IAsyncResult asyncResult)
		{
			return instance.EndVerify(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginSendCommand(this Smtp instance, string command, AsyncCallback callback, object state)
		{
			return instance.BeginSendCommand(command, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static void EndSendCommand(this Smtp instance, IAsyncResult asyncResult)
		{
			// EndSendCommand returns nothing, so the server's reply to a command has to be fetched
			// with BeginReadResponse and EndReadResponse.
			instance.EndSendCommand(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginReadResponse(this Smtp instance, AsyncCallback callback, object state)
		{
			return instance.BeginReadResponse(callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static SmtpResponse EndReadResponse(this Smtp instance, IAsyncResult asyncResult)
		{
			return instance.EndReadResponse(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static IAsyncResult BeginKeepAlive(this Smtp instance, AsyncCallback callback, object state)
		{
			return instance.BeginKeepAlive(callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		public static void EndKeepAlive(this Smtp instance, IAsyncResult asyncResult)
		{
			instance.EndKeepAlive(asyncResult);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static IAsyncResult BeginEnhancedTurn(this Smtp instance, string nodeName, AsyncCallback callback, object state)
		{
			return instance.BeginEnhancedTurn(nodeName, callback, state);
		}

		/// <summary>
		/// For Visual Basic compatibility.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static void EndEnhancedTurn(this Smtp instance, IAsyncResult asyncResult)
		{
			instance.EndEnhancedTurn(asyncResult);
		}
	}
}
