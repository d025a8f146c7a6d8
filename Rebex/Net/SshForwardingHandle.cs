using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
    /// <summary>
    /// Handle that represents a TCP/IP forwarding. Provides properties
    /// of the forwarding and a custom tag.
    /// </summary>
	[ComVisible(false)]
	public class SshForwardingHandle
	{
		/// <summary>
		/// Accepted channels wait here until they are taken. Every access locks the queue itself,
		/// so Enqueue and Dequeue may be called from different threads.
		/// </summary>
		Queue<OpenedForwardingChannel> pending_queue;
		string address;
		int port;
		object tag;


		internal SshForwardingHandle()
		{
			this.pending_queue = new Queue<OpenedForwardingChannel>();
		}


		/// <summary>
		/// The address to which to bind (forwarding type <see cref="SshForwardingType.Local"/>) or has bound (forwarding type <see cref="SshForwardingType.Remote"/>).
		/// </summary>
		public string Address
		{
			get { return this.address; }
			internal set { this.address = value; }
		}

		/// <summary>
		/// The port to which to bind (forwarding type <see cref="SshForwardingType.Local"/>) or has bound (forwarding type <see cref="SshForwardingType.Remote"/>).
		/// </summary>
		public int Port
		{
			get { return this.port; }
			internal set { this.port = value; }
		}

		/// <summary>
		/// A custom object of the user's choice.
		/// </summary>
		public object Tag
		{
			// This value is kept for the caller only. Nothing in this class reads it.
			get { return this.tag; }
			set { this.tag = value; }
		}

		internal void Enqueue(OpenedForwardingChannel accepted)
		{
			lock (this.pending_queue)
			{
				this.pending_queue.Enqueue(accepted);
			}
		}

		/// <summary>
		/// Returns null instead of throwing when nothing is pending, so callers must check the
		/// result.
		/// </summary>
		internal OpenedForwardingChannel Dequeue()
		{
			lock (this.pending_queue)
			{
				if (this.pending_queue.Count == 0) return null;

				return this.pending_queue.Dequeue();
			}
		}

	}
}
