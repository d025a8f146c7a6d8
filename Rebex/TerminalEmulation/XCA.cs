/*
 * Sends a batch of files to a receiver as a YModem sender, driven by the state machine in JW,
 * which switches on the inherited state N. For each file it waits for a start signal and asks
 * filesToSendingProvider for the file through FileSendingEventArgs. It then sends a header with
 * C.BC, or an empty one with C.FC, waits for its confirmation and for a second start signal. After
 * that it alternates data packets and confirmations until the last block, sends C.XC, and returns
 * to the start-signal state after the final confirmation. All reads go through ReadConfirmation or
 * ReadStartSignal into ReadBytes and WaitForData, which share _receiveBuffer and _receiveBytes, so
 * a byte left after an ACK survives to the next read. RW keeps calling JW with one-second budgets
 * until Q is set or the state reaches MXO.A.
 */
using System;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	///     Implements YModem protocol sender.
	/// </summary>
	internal class XCA : DMO
	{
		#region Protected fields

		/// <summary>
		/// Receives each FileSendingEventArgs through NotifyProvider; the Action it leaves in the
		/// args decides whether a file is sent, skipped or the batch stops.
		/// </summary>
		protected readonly HXO filesToSendingProvider;

		#endregion

		#region Private const fields

		/// <summary>
		///     The maximum number of retransmission of packets.
		/// </summary>
		private const int c_retransmissionLimit = 10;

		/// <summary>
		///     The maximum number of attempts to finish the transfer.
		/// </summary>
		private const int c_transmissionLimit = 15;

		/// <summary>
		///     The limit of time to wait for target receiver to respond or to make a progress.
		/// </summary>
		private const int c_transferFinalizationTimeLimit = 5500;

		/// <summary>
		///     The limit of time of a inactivity in milliseconds since the last send.
		/// </summary>
		private const int c_transferCloseTimeLimit = 9000;

		#endregion

		#region Private fields

		private readonly bool _extendedPacketLength;
		/// <summary>
		/// Shared by all read helpers and holds at most 1024 bytes; when it fills, ReadBytes slides
		/// the last two bytes to the front and refills it.
		/// </summary>
		private readonly byte[] _receiveBuffer;

		/// <summary>
		/// Count of valid bytes in _receiveBuffer; a nonzero value when ReadBytes starts means a
		/// byte was kept by ReadConfirmation, so new data is appended rather than awaited.
		/// </summary>
		private int _receiveBytes;
		/// <summary>
		/// Counts unanswered resends of the empty header; reaching 15 throws a Timeout exception.
		/// </summary>
		private int _finishAttemptCount;

		/// <summary>
		/// Consecutive resends in states T and J, reset to 0 by any accepted read there; reaching
		/// 10 throws.
		/// </summary>
		private int _retransmissionCount;
		/// <summary>
		/// Set by ReadStartSignal: true after 'G', false after 'C'.
		/// </summary>
		private bool _streamingMode;
		/// <summary>
		/// Consecutive 24 bytes seen; it persists between reads, so a pair split across two reads
		/// is still counted.
		/// </summary>
		private int _canceRequestCount;

		/// <summary>
		/// Restarts at 1 after each header and is post-incremented per data packet, so after 255 it
		/// wraps to 0.
		/// </summary>
		private byte _packetNumber;
		private bool _lastBlock;
		/// <summary>
		/// True once C.XC has been sent, so the next confirmation in state J completes the file
		/// instead of sending C.XC again.
		/// </summary>
		private bool _finalPacketConfirmation;
		private string _sendingFileName;
		private long? _sendingLength;
		private DateTime? _lastWriteTime;
		/// <summary>
		/// Bytes of the current file, reset in state D; _filesByteSent below keeps growing across
		/// files.
		/// </summary>
		private long _totalBytesSent;
		private long _filesByteSent;
		private int _filesSent;

		#endregion

		#region Constructors and destructors

		public XCA(
			IShellChannelWriter transferState,
			IShellChannelReader packetBuilder,
			HXO filesToSendingProvider,
			Action<LogLevel, string> log,
			bool extendedPacketLength,
			bool timeMeasuringSupport) : base(transferState, packetBuilder, log, timeMeasuringSupport)
		{
			this.filesToSendingProvider = filesToSendingProvider;
			this._extendedPacketLength = extendedPacketLength;
			this._receiveBuffer = new byte[1024];
		}

		#endregion

		#region Protected methods

		protected override void KW(Exception exception)
		{
			this.NotifyProvider(this.CreateEventArgs(ECA.J, VCA.C));
		}

		protected override void QW()
		{
			this.NotifyProvider(this.CreateEventArgs(ECA.A, VCA.C));
		}

		/// <summary>
		/// Every provider notification in this class is wrapped in a delegate and passed to NW.
		/// </summary>
		private void NotifyProvider(FileSendingEventArgs args)
		{
			this.NW(
				() =>
				{
					this.filesToSendingProvider.DC(args);
				});
		}

		/// <summary>
		/// Each pass sets U and L, which WaitForData uses to recompute the remaining budget. Any
		/// nonzero JW result, including -1, resets the timer; after more than 5500 ms of zero
		/// results, O.J() is called and the loop stops.
		/// </summary>
		protected override void RW()
		{
			int timeStart = Environment.TickCount;

			while (!this.Q && this.N != DMO.MXO.A)
			{
				this.U = Environment.TickCount;
				this.L = 1000; //1s
				int returned = this.JW(this.L);

				if (returned == 0)
				{
					if (Environment.TickCount - timeStart > c_transferFinalizationTimeLimit)
					{
						this.O.J();
						break;
					}
				}
				else
				{
					timeStart = Environment.TickCount;
				}
			}
		}

		/// <summary>
		/// Returns 1 after a step of progress, 0 when the budget is used up and -1 on a read
		/// failure; continue re-enters the switch within the same call.
		/// </summary>
		protected override int JW(int millisecondsTimeout)
		{
			int bytesRead;
			bool isContinued;

			while (true)
			{
				switch (this.N)
				{
					case DMO.MXO.A:
					{
						return 1;
					}

					///////////////////////////////////
					case DMO.MXO.D:
					{
						bytesRead = this.ReadStartSignal(ref millisecondsTimeout, out isContinued);

						if (bytesRead < 0)
						{
							return -1;
						}

						if (this.Q)
						{
							return 1;
						}

						// isContinued true means bytes came but held no start signal; once a file
						// has been sent, the last packet is resent via C.MC(O).
						if (bytesRead == 0)
						{
							if (millisecondsTimeout <= 0)
							{
								return 0;
							}

							if (!isContinued)
							{
								continue;
							}

							if (this._filesSent <= 0)
							{
								continue;
							}

							this.C.MC(this.O);
							continue;
						}

						// Cleared before asking the provider, so the ECA.D args carry no name or
						// counts from the previous file.
						this._sendingFileName = null;
						this._sendingLength = null;
						this._lastWriteTime = null;
						this._totalBytesSent = 0;

						//open file
						FileSendingEventArgs onFileSendingEventArgs;
						bool skipFile;
						// Once R is set, the provider is not asked for another file and an empty
						// header goes out via C.FC.
						if (this.R)
						{
							skipFile = true;
							onFileSendingEventArgs = null;
						}
						else
						{
							onFileSendingEventArgs = this.CreateEventArgs(ECA.D, VCA.D);

							try
							{
								this.NotifyProvider(onFileSendingEventArgs);

								if (this.R)
								{
									return 1;
								}
							}
							catch
							{
								// Even when the provider throws, its stream and owner are stored
								// in V and Z before rethrowing.
								this.V = onFileSendingEventArgs.InputStream;
								this.Z = onFileSendingEventArgs.StreamOwner;
								throw;
							}

							// VCA.D also sets R; VCA.C sends the file; any other value throws.
							switch (onFileSendingEventArgs.Action)
							{
								case VCA.D:
									this.R = true;
									skipFile = true;
									break;

								case VCA.C:
									skipFile = false;
									break;

								case VCA.O: // Skip file
									skipFile = true;
									break;

								default:
									throw new InvalidOperationException("Invalid action.");
							}
						}

						// When the file is skipped, V stays null, which marks this header as final
						// in state C. Example: the provider answers VCA.O, C.FC is sent, and after
						// confirmation N becomes MXO.A and ECA.T is reported.
						if (!skipFile && !this.R)
						{
							this.V = onFileSendingEventArgs.InputStream;
							this.Z = onFileSendingEventArgs.StreamOwner;

							this._sendingFileName = onFileSendingEventArgs.FileName;
							this._sendingLength = onFileSendingEventArgs.Length;
							this._lastWriteTime = onFileSendingEventArgs.LastWriteTime;

							this.C.BC(this._sendingFileName, this._sendingLength, this._lastWriteTime);
						}
						else
						{
							this.V = null;
							this._sendingFileName = null;
							this._sendingLength = null;
							this._lastWriteTime = null;

							this.C.FC();
						}

						this._packetNumber = 1;

						this.C.MC(this.O);

						this.N = DMO.MXO.C;

						continue;
					}

					///////////////////////////////////
					case DMO.MXO.C:
					{
						// With V null, onlySignals is true: a reply whose first byte is 6, 1, 7 or
						// 255 counts, and the rest is handed back via A.JC.
						bytesRead = this.ReadConfirmation(ref millisecondsTimeout, out isContinued, true, this.V == null);

						if (bytesRead < 0)
						{
							// A read failure on the empty header still ends the transfer and
							// reports ECA.T unless R is set.
							if (this.V == null)
							{
								this.N = DMO.MXO.A;
								if (!this.R)
								{
									this.NotifyProvider(this.CreateEventArgs(ECA.T, VCA.O));
								}
							}
							return -1;
						}

						if (this.Q)
						{
							return 1;
						}

						if (bytesRead == 0)
						{
							if (millisecondsTimeout <= 0)
							{
								return 0;
							}

							if (!isContinued)
							{
								continue;
							}

							// Only the empty header counts toward _finishAttemptCount; file-header
							// resends are not limited here.
							if (this.V == null)
							{
								if (++this._finishAttemptCount >= c_transmissionLimit)
								{
									throw new TerminalException(
										TerminalExceptionStatus.Timeout,
										string.Format(
											PlatformHelper.MessageCulture,
											"Receiver didn’t finish the Ymodem transfer after {0} attempts.",
											c_transmissionLimit));
								}
							}

							this.C.MC(this.O);

							continue;
						}

						if (this.V == null)
						{
							this.N = DMO.MXO.A;

							if (!this.R)
							{
								this.NotifyProvider(this.CreateEventArgs(ECA.T, VCA.O));
							}
						}
						else
						{
							// A confirmed file header leads to state T, which waits for a second
							// start signal before any data.
							this.N = DMO.MXO.T;
						}

						return 1;
					}

					///////////////////////////////////
					case DMO.MXO.T:
					{
						bytesRead = this.ReadStartSignal(ref millisecondsTimeout, out isContinued);

						if (bytesRead < 0)
						{
							return -1;
						}

						if (this.Q)
						{
							return 1;
						}

						if (bytesRead == 0)
						{
							if (millisecondsTimeout <= 0)
							{
								return 0;
							}

							if (!isContinued)
							{
								continue;
							}

							// Each batch of bytes with no start signal counts as a resend; the
							// packet is sent again and state C awaits its confirmation.
							if (++this._retransmissionCount >= c_retransmissionLimit)
							{
								throw new TerminalException(
									TerminalExceptionStatus.Timeout,
									string.Format(
										PlatformHelper.MessageCulture,
										"Receiver didn’t ACKed the Ymodem packet for {0} consecutive attempts.",
										c_retransmissionLimit));
							}

							this.C.MC(this.O); //retransmit

							this.N = DMO.MXO.C;

							continue;
						}

						this._retransmissionCount = 0;
						this.N = DMO.MXO.O;

						return 1;
					}

					///////////////////////////////////////
					case DMO.MXO.O: //SENDING_PACKET
					{
						// EC returns the byte count of the packet built from V and reports through
						// _lastBlock whether it was the last chunk.
						int sentBytes = this.C.EC(this.V, this._packetNumber++, this._extendedPacketLength,
							out this._lastBlock);

						this._totalBytesSent += sentBytes;
						this._filesByteSent += sentBytes;

						if (this.R && !this._lastBlock)
						{
							//if the transfer was canceled, the receiver already stopped to listen and wont ack the last packet and cancel the transfer.
							this.EW();

							// Forcing _lastBlock makes state J treat the next confirmation as the
							// end of the file, with no ECA.C event raised.
							this._lastBlock = true;

							this.C.XC();
							this.C.MC(this.O);

							this._finalPacketConfirmation = true;

							this.N = DMO.MXO.J;

							return 1;
						}

						// EW runs once the final chunk has been read, just as in the branch above.
						if (this._lastBlock)
						{
							this.EW();
						}

						this.C.MC(this.O); //sends the data packet to receiver.

						this.N = DMO.MXO.J;

						// The provider sees ECA.C after each data packet; answering VCA.D sets R,
						// which the branch above acts on at the next packet.
						FileSendingEventArgs onSendingBlockEventArgs = this.CreateEventArgs(ECA.C, VCA.C);

						this.NotifyProvider(onSendingBlockEventArgs);

						switch (onSendingBlockEventArgs.Action)
						{
							case VCA.C:
								{
									break;
								}

							case VCA.D:
								{
									this.R = true;
									return 1;
								}
							default:
								throw new InvalidOperationException("Invalid action.");
						}

						return 1;
					}

					/////////////////////////////////////////
					case DMO.MXO.J: //Confirm sending
					{
						// _finalPacketConfirmation is passed as canReadOtherSignals, so a byte
						// after the ACK is kept only after C.XC, ready for the next start signal.
						bytesRead = this.ReadConfirmation(ref millisecondsTimeout, out isContinued, this._finalPacketConfirmation, false);

						if (bytesRead < 0)
						{
							return -1;
						}

						if (this.Q)
						{
							return 1;
						}

						if (bytesRead == 0)
						{
							if (millisecondsTimeout <= 0)
							{
								return 0;
							}

							// With isContinued false and time left, the loop just waits again
							// without counting a resend.
							if (isContinued)
							{
								if (++this._retransmissionCount >= c_retransmissionLimit)
								{
									throw new TerminalException(
										TerminalExceptionStatus.Timeout,
										string.Format(
											PlatformHelper.MessageCulture,
											"Receiver didn’t ACKed the Ymodem packet for {0} consecutive attempts.",
											c_retransmissionLimit));
								}

								this.C.MC(this.O); //retransmit last packet...
							}

							continue;
						}

						this._retransmissionCount = 0;

						// Trace: the last data packet is confirmed while _finalPacketConfirmation
						// is false, so C.XC is sent and the state stays J. The next confirmation
						// increments _filesSent and returns to state D.
						if (this._lastBlock)
						{
							if (this._finalPacketConfirmation)
							{
								this._filesSent++;

								this._finalPacketConfirmation = false;
								this.N = DMO.MXO.D;

								// With R set, no ECA.O event is raised for the finished file.
								if (this.R)
								{
									return 1;
								}

								FileSendingEventArgs onFileSentEventArgs = this.CreateEventArgs(ECA.O, VCA.C);
								this.NotifyProvider(onFileSentEventArgs);

								switch (onFileSentEventArgs.Action)
								{
									case VCA.C:
										break;

									case VCA.D:
										this.R = true;
										return 1;

									default:
										throw new InvalidOperationException("Invalid action.");
								}
							}
							else
							{
								this.C.XC();
								this.C.MC(this.O);

								this._finalPacketConfirmation = true;
							}
						}
						else
						{
							this.N = DMO.MXO.O;
						}

						return 1;
					}

					///////////////////////////////////////
					default:
						throw new InvalidOperationException("Invalid state.");
				}
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		///     Reads bytes from the transfer stream and checks if they contains a signal for confirmation
		///     of a packet.
		/// </summary>
		private int ReadConfirmation(ref int millisecondsTimeout, out bool isContinued, bool canReadOtherSignals, bool onlySignals)
		{
			// In streaming mode a non-final confirmation is reported at once without reading
			// anything.
			if (this._streamingMode)
			{
				if (!this._finalPacketConfirmation)
				{
					isContinued = false;
					return 1;
				}
			}

			int bytesRead = this.ReadBytes(ref millisecondsTimeout, out isContinued);

			if (bytesRead <= 0)
			{
				return bytesRead;
			}

			this._receiveBytes = 0;

			if (onlySignals)
			{
				if (this._receiveBuffer[0] == 6 ||
					this._receiveBuffer[0] == 1 ||
					this._receiveBuffer[0] == 7 ||
					this._receiveBuffer[0] == 255)
				{
					if (bytesRead > 1)
					{
						this.A.JC(this._receiveBuffer, 1, bytesRead - 1);
					}
					return 1;
				}
			}

			// An ACK as the last byte is accepted whatever precedes it, e.g. bytes [7, 6].
			if (this._receiveBuffer[bytesRead - 1] == 6)
			{
				//the last signal is ACK
				return 1;
			}

			// Example: bytes [6, 'C'] with canReadOtherSignals true: 'C' is moved to index 0 and
			// _receiveBytes becomes 1, so the next ReadStartSignal sees it without waiting.
			if (canReadOtherSignals && bytesRead >= 2 &&
				this._receiveBuffer[bytesRead - 2] == 6)
			{
				//keep the signal that follows the ACK for the next read
				this._receiveBuffer[0] = this._receiveBuffer[bytesRead - 1];
				this._receiveBytes = 1;
				return 1; //continue
			}

			// Anything else returns 0 with isContinued true, which makes callers resend or count
			// an attempt.
			isContinued = true;
			return 0;
		}

		/// <summary>
		///     Reads bytes from the transfer stream and checks if they contains a start signal of the receiver.
		/// </summary>
		private int ReadStartSignal(ref int millisecondsTimeout, out bool isContinued)
		{
			int bytesRead = this.ReadBytes(ref millisecondsTimeout, out isContinued);

			if (bytesRead <= 0)
			{
				return bytesRead;
			}

			this._receiveBytes = 0;

			// Only the last received byte is checked; earlier bytes are dropped when _receiveBytes
			// is cleared.
			byte firstByte = this._receiveBuffer[bytesRead - 1];

			switch (firstByte)
			{
				//packets are acknowledged by the receiver
				case (byte)'C':
					{
						this._streamingMode = false;
						return 1;
					}

				//streaming mode without acknowledgements
				case (byte)'G':
					{
						this._streamingMode = true;
						return 1;
					}
			}

			isContinued = true;
			return 0;
		}

		/// <summary>
		///     Reads bytes from the transfer stream.
		/// </summary>
		private int ReadBytes(ref int millisecondsTimeout, out bool wouldBlock)
		{
			int receivedBytes, readBytes;

			// With nothing kept, it waits through WaitForData; zero bytes with time left and
			// wouldBlock false retries the wait.
			if (this._receiveBytes == 0)
			{
				while (true)
				{
					receivedBytes = this.WaitForData(ref millisecondsTimeout, out wouldBlock);

					if (receivedBytes < 0)
					{
						return -1;
					}

					if (receivedBytes == 0)
					{
						if (millisecondsTimeout > 0 && !wouldBlock)
						{
							continue;
						}

						return 0;
					}

					break;
				}

				this._receiveBytes = this.A.TC(this._receiveBuffer, 0, this._receiveBuffer.Length);

				this.DetectCancel(this._receiveBytes);
			}
			else
			{
				// A kept byte is present: A.AC(1) polls, and if nothing new arrives the kept byte
				// is returned alone.
				wouldBlock = false;

				readBytes = this.A.AC(1);

				if (readBytes < 0)
				{
					return -1;
				}

				if (readBytes == 0)
				{
					return this._receiveBytes;
				}

				if (this._receiveBytes < this._receiveBuffer.Length)
				{
					readBytes = this.A.TC(this._receiveBuffer, this._receiveBytes, this._receiveBuffer.Length - this._receiveBytes);

					if (readBytes > 0)
					{
						this._receiveBytes += readBytes;
						this.DetectCancel(readBytes);
					}
				}
			}

			if (this.Q)
			{
				return 0;
			}

			//smart detection of two byte Cancel signal
			while (this._receiveBytes == this._receiveBuffer.Length)
			{
				readBytes = this.A.AC(1);

				if (readBytes <= 0)
				{
					break;
				}

				Buffer.BlockCopy(this._receiveBuffer, this._receiveBuffer.Length - 2, this._receiveBuffer, 0, 2);

				readBytes = this.A.TC(this._receiveBuffer, 2, this._receiveBuffer.Length - 2);

				if (readBytes > 0)
				{
					this._receiveBytes = 2 + readBytes;

					this.DetectCancel(readBytes);

					if (this.Q)
					{
						return 0;
					}
				}
			}

			return this._receiveBytes;
		}

		private void DetectCancel(int newBytes)
		{
			// Scans only the newly added bytes. Example: _receiveBytes 5 and newBytes 2 check
			// indexes 3 and 4.
			for (int i = Math.Max(0, this._receiveBytes - newBytes); i < this._receiveBytes; i++)
			{
				//detection of double cancel
				if (this._receiveBuffer[i] == 24)
				{
					this._canceRequestCount++;

					if (this._canceRequestCount >= 2)
					{
						this.Q = true;
						this.R = true;
						break;
					}
				}
				else
				{
					//counter is reset when the byte is not a cancel signal
					this._canceRequestCount = 0;
				}
			}
		}

		/// <summary>
		///     Waits until some data is available for read in a internal stream or a time limit performs.
		/// </summary>
		private int WaitForData(ref int millisecondsTimeout, out bool wouldBlock)
		{
			wouldBlock = false;

			int timeout;

			// When T is set, the wait is also bounded by what remains of 9000 ms since O.LastSend;
			// once either limit is spent, 1 is used.
			if (this.T)
			{
				int restTimeLimit = c_transferCloseTimeLimit - (Environment.TickCount - this.O.LastSend);
				timeout = (millisecondsTimeout > 0 && restTimeLimit > 0) ? PlatformHelper.ZC(100, millisecondsTimeout, restTimeLimit) * 1000 : 1;
			}
			else
			{
				// Example: a 350 ms budget gives Math.Min(100, 350) * 1000 = 100000 passed to
				// A.AC; a budget of 0 or less gives 1.
				timeout = millisecondsTimeout <= 0 ? 1 : Math.Min(100, millisecondsTimeout) * 1000;
			}

			int readBytes = this.A.AC(timeout);

			if (readBytes < 0)
			{
				// A failed wait moves the state to MXO.A.
				this.N = DMO.MXO.A;
				return -1;
			}

			if (readBytes == 0)
			{
				if (this.T)
				{
					// True once 9000 ms have passed since the last send, so ReadBytes returns 0
					// instead of waiting again.
					wouldBlock = (Environment.TickCount - this.O.LastSend) >= c_transferCloseTimeLimit;
				}
			}

			// Remaining budget comes from L and U set in RW: with L 1000 and 400 ms elapsed it
			// becomes 600.
			millisecondsTimeout = this.L - (Environment.TickCount - this.U);

			return readBytes;
		}

		/// <summary>
		///     Creates instance of <see cref="FileSendingEventArgs" /> that describes the current state of the transfer.
		/// </summary>
		private FileSendingEventArgs CreateEventArgs(ECA usedEvent, VCA defaultAction)
		{
			// Callers read Action back from the returned args after NotifyProvider, so the
			// provider's choice replaces defaultAction.
			return new FileSendingEventArgs(
				usedEvent,
				this._sendingFileName,
				this._sendingLength,
				this._lastWriteTime,
				defaultAction,

				this._totalBytesSent,
				this._filesByteSent,
				this._filesSent);
		}

		#endregion

	}
}
