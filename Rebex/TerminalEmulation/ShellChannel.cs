using System;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Serves as a base class for all shell channels.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class ShellChannel : IDisposable
	{
		/// <summary>
		/// This bit is not read from Options; HasFlag answers it from the ForceTelnetSendEscapeCr
		/// property instead.
		/// </summary>
		private const ShellChannelOptions ForceTelnetSendEscapeCrOption = (ShellChannelOptions)0x100000;

		private bool forceTelnetSendEscapeCr;

		/// <summary>
		/// Gets the options associated with this shell channel.
		/// </summary>
		/// <value>A <see cref="ShellChannelOptions" /> value representing the options.</value>
		public abstract ShellChannelOptions Options { get; }

		/// <summary>
		/// Gets the number of bytes available for reading from the shell channel.
		/// </summary>
		public abstract int Available { get; }

		/// <summary>
		/// Gets a value indicating whether the shell channel is connected.
		/// </summary>
		/// <value>
		/// <see langword="true" /> if the channel is connected to the remote host; <see langword="false" /> otherwise.
		/// </value>
		public abstract bool Connected { get; }

		/// <summary>
		/// Gets the width of the terminal in columns.
		/// </summary>
		public abstract int TerminalWidth { get; }

		/// <summary>
		/// Gets the height of the terminal in rows.
		/// </summary>
		public abstract int TerminalHeight { get; }

		internal bool ForceTelnetSendEscapeCr
		{
			get
			{
				return forceTelnetSendEscapeCr;
			}
			set
			{
				forceTelnetSendEscapeCr = value;
			}
		}

		/// <summary>
		/// Determines whether the specified option is present.
		/// </summary>
		/// <param name="option">The option to check for.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="option" /> is present, <see langword="false" /> otherwise.
		/// </returns>
		public bool HasFlag(ShellChannelOptions option)
		{
			// The check needs exact equality, so a combined mask that includes this bit goes
			// through the Options test below and does not consult the property.
			if (option == ForceTelnetSendEscapeCrOption)
			{
				return ForceTelnetSendEscapeCr;
			}
			// All bits of the requested mask must be set; a zero mask always returns true.
			return (Options & option) == option;
		}

		/// <summary>
		/// Releases resources by closing the channel.
		/// </summary>
		public virtual void Dispose()
		{
			// Dispose only delegates to Close, so an override of Close must tolerate being called
			// more than once if callers both close and dispose.
			Close();
		}

		/// <summary>
		/// Gets the connection state of the shell channel.
		/// </summary>
		/// <returns>A <see cref="ShellChannelState" /> value.</returns>
		public abstract ShellChannelState GetConnectionState();

		/// <summary>
		/// Polls the shell channel for data availability.
		/// </summary>
		/// <param name="microSeconds">Time in microseconds to wait for the result of the poll.</param>
		/// <returns>One of the <see cref="PollResult" /> values.</returns>
		public abstract PollResult Poll(int microSeconds);

		/// <summary>
		/// Sends data to the shell channel.
		/// </summary>
		/// <param name="buffer">An array of type <see cref="T:System.Byte" /> that contains the data to send.</param>
		/// <param name="offset">The location in buffer where the data to send starts.</param>
		/// <param name="count">The number of bytes to send.</param>
		/// <returns>The return value is the number of bytes actually sent.</returns>
		public abstract int Send(byte[] buffer, int offset, int count);

		/// <summary>
		/// Receives data from the shell channel.
		/// </summary>
		/// <param name="buffer">An array of type <see cref="T:System.Byte" /> that is the storage location for the received data.</param>
		/// <param name="offset">The location in buffer to store the received data.</param>
		/// <param name="count">The number of bytes to receive.</param>
		/// <returns>The return value is the number of bytes actually received.</returns>
		public abstract int Receive(byte[] buffer, int offset, int count);

		/// <summary>
		/// Sets the size of the terminal.
		/// </summary>
		/// <param name="width">The terminal width (in columns).</param>
		/// <param name="height">The terminal height (in rows).</param>
		public abstract void SetTerminalSize(int width, int height);

		/// <summary>
		/// Closes the channel.
		/// </summary>
		public abstract void Close();

		/// <summary>
		/// Sends a break signal to the remote host. The base implementation does nothing.
		/// </summary>
		/// <param name="breakLength">The break length.</param>
		public virtual void SendBreak(int breakLength)
		{
		}

		/// <summary>
		/// Keeps the channel alive. The base implementation does nothing.
		/// </summary>
		public virtual void KeepAlive()
		{
		}

		/// <summary>
		/// Gets the exit code from the remote host.
		/// </summary>
		public virtual int ExitCode
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets whether this channel should treat data on extended stream a normal data.
		/// </summary>
		public virtual bool TreatExtendedDataAsNormal
		{
			get
			{
				return false;
			}
			set
			{
			}
		}
	}
}
