using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Rebex.IO;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Rebex.Net;
using Rebex.Security.Authentication;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	public partial class Imap : NetworkSession
	{
		/// <summary>Parses message body from <paramref name="response"/> and saves it into <paramref name="message"/>.</summary>
		/// <param name="message">Message (its body) to put data into.</param>
		/// <param name="part">Body part whose section specifier is expected to issue an IMAP 'FETCH body' command.</param>
		/// <param name="response">Response from server that includes requested message body part.</param>
		/// <param name="encoding">Character encoding used when encoding the original request.</param>
		private static void ParseMessageBody(ImapMessageInfo message, ImapMessagePart part, ImapResponse response, Encoding encoding)
		{
			string body = string.Concat("BODY[", part.Section, "]");
			foreach (ImapResponseLine responseLine in response.GetResponseLines())
			{
				int i;
				ImapResponses arrayFromResponse = ParseSingleRecordFetchResponse(responseLine, response, encoding, out i);
				if (arrayFromResponse == null)
				{
					continue;
				}
				for (int j = 0; j < arrayFromResponse.Count - 1; j += 2)
				{
					string text = arrayFromResponse.ParseString(j);
					if (text == null)
					{
						continue;
					}
					if (string.Compare(text, body, ignoreCase: true, CultureInfo.InvariantCulture) == 0)
					{
						object value = arrayFromResponse.GetValue(j + 1);
						Stream stream = part.GetDecodedPartStream(value);
						if (stream != null)
						{
							message.SetValue("BODY." + part.Subtype.ToUpper(CultureInfo.InvariantCulture), stream, false);
						}
					}
				}
			}
		}

		/// <summary>Parses received attributes from <paramref name="response"/> and stores it to <paramref name="messages"/>.</summary>
		/// <param name="messages">Collection to put messages to.</param>
		/// <param name="response">Response from server that includes requested messages.</param>
		/// <param name="attributes">Request for message attributes.</param>
		/// <param name="validityId"><see cref="ImapFolder.ValidityId"/> of currently selected folder.</param>
		/// <param name="encoding">Character encoding used when encoding original request.</param>
		/// <param name="offset">Offset of a partial body fetch, or a negative value.</param>
		private static void ParseMessages(ImapMessageCollection messages, ImapResponse response, int attributes, uint validityId, Encoding encoding, long offset)
		{
			foreach (ImapResponseLine responseLine in response.GetResponseLines())
			{
				int i;
				ImapResponses arrayFromResponse = ParseSingleRecordFetchResponse(responseLine, response, encoding, out i);
				if (arrayFromResponse == null)
				{
					continue;
				}
				// The message entry is registered by sequence number before any attribute is
				// stored, so a response carrying no wanted items still creates it.
				messages.SetUidMapEntryValue(i, null, null, attributes);
				for (int j = 0; j < arrayFromResponse.Count - 1; j += 2)
				{
					string text = arrayFromResponse.ParseString(j);
					if (text == null)
					{
						continue;
					}
					text = text.ToUpper(CultureInfo.InvariantCulture);
					if (offset >= 0)
					{
						// A partial fetch answers with the item name plus the origin offset, e.g.
						// "BODY[]<65536>" for offset 65536. Such names are folded to "BODY[]" so
						// they match the full-body case below.
						if (text.StartsWith("BODY[") || text.StartsWith("BODY.PEEK[]<") || text.StartsWith("RFC822"))
						{
							if (text.EndsWith("<" + offset + ">"))
							{
								text = "BODY[]";
							}
						}
					}
					object value = arrayFromResponse.GetValue(j + 1);
					bool store;
					// Each attribute is kept only when the requested bit mask contains all of its
					// bits; items the caller did not ask for are read but dropped.
					switch (text)
					{
					case "UID":
						// A UID of zero is treated as unparseable, because the parse fallback is
						// also zero.
						uint value2 = ImapUtil.ParseUInt(ImapResponses.Convert(value, EncodingTools.ASCII), 0u);
						if (value2 == 0)
						{
							throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
						}
						// The UID is stored combined with the folder's validity id, so it stays
						// tied to the folder state it came from.
						value = ImapMessageSet.BuildUniqueId(validityId, value2);
						store = true;
						break;
					case "RFC822.SIZE":
						store = (attributes & 0x4) == 4;
						break;
					case "FLAGS":
						store = (attributes & 0x8) == 8;
						break;
					case "INTERNALDATE":
						store = (attributes & 0x10) == 16;
						break;
					case "BODY[HEADER]":
					case "BODY.PEEK[HEADER]":
					case "RFC822.HEADER":
						// Header data is also accepted when the whole request equals FetchHeaders, not only
						// when all mask bits are present.
						store = (attributes & 0x31F) == 799 || attributes == FetchHeaders;
						break;
					case "ENVELOPE":
						store = (attributes & 0x11F) == 287;
						break;
					case "BODY":
						store = (attributes & 0x400) == 1024 || (attributes & 0x800) == 2048;
						break;
					case "BODY[]":
					case "BODY.PEEK[]":
					case "RFC822":
						// A whole-body item is stored only when the request equals FetchMessage exactly; any
						// extra or missing bit drops it.
						store = attributes == FetchMessage;
						break;
					default:
						store = false;
						break;
					}
					if (store)
					{
						messages.SetUidMapEntryValue(i, text, value, attributes);
					}
				}
			}
		}

		/// <summary>Saves the specified message body part directly to a <see cref="Stream"/>.</summary>
		/// <param name="set">Set of messages.</param>
		/// <param name="section">Section specified by dot-separated part numbers.</param>
		/// <param name="partial">True if messages should be fetched in 64 KB blocks.</param>
		/// <param name="output">Stream to store message body part to.</param>
		/// <returns>True if all is OK.</returns>
		private bool SaveMessagePart(ImapMessageSet set, string section, bool partial, Stream output)
		{
			// The section string is parsed once; its transfer encoding decides the decoding
			// stream, so the caller's output receives decoded bytes rather than the raw encoded
			// literal.
			ImapMessagePart imapMessagePart = ImapMessagePart.Parse(section);
			// Note that the output stream closed at the end is this decoding wrapper.
			output = imapMessagePart.ContentTransferEncoding.CreateDecodingStream(output);
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}
				int num = 0;
				// Block size for partial fetches. The offset grows by the bytes received, e.g. a
				// 150000-byte part is read at offsets 0, 65536 and 131072, and the empty reply at
				// 196608 ends the loop.
				int num2 = 65536;
				while (true)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append("BODY");
					stringBuilder.Append(".PEEK");
					stringBuilder.Append("[");
					stringBuilder.Append(imapMessagePart.Section);
					stringBuilder.Append("]");
					// The origin and length suffix is added only for partial fetches; otherwise a
					// single request returns the whole part.
					if (partial)
					{
						stringBuilder.Append("<");
						stringBuilder.Append(num.ToString(CultureInfo.InvariantCulture));
						stringBuilder.Append(".");
						stringBuilder.Append(num2.ToString(CultureInfo.InvariantCulture));
						stringBuilder.Append(">");
					}
					// The set is rendered against the current validity id on every round, so each
					// block uses the folder state at that moment.
					uint validityId = (uint)currentFolder.ValidityId;
					StringBuilder argument = set.ToString(validityId);
					string text = ((set.Mode == ImapMessageSetMode.UniqueId) ? "UID FETCH" : "FETCH");
					ImapResponse imapResponse = WriteInternal(text, argument, stringBuilder);
					// The server echoes the item without ".PEEK" and with only the origin offset,
					// so this is the key searched for in the reply.
					string text2 = "BODY[" + imapMessagePart.Section + "]";
					if (partial)
					{
						text2 = text2 + "<" + num.ToString(CultureInfo.InvariantCulture) + ">";
					}
					string text3 = text2.ToUpper(CultureInfo.InvariantCulture);
					// For HEADER.FIELDS the reply splits the item name into several tokens, so
					// matching is done on the prefix and the tokens are skipped up to the closing
					// bracket.
					bool flag = text3.IndexOf("[HEADER.FIELDS") >= 0;
					bool fetchNext = false;
					foreach (ImapResponseLine responseLine in imapResponse.GetResponseLines())
					{
						int i;
						ImapResponses arrayFromResponse = ParseSingleRecordFetchResponse(responseLine, imapResponse, encoding, out i);
						if (arrayFromResponse == null)
						{
							continue;
						}
						for (int j = 0; j < arrayFromResponse.Count - 1; j += 2)
						{
							string text4 = arrayFromResponse.ParseString(j);
							if (text4 == null)
							{
								continue;
							}
							if (flag)
							{
								if (text2.StartsWith(text4))
								{
									j++;
									text2 = null;
									while (j < arrayFromResponse.Count - 1)
									{
										text4 = arrayFromResponse.ParseString(j);
										if (text4 == "]")
										{
											text2 = text4;
											break;
										}
										j++;
									}
									// No closing bracket was found in this line, so the rest of it
									// cannot hold the body literal.
									if (text2 == null)
									{
										break;
									}
								}
							}
							if (string.Compare(text4, text2, ignoreCase: true, CultureInfo.InvariantCulture) != 0)
							{
								continue;
							}
							object obj = arrayFromResponse.GetValue(j + 1);
							byte[] array = obj as byte[];
							if (array == null)
							{
								// An empty quoted string counts as zero bytes; any other
								// non-literal value makes the call return false.
								if (obj as string != string.Empty)
								{
									return false;
								}
								array = new byte[0];
							}
							output.Write(array, 0, array.Length);
							// A non-empty block means more data may follow, so another request is
							// issued at the advanced offset. An empty block, or any non-partial
							// fetch, finishes the stream.
							if (partial && array.Length > 0)
							{
								num += Math.Min(num2, array.Length);
								fetchNext = true;
								break;
							}
							// The output is closed only on success, which also flushes the
							// decoding stream.
							output.Close();
							return true;
						}
						if (fetchNext)
						{
							break;
						}
					}
					if (!fetchNext)
					{
						break;
					}
				}
				// Reached when no reply line carried the requested item.
				return false;
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>Template method for Append operation.</summary>
		private string AppendMessage(string folder, Stream input, ImapMessageFlags flags, MailDateTime date, string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}
			ImapUtil.VerifyKeywords(keywords);
			string arg = ImapUtil.CookMailDateTime(date);
			StringBuilder message = ImapUtil.CookFlags(flags, keywords);
			ImapResponse imapResponse = WriteInternal("APPEND", ImapTools.QuoteString(folder), message, arg, input);
			// Without the APPENDUID capability bit the server returns no id, so null is returned
			// and the message is still appended.
			if (((long)extensions & (long)enabledExtensions & 1L) == 0L)
			{
				return null;
			}
			ImapResponseLine imapResponseLine = imapResponse.GetLine("OK", "APPENDUID");
			if (imapResponseLine == null || imapResponseLine.Parameters == null)
			{
				throw new ImapException(string.Format(CultureInfo.InvariantCulture, "Missing expected '{0}' response.", "APPENDUID"), ImapExceptionStatus.ServerProtocolViolation);
			}
			ImapResponses arrayFromResponse = ImapResponses.Parse(imapResponseLine.Parameters, imapResponse, encoding);
			if (arrayFromResponse.Count < 2)
			{
				throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
			}
			// Both the validity id and the UID must parse; uint.MaxValue is the failure marker.
			uint num = ImapUtil.ParseUInt(arrayFromResponse.ParseString(0), uint.MaxValue);
			uint num2 = ImapUtil.ParseUInt(arrayFromResponse.ParseString(1), uint.MaxValue);
			if (num == uint.MaxValue || num2 == uint.MaxValue)
			{
				throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
			}
			return ImapMessageSet.BuildUniqueId(num, num2);
		}

		/// <summary>Template method for Append operation.</summary>
		private string AppendMessage(string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords)
		{
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}
			// A missing Date or Message-ID is set on the caller's message object itself, so the
			// caller sees these values after the call.
			if (message.Date == null)
			{
				message.Date = new MailDateTime(DateTime.Now);
			}
			if (message.MessageId == null)
			{
				message.MessageId = new MessageId();
			}
			MemoryStream hK = new MemoryStream();
			// The message is serialized in full before the APPEND, which needs the literal length
			// up front.
			message.Save(hK);
			hK.Position = 0;
			return AppendMessage(folder, hK, flags, message.Date, keywords);
		}

		private void Authenticate(string userName, string password, ImapAuthentication method, GssApiProvider provider)
		{
			ImapAuthentication imapAuthentication = method;
			ImapResponse imapResponse2 = imapAuthentication switch
			{
				ImapAuthentication.Plain => AuthenticatePlain(userName, password), 
				ImapAuthentication.Login => AuthenticateLogin(userName, password), 
				ImapAuthentication.DigestMD5 => AuthenticateDigestMD5(userName, password), 
				ImapAuthentication.CramMD5 => AuthenticateCramMD5(userName, password), 
				ImapAuthentication.Ntlm => AuthenticateSspi(method, userName, password, provider), 
				ImapAuthentication.GssApi => AuthenticateSspi(method, userName, password, provider), 
				ImapAuthentication.ClearText => AuthenticateClearText(userName, password), 
				ImapAuthentication.External => AuthenticateExternal(userName), 
				ImapAuthentication.OAuth20 => AuthenticateOAuth(password), 
				_ => throw new ArgumentException("Unknown authentication method.", "method"), 
			};
			base.UserName = userName;
			// Servers may report capabilities either as an untagged CAPABILITY line or inside the
			// tagged OK; the capability set is refreshed because it can change after login.
			ImapResponseLine imapResponseLine = imapResponse2.GetLine("CAPABILITY", null);
			if (imapResponseLine == null)
			{
				imapResponseLine = imapResponse2.GetLine("OK", "CAPABILITY");
			}
			if (imapResponseLine != null)
			{
				ProcessCapabilityList(imapResponseLine.Parameters);
			}
			// The session counts as authenticated only after the chosen method returned without
			// throwing.
			loginDone = true;
			// Compression is requested only when both the local and the server capability bits
			// allow it. A refusal does not end the session; the stream switches to deflate only on
			// an OK result.
			if (((long)extensions & (long)enabledExtensions & 0x10L) != 0)
			{
				string reference = "COMPRESS";
				ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, WriteCommand(reference, "DEFLATE"), bDoNotSetState: false);
				EmitNotifications(reference, imapResponse, throwOnError: false);
				if (imapResponse.Code == ImapResponseCode.Ok)
				{
					LogInternal(LogLevel.Info, "Info", "Starting deflate compression.");
					writer.SetupCompression();
				}
			}
		}

		private ImapResponse AuthenticateClearText(string userName, string password)
		{
			string reference = "LOGIN";
			// The logged copy of the command masks the password with one asterisk per character.
			ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, SendCommand(reference, "LOGIN " + userName + " " + "".PadRight(password.Length, '*'), userName, password), bDoNotSetState: false);
			EmitNotifications(reference, imapResponse);
			return imapResponse;
		}

		private ImapResponse AuthenticateExternal(string userName)
		{
			string reference = "AUTHENTICATE";
			if (userName == null)
			{
				return WriteInternal(reference, "EXTERNAL", "");
			}
			return WriteInternal(reference, "EXTERNAL", userName);
		}

		private ImapResponse AuthenticateOAuth(string token)
		{
			string reference = "AUTHENTICATE";
			object obj = token;
			// In OutlookCom mode the token is passed as a StringBuilder instead of a string, which
			// changes how the argument is sent.
			if (serverKind == ImapServerKind.OutlookCom)
			{
				obj = new StringBuilder(token);
			}
			ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Generated, WriteCommand(reference, "XOAUTH2", obj), false);
			EmitNotifications(reference, imapResponse);
			// A non-OK result carries an error description; when it parses, its detail is attached
			// under the "OAuth" key of the exception data.
			if (imapResponse.Kind != ImapResponseKind.PostCommand)
			{
				string resultJson;
				string text = ParseOAuthError(imapResponse.Description, out resultJson);
				if (text == null)
				{
					throw new ImapException(resultJson, ImapExceptionStatus.OperationFailure);
				}
				ImapException ex = new ImapException(resultJson, ImapExceptionStatus.ProtocolError);
				ex.Data["OAuth"] = text;
				throw ex;
			}
			return imapResponse;
		}

		private ImapResponse AuthenticatePlain(string userName, string password)
		{
			string reference = "AUTHENTICATE";
			string arguments = WriteCommand(reference, "PLAIN");
			ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
			EmitNotifications(reference, imapResponse);
			// PLAIN sends authzid, authcid and password separated by NUL. A user name already
			// containing NUL is taken as preformatted.
			if (!userName.Contains("\0"))
			{
				bool flag = false;
				if (serverKind == ImapServerKind.Exchange)
				{
					// In Exchange mode a name whose first '/' or '@' lies before the last '/' is
					// split there: "user@host/box" becomes "box\0user@host".
					int num = userName.IndexOfAny(new char[2] { '/', '@' });
					int num2 = userName.LastIndexOf('/');
					if (num >= 0 && num < num2)
					{
						userName = userName.Substring(num2 + 1) + "\0" + userName.Substring(0, num2);
						flag = true;
					}
				}
				// Otherwise the authorization identity is left empty, giving "\0user\0password".
				if (!flag)
				{
					userName = "\0" + userName;
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(userName + "\0" + password);
			string text = Convert.ToBase64String(bytes, 0, bytes.Length);
			// The second argument is a masked copy of the same length, shown in place of the
			// credentials.
			SendLine(text, "".PadRight(text.Length, '*'));
			imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, arguments, false);
			EmitNotifications(reference, imapResponse);
			return imapResponse;
		}

		private ImapResponse AuthenticateDigestMD5(string userName, string password)
		{
			try
			{
				string reference = "AUTHENTICATE";
				string arguments = WriteCommand(reference, "DIGEST-MD5");
				ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
				EmitNotifications(reference, imapResponse);
				DigestMD5Authentication hQ = new DigestMD5Authentication(imapResponse.Description, "imap");
				// The server challenge is parsed first; the second challenge must verify the
				// server's rspauth before the empty final reply is sent.
				string request = hQ.GetResponse(userName, password);
				SendLine(request);
				imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
				EmitNotifications(reference, imapResponse);
				if (!hQ.VerifyServerResponse(imapResponse.Description))
				{
					throw new ImapException("Bad DIGEST-MD5 response was received from the server.", ImapExceptionStatus.OperationFailure);
				}
				SendLine("");
				imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, arguments, false);
				EmitNotifications(reference, imapResponse);
				return imapResponse;
			}
			catch (System.Security.Cryptography.CryptographicException ex)
			{
				throw new ImapException(ex.Message, ex, ImapExceptionStatus.OperationFailure);
			}
		}

		private ImapResponse AuthenticateCramMD5(string userName, string password)
		{
			// CRAM-MD5 relies on MD5, so it is refused when only FIPS algorithms are allowed.
			if (CryptoHelper.UseFipsAlgorithmsOnly)
			{
				throw new ImapException("CramMD5 not supported in FIPS-compliant mode.", ImapExceptionStatus.OperationFailure);
			}
			string reference = "AUTHENTICATE";
			string arguments = WriteCommand(reference, "CRAM-MD5");
			ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
			EmitNotifications(reference, imapResponse);
			byte[] array = Convert.FromBase64String(imapResponse.Description);
			string s = encoding.GetString(array, 0, array.Length);
			HMACMD5Managed zQ = new HMACMD5Managed(encoding.GetBytes(password));
			byte[] bytes = zQ.ComputeHash(encoding.GetBytes(s));
			// The digest goes out as lowercase hex with no separators, then "user hexdigest" is
			// base64 encoded.
			string text = BitConverter.ToString(bytes).Replace("-", "").ToLower(CultureInfo.InvariantCulture);
			byte[] bytes2 = encoding.GetBytes(userName + " " + text);
			string text2 = Convert.ToBase64String(bytes2, 0, bytes2.Length);
			SendLine(text2);
			imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, arguments, false);
			EmitNotifications(reference, imapResponse);
			return imapResponse;
		}

		private ImapResponse AuthenticateLogin(string userName, string password)
		{
			string reference = "AUTHENTICATE";
			string arguments = WriteCommand(reference, "LOGIN");
			ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
			EmitNotifications(reference, imapResponse);
			// LOGIN sends the user name and the password as two separate base64 replies, each
			// after its own server prompt.
			byte[] bytes = encoding.GetBytes(userName);
			userName = Convert.ToBase64String(bytes, 0, bytes.Length);
			SendLine(userName);
			imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, false);
			EmitNotifications(reference, imapResponse);
			byte[] bytes2 = encoding.GetBytes(password);
			password = Convert.ToBase64String(bytes2, 0, bytes2.Length);
			SendLine(password, "".PadRight(password.Length, '*'));
			imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, arguments, false);
			EmitNotifications(reference, imapResponse);
			return imapResponse;
		}

		private ImapResponse AuthenticateSspi(ImapAuthentication authentication, string userName, string password, GssApiProvider provider)
		{
			// SSPI is not available when PlatformHelper.IsNonWindows is set.
			if (PlatformHelper.IsNonWindows)
			{
				throw new ImapException("SSPI authentication is not supported on non-Windows systems.", ImapExceptionStatus.OperationFailure);
			}
			LogInternal(LogLevel.Info, "Info", "Attempting {0} authentication.", new object[1] { authentication.ToString().ToUpper(CultureInfo.InvariantCulture) });
			SspiAuthentication sspiAuthentication = null;
			try
			{
				string method;
				if (authentication == ImapAuthentication.Ntlm)
				{
					sspiAuthentication = new SspiAuthentication("NTLM", SspiDataRepresentation.Native, ServerName, SspiRequirements.None, userName, password, null);
					method = "NTLM";
				}
				else
				{
					if (provider == null)
					{
						provider = GssApiProvider.GetSspiProvider("Negotiate", null, userName, password, null);
					}
					string text = provider.GetParameter(0) as string;
					string text2 = provider.GetParameter(1) as string;
					userName = provider.GetParameter(2) as string;
					password = provider.GetParameter(3) as string;
					string text3 = provider.GetParameter(4) as string;
					// Without an explicit target name, one is built from the service prefix and
					// server name; NTLM needs none.
					if (text2 == null && text != "NTLM")
					{
						text2 = ((serverKind == ImapServerKind.Exchange) ? "smtp/" : "imap/") + ServerName;
					}
					sspiAuthentication = new SspiAuthentication(text, SspiDataRepresentation.Network, text2, SspiRequirements.Connection | SspiRequirements.Integrity, userName, password, text3);
					method = "GSSAPI";
				}
				string command = null;
				string arguments = null;
				byte[] clientMessage = null;
				ImapResponse imapResponse;
				while (true)
				{
					bool complete;
					// The first token is produced before AUTHENTICATE is sent, so a failure in the
					// security package happens before any command goes out.
					byte[] nextMessage = sspiAuthentication.GetNextMessage(clientMessage, out complete);
					// AUTHENTICATE is issued only once; method is cleared afterwards so later
					// rounds only exchange tokens.
					if (method != null)
					{
						command = "AUTHENTICATE";
						arguments = WriteCommand(command, method);
						imapResponse = ReceiveResponse(command, ImapResponseKind.Continuation, arguments, false);
						EmitNotifications(command, imapResponse);
						method = null;
					}
					if (nextMessage != null)
					{
						SendLine(Convert.ToBase64String(nextMessage, 0, nextMessage.Length));
					}
					else
					{
						SendLine("");
					}
					// When the context completes, the reply to the last token is read after the
					// loop.
					if (complete)
					{
						break;
					}
					imapResponse = ReceiveResponse(command, ImapResponseKind.Continuation, arguments, false);
					EmitNotifications(command, imapResponse);
					clientMessage = Convert.FromBase64String(imapResponse.Description);
				}
				ImapResponse imapResponse2 = ReceiveResponse(command, ImapResponseKind.Generated, arguments, false);
				EmitNotifications(command, imapResponse2);
				// A further server challenge after the context is complete is unwrapped and
				// answered with a wrapped four-byte reply before the final response.
				if (imapResponse2.Kind != ImapResponseKind.PostCommand)
				{
					int sourcePadding;
					byte[] array = sspiAuthentication.Unwrap(Convert.FromBase64String(imapResponse2.Description), out sourcePadding);
					bool continueNeeded2;
					byte[] nextMessage = sspiAuthentication.Wrap(new byte[4] { 1, 0, 0, 0 }, -2147483647, out continueNeeded2);
					SendLine(Convert.ToBase64String(nextMessage, 0, nextMessage.Length));
					imapResponse2 = ReceiveResponse(command, ImapResponseKind.PostCommand, arguments, false);
					EmitNotifications(command, imapResponse2);
				}
				return imapResponse2;
			}
			finally
			{
				// The SSPI context is always disposed, even when authentication throws.
				if (sspiAuthentication != null)
				{
					sspiAuthentication.Dispose();
				}
			}
		}

		/// <summary>Helper to create an <see cref="ImapException"/> instance with the specified informations.</summary>
		/// <param name="message">Description of the error.</param>
		/// <param name="innerException">Exception that caused the error.</param>
		/// <returns>New instance of <see cref="ImapException"/>.</returns>
		private ImapException CreateFileException(string message, Exception innerException)
		{
			return new ImapException(message, innerException, ImapExceptionStatus.OperationFailure);
		}

		/// <summary>Performs password-based authentication with the server.</summary>
		/// <param name="method">Authentication method to use. Use <see cref="Imap.Login(ImapAuthentication)">Imap.Login(ImapAuthentication.Auto)</see> to select a strongest method.</param>
		/// <exception cref="ImapException">Authentication fails or the specified <paramref name="method"/> is not supported.</exception>
		[EQ]
		public void Login(ImapAuthentication method)
		{
			LoginCore(method);
		}

		private void LoginCore(ImapAuthentication method)
		{
			switch (method)
			{
			case ImapAuthentication.OAuth20:
				throw new ImapException($"You have to specify token for '{method}' authentication method.", ImapExceptionStatus.OperationFailure);
			// Auto without credentials tries only methods needing none, in the order GSSAPI, NTLM,
			// External.
			case ImapAuthentication.Auto:
				if (Array.IndexOf(supportedAuthentication, ImapAuthentication.GssApi, 0, supportedAuthentication.Length) >= 0)
				{
					method = ImapAuthentication.GssApi;
					break;
				}
				if (Array.IndexOf(supportedAuthentication, ImapAuthentication.Ntlm, 0, supportedAuthentication.Length) >= 0)
				{
					method = ImapAuthentication.Ntlm;
					break;
				}
				if (Array.IndexOf(supportedAuthentication, ImapAuthentication.External, 0, supportedAuthentication.Length) >= 0)
				{
					method = ImapAuthentication.External;
					break;
				}
				throw new ImapException("None of the supported authentication methods is accepted by the server. Try using TLS/SSL connection.", ImapExceptionStatus.OperationFailure);
			case ImapAuthentication.Ntlm:
			case ImapAuthentication.External:
			case ImapAuthentication.GssApi:
				break;
			default:
				// All other methods need a user name and password and are rejected here.
				throw new ImapException($"You have to specify username and password for '{method}' authentication method.", ImapExceptionStatus.OperationFailure);
			}
			BeginCall();
			try
			{
				CheckConnection();
				if (loginDone)
				{
					throw new InvalidOperationException("Already authenticated.");
				}
				// The method must be in the server's advertised list; nothing is sent to the
				// server otherwise.
				if (Array.IndexOf(supportedAuthentication, method, 0, supportedAuthentication.Length) < 0)
				{
					throw new ImapException(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", method), ImapExceptionStatus.OperationFailure);
				}
				Authenticate(null, null, method, null);
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>Performs GSSAPI authentication with the server using the specified provider.</summary>
		/// <param name="provider">Provider to use in authentication.</param>
		/// <exception cref="ImapException">Authentication fails.</exception>
		[EQ]
		public void Login(GssApiProvider provider)
		{
			LoginCore(provider);
		}

		private void LoginCore(GssApiProvider provider)
		{
			BeginCall();
			try
			{
				CheckConnection();
				if (loginDone)
				{
					throw new InvalidOperationException("Already authenticated.");
				}
				if (Array.IndexOf(supportedAuthentication, ImapAuthentication.GssApi, 0, supportedAuthentication.Length) < 0)
				{
					throw new ImapException(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", ImapAuthentication.GssApi), ImapExceptionStatus.OperationFailure);
				}
				Authenticate(null, null, ImapAuthentication.GssApi, provider);
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>Performs password-based authentication with the server.</summary>
		/// <param name="userName">Username to use in authentication.</param>
		/// <param name="password">Password to use in authentication.</param>
		/// <param name="method">Authentication method to use. Use <see cref="Imap.Login(ImapAuthentication)">Imap.Login(ImapAuthentication.Auto)</see> to select a strongest method.</param>
		/// <exception cref="ImapException">Authentication fails or the specified <paramref name="method"/> is not supported.</exception>
		[EQ]
		public void Login(string userName, string password, ImapAuthentication method)
		{
			if (userName == null)
			{
				throw new ArgumentNullException("userName");
			}
			if (userName.Trim().Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "userName");
			}
			if (password == null)
			{
				throw new ArgumentNullException("password");
			}
			// Names or passwords made only of whitespace are rejected like empty ones.
			if (password.Trim().Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "password");
			}
			LoginCore(userName, password, method);
		}

		private void LoginCore(string userName, string password, ImapAuthentication method)
		{
			BeginCall();
			try
			{
				CheckConnection();
				if (loginDone)
				{
					throw new InvalidOperationException("Already authenticated.");
				}
				if (method == ImapAuthentication.Auto)
				{
					bool isSecured = IsSecured;
					bool useFipsAlgorithmsOnly = CryptoHelper.UseFipsAlgorithmsOnly;
					List<ImapAuthentication> list = new List<ImapAuthentication>();
					// On an unsecured connection the challenge-response methods are tried before
					// those that send the password; on a secured one they come last.
					if (!isSecured && !useFipsAlgorithmsOnly)
					{
						list.Add(ImapAuthentication.CramMD5);
						list.Add(ImapAuthentication.DigestMD5);
					}
					// Plain is left out in QQMail mode.
					if (serverKind != ImapServerKind.QQMail)
					{
						list.Add(ImapAuthentication.Plain);
					}
					list.Add(ImapAuthentication.Login);
					list.Add(ImapAuthentication.ClearText);
					if (isSecured && !useFipsAlgorithmsOnly)
					{
						list.Add(ImapAuthentication.CramMD5);
						list.Add(ImapAuthentication.DigestMD5);
					}
					// Integrated methods (SSPI) are added only where SSPI exists (Windows).
					if (!PlatformHelper.IsNonWindows)
					{
						list.Add(ImapAuthentication.GssApi);
						list.Add(ImapAuthentication.Ntlm);
					}
					// The first method in this order that the server advertises is used; a failure
					// there is thrown, not retried with the next one.
					foreach (ImapAuthentication item in list)
					{
						if (Array.IndexOf(supportedAuthentication, item, 0, supportedAuthentication.Length) >= 0)
						{
							Authenticate(userName, password, item, null);
							return;
						}
					}
					throw new ImapException("None of the supported authentication methods is accepted by the server. Try using TLS/SSL connection.", ImapExceptionStatus.OperationFailure);
				}
				if (Array.IndexOf(supportedAuthentication, method, 0, supportedAuthentication.Length) < 0)
				{
					throw new ImapException(string.Format(CultureInfo.InvariantCulture, "Authentication method '{0}' is not supported by the server. Consider using 'Auto' or use another method from the list returned by GetSupportedAuthenticationMethods.", method), ImapExceptionStatus.OperationFailure);
				}
				Authenticate(userName, password, method, null);
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>Performs token-based authentication with the server.</summary>
		/// <param name="token">This argument that reflects value of <paramref name="userName"/> in the other version of <see cref="Imap.Login(String, String, ImapAuthentication)"/>.</param>
		/// <exception cref="ImapException">Authentication fails.</exception>
		[EQ]
		public void Login(string token, ImapAuthentication method)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}
			if (token.Trim().Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "token");
			}
			if (method != ImapAuthentication.OAuth20)
			{
				throw new ImapException($"Authentication method {method} is not token-based.", ImapExceptionStatus.OperationFailure);
			}
			// The token travels in the password slot with a null user name.
			LoginCore(null, token, method);
		}

		/// <summary>Checks the selected <see cref="ImapFolder"/> for changes.</summary>
		/// <param name="duration">Time (in milliseconds) interval to check folder for changes.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">The specified <paramref name="duration"/> is not positive integer.</exception>
		/// <exception cref="ImapException">An server error occured.</exception>
		/// <returns> True if changes were detected.</returns>
		[EQ]
		public bool CheckForUpdates(int duration)
		{
			if (duration < 1)
			{
				throw ArgumentExceptionHelper.CreateOutOfRange("duration", duration, "Argument is out of range of valid values.");
			}
			return CheckForUpdatesCore(duration);
		}

		private bool CheckForUpdatesCore(int duration)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				// Durations under 10 ms get a single NOOP instead of a wait.
				if (duration < 10)
				{
					WriteInternal("NOOP");
					return notifications.Count > 0;
				}
				bool result = false;
				// The deadline is a TickCount value; checks below compare the current tick against
				// it.
				int num = Environment.TickCount + duration;
				// Without IDLE support the folder is polled with NOOP, sleeping at most 5000 ms
				// between polls.
				if (((long)extensions & (long)enabledExtensions & 4L) == 0L)
				{
					int num2;
					do
					{
						WriteInternal("NOOP");
						result |= notifications.Count > 0;
						EmitNotifications();
						// aborting is read under callLock so an abort from another thread is seen; the loop
						// then stops early.
						lock (callLock)
						{
							if (aborting)
							{
								break;
							}
						}
						int num3 = Math.Max(0, Math.Min(5000, num - Environment.TickCount));
						Thread.Sleep(num3);
						num2 = Environment.TickCount;
					}
					while (num2 < num);
					// A final NOOP catches changes that arrived during the last sleep, unless the
					// wait was aborted.
					if (!aborting)
					{
						WriteInternal("NOOP");
						result |= notifications.Count > 0;
						EmitNotifications();
					}
					return result;
				}
				// Pending updates are collected before IDLE starts so they are not lost or counted
				// twice.
				WriteInternal("NOOP");
				if (notifications.Count > 0)
				{
					EmitNotifications();
				}
				string reference = "IDLE";
				string arguments = WriteCommand(reference);
				ImapResponse imapResponse = ReceiveResponse(reference, ImapResponseKind.Continuation, arguments, true);
				EmitNotifications(reference, imapResponse);
				result |= notifications.Count > 0;
				EmitNotifications();
				while (Environment.TickCount < num)
				{
					lock (callLock)
					{
						if (aborting)
						{
							// BO marks that IDLE is being ended by an abort; it is cleared in
							// finally.
							idleDone = true;
							break;
						}
					}
					imapResponse = ReceiveResponse(reference, ImapResponseKind.Unsolicited, arguments, true);
					if (imapResponse != null)
					{
						EmitNotifications(reference, imapResponse);
						result |= notifications.Count > 0;
						EmitNotifications();
					}
					// The short sleep keeps the non-blocking read loop from spinning at full CPU.
					Thread.Sleep(1);
					MakeTimeStamp();
				}
				// IDLE must be ended with DONE and its tagged reply read before any other command
				// can be sent.
				SendLine("DONE");
				imapResponse = ReceiveResponse(reference, ImapResponseKind.PostCommand, arguments, false);
				EmitNotifications(reference, imapResponse);
				result |= notifications.Count > 0;
				EmitNotifications();
				return result;
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				idleDone = false;
				EndCall();
			}
		}

		[EQ]
		public bool FolderExists(string folder)
		{
			if (folder != null && folder.IndexOfAny(ListMailbox_WildCards) >= 0)
			{
				throw new ArgumentException("The specified folder name contains special wildcard characters.", "folder");
			}
			return FolderExistsCore(folder);
		}

		private bool FolderExistsCore(string folder)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				// A null, empty or root-separator name refers to the root and is reported as
				// existing without a server request.
				if (folder == null || folder == "" || folder == "\\" || folder == "/")
				{
					return true;
				}
				if (GetFolder(folder, false) == null)
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				CheckException(ex);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>Gets the list of folders in a specified <paramref name="folder"/>.</summary>
		/// <param name="folder">Parent folder.</param>
		/// <param name="mode">Specifies filters for the list of folders on server.</param>
		/// <param name="recursive">Specifies kind of operation (<b>True</b> is a recursive operation).</param>
		/// <returns>Returns a <SEE crefName="ImapFolderCollection"/> that conatins the subfolders of <paramref name="folder"/>.</returns>
		[EQ]
		public ImapFolderCollection GetFolderList(string folder, ImapFolderListMode mode, bool recursive)
		{
			return _GetFolderList(folder, mode, recursive);
		}
	}
}
