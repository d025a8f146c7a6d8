/*
 * Exposes the POP3 client's asynchronous operations as extension methods on Net.Pop3. Each method
 * passes its arguments unchanged to the call of the same name on the given instance and returns
 * that call's result. They follow the Begin/End IAsyncResult pattern: a Begin call starts an
 * operation and returns an IAsyncResult, and passing that object to the matching End call yields
 * the outcome. The callback and state arguments are forwarded as given. The class keeps no state
 * of its own, so any required order of calls, such as connecting before logging in, is up to the
 * instance.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Rebex.Legacy
{
	/// <summary>
	/// ComVisible(false) keeps this static class out of COM type libraries generated for the
	/// assembly.
	/// </summary>
	[ComVisible(false)]
	public static class Pop3Extensions
	{
		/// <summary>
		/// Takes only a server name, leaving port and security choices to the instance overload it
		/// forwards to.
		/// </summary>
		public static IAsyncResult BeginConnect(this Net.Pop3 instance, string serverName, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, callback, state);
		}

		/// <summary>
		/// Adds an explicit port and otherwise behaves like the name-only overload.
		/// </summary>
		public static IAsyncResult BeginConnect(this Net.Pop3 instance, string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, serverPort, callback, state);
		}

		/// <summary>
		/// Obsolete makes every call compile with a warning carrying this message, and the two
		/// browsable attributes hide the overload from designers and IntelliSense; the TLS
		/// parameters and security mode are still forwarded unchanged.
		/// </summary>
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IAsyncResult BeginConnect(this Net.Pop3 instance, string serverName, int serverPort, Net.TlsParameters parameters, Net.Pop3Security security, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, serverPort, parameters, security, callback, state);
		}

		/// <summary>
		/// Forwards an SslMode choice without an explicit port.
		/// </summary>
		public static IAsyncResult BeginConnect(this Net.Pop3 instance, string serverName, Net.SslMode security, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, security, callback, state);
		}

		/// <summary>
		/// Combines an explicit port with an SslMode choice.
		/// </summary>
		public static IAsyncResult BeginConnect(this Net.Pop3 instance, string serverName, int serverPort, Net.SslMode security, AsyncCallback callback, object state)
		{
			return instance.BeginConnect(serverName, serverPort, security, callback, state);
		}

		/// <summary>
		/// Needs the IAsyncResult returned by one of the BeginConnect overloads above; the string
		/// result comes straight from the instance.
		/// </summary>
		public static string EndConnect(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndConnect(asyncResult);
		}

		/// <summary>
		/// The rollbackChanges flag is passed through untouched; its effect is decided by the
		/// instance.
		/// </summary>
		public static IAsyncResult BeginDisconnect(this Net.Pop3 instance, bool rollbackChanges, AsyncCallback callback, object state)
		{
			return instance.BeginDisconnect(rollbackChanges, callback, state);
		}

		/// <summary>
		/// Completes a BeginDisconnect call and returns the instance's string result unchanged.
		/// </summary>
		public static string EndDisconnect(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndDisconnect(asyncResult);
		}

		/// <summary>
		/// Carries the same deprecation and hiding attributes as the obsolete BeginConnect
		/// overload, here for a secure operation driven by TlsParameters.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		public static IAsyncResult BeginSecure(this Net.Pop3 instance, Net.TlsParameters parameters, AsyncCallback callback, object state)
		{
			return instance.BeginSecure(parameters, callback, state);
		}

		/// <summary>
		/// Starts securing the connection without explicit TLS parameters.
		/// </summary>
		public static IAsyncResult BeginSecure(this Net.Pop3 instance, AsyncCallback callback, object state)
		{
			return instance.BeginSecure(callback, state);
		}

		/// <summary>
		/// Has the same deprecation and hiding attributes, so callers that reach it see the
		/// compiler warning; it returns nothing and only forwards the IAsyncResult.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.")]
		public static void EndSecure(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			instance.EndSecure(asyncResult);
		}

		/// <summary>
		/// Login overloads differ only in how credentials are supplied: an authentication method
		/// alone, a GSSAPI provider, or a user name and password with or without a method.
		/// </summary>
		public static IAsyncResult BeginLogin(this Net.Pop3 instance, Net.Pop3Authentication method, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(method, callback, state);
		}

		public static IAsyncResult BeginLogin(this Net.Pop3 instance, Net.GssApiProvider provider, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(provider, callback, state);
		}

		public static IAsyncResult BeginLogin(this Net.Pop3 instance, string userName, string password, Net.Pop3Authentication method, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(userName, password, method, callback, state);
		}

		public static IAsyncResult BeginLogin(this Net.Pop3 instance, string userName, string password, AsyncCallback callback, object state)
		{
			return instance.BeginLogin(userName, password, callback, state);
		}

		/// <summary>
		/// Ends any of the BeginLogin overloads; it returns nothing, so the outcome is only
		/// whatever the instance's EndLogin does.
		/// </summary>
		public static void EndLogin(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			instance.EndLogin(asyncResult);
		}

		/// <summary>
		/// Undelete and Delete pairs forward a sequence number where one applies and return nothing
		/// on completion.
		/// </summary>
		public static IAsyncResult BeginUndelete(this Net.Pop3 instance, AsyncCallback callback, object state)
		{
			return instance.BeginUndelete(callback, state);
		}

		public static void EndUndelete(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			instance.EndUndelete(asyncResult);
		}

		public static IAsyncResult BeginDelete(this Net.Pop3 instance, int sequenceNumber, AsyncCallback callback, object state)
		{
			return instance.BeginDelete(sequenceNumber, callback, state);
		}

		public static void EndDelete(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			instance.EndDelete(asyncResult);
		}

		/// <summary>
		/// The Pop3ListFields value picks which message details are requested; the result arrives
		/// as a Pop3MessageCollection from EndGetMessageList.
		/// </summary>
		public static IAsyncResult BeginGetMessageList(this Net.Pop3 instance, Net.Pop3ListFields fields, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessageList(fields, callback, state);
		}

		public static Net.Pop3MessageCollection EndGetMessageList(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessageList(asyncResult);
		}

		/// <summary>
		/// The output stream is handed to the instance, which writes the headers into it;
		/// EndGetMessageHeaders returns a long count from the instance.
		/// </summary>
		public static IAsyncResult BeginGetMessageHeaders(this Net.Pop3 instance, int sequenceNumber, System.IO.Stream output, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessageHeaders(sequenceNumber, output, callback, state);
		}

		public static long EndGetMessageHeaders(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessageHeaders(asyncResult);
		}

		/// <summary>
		/// Requests one message's details for the given fields; EndGetMessageInfo returns a single
		/// Pop3MessageInfo.
		/// </summary>
		public static IAsyncResult BeginGetMessageInfo(this Net.Pop3 instance, int sequenceNumber, Net.Pop3ListFields fields, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessageInfo(sequenceNumber, fields, callback, state);
		}

		public static Net.Pop3MessageInfo EndGetMessageInfo(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessageInfo(asyncResult);
		}

		/// <summary>
		/// Sends a raw command with a multiline flag; EndSendCommand returns nothing, and a
		/// separate BeginReadResponse/EndReadResponse pair returns a string.
		/// </summary>
		public static IAsyncResult BeginSendCommand(this Net.Pop3 instance, string command, bool multiline, AsyncCallback callback, object state)
		{
			return instance.BeginSendCommand(command, multiline, callback, state);
		}

		public static void EndSendCommand(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			instance.EndSendCommand(asyncResult);
		}

		public static IAsyncResult BeginReadResponse(this Net.Pop3 instance, AsyncCallback callback, object state)
		{
			return instance.BeginReadResponse(callback, state);
		}

		public static string EndReadResponse(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndReadResponse(asyncResult);
		}

		/// <summary>
		/// The stream and file-name overloads of BeginGetMessage are both completed by the same
		/// EndGetMessage, which returns a long.
		/// </summary>
		public static IAsyncResult BeginGetMessage(this Net.Pop3 instance, int sequenceNumber, System.IO.Stream output, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessage(sequenceNumber, output, callback, state);
		}

		public static IAsyncResult BeginGetMessage(this Net.Pop3 instance, int sequenceNumber, string fileName, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessage(sequenceNumber, fileName, callback, state);
		}

		public static long EndGetMessage(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessage(asyncResult);
		}

		/// <summary>
		/// Count and mailbox-size pairs take no arguments beyond callback and state and return an
		/// int and a long respectively.
		/// </summary>
		public static IAsyncResult BeginGetMessageCount(this Net.Pop3 instance, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessageCount(callback, state);
		}

		public static int EndGetMessageCount(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessageCount(asyncResult);
		}

		public static IAsyncResult BeginGetMailboxSize(this Net.Pop3 instance, AsyncCallback callback, object state)
		{
			return instance.BeginGetMailboxSize(callback, state);
		}

		public static long EndGetMailboxSize(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMailboxSize(asyncResult);
		}

		/// <summary>
		/// These two pairs return the message already parsed, as a Mime.MimeMessage or a
		/// Mail.MailMessage, instead of writing raw data to a target.
		/// </summary>
		public static IAsyncResult BeginGetMimeMessage(this Net.Pop3 instance, int sequenceNumber, AsyncCallback callback, object state)
		{
			return instance.BeginGetMimeMessage(sequenceNumber, callback, state);
		}

		public static Mime.MimeMessage EndGetMimeMessage(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMimeMessage(asyncResult);
		}

		public static IAsyncResult BeginGetMailMessage(this Net.Pop3 instance, int sequenceNumber, AsyncCallback callback, object state)
		{
			return instance.BeginGetMailMessage(sequenceNumber, callback, state);
		}

		public static Mail.MailMessage EndGetMailMessage(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMailMessage(asyncResult);
		}

		/// <summary>
		/// Looks up a message by its unique ID string.
		/// </summary>
		public static IAsyncResult BeginGetMessageSequenceNumber(this Net.Pop3 instance, string uniqueId, AsyncCallback callback, object state)
		{
			return instance.BeginGetMessageSequenceNumber(uniqueId, callback, state);
		}

		/// <summary>
		/// The result is a nullable int, so callers must be ready for null as well as a number.
		/// </summary>
		public static int? EndGetMessageSequenceNumber(this Net.Pop3 instance, IAsyncResult asyncResult)
		{
			return instance.EndGetMessageSequenceNumber(asyncResult);
		}
	}
}
