/*
 * Implements the IMAP client's wire-level exchange: tagged command lines are built and sent, and
 * responses are read line by line, with server literals pulled into a side list. It also covers
 * connecting, including a loop over resolved addresses with optional implicit TLS, the greeting
 * check, capability parsing, STARTTLS and logout, plus building FETCH requests. A shared state
 * field enforces a strict order: SendCommand requires Ready, SendLine leaves the session in
 * Reading, and ReceiveResponse returns to Ready only on the tagged completion line. Network
 * failures go through ResetInternal and are rethrown as ImapException with a status that tells the
 * kind of failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Rebex.Net
{
	public partial class Imap : NetworkSession, ISslNetworkSession, IDisposable
	{
		/// <summary>
		/// Builds and sends one tagged command and returns its tag, which the caller passes to
		/// ReceiveResponse to match the completion line. Strings are sent as formatted atoms unless
		/// they are longer than 1024 characters or ImapUtil.CookAtom returns null. In those cases,
		/// and for Stream and byte[] arguments, they are sent as literals. Any other object goes
		/// out as its ToString text. ImapParenthesis markers open and close lists. logData replaces
		/// the logged text of the final line, and it is dropped once a literal has been sent.
		/// </summary>
		private string SendCommand(string item, string logData, params object[] args
		)
		{
			switch (state)
			{
				case ImapState.Ready:
					break;
				case ImapState.Disposed:
					throw new ObjectDisposedException(Imap.FormatDebugId);
				default:
					throw new InvalidOperationException("Cannot send command to the server because the response for previous one was not received.");
			}
			// Any unsolicited data already waiting is read and reported before the new command.
			// Otherwise it would be taken for part of this command's response.
			ImapResponse oldResponse = ReceiveResponse(null, ImapResponseKind.Unsolicited, null, false);
			if (oldResponse != null)
			{
				EmitNotifications(null, oldResponse);
			}
			StringBuilder oStringBuilder = new StringBuilder();
			string tag = CreateCommandTag();
			oStringBuilder.AppendFormat(
				CultureInfo.InvariantCulture,
				"{0} {1}",
				tag,
				item);
			// Set right after an opening parenthesis so the next argument gets no leading space.
			// This yields "(A B)" rather than "( A B)".
			bool isLiteral = false;
			for (int i = 0; i != args.Length; i++)
			{
				if (!isLiteral)
				{
					oStringBuilder.Append(' ');
				}
				else
				{
					isLiteral = false;
				}
				object oArg = args[i];
				ImapParenthesis oListItem = oArg as ImapParenthesis;
				if (oListItem != null)
				{
					if (oListItem == ImapParenthesis.OpenParenthesis)
					{
						oStringBuilder.Append('(');
						isLiteral = true;
						continue;
					}
					if (oListItem == ImapParenthesis.CloseParenthesis)
					{
						// The space added at the top of this iteration is replaced by the closing
						// parenthesis, so "A " becomes "A)".
						oStringBuilder.Remove(oStringBuilder.Length - 1, 1);
						oStringBuilder.Append(')');
						continue;
					}
				}
				string sArg = oArg as string;
				Stream StreamParameter = null;
				bool bDynamicLength;
				if (sArg != null)
				{
					bDynamicLength = false;
					// Long strings go as literals even when they would be valid atoms. Their bytes
					// come from the session encoding, so the literal size counts bytes, not
					// characters.
					if (sArg.Length > 1024)
					{
						StreamParameter = new MemoryStream(encoding.GetBytes(sArg), false);
						sArg = null;
					}
					else
					{
						string sFormattedArg = ImapUtil.CookAtom(sArg);
						if (sFormattedArg == null)
						{
							StreamParameter = new MemoryStream(encoding.GetBytes(sArg), false);
							sArg = null;
						}
						else
						{
							sArg = sFormattedArg;
						}
					}
				}
				else
				{
					// Only streams and byte arrays get upload progress events. Literals made from
					// strings are sent without them.
					bDynamicLength = true;
					StreamParameter = oArg as Stream;
					if (StreamParameter == null)
					{
						byte[] ByteArrayParameter = oArg as byte[];
						if (ByteArrayParameter != null)
						{
							StreamParameter = new MemoryStream(ByteArrayParameter, false);
						}
					}
					if (StreamParameter == null)
					{
						sArg = oArg.ToString();
						// An empty ToString result would leave nothing between the separating
						// spaces, so it is sent as an empty quoted string.
						if (sArg.Length == 0)
						{
							sArg = "\"\"";
						}
					}
				}
				if (StreamParameter == null)
				{
					oStringBuilder.Append(sArg);
					continue;
				}
				long lStreamSize = StreamParameter.Length;
				// The literal size is written as an int and SendStream counts in int, so streams
				// longer than int.MaxValue are rejected before anything is sent.
				if (lStreamSize > int.MaxValue)
				{
					throw new ImapException("Stream is too long.", ImapExceptionStatus.OperationFailure);
				}
				int lSize = (int)lStreamSize;
				oStringBuilder.Append('{');
				oStringBuilder.Append(lSize);
				// LITERAL+ must be both advertised by the server and enabled. Without it, the
				// "{n}" line is sent and a "+" continuation must arrive before the literal bytes.
				// With it, "{n+}" is sent and the bytes follow at once.
				if ((extensions & enabledExtensions & ImapExtensions.LiteralPlus) == 0)
				{
					oStringBuilder.Append("}");
					SendLine(oStringBuilder.ToString());
					oStringBuilder.Length = 0;
					oldResponse = ReceiveResponse(item, ImapResponseKind.Continuation, tag, false);
					EmitNotifications(item, oldResponse);
					SetState(ImapState.Sending);
				}
				else
				{
					// The line buffer is flushed and cleared at each literal, so any later
					// arguments go on a fresh buffer that continues the same command after the
					// literal bytes.
					oStringBuilder.Append("+}");
					SendLine(oStringBuilder.ToString());
					oStringBuilder.Length = 0;
				}
				// Once literal data is part of the command, the final line is logged as sent
				// rather than with the caller's replacement text.
				logData = null;
				SendStream(StreamParameter, lSize, bDynamicLength);
			}
			SendLine(oStringBuilder.ToString(), logData);
			return tag;
		}
		/// <summary>
		/// Copies exactly lSize bytes from the source in chunks of up to 4096. The timestamp is
		/// refreshed before every read. A source that ends early throws rather than sending a short
		/// literal that would desynchronize the protocol. When progress is enabled, the transfer
		/// state is reset to None in the finally block even if sending fails.
		/// </summary>
		private void SendStream(Stream oSource, int lSize, bool bAllowNotifyProgress)
		{
			if (bAllowNotifyProgress)
			{
				SetTransferState(ImapTransferState.Uploading, lSize);
			}
			try
			{
				int lSent = 0;
				byte[] buffer = new byte[4096];
				while (lSent < lSize)
				{
					MakeTimeStamp();
					// For example, with lSize 10000 the reads request 4096, 4096 and then 1808
					// bytes, so no more than lSize is ever taken from the source.
					int iRead = oSource.Read(buffer, 0, Math.Min(4096, lSize -
						lSent));
					if (iRead == 0)
					{
						throw new InvalidOperationException(
							"Not enough data in a stream.");
					}
					writer.Send(buffer, 0, iRead);
					lSent += iRead;
					if (bAllowNotifyProgress)
					{
						EmitTransferProgress(lSent, iRead, lSize);
					}
				}
			}
			finally
			{
				if (bAllowNotifyProgress)
				{
					SetTransferState(ImapTransferState.None, 0);
				}
			}
			EmitCommandSent(lSize);
		}
		/// <summary>
		/// Reads lines until the response is complete and collects untagged "* " lines and literals
		/// into an ImapResponse. In Unsolicited mode it returns null when no data is pending, and
		/// it stops once the socket has nothing more waiting. In other modes the state must already
		/// be Reading. A line starting with sTag ends the response and sets Ready. A "+" line is a
		/// continuation and sets Sending unless bDoNotSetState is true. Any other line is a
		/// protocol violation.
		/// </summary>
		private ImapResponse ReceiveResponse(string sSender, ImapResponseKind oKind,
													 string sTag,
													 bool bDoNotSetState)
		{
		  if (oKind == ImapResponseKind.Unsolicited)
		  {
		    if (!writer.Poll(1))
		    {
		      return null;
		    }
		    SetState(ImapState.Reading);
		  }
		  else
		  {
		    switch (state)
		    {
		      case ImapState.Reading:
		        break;
		      case ImapState.Disposed:
		        throw new ObjectDisposedException(Imap.FormatDebugId);
		      default:
		        throw new InvalidOperationException(
		          "Cannot read response from the server because the no command was sent previously.");
		    }
		  }
  		ArrayList oLines = new ArrayList();
		  ArrayList oLiterals = new ArrayList();
		  while (true)
		  {
		    string sLine = ReceiveLine(sSender, oLiterals);
		    // The tag text is removed from the tagged line so the response holds only the status
		    // part. For example "R00003 OK done" becomes "OK done". A tag not followed by a space
		    // is rejected.
		    if (sTag != null && sLine.StartsWith(sTag))
		    {
		      // A Generated request is reclassified by what actually ended it: a tagged line gives
		      // PostCommand, and a continuation gives Continuation.
		      if (oKind == ImapResponseKind.Generated)
		      {
		        oKind = ImapResponseKind.PostCommand;
		      }
		      SetState(ImapState.Ready);
		      if (sLine.Length > sTag.Length
		          && sLine[sTag.Length] == ' ')
		      {
		        sLine = sLine.Substring(sTag.Length + 1);
		      }
		      else
		      {
		        throw new ImapException(
		          "Invalid IMAP response.",
		          ImapExceptionStatus.ServerProtocolViolation);
		      }
		      return new ImapResponse(oLines, sLine, oKind, oLiterals);
		    }
		    if (sLine.StartsWith("+ ") || sLine == "+")
		    {
		      if (oKind == ImapResponseKind.Generated)
		      {
		        oKind = ImapResponseKind.Continuation;
		      }
		      if (!bDoNotSetState)
		      {
		        SetState(ImapState.Sending);
		      }
		      return new ImapResponse(oLines, sLine, oKind, oLiterals);
		    }
		    if (sLine.StartsWith("* "))
		    {
		      // A bare "* " with nothing after it is not a valid untagged response.
		      if (sLine.Length < 3)
		      {
		        throw new ImapException(
		          "Invalid IMAP response.",
		          ImapExceptionStatus.ServerProtocolViolation);
		      }
		      oLines.Add(sLine);
		      // Unsolicited reads have no tag to wait for, so they end as soon as no further data
		      // is available.
		      if (oKind == ImapResponseKind.Unsolicited)
		      {
		        if (!writer.Poll(1))
		        {
		          break;
		        }
		      }
		    }
		    else
		    {
		      throw new ImapException("Invalid IMAP response.",
						ImapExceptionStatus.ServerProtocolViolation);
		    }
		  }
		  return new ImapResponse(oLines, null, oKind, oLiterals);
		}
		/// <summary>
		/// Reads one logical response line. Each trailing literal marker "{n}" is replaced with the
		/// literal's index in the literals list, the n bytes are read into that list, and the line
		/// read after the literal is appended. This repeats while the line still ends with '}'. For
		/// example, "* 1 FETCH (BODY[] {5000}" plus the following ")" becomes "* 1 FETCH (BODY[]
		/// {0})", and literals[0] holds the 5000 bytes.
		/// </summary>
		private string ReceiveLine(string sender, ArrayList literals)
		{
			string line = ReceiveDataItem();
			if (line.Length < 1)
			{
				throw new ImapException("Invalid IMAP response.",
					ImapExceptionStatus.ServerProtocolViolation);
			}
			if (!line.EndsWith("}"))
			{
				return line;
			}
			StringBuilder oStringBuilder = new StringBuilder();
			do
			{
				// The search starts before the final '}', and the first '}' after the '{' must be
				// that final character. Otherwise the marker is malformed.
				int iLiteralStart = line.LastIndexOf('{', line.Length - 2);
				if (iLiteralStart < 0)
				{
					throw new ImapException(
						"Server response contains invalid literal.",
						ImapExceptionStatus.ServerProtocolViolation);
				}
				int iLiteralEnd = line.IndexOf('}', iLiteralStart + 1);
				if (iLiteralEnd != line.Length - 1)
				{
					throw new ImapException(
						"Server response contains invalid literal.",
						ImapExceptionStatus.ServerProtocolViolation);
				}
				int lLiteralSize;
				try
				{
					// A size that is not a number or overflows int is treated as 0, so it is
					// handled as an empty literal instead of failing.
					lLiteralSize = int.Parse(line.Substring(iLiteralStart + 1, line
						.Length - iLiteralStart - 2),
						CultureInfo.InvariantCulture);
				}
				catch (OverflowException)
				{
					lLiteralSize = 0;
				}
				catch (FormatException)
				{
					lLiteralSize = 0;
				}
				if (lLiteralSize < 0)
				{
					throw new ImapException(
						"Server response contains invalid literal.",
						ImapExceptionStatus.ServerProtocolViolation);
				}
				byte[] literalData;
				// Progress events are raised only for FETCH and UID FETCH literals longer than 128
				// bytes. sender is null for unsolicited reads, so those never report progress.
				if (lLiteralSize > 0)
				{
					// we should currently know from what this data retrieval  
					// was initiated.
					bool notifyTransferProgress = false;
					switch (sender)
					{
						case "FETCH":
						case "UID FETCH":
							// downloading a body part which is quite long
							if (lLiteralSize > 128)
							{
								notifyTransferProgress = true;
							}
							break;
					}
					int lReceived = 0;
					if (notifyTransferProgress)
					{
						SetTransferState(ImapTransferState.Downloading,
							lLiteralSize);
					}
					try
					{
						// The buffer starts at no more than 64 KiB and doubles as needed, capped
						// at the literal size. For 200000 bytes it grows from 65536 to 131072 and
						// then to 200000, so a large declared size is not allocated up front.
						literalData = new byte[Math.Min(lLiteralSize, 65536)];
						while (lReceived < lLiteralSize)
						{
							MakeTimeStamp();
							if (lReceived == literalData.Length)
							{
								Array.Resize(ref literalData,
									(int)Math.Min((long)literalData.Length * 2, lLiteralSize));
							}
							int iRead = writer.Receive(literalData, lReceived,
								Math.Min(65536, literalData.Length - lReceived));
							lReceived += iRead;
							if (notifyTransferProgress)
							{
								EmitTransferProgress(lReceived, iRead,
									lLiteralSize);
							}
						}
					}
					catch (ImapException ex)
					{
						if (ex.Status == ImapExceptionStatus.ConnectionClosed)
						{
							ResetInternal();
						}
						throw;
					}
					catch (SocketException ex)
					{
						ResetInternal();
						throw new ImapException(ex.Message, ex,
							ImapExceptionStatus.SocketError);
					}
					finally
					{
						if (notifyTransferProgress)
						{
							SetTransferState(ImapTransferState.None, 0);
						}
					}
					EmitResponseRead(lLiteralSize);
				}
				else
				{
					// zero length literal
					literalData = new byte[0];
				}
				// The placeholder index equals literals.Count before the Add, so it matches the
				// position where this literal's data is stored.
				line = line.Substring(0, iLiteralStart) + "{" + literals.Count + "}";
				oStringBuilder.Append(line);
				int iLiteralIndex = literals.Add(literalData);
				line = ReceiveDataItem();
				// One empty line after a literal is skipped by reading again.
				if (line.Length < 1)
				{
					line = ReceiveDataItem();
				}
				// continue while there is more literal
			} while (line.EndsWith("}"));
			oStringBuilder.Append(line);
			return oStringBuilder.ToString();
		}
		private void SendLine(string data)
		{
		  SendLine(data, null);
		}
		/// <summary>
		/// Sends one CRLF-terminated line in the session encoding. The state is Sending during the
		/// write and Reading afterwards, which is what ReceiveResponse expects. A connection-closed
		/// ImapException resets the session and is rethrown. A SocketException resets it and is
		/// wrapped with SocketError status.
		/// </summary>
		private void SendLine(string data, string logData)
		{
			try
			{
				SetState(ImapState.Sending);
				MakeTimeStamp();
				byte[] bPacket = encoding.GetBytes(data + "\r\n");
				writer.Send(bPacket, 0, bPacket.Length);
				// A null logData logs the line itself, an empty logData logs nothing, and any
				// other value is logged in its place.
				if (logData != null)
				{
					if (logData.Length > 0)
					{
						EmitCommandSent(logData);
					}
				}
				else
				{
					EmitCommandSent(data);
				}
				SetState(ImapState.Reading);
			}
			catch (ImapException ex)
			{
				if (ex.Status == ImapExceptionStatus.ConnectionClosed)
				{
					ResetInternal();
				}
				throw;
			}
			catch (SocketException ex)
			{
				ResetInternal();
				throw new ImapException(ex.Message, ex, ImapExceptionStatus
					.SocketError);
			}
		}
		/// <summary>
		/// Reads one raw line from the connection and reports it as read, refreshing the timestamp
		/// first. Errors are handled the same way as in SendLine: the session is reset on a closed
		/// connection or a socket error.
		/// </summary>
		private string ReceiveDataItem()
		{
			try
			{
				SetState(ImapState.Reading);
				MakeTimeStamp();
				int unused;
				string oPacket = writer.ReceiveLine(out unused);
				EmitResponseRead(oPacket);
				return oPacket;
			}
			catch (ImapException ex)
			{
				if (ex.Status == ImapExceptionStatus.ConnectionClosed)
				{
					ResetInternal();
				}
				throw;
			}
			catch (SocketException ex)
			{
				ResetInternal();
				throw new ImapException(ex.Message, ex, ImapExceptionStatus
					.SocketError);
			}
		}
		/// <summary>
		/// Tags are "R" followed by the counter as five uppercase hex digits, with the counter
		/// incremented after use. A currentTag of 26 gives "R0001A".
		/// </summary>
		private string CreateCommandTag()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}{1:X5}", "R",
				currentTag++);
		}
		/// <summary>
		/// Connects on DefaultPort without TLS and returns the server greeting text.
		/// </summary>
		[EQ]
		public string Connect(string serverName)
		{
			return ConnectInternal(serverName, DefaultPort, null, SslMode.None);
		}
		[EQ]
		public string Connect(string serverName, int serverPort)
		{
			return ConnectInternal(serverName, serverPort, null, SslMode.None);
		}
		[ObsoleteAttribute("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[EQ(OldStyleOnly = true)]
		public string Connect(string serverName, int serverPort,
			TlsParameters parameters, ImapSecurity security)
		{
			return ConnectInternal(serverName, serverPort, parameters, (SslMode)security);
		}
		/// <summary>
		/// Passes port 0, so ConnectInternal picks DefaultImplicitSslPort for implicit TLS and
		/// DefaultPort otherwise.
		/// </summary>
		[EQ]
		public string Connect(string serverName, SslMode security)
		{
			return ConnectInternal(serverName, 0, null, security);
		}
		[EQ]
		public string Connect(string serverName, int serverPort, SslMode
			security)
		{
			return ConnectInternal(serverName, serverPort, null, security);
		}
		/// <summary>
		/// Validates the arguments and then delegates to ConnectCore. The host name is trimmed,
		/// must not be empty and must pass ProxySocket.IsValidHost. A port of 0 is replaced by the
		/// default for the security mode, and the final port must be between 1 and 65535.
		/// </summary>
		[EQ]
		internal string ConnectInternal(string serverName, int serverPort, TlsParameters
			parameters, SslMode security)
		{
			if (serverName == null)
			{
				throw new ArgumentNullException("serverName");
			}
			serverName = serverName.Trim();
			if (serverName.Length == 0)
			{
				throw new ArgumentException(
					"Hostname cannot be empty.", "serverName");
			}
			if (serverPort == 0)
			{
				// use default port
				if (security != SslMode.Implicit)
				{
					serverPort = DefaultPort;
				}
				else
				{
					serverPort = DefaultImplicitSslPort;
				}
			}
			if (!ProxySocket.IsValidHost(serverName))
			{
				throw new ArgumentException("Hostname is invalid.", "serverName");
			}
			if (serverPort < 1 || serverPort > 65535)
			{
				throw ArgumentExceptionHelper.CreateOutOfRange("serverPort", serverPort,
					"Port is out of range of valid values.");
			}
			return ConnectCore(serverName, serverPort, parameters, security);
		}
		/// <summary>
		/// Opens the connection and returns the greeting text. It tries each address from
		/// GetActualAddresses in turn, runs implicit TLS first when requested, and waits for the
		/// first greeting line. It then checks the greeting for BYE, OK and PREAUTH, loads
		/// capabilities and runs STARTTLS for explicit mode. It also classifies the server from the
		/// greeting text. Failures reset the session, and proxy errors are mapped to matching
		/// ImapExceptionStatus values.
		/// </summary>
		private string ConnectCore(string serverName, int serverPort, TlsParameters
			parameters, SslMode security)
		{
			BeginCall();
			try
			{
				try
				{
					SetState(ImapState.Connecting);
					MakeTimeStamp();
					LogInternal(
						LogLevel.Info,
						"Info",
						"Connecting to {0}:{1} using {2} {3}.",
						new object[] { serverName, serverPort, Imap.FormatDebugId, ComponentInfo.GetVersion(GetType()) });
					if (socketFactory != null)
					{
						LogInternal(
							LogLevel.Info,
							"Info",
							"Using proxy {0}.",
							new object[] { socketFactory });
					}
					ServerName = serverName;
					ServerPort = serverPort;
					IList<string> serverAddresses = GetActualAddresses(socketFactory, serverName, serverPort);
					var currentServerAddressIndex = 0;
					bool connected = false;
					do
					{
						string serverAddress = serverAddresses[currentServerAddressIndex];
						if (serverAddresses.Count > 0)
						{
							if (currentServerAddressIndex == 0)
							{
								LogInternal(
									LogLevel.Info,
									"Info",
									"Connecting to {0}.",
									new object[] { serverAddress });
							}
							else
							{
								LogInternal(
									LogLevel.Info,
									"Info",
									"Reconnecting to {0}.",
									new object[] { serverAddress });
							}
						}
						writer = new ImapConnection(this, socketFactory, serverAddress, serverPort);
						// The index is advanced before the attempt, so isLast is true for the
						// final address. Only on that attempt does a closed connection end the
						// whole connect.
						currentServerAddressIndex++;
						var isLast = currentServerAddressIndex == serverAddresses.Count;
						// When the server closes the connection during the TLS handshake on an
						// address that is not the last, DoImplicitTls returns false and the loop
						// moves on to the next address.
						if (security == SslMode.Implicit)
						{
							if (!DoImplicitTls(parameters, isLast))
							{
								LogInternal(LogLevel.Info, "Info", "Connection closed by the server.", new object[0]);
								continue;
							}
						}
						// Waits in polling steps until the greeting starts to arrive, and
						// CheckTimeout is called between polls.
						while (this.writer.Poll(1000000) == false)
						{
							CheckTimeout();
						}
						try
						{
							writer.ReceiveLineToBuffer();
							connected = true;
						}
						catch (ImapException ex)
						{
							// A closed connection on an address that is not the last is swallowed
							// so the next address is tried. Any other error, or one on the last
							// address, is rethrown.
							if (isLast || ex.Status != ImapExceptionStatus.ConnectionClosed) throw;
							//keep trying if there are more addresses and the server just shut down the connection
						}
					} while (!connected);
					// The greeting is already buffered, so reading it as an unsolicited response
					// returns its untagged lines without a command tag.
					ImapResponse hello = ReceiveResponse(null, ImapResponseKind.Unsolicited, null, false);
					EmitNotifications(null, hello);
					if (hello.GetLine("BYE") != null)
					{
						this.writer.Close();
						this.writer = null;
						throw new ImapException("The server has closed the connection.",
							ImapExceptionStatus.ConnectionClosed);
					}
					ImapResponseLine greeting = hello.GetLine("OK");
					if (greeting == null)
					{
						this.writer.Close();
						this.writer = null;
						throw new ImapException("Unexpected IMAP response.",
							ImapExceptionStatus.ServerProtocolViolation);
					}
					// A PREAUTH greeting marks the session as logged in, so no login is needed.
					if (hello.GetLine("PREAUTH") != null)
					{
						this.loginDone = true;
					}
					SetState(ImapState.Ready);
					// Capabilities sent inside the greeting's OK response are used directly.
					// Otherwise ProcessCapabilityList(null) issues a CAPABILITY command, which is
					// possible because the state was just set to Ready.
					ImapResponseLine oResponseLine = hello.GetLine("OK", "CAPABILITY");
					if (oResponseLine != null)
					{
						ProcessCapabilityList(oResponseLine.Parameters);
					}
					else
					{
						ProcessCapabilityList(null);
					}
					// The session is marked connected before explicit STARTTLS, which runs as an
					// ordinary command on this connection.
					this.connected = true;
					if (security == SslMode.Explicit)
					{
						StartTls(parameters);
					}
					// The greeting description is preferred, and its parameters are used when the
					// description is empty. The same rule gives the return value.
					serverGreeting = greeting.Description;
					if (string.IsNullOrEmpty(serverGreeting))
					{
						serverGreeting = greeting.Parameters;
					}
					// The greeting text is compared with fixed substrings and prefixes to set
					// serverKind, in this order. The first match wins, and Other is used when none
					// match.
					if (serverGreeting.IndexOf("Microsoft Exchange") >= 0)
					{
						serverKind = ImapServerKind.Exchange;
					}
					else if (serverGreeting.StartsWith("Gimap "))
					{
						serverKind = ImapServerKind.Gmail;
					}
					else if (serverGreeting.IndexOf("QQMail") >= 0)
					{
						serverKind = ImapServerKind.QQMail;
					}
					else if (serverGreeting.IndexOf("David.fx") >= 0)
					{
						serverKind = ImapServerKind.DavidFx;
					}
					else if (serverGreeting.IndexOf("Outlook.com") >= 0)
					{
						serverKind = ImapServerKind.OutlookCom;
					}
					else
					{
						serverKind = ImapServerKind.Other;
					}
					EndCall();
					return string.IsNullOrEmpty(greeting.Description) ? greeting.Parameters : greeting.Description;
				}
				catch (ProxySocketException ex)
				{
					ResetInternal();
					ImapExceptionStatus eStatus;
					switch (ex.Status)
					{
						case ProxySocketExceptionStatus.ConnectFailure:
							eStatus = ImapExceptionStatus.ConnectFailure;
							break;
						case ProxySocketExceptionStatus.NameResolutionFailure:
							eStatus = ImapExceptionStatus.NameResolutionFailure;
							break;
						case ProxySocketExceptionStatus.ProxyNameResolutionFailure:
							eStatus = ImapExceptionStatus.ProxyNameResolutionFailure;
							break;
						case ProxySocketExceptionStatus.ConnectionClosed:
							eStatus = ImapExceptionStatus.ConnectionClosed;
							break;
						default:
							eStatus = ImapExceptionStatus.SocketError;
							break;
					}
					throw new ImapException(ex.Message, ex, eStatus);
				}
				catch (SocketException ex)
				{
					ResetInternal();
					throw new ImapException(ex.Message, ex, ImapExceptionStatus.SocketError);
				}
				catch
				{
					ResetInternal();
					throw;
				}
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
		}
		/// <summary>
		/// Returns the list of targets to connect to. It is normally just the host name. Only with
		/// a direct connection or a None or Socks4 proxy, and a host name that matches the fixed
		/// patterns below, is the host resolved locally, and then every address is returned as
		/// text. ConnectCore can then try each address in turn.
		/// </summary>
		private static string[] GetActualAddresses(ISocketFactory socketFactory, string hostname, int port)
		{
			Proxy proxy = socketFactory as Proxy;
			bool enableFallBack = 
				socketFactory == null ||
				(proxy != null && (
					proxy.ProxyType == ProxyType.None ||
					proxy.ProxyType == ProxyType.Socks4));
			bool hostnameIsExchangeOnline = 
				hostname.IndexOf("office365.", StringComparison.OrdinalIgnoreCase) >= 0 ||
				hostname.EndsWith("outlook.com", StringComparison.OrdinalIgnoreCase);

			bool enableFallbackToIPAddress = enableFallBack && hostnameIsExchangeOnline;
			if (!enableFallbackToIPAddress)
			{
				return new[] { hostname };
			}

			IList<IPAddress> addresses = NetworkHelper.ResolveHostAddresses(hostname, port);
			var result = new string[addresses.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = addresses[i].ToString();
			}

			return result;
		}
		/// <summary>
		/// Sets up debug output and TLS parameters, then runs the TLS handshake on the new
		/// connection. It returns false only when the server closed the connection and more
		/// addresses remain. When the TLS layer captured plain text that starts like an IMAP
		/// response, the error is reported as a security mode mismatch or a refusal instead of a
		/// generic TLS failure.
		/// </summary>
		private bool DoImplicitTls(TlsParameters parameters,
			bool lastConnectionAttempt)
		{
			this.writer.SubscribeDebug(tlsDebugLevel, tlsDebugEvent);
			parameters = ConfigureSecurity(parameters);
			try
			{
				this.writer.StartTls(parameters);
			}
			catch (TlsException ex)
			{
				if (!lastConnectionAttempt && ex.Status == NetworkSessionExceptionStatus.ConnectionClosed)
				{
					// we'll try the next address (maybe)
					return false;
				}
				string oUntaggedResponse = ex.Data["TlsData"] as string;
				if (oUntaggedResponse != null)
				{
					// Plain text starting with "* BY" is read as an untagged BYE, meaning the
					// server refused the connection. Any other "* " text means a plaintext IMAP
					// server answered.
					if (oUntaggedResponse.StartsWith("* BY", StringComparison.Ordinal))
					{
						throw new ImapException(
							"Server refused the connection when SSL negotiation was just about to start.",
							ex, ImapExceptionStatus.ServerProtocolViolation);
					}
					if (oUntaggedResponse.StartsWith("* ", StringComparison.Ordinal))
					{
						throw new ImapException(
							"Unable to connect to an ordinary IMAP or explicitly secured IMAP/SSL server using implicit IMAP/SSL. Try using explicit security mode instead.",
							ex, ImapExceptionStatus.ServerProtocolViolation);
					}
				}
				throw new TlsException(ex.Message, ex);
			}
			secured = true;
			return true;
		}
		[EQ]
		public string Disconnect()
		{
			return DisconnectInternal();
		}
		/// <summary>
		/// Sends LOGOUT when the session is Ready and returns the server's description. Otherwise
		/// it returns an empty string. InvalidOperationException and ImapException from the logout
		/// are ignored, and ResetInternal runs in every case once the session is not already
		/// Disconnected.
		/// </summary>
		private string DisconnectInternal()
		{
			BeginCall();
			try
			{
				if (state == ImapState.Disconnected)
				{
					EndCall();
					return "";
				}
				try
				{
					if (state == ImapState.Ready)
					{
						ImapResponse oResponse = WriteInternal("LOGOUT", new object[0]);
						EmitNotifications();
						currentFolder = null;
						return oResponse.Description;
					}
				}
				catch (InvalidOperationException)
				{
				}
				catch (ImapException)
				{
				}
				finally
				{
					ResetInternal();
				}
				return "";
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
		}
		/// <summary>
		/// Finds a capability token in the capability string and returns the values of all its
		/// "=value" forms joined by spaces. It returns an empty string for a bare token and null
		/// when the token is missing. With capabilities "IMAP4rev1 AUTH=PLAIN AUTH=LOGIN IDLE",
		/// "AUTH" gives "PLAIN LOGIN", "IDLE" gives "", and "XLIST" gives null. The name is
		/// inserted into the regex unescaped, so callers must escape special characters, as
		/// "LITERAL\\+" does.
		/// </summary>
		private string GetCapabilityValue(string capability)
		{
			string pattern = string.Format(
				CultureInfo.InvariantCulture,
				@"(?:^|\x20){0}(?:$|\x20|=([^\x20]*))",
				capability);
			Regex re = new Regex(
				pattern,
				RegexOptions.IgnoreCase | RegexOptions.Multiline);
			Match match = re.Match(capabilities);
			if (!match.Success)
			{
				return null;
			}
			StringBuilder builder = new StringBuilder();
			do
			{
				// Each match adds a space before its value once the builder is not empty, so an
				// empty value contributes nothing.
				if (builder.Length > 0)
				{
					builder.Append(' ');
				}
				builder.Append(match.Groups[1].Value.ToString());
				match = match.NextMatch();
			} while (match.Success);
			return builder.ToString();
		}
		/// <summary>
		/// Stores the capability string and derives the extension flags and supported
		/// authentication methods from it. When capabilities is null, a CAPABILITY command is sent
		/// first, and a missing CAPABILITY line throws. Clear-text login is listed unless
		/// LOGINDISABLED is present. The other methods come from AUTH= values.
		/// </summary>
		private void ProcessCapabilityList(string capabilities)
		{
			ImapResponse resp;
			if (capabilities == null)
			{
				resp = WriteInternal("CAPABILITY", new object[0]);
				ImapResponseLine line = resp.GetLine("CAPABILITY", null);
				if (line == null || line.Parameters == null)
				{
					throw new ImapException(string.Format(
						CultureInfo.InvariantCulture,
						"Missing expected '{0}' response.",
						"CAPABILITY"),
						ImapExceptionStatus.ServerProtocolViolation);
				}
				capabilities = line.Parameters;
			}
			this.capabilities = capabilities;
			ImapExtensions extensions = 0;
			if (GetCapabilityValue("UIDPLUS") != null)
			{
				extensions |= ImapExtensions.UniqueIdPlus;
			}
			if (GetCapabilityValue("IDLE") != null)
			{
				extensions |= ImapExtensions.Idle;
			}
			if (GetCapabilityValue("LITERAL\\+") != null)
			{
				extensions |= ImapExtensions.LiteralPlus;
			}
			if (GetCapabilityValue("XLIST") != null)
			{
				extensions |= ImapExtensions.Xlist;
			}
			if (GetCapabilityValue("STARTTLS") != null)
			{
				extensions |= ImapExtensions.ExplicitSecurity;
			}
			ArrayList authTypes = new ArrayList();
			if (GetCapabilityValue("LOGINDISABLED") != null)
			{
				clearTextLoginDisabled = true;
			}
			else
			{
				authTypes.Add(ImapAuthentication.ClearText);
				clearTextLoginDisabled = false;
			}
			string auths = GetCapabilityValue("AUTH");
			if (auths != null)
			{
				// Padding with spaces on both sides turns each IndexOf into a whole-token match. "
				// PLAIN LOGIN " contains " PLAIN " but would not match a longer name that only
				// contains PLAIN.
				auths = " " + auths.ToUpper(CultureInfo.InvariantCulture) + " ";
				if (auths.IndexOf(" CRAM-MD5 ") >= 0)
				{
					authTypes.Add(ImapAuthentication.CramMD5);
				}
				if (auths.IndexOf(" DIGEST-MD5 ") >= 0)
				{
					authTypes.Add(ImapAuthentication.DigestMD5);
				}
				if (auths.IndexOf(" PLAIN ") >= 0)
				{
					authTypes.Add(ImapAuthentication.Plain);
				}
				if (auths.IndexOf(" LOGIN ") >= 0)
				{
					authTypes.Add(ImapAuthentication.Login);
				}
				if (auths.IndexOf(" EXTERNAL ") >= 0)
				{
					authTypes.Add(ImapAuthentication.External);
				}
				if (auths.IndexOf(" NTLM ") >= 0)
				{
					authTypes.Add(ImapAuthentication.Ntlm);
				}
				if (auths.IndexOf(" GSSAPI ") >= 0)
				{
					authTypes.Add(ImapAuthentication.GssApi);
				}
				if (auths.IndexOf(" XOAUTH2 ") >= 0)
				{
					authTypes.Add(ImapAuthentication.OAuth20);
				}
			}
			string compression =
				GetCapabilityValue("COMPRESS");
			if (compression != null)
			{
				compression = " " + compression.ToUpper(
					CultureInfo.InvariantCulture) + " ";
				if (compression.IndexOf(" DEFLATE ") >= 0)
				{
					extensions |= ImapExtensions.Compression;
				}
			}
			this.extensions = extensions;
			supportedAuthentication = (ImapAuthentication[])authTypes.ToArray(
				typeof(ImapAuthentication));
			// A separate clone of the array is kept, so changes to one array do not show through
			// the other.
			infoSupportedAuthentication = (ImapAuthentication[])supportedAuthentication.Clone();
			if (GetCapabilityValue("PREAUTH") != null)
			{
				this.loginDone = true;
			}
		}
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[EQ(OldStyleOnly = true)]
		public void Secure(TlsParameters parameters)
		{
			SecureInternal(parameters);
		}
		/// <summary>
		/// Upgrades an open connection with STARTTLS. The connection must exist, and exceptions go
		/// through CheckException before being rethrown. EndCall runs in the finally block.
		/// </summary>
		private void SecureInternal(TlsParameters parameters)
		{
			this.BeginCall();
			try
			{
				this.CheckConnection();
				this.StartTls(parameters);
			}
			catch (Exception ex)
			{
				this.CheckException(ex);
				throw;
			}
			finally
			{
				this.EndCall();
			}
		}
		[EQ]
		public void Secure()
		{
			SecureInternal(null);
		}
		/// <summary>
		/// Produces the TLS parameters for a handshake. These are the settings' parameters when
		/// none are given, or else a clone of the given ones. They are checked, and CommonName
		/// defaults to ServerName when empty. The certificate verifier is wrapped so verification
		/// goes through this session.
		/// </summary>
		private TlsParameters ConfigureSecurity(TlsParameters parameters)
		{
			if (parameters == null)
			{
				parameters = this.settings.GetParameters();
			}
			else
			{
				parameters = parameters.Clone();
			}
			NetworkHelper.CheckTlsParameters<ImapException>(parameters, ImapExceptionStatus.OperationFailure);
			if (parameters.CommonName == null || parameters.CommonName.Length == 0)
			{
				parameters.CommonName = this.ServerName;
			}
			parameters.CertificateVerifier = new CertificateVerifierWrapper(this, parameters.CertificateVerifier);
			return parameters;
		}
		/// <summary>
		/// Prepares the parameters before sending STARTTLS, so invalid parameters fail before the
		/// command is sent. After the handshake it re-reads capabilities with a fresh CAPABILITY
		/// command, because capabilities given before TLS no longer apply.
		/// </summary>
		private void StartTls(TlsParameters parameters)
		{
			parameters = this.ConfigureSecurity(parameters);
			ImapResponse response = this.WriteInternal("STARTTLS", new object[0]);
			this.writer.StartTls(parameters);
			this.ProcessCapabilityList(null);
			this.secured = true;
		}
		/// <summary>
		/// Runs LIST with an empty reference and the quoted folder name and parses the first LIST
		/// line into a folder. It returns null when the server sends no LIST line or the line has
		/// no parameters.
		/// </summary>
		private ImapFolder GetFolder(string folderName, bool isUnchecked)
		{
			const string command = "LIST";
			ImapResponse response = WriteInternal(isUnchecked, command, new object[] { "", ImapTools.QuoteString(folderName) });
			ImapResponseLine oResp = response.GetLine(command, null);
			if (oResp == null || oResp.Parameters == null)
			{
				return null;
			}
			ImapResponses oTokens = ImapResponses.Parse(oResp.Parameters, response, encoding);
			ImapFolder folder = ImapFolder.Parse(oTokens, command);
			return folder;
		}
		/// <summary>
		/// Builds and sends a FETCH or UID FETCH for the set and returns the completed response.
		/// FetchHeaders and FetchMessage select fixed item lists. Any other value is read as bit
		/// flags that add items. properties, when given, is appended in angle brackets to the
		/// full-body item. When allowMissing is true, a NO with the exact expunge description turns
		/// off response validation.
		/// </summary>
		private ImapResponse GetParts(ImapMessageSet set, int parts, uint
			partStart, bool allowMissing, string properties)
		{
			StringBuilder sectors;
			if (parts == FetchHeaders)
			{
				if (set.Mode == ImapMessageSetMode.UniqueId)
				{
					sectors = new StringBuilder("(UID BODY.PEEK[HEADER])");
				}
				else
				{
					sectors = new StringBuilder("(BODY.PEEK[HEADER])");
				}
			}
			else if (parts == FetchMessage)
			{
				StringBuilder setBuilder = new StringBuilder();
				setBuilder.Append('(');
				if (set.Mode == ImapMessageSetMode.UniqueId)
				{
					setBuilder.Append("UID ");
				}
				setBuilder.Append("BODY");
				if (Settings.UsePeekForGetMessage)
				{
					setBuilder.Append(".PEEK");
				}
				setBuilder.Append("[]");
				if (properties != null)
				{
					setBuilder.Append('<');
					setBuilder.Append(properties);
					setBuilder.Append('>');
				}
				setBuilder.Append(')');
				sectors = setBuilder;
			}
			else
			{
				StringBuilder setBuilder = new StringBuilder();
				setBuilder.Append('(');
				// For example, with only flags 4 and 8 set in sequence mode, the list becomes
				// "(RFC822.SIZE FLAGS)".
				if ((parts & 2) == 2 || set.Mode == ImapMessageSetMode.UniqueId)
				{
					setBuilder.Append("UID ");
				}
				if ((parts & 4) == 4)
				{
					setBuilder.Append("RFC822.SIZE ");
				}
				if ((parts & 8) == 8)
				{
					setBuilder.Append("FLAGS ");
				}
				if ((parts & 16) == 16)
				{
					setBuilder.Append("INTERNALDATE ");
				}
				// Each mask here must be fully contained in parts for its item to be added. Header
				// fetch takes priority over ENVELOPE.
				if ((parts & 799) == 799)
				{
					setBuilder.Append("BODY.PEEK[HEADER] ");
				}
				else if ((parts & 287) == 287)
				{
					setBuilder.Append("ENVELOPE ");
				}
				if ((parts & 1024) == 1024 || (parts & 2048) == 2048)
				{
					setBuilder.Append("BODY ");
				}
				// When no flag added an item, RFC822.SIZE is requested so the FETCH list is never
				// empty.
				if (setBuilder.Length == 1)
				{
					setBuilder.Append("RFC822.SIZE ");
				}
				// Each item ends with a space, so replacing the last character closes the list
				// without a trailing blank.
				setBuilder[setBuilder.Length - 1] = ')';
				sectors = setBuilder;
			}
			StringBuilder sequenceBuilder = set.ToString(partStart);
			string commandVerb;
			if (set.Mode == ImapMessageSetMode.UniqueId)
			{
				commandVerb = "UID FETCH";
			}
			else
			{
				commandVerb = "FETCH";
			}
			string tag = WriteCommand(commandVerb, new object[] { sequenceBuilder, sectors });
			ImapResponse response = ReceiveResponse(commandVerb, ImapResponseKind.PostCommand, tag, false);
			bool validate = true;
			if (allowMissing)
			{
				if (response.Code == ImapResponseCode.No)
				{
					if (response.Description ==
						"Some messages in the mailbox had previously been expunged and could not be returned.")
					{
						validate = false;
					}
				}
			}
			EmitNotifications(commandVerb, response, validate);
			return response;
		}
		/// <summary>
		/// Fetches the requested data and parses it into messages. Messages still unknown are
		/// requested once more, and if some are still unknown afterwards it throws unless
		/// allowMissingData is true.
		/// </summary>
		private void GetMessages(ImapMessageCollection messages, ImapMessageSet
			set, int parts, uint partStart, bool allowMissingData, string
			properties, long maxDownloadSize)
		{
			ImapResponse response = GetParts(set, parts, partStart, allowMissingData, properties);
			ParseMessages(messages, response, parts, partStart, encoding, maxDownloadSize);
			set = messages.GetUnknownIds(parts);
			if (set != null)
			{
				response = GetParts(set, parts, partStart, allowMissingData, properties);
				ParseMessages(messages, response, parts, partStart, encoding, maxDownloadSize);
			}
			set = messages.GetUnknownIds(parts);
			if ((set != null) && !allowMissingData)
			{
				throw new ImapException("One or more messages missing.",
					ImapExceptionStatus.ParsingError);
			}
		}
		/// <summary>
		/// Runs only when flag 1024 is set in parts. For each message it fetches each text/plain
		/// and text/html part by section with FETCH and the message sequence number. A NO with the
		/// exact failure description marks the message's data as removed, which stops its parts and
		/// drops it from the collection. Any other NO or any BAD throws.
		/// </summary>
		private void GetParts(ImapMessageCollection messages, int parts)
		{
			if ((parts & 1024) != 1024)
			{
				return;
			}
			StringBuilder builder = new StringBuilder();
			int i = 0;
			while (i < messages.Count)
			{
				ImapMessageInfo message = messages[i];
				int sequenceNumber = message.SequenceNumber;
				string textItem = null;
				string htmlItem = null;
				bool dataRemoved = false;				
				foreach (ImapMessagePart part in message.GetParts())
				{
					if (part.Kind != ImapMessagePartKind.Text)
                        continue;
                    switch (part.Subtype)
                    {
						case "plain":
							if (textItem != null)
							{
								continue;
							}							
							break;
						case "html":
							if (htmlItem != null)
							{
								continue;
							}
							break;
						default:
							continue;
					}
					builder.Length = 0;
					builder.Append("(BODY");
					if (Settings.UsePeekForGetMessage)
					{
						builder.Append(".PEEK");
					}
					builder.Append("[");
					builder.Append(part.Section);
					builder.Append("])");
					ImapResponse response;
					response = WriteInternal(false, "FETCH", new object[] { sequenceNumber, builder });
					switch (response.Code)
					{
						case ImapResponseCode.No:
							if (response.Description == "Some messages could not be FETCHed (Failure)")
                            {
								dataRemoved = true;
							}
							else
							{
								throw new ImapException(response);
							}
							break;
						case ImapResponseCode.Bad:
							throw new ImapException(response);
					}
					// the server has removed the data
					if (dataRemoved)
						break;

					ParseMessageBody(message, part, response, encoding);					
				}
				// the server has removed the data
				if (dataRemoved)
				{
					// The index is stepped back before the increment, so the message that moved
					// into this slot is processed next.
					messages.RemoveAt(i);
					i--;
				}
				i++;
			}
		}
		/// <summary>
		/// Splits one untagged FETCH line into its sequence number and the parenthesized item list.
		/// It returns null with sequenceNumber 0 for lines that are not FETCH. It throws when there
		/// are not exactly two tokens, when the number is missing or below 1 (an unparsable number
		/// defaults to -1), or when the second token is not a list.
		/// </summary>
		private static ImapResponses ParseSingleRecordFetchResponse(ImapResponseLine
			response, ImapResponse containingResponse, Encoding enc, out int
			sequenceNumber)
		{
			if (response.Code != "FETCH")
			{
				sequenceNumber = 0;
				return null;
			}
			ImapResponses tokens = ImapResponses.Parse(response.Parameters, containingResponse, enc);
			if (tokens.Count != 2)
			{
				throw new ImapException("Unable to parse server response.",
					ImapExceptionStatus.ParsingError);
			}
			sequenceNumber = ImapUtil.ParseInt(tokens.ParseString(0), -1);
			if (sequenceNumber < 1)
			{
				throw new ImapException("Unable to parse server response.",
					ImapExceptionStatus.ParsingError);
			}
			tokens = tokens.GetValue(1) as ImapResponses;
			if (tokens == null)
			{
				throw new ImapException("Unable to parse server response.",
					ImapExceptionStatus.ParsingError);
			}
			return tokens;
		}
	}
}
