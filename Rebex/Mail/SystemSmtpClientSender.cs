/*
 * Turns a Rebex MimeMessage into a System.Net.Mail.MailMessage and sends it with
 * System.Net.Mail.SmtpClient, using the server, authentication, TLS and pickup-directory settings
 * held in SmtpConfiguration. Conversion runs once in the constructor, so bad addresses or a
 * missing or repeated From surface there, logged and rethrown, before Send is ever called. Send
 * builds a fresh SmtpClient for the stored message, refuses settings the framework client cannot
 * honour, and maps framework failures to Rebex SmtpException values. All diagnostics go through
 * Log, which writes only when the configuration's log writer accepts the level.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Rebex.Net;
using Rebex.Security.Certificates;

namespace Rebex.Mail
{
	internal class SystemSmtpClientSender
	{
		/// <summary>
		/// Read for the From fallback, the connection and credential settings, and the log writer;
		/// kept for the object's lifetime.
		/// </summary>
		private SmtpConfiguration configuration;

		/// <summary>
		/// Built once by the constructor and reused by every Send call.
		/// </summary>
		private System.Net.Mail.MailMessage message;

		private ILogWriter Logger
		{
			get
			{
				return this.configuration.LogWriter;
			}
		}

		internal SystemSmtpClientSender(SmtpConfiguration configuration, MimeMessage message)
		{
			this.configuration = configuration;
			// The configuration must be assigned first, because conversion already reads From and
			// the logger from it.
			this.message = this.ConvertMessage(message);
		}

		/// <summary>
		/// Any conversion failure is logged at Error level and rethrown with a bare throw, so
		/// callers see the original exception type and stack.
		/// </summary>
		private System.Net.Mail.MailMessage ConvertMessage(MimeMessage message)
		{
			System.Net.Mail.MailMessage result;
			try
			{
				result = this.ConvertMessageCore(message);
			}
			catch (Exception ex)
			{
				this.LogError(ex);
				throw;
			}
			return result;
		}

		private System.Net.Mail.MailMessage ConvertMessageCore(MimeMessage message)
		{
			this.Log(LogLevel.Info, "Info", "Converting to System.Net.Mail.MailMessage.", new object[0]);
			// The message is serialized and reloaded with DoNotParseMimeTree, so PrepareMessage
			// works on a separate copy and the body stays one raw entity that can become the
			// single AlternateView built below.
			Stream stream = message.ToStream();
			MimeMessage mimeMessage = new MimeMessage();
			mimeMessage.Options = MimeOptions.DoNotParseMimeTree;
			mimeMessage.Load(stream);
			Smtp.PrepareMessage(mimeMessage);
			System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
			this.Log(LogLevel.Verbose, "Info", "Converting message headers.", new object[0]);
			// From rules: with no From address configuration.From is required as the fallback,
			// more than one address is rejected, and exactly one is converted. For example, a From
			// holding two addresses throws here before any recipient is converted.
			if (mimeMessage.From.Count == 0)
			{
				if (string.IsNullOrEmpty(this.configuration.From))
				{
					throw new SmtpException("From must be specified when sending via SmtpDeliveryEngine.SystemSmtpClient.");
				}
			}
			if (mimeMessage.From.Count > 1)
			{
				throw new SmtpException("From can be only one address when sending via SmtpDeliveryEngine.SystemSmtpClient.");
			}
			if (mimeMessage.From.Count == 1)
			{
				mailMessage.From = this.ConvertAddressAt(mimeMessage.From, 0);
			}
			else
			{
				mailMessage.From = new System.Net.Mail.MailAddress(this.configuration.From);
			}
			// Entries equal to "undisclosed recipients:;" are left out of To, CC, Bcc and
			// Reply-To; every other entry goes through ConvertAddress and can throw.
			for (int i = 0; i < mimeMessage.To.Count; i++)
			{
				if (!this.IsUndisclosedRecipients(mimeMessage.To[i]))
				{
					mailMessage.To.Add(this.ConvertAddressAt(mimeMessage.To, i));
				}
			}
			for (int i = 0; i < mimeMessage.CC.Count; i++)
			{
				if (!this.IsUndisclosedRecipients(mimeMessage.CC[i]))
				{
					mailMessage.CC.Add(this.ConvertAddressAt(mimeMessage.CC, i));
				}
			}
			for (int j = 0; j < mimeMessage.Bcc.Count; j++)
			{
				if (!this.IsUndisclosedRecipients(mimeMessage.Bcc[j]))
				{
					mailMessage.Bcc.Add(this.ConvertAddressAt(mimeMessage.Bcc, j));
				}
			}
			for (int k = 0; k < mimeMessage.ReplyTo.Count; k++)
			{
				if (!this.IsUndisclosedRecipients(mimeMessage.ReplyTo[k]))
				{
					mailMessage.ReplyToList.Add(this.ConvertAddressAt(mimeMessage.ReplyTo, k));
				}
			}
			if (mimeMessage.Sender != null)
			{
				mailMessage.Sender = this.ConvertAddress(mimeMessage.Sender);
			}
			if (mimeMessage.Subject != null)
			{
				mailMessage.Subject = mimeMessage.Subject;
			}
			// Only the three listed priorities are mapped; any other value leaves MailPriority at
			// its default.
			switch (mimeMessage.Priority)
			{
			case MimePriority.High:
				mailMessage.Priority = System.Net.Mail.MailPriority.High;
				break;
			case MimePriority.Normal:
				mailMessage.Priority = System.Net.Mail.MailPriority.Normal;
				break;
			case MimePriority.Low:
				mailMessage.Priority = System.Net.Mail.MailPriority.Low;
				break;
			}
			// Remaining headers are copied as raw text, except the listed names, which are either
			// set from the properties above, carried by the AlternateView (content-type,
			// content-transfer-encoding) or not copied at all (date, mime-version). A header is
			// copied only if its name passes MailHeaderNames.IsValidName and both name and raw
			// value are non-empty; otherwise it is dropped without error.
			foreach (MimeHeader mimeHeader in mimeMessage.Headers)
			{
				if (!mimeHeader.Name.Equals("from", StringComparison.OrdinalIgnoreCase))
				{
					if (!mimeHeader.Name.Equals("to", StringComparison.OrdinalIgnoreCase))
					{
						if (!mimeHeader.Name.Equals("cc", StringComparison.OrdinalIgnoreCase))
						{
							if (!mimeHeader.Name.Equals("bcc", StringComparison.OrdinalIgnoreCase))
							{
								if (!mimeHeader.Name.Equals("content-type", StringComparison.OrdinalIgnoreCase))
								{
									if (!mimeHeader.Name.Equals("content-transfer-encoding", StringComparison.OrdinalIgnoreCase))
									{
										if (!mimeHeader.Name.Equals("date", StringComparison.OrdinalIgnoreCase))
										{
											if (!mimeHeader.Name.Equals("mime-version", StringComparison.OrdinalIgnoreCase))
											{
												if (!mimeHeader.Name.Equals("importance", StringComparison.OrdinalIgnoreCase))
												{
													if (!mimeHeader.Name.Equals("reply-to", StringComparison.OrdinalIgnoreCase))
													{
														if (!mimeHeader.Name.Equals("sender", StringComparison.OrdinalIgnoreCase))
														{
															if (!mimeHeader.Name.Equals("subject", StringComparison.OrdinalIgnoreCase))
															{
																if (!mimeHeader.Name.Equals("x-priority", StringComparison.OrdinalIgnoreCase))
																{
																	if (!mimeHeader.Name.Equals("priority", StringComparison.OrdinalIgnoreCase))
																	{
																		if (MailHeaderNames.IsValidName(mimeHeader.Name, false) && !string.IsNullOrEmpty(mimeHeader.Name) && !string.IsNullOrEmpty(mimeHeader.Raw))
																		{
																			mailMessage.Headers.Add(mimeHeader.Name, mimeHeader.Raw);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			this.Log(LogLevel.Verbose, "Info", "Converting the message.", new object[0]);
			System.Net.Mail.AlternateView alternateView;
			// The whole body becomes one AlternateView. A plain body keeps its Content-type header
			// value, or text/plain when there is none; enveloped and signed messages are
			// re-encoded from their content info and take their Content-type from the header; any
			// other kind throws InvalidOperationException.
			if (mimeMessage.Kind == MimeEntityKind.Body)
			{
				Stream contentStream = mimeMessage.GetContentStream();
				if (mimeMessage.Headers["Content-type"] != null)
				{
					alternateView = new System.Net.Mail.AlternateView(contentStream, mimeMessage.Headers["Content-type"].Raw);
				}
				else
				{
					alternateView = new System.Net.Mail.AlternateView(contentStream, "text/plain");
				}
			}
			else if (mimeMessage.Kind == MimeEntityKind.Enveloped)
			{
				alternateView = new System.Net.Mail.AlternateView(new MemoryStream(mimeMessage.EnvelopedContentInfo.Encode()), mimeMessage.Headers["Content-type"].Raw);
			}
			else
			{
				if (mimeMessage.Kind != MimeEntityKind.Signed)
				{
					throw new InvalidOperationException("Unexpected message kind.");
				}
				alternateView = new System.Net.Mail.AlternateView(new MemoryStream(mimeMessage.SignedContentInfo.Encode()), mimeMessage.Headers["Content-type"].Raw);
			}
			// The Rebex transfer-encoding value is cast to the framework enum by its underlying
			// number.
			alternateView.TransferEncoding = (System.Net.Mime.TransferEncoding)mimeMessage.TransferEncoding;
			mailMessage.AlternateViews.Add(alternateView);
			return mailMessage;
		}

		/// <summary>
		/// Case-insensitive match on the address text only; the display name is not looked at.
		/// </summary>
		private bool IsUndisclosedRecipients(MailAddress address)
		{
			return address.Address.Equals("undisclosed recipients:;", StringComparison.OrdinalIgnoreCase);
		}

		private System.Net.Mail.MailAddress ConvertAddress(MailAddress address)
		{
			string text = "Error converting Rebex MailAddress to System MailAddress.";
			System.Net.Mail.MailAddress result;
			try
			{
				if (string.IsNullOrEmpty(address.Address) && !string.IsNullOrEmpty(address.DisplayName) && address.DisplayName.Contains("@") && address.DisplayName.Contains("."))
				{
					result = new System.Net.Mail.MailAddress(address.DisplayName);
				}
				else if (!string.IsNullOrEmpty(address.Address) && string.IsNullOrEmpty(address.DisplayName))
				{
					result = new System.Net.Mail.MailAddress(address.Address);
				}
				else
				{
					result = new System.Net.Mail.MailAddress(address.Address, address.DisplayName);
				}
			}
			catch (ArgumentNullException ex)
			{
				text += " Address or name is null.";
				throw new SmtpException(text, ex);
			}
			catch (FormatException ex)
			{
				// The suffix is chosen by matching the framework's English message text; when the
				// text differs, the base message is used alone.
				if (ex.Message == "The specified string is not in the form required for an e-mail address.")
				{
					text += " Invalid address format.";
				}
				else if (ex.Message.StartsWith("An invalid character was found in the mail header"))
				{
					text += " Address contains invalid character.";
				}
				throw new SmtpException(text, ex);
			}
			catch (ArgumentException ex)
			{
				if (ex.Message.StartsWith("The parameter 'address' cannot be an empty string."))
				{
					text += " Address is empty.";
				}
				throw new SmtpException(text, ex);
			}
			return result;
		}

		private System.Net.Mail.MailAddress ConvertAddressAt(MailAddressCollection addresses, int index)
		{
			return this.ConvertAddress(addresses[index]);
		}

		/// <summary>
		/// Entry point after construction. A rejected recipient becomes an OperationFailure
		/// SmtpException listing that recipient; other framework SMTP errors go through
		/// ConvertException and are logged; anything else is logged and rethrown unchanged.
		/// </summary>
		internal void Send()
		{
			try
			{
				this.Log(LogLevel.Info, "Info", "Sending via SmtpDeliveryEngine.SystemSmtpClient.", new object[0]);
				this.Send(this.message);
			}
			catch (System.Net.Mail.SmtpFailedRecipientException ex)
			{
				// The framework exception names a single failed recipient, so the array has
				// exactly one entry.
				SmtpRejectedRecipient[] array = new SmtpRejectedRecipient[1];
				array[0] = new SmtpRejectedRecipient(ex.FailedRecipient, ex);
				SmtpRejectedRecipient[] rejected = array;
				throw new SmtpException("One or more recipients rejected. Call SmtpException.GetRejectedRecipients() to get a collection of rejected email addresses.", SmtpExceptionStatus.OperationFailure, rejected);
			}
			catch (System.Net.Mail.SmtpException ex2)
			{
				SmtpException ex3 = this.ConvertException(ex2);
				this.LogError(ex3);
				throw ex3;
			}
			catch (Exception ex4)
			{
				this.LogError(ex4);
				throw;
			}
		}

		/// <summary>
		/// A new SmtpClient is made per call and disposed in the finally block, also when a setting
		/// check below throws.
		/// </summary>
		private void Send(System.Net.Mail.MailMessage message)
		{
			System.Net.Mail.SmtpClient smtpClient = null;
			try
			{
				smtpClient = new System.Net.Mail.SmtpClient();
				if (this.configuration.DeliveryMethod == SmtpDeliveryMethod.Network)
				{
					smtpClient.Host = this.configuration.ServerName;
					smtpClient.Port = this.configuration.ServerPort;
					// These checks throw ArgumentException before any connection is attempted; the
					// public Send logs it and rethrows it as is.
					if (this.configuration.AuthenticationMethod == SmtpAuthentication.GssApi)
					{
						throw new ArgumentException("System.Net.SmtpClient does not support GssApi authentication.");
					}
					if (this.configuration.AuthenticationMethod == SmtpAuthentication.CramMD5)
					{
						throw new ArgumentException("System.Net.SmtpClient does not support CramMD5 authentication.");
					}
					if (this.configuration.AuthenticationMethod == SmtpAuthentication.DigestMD5)
					{
						throw new ArgumentException("System.Net.SmtpClient does not support DigestMD5 authentication.");
					}
					// Each Rebex certificate goes through an explicit cast to X509Certificate2
					// before being added.
					if (this.configuration.ClientCertificate != null)
					{
						foreach (Certificate item in this.configuration.ClientCertificate)
						{
							X509Certificate value = (X509Certificate2)item;
							int num = smtpClient.ClientCertificates.Add(value);
						}
					}
					// Implicit TLS is refused; every other mode except None only turns on
					// EnableSsl.
					if (this.configuration.SslMode == SslMode.Implicit)
					{
						throw new ArgumentException("System.Net.SmtpClient does not support implicit SmtpSecurity.");
					}
					if (this.configuration.SslMode != SslMode.None)
					{
						smtpClient.EnableSsl = true;
					}
					// Default credentials take precedence; explicit credentials are set only for a
					// non-empty user name with a non-null password, so an empty password string is
					// still sent but a null one leaves the client without credentials.
					if (this.configuration.UseDefaultCredentials)
					{
						smtpClient.UseDefaultCredentials = true;
					}
					else if (this.configuration.UserName != null && this.configuration.UserName.Length != 0 && this.configuration.Password != null)
					{
						smtpClient.Credentials = new System.Net.NetworkCredential(this.configuration.UserName, this.configuration.Password);
					}
				}
				else
				{
					// Every delivery method other than Network writes the message into the
					// configured pickup directory instead of connecting.
					smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.SpecifiedPickupDirectory;
					smtpClient.PickupDirectoryLocation = this.configuration.PickupDirectoryPath;
					smtpClient.EnableSsl = false;
				}
				smtpClient.Send(message);
			}
			finally
			{
				smtpClient.Dispose();
				smtpClient = null;
			}
		}

		/// <summary>
		/// Writes the full exception text, stack trace included, at Error level.
		/// </summary>
		private void LogError(Exception error)
		{
			this.Log(LogLevel.Error, "Info", error.ToString(), new object[0]);
		}

		/// <summary>
		/// Only the framework's generic "Failure sending mail." error with a WebException inside is
		/// classified. For example, a WebException with status NameResolutionFailure yields status
		/// NameResolutionFailure and "Unable to resolve domain."; every other case keeps
		/// UnclassifiableError and the generic text. The original exception is always kept as
		/// inner.
		/// </summary>
		private SmtpException ConvertException(System.Net.Mail.SmtpException error)
		{
			string message = "Failure sending via SystemSmtpClient.";
			SmtpExceptionStatus exceptionStatus = SmtpExceptionStatus.UnclassifiableError;
			if (error.Message == "Failure sending mail.")
			{
				System.Net.WebException ex = error.InnerException as System.Net.WebException;
				if (error.InnerException != null && ex != null)
				{
					switch (ex.Status)
					{
					case System.Net.WebExceptionStatus.ConnectFailure:
						exceptionStatus = SmtpExceptionStatus.ConnectFailure;
						message = "Not connected to the server.";
						break;
					case System.Net.WebExceptionStatus.ConnectionClosed:
						exceptionStatus = SmtpExceptionStatus.ConnectionClosed;
						message = "The server has closed the connection.";
						break;
					case System.Net.WebExceptionStatus.NameResolutionFailure:
						exceptionStatus = SmtpExceptionStatus.NameResolutionFailure;
						message = "Unable to resolve domain.";
						break;
					default:
						exceptionStatus = SmtpExceptionStatus.UnclassifiableError;
						break;
					}
				}
			}
			return new SmtpException(message, error, exceptionStatus);
		}

		/// <summary>
		/// Writes only when a logger is set and its Level is at or below the requested level. The
		/// format string is used as is when args is null or empty, so braces in plain texts such as
		/// exception output never reach string.Format.
		/// </summary>
		private void Log(LogLevel level, string area, string format, params object[] args)
		{
			if (this.Logger != null && this.Logger.Level <= level)
			{
				string message;
				if (args != null && args.Length != 0)
				{
					message = string.Format(format, args);
				}
				else
				{
					message = format;
				}
				this.Logger.Write(level, base.GetType(), 0, area, message);
			}
		}
	}
}
