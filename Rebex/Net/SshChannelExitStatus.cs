using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// Provides information about channel's exit status.
	/// </summary>
	[ComVisible(false)]
	public class SshChannelExitStatus
	{
		/// <summary>
		/// Fields keep their defaults (0, null, false) until the setters run, so ExitCode reads 0
		/// before SetExitCode is called.
		/// </summary>
		private int exit_code;
		private string exit_signal_name_str;
		private bool exit_signal_core_dump;
		private string exit_signal_error_message;

		internal SshChannelExitStatus()
		{
		}

		/// <summary>
		/// The remote process's exit code. Zero is used to indicate success.
		/// </summary>
		public long ExitCode => exit_code;

		/// <summary>
		/// The remote process's exit signal. This field is set only if the process
		/// was terminated abnormally via a signal.
		/// </summary>
		public string SignalName => exit_signal_name_str;

		/// <summary>
		/// True if the remote side process dumped core.
		/// </summary>
		public bool CoreDumped => exit_signal_core_dump;

		/// <summary>
		/// A human-readable error message from the remote side.
		/// </summary>
		public string ErrorMessage => exit_signal_error_message;

		/// <summary>
		/// The code arrives unsigned. The unchecked cast keeps its bit pattern, so 4294967295 reads
		/// back through ExitCode as -1, not as a large positive long.
		/// </summary>
		internal void SetExitCode(uint exit_code_num)
		{
			this.exit_code = (int) (0xFFFFFFFF & exit_code_num);
		}

		internal void SetExitSignal(string exit_signal_name, bool exit_signal_core_dump, string exit_signal_error_message)
		{
			this.exit_signal_name_str = exit_signal_name;
			this.exit_signal_core_dump = exit_signal_core_dump;
			this.exit_signal_error_message = exit_signal_error_message;
		}
	}
}
