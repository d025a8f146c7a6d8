using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>
	/// Results of IMAP copy command. This class contains data obtained from intermediate or target mailboxes upon completion of 
	/// <c>Imap.CopyMessage()</c> command. Underlying IMAP command is MOVE or UIDPLUS copy command. This class represents both normal and "COPYUID" OK responses.
	/// </summary>
	/// <example>
	/// <code>
	/// using (Imap imap = new Imap()) {
	///     imap.Connect("imap.mailhost.example");
	///     imap.Login("user", "password");
	///     imap.SelectFolder("INBOX");
	///     // copy messages from 1:10 to folder "Trash" and obtain results
	///	    ImapCopyResult result = imap.CopyMessage(ImapMessageSet.Parse("1:10"), "Trash");
	///     // list old and new UniqueId values
	///	    Debug.WriteLine("Old UID \t New UID");
	///	    string[] sourceUids = result.GetSourceUniqueIds();
	///	    string[] targetUids = result.GetTargetUniqueIds();
	///	    for (int i = 0; i &lt; result.MessageCount; i++) {
	///		    Debug.WriteLine(String.Format("{0}\t{1}", sourceUids[i], targetUids[i]));
	///	    }
	///	    imap.Disconnect();
	/// }
	/// </code>
	/// </example>
	/// <seealso cref="Imap.CopyMessage(ImapMessageSet, string)"/>
	[ComVisible(false)]
	public class ImapCopyResult
	{
		// Map from target UIDs to source UIDs.
		private readonly Dictionary<string, string> _mapTargetToSource;

		// Map from source UIDs to target UIDs.
		private readonly Dictionary<string, string> _mapSourceToTarget;

		// Ordered list of source UIDs.
		private readonly List<string> _listSourceUids;

		// Ordered list of target UIDs.
		private readonly List<string> _listTargetUids;

		/// <summary>
		/// ImapCopyResult constructor. Parameters uidValidity, sourceUidValidity, sourceUids, targetUids are obtained from response code.
		/// </summary>
		/// <param name="uidValidity">Target uidValidity.</param>
		/// <param name="sourceUidValidity">Source uidValidity.</param>
		/// <param name="sourceUids">Source unique ids.</param>
		/// <param name="targetUids">Target unique ids.</param>
		/// <exception cref="ImapException">If source and target unique id arrays length mismatch.</exception>
		/// <remarks>If source and target unique id arrays do not have matching length, <c>ImapException</c> is thrown.</remarks>
		internal ImapCopyResult(uint uidValidity, uint sourceUidValidity, uint[] sourceUids, uint[] targetUids)
		{
			// The arrays are paired by index. A length mismatch is thrown as a parsing error
			// before any collection is built.
			if (sourceUids.Length != targetUids.Length)
			{
				// Surfaced as ParsingError because the arrays come from a server response, not
				// from the caller.
				throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
			}
			_mapTargetToSource = new Dictionary<string, string>();
			_mapSourceToTarget = new Dictionary<string, string>();
			_listSourceUids = new List<string>();
			_listTargetUids = new List<string>();

			// Empty arrays give an object with MessageCount 0 and empty maps. For example,
			// sourceUids {5,6} and targetUids {20,21} give pairs 5↔20 and 6↔21 in that order.
			for (int i = 0; i < sourceUids.Length; i++)
			{
				// The source and target ids are each formatted with the validity value named on
				// their own line.
				string sourceUid = ImapMessageSet.BuildUniqueId(uidValidity, sourceUids[i]);
				string targetUid = ImapMessageSet.BuildUniqueId(sourceUidValidity, targetUids[i]);
				// With a duplicated uid the maps keep the last pair, while the lists keep every
				// entry. MessageCount then exceeds the number of map entries.
				_mapTargetToSource[targetUid] = sourceUid;
				_mapSourceToTarget[sourceUid] = targetUid;
				_listSourceUids.Add(sourceUid);
				_listTargetUids.Add(targetUid);
			}
		}

		/// <summary>
		/// Gets an ordered array with target message unique ids.
		/// </summary>
		public string[] GetTargetUniqueIds()
		{
			// creates a new array so callers cannot modify our internal list
			return _listTargetUids.ToArray();
		}

		/// <summary>
		/// Gets an ordered array with source message unique ids.
		/// </summary>
		public string[] GetSourceUniqueIds()
		{
			// ToArray returns a copy, so changing the array does not affect this result.
			return _listSourceUids.ToArray();
		}

		/// <summary>
		/// Gets a message set with target message unique ids.
		/// </summary>
		public ImapMessageSet GetTargetMessageSet()
		{
			// A new set is built on each call, in list order, including any duplicate ids.
			ImapMessageSet ms = new ImapMessageSet();
			foreach (string s in _listTargetUids) ms.Add(s);
			return ms;
		}

		/// <summary>
		/// Gets the source message unique ids.
		/// </summary>
		public ImapMessageSet GetSourceMessageSet()
		{
			// Same as GetTargetMessageSet, but built from the source list.
			ImapMessageSet ms = new ImapMessageSet();
			foreach (string s in _listSourceUids) ms.Add(s);
			return ms;
		}


		/// <summary>
		/// Maps the target message unique id to source message unique id. Returns null if not present.
		/// </summary>
		public string MapTargetToSource(string targetUniqueId)
		{
			string value;
			// A missing key leaves value null. That null is what the method returns, and the bool
			// result is not used.
			bool got = _mapTargetToSource.TryGetValue(targetUniqueId, out value);
			return value;
		}

		/// <summary>
		/// Maps the source message unique id to target message unique id. Returns null if not present.
		/// </summary>
		public string MapSourceToTarget(string sourceUniqueId)
		{
#pragma warning disable 168
			string value;
			// Same lookup in the opposite direction. A missing key returns null.
			bool got = _mapSourceToTarget.TryGetValue(sourceUniqueId, out value);
#pragma warning restore 168
			return value;
		}

		/// <summary>
		/// Gets the count of messages in this collection.
		/// </summary>
		public int MessageCount
		{
			get
			{
				// Counts the target list, which always has the same length as the source list.
				return _listTargetUids.Count;
			}
		}
	}


	/// <summary>
	/// Provides data for the CommandSent event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapCommandSentEventArgs : EventArgs
	{
		// Fields.
		private string _command;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="command">Command.</param>
		public ImapCommandSentEventArgs(string command)
		{
			// store values
			_command = command;
		}


		/// <summary>
		/// Gets command sent.
		/// </summary>
		public string Command
		{
			get
			{
				return _command;
			}
		}
	}



	/// <summary>
	/// Provides data for the ResponseRead event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapResponseReadEventArgs : EventArgs
	{
		// Fields.
		private string _response;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="response">Response.</param>
		public ImapResponseReadEventArgs(string response)
		{
			// store values
			_response = response;
		}


		/// <summary>
		/// Gets response received.
		/// </summary>
		public string Response
		{
			get
			{
				return _response;
			}
		}
	}



	/// <summary>
	/// Provides data for the StateChanged event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapStateChangedEventArgs : EventArgs
	{
		// Fields.
		private ImapState _oldState;
		private ImapState _newState;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="oldState">Old state.</param>
		/// <param name="newState">New state.</param>
		public ImapStateChangedEventArgs(ImapState oldState, ImapState newState)
		{
			// store values
			_oldState = oldState;
			_newState = newState;
		}


		/// <summary>
		/// Gets old state.
		/// </summary>
		public ImapState OldState
		{
			get
			{
				return _oldState;
			}
		}

		/// <summary>
		/// Gets new state.
		/// </summary>
		public ImapState NewState
		{
			get
			{
				return _newState;
			}
		}
	}



	/// <summary>
	/// Provides data for the TransferProgress event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapTransferProgressEventArgs : EventArgs
	{
		// Fields.
		private ImapTransferState _state;
		private long _bytesTransferred;
		private long _bytesSinceLastEvent;
		private long _bytesTotal;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">Transfer state.</param>
		/// <param name="bytesTransferred">Bytes transferred.</param>
		/// <param name="bytesSinceLastEvent">Bytes transferred since last progress notification.</param>
		/// <param name="bytesTotal">Total bytes to transfer (estimated).</param>
		public ImapTransferProgressEventArgs(ImapTransferState state, long bytesTransferred, long bytesSinceLastEvent, long bytesTotal)
		{
			// store values
			_state = state;
			// For ImapTransferState.None the byte arguments are ignored, and all three counters
			// stay 0.
			if (state != ImapTransferState.None)
			{
				_bytesTransferred = bytesTransferred;
				_bytesSinceLastEvent = bytesSinceLastEvent;
				_bytesTotal = bytesTotal;
			}
		}


		/// <summary>
		/// Gets current transfer state.
		/// </summary>
		public ImapTransferState State
		{
			get
			{
				return _state;
			}
		}

		/// <summary>
		/// Gets number of bytes transferred.
		/// </summary>
		public long BytesTransferred
		{
			get
			{
				return _bytesTransferred;
			}
		}

		/// <summary>
		/// Gets number of bytes transferred since last notification.
		/// </summary>
		public long BytesSinceLastEvent
		{
			get
			{
				return _bytesSinceLastEvent;
			}
		}

		/// <summary>
		/// Gets total bytes (estimated).
		/// </summary>
		public long BytesTotal
		{
			get
			{
				return _bytesTotal;
			}
		}
	}

	/// <summary>
	/// Provides data for Notification event.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class ImapNotificationEventArgs : EventArgs
	{
		private readonly ImapNotification _notification;

		private readonly ImapResponse _response;

		private readonly int _line;

		private readonly bool _solicited;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="notification">notification from Notification enum</param>
		/// <param name="response">associated untagged response</param>
		/// <param name="line">associated untagged response line</param>
		/// <param name="solicited">has notification been solicited</param>
		public ImapNotificationEventArgs(ImapNotification notification, ImapResponse response, int line, bool solicited)
		{
			// store values
			_notification = notification;
			_response = response;
			_line = line;
			_solicited = solicited;
		}

		/// <summary>
		/// Gets notification that occured on the server.
		/// </summary>
		public ImapNotification Notification
		{
			get
			{
				return _notification;
			}
		}

		/// <summary>
		/// Gets response to the command that triggered the notification.
		/// </summary>
		public ImapResponse Response
		{
			get
			{
				return _response;
			}
		}

		/// <summary>
		/// Gets response line that triggered the notification. 
		/// </summary>
		public int Line
		{
			get
			{
				return _line;
			}
		}

		/// <summary>
		/// Gets whether the notification was solicited by Noop or SelectedFolderStatus command.
		/// </summary>
		public bool Solicited
		{
			get
			{
				return _solicited;
			}
		}

		/// <summary>
		/// Gets the number that is part of an untagged response line.
		/// </summary>
		public int Number
		{
			get
			{
				// Parses on each access. This requires a non-null response and a _line within the
				// range of GetLines(), otherwise it throws.
				ImapResponseLine[] rl_r = _response.GetLines();
				// Reads the number found at parameter position 0 of that line.
				int r = ImapParameterReader.ReadNumber(rl_r[_line].Parameters, 0);
				return r;
			}
		}
	}
}
