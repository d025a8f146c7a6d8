using System;
using System.Linq;
using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Represents unique folder identifier.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsFolderId
	{
		/// <summary>
		/// Null exactly when the instance names a well-known folder; IsSpecial relies on this.
		/// </summary>
		private readonly ExchangeId id;
		private readonly EwsSpecialFolder specialFolder;
		/// <summary>
		/// Only used for well-known folders; null means the mailbox given in the SOAP envelope.
		/// </summary>
		private readonly string mailbox;

		/// <summary>
		/// Initializes the <see cref="EwsFolderId"/> class.
		/// </summary>
		/// <param name="id">Folder identifier.</param>
		public EwsFolderId(string id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Initializes the <see cref="EwsFolderId"/> class.
		/// </summary>
		/// <param name="id">Folder identifier.</param>
		/// <param name="changeKey">Change key. May be <c>null</c>.</param>
		public EwsFolderId(string id, string changeKey)
		{
			if (id == null)
				throw new ArgumentNullException("id");

			if (id.Length == 0)
				throw new ArgumentException("ID cannot be empty.", "id");

			// Text starting with '[' is read as "[Name]" or "[Name]/mailbox", the same shape the
			// string conversion writes.
			if (id[0] == '[')
			{
				var idx = id.IndexOf(']');
				if (idx < 0)
					throw new ArgumentException("Invalid distinguished folder name.", "id");
				
				// Example: "[Inbox]/user" has ']' at 6, so the name is "Inbox" and the mailbox
				// starts at 8.
				var distinguishedFolderName = id.Substring(1, idx - 1);
				// Matching ignores case, so "[inbox]" gives Inbox.
				if (!Utils.TryParse(distinguishedFolderName, true, out this.specialFolder))
					throw new ArgumentException("Invalid distinguished folder name.", "id");

				// "[Inbox]" ends right after ']' and names the folder in the default mailbox.
				if (id.Length == idx + 1)
					return; // no mailbox specified
				if (id[idx + 1] != '/')
					throw new ArgumentException("Invalid distinguished folder name.", "id");
				// A trailing "/" with nothing after it is treated like no mailbox.
				if (id.Length == idx + 2)
					return; // no mailbox specified

				this.mailbox = id.Substring(idx + 2);
			}
			else
			{
			// Any other text must be an encoded Exchange ID; the change key is only used on this
			// path.
			try
			{
				this.id = new ExchangeId(id, changeKey);
			}
			catch (FormatException e)
			{
					throw new ArgumentException("Id or change key has invalid value.", e);
				}
			}
		}

		/// <summary>
		/// Returns <see cref="EwsFolderId"/> instance for EWS well-known folder.
		/// </summary>
		/// <param name="specialFolder">Distinguished folder identifier.</param>
		public EwsFolderId(EwsSpecialFolder specialFolder)
			: this(specialFolder, null)
		{
		}

		/// <summary>
		/// Returns <see cref="EwsFolderId"/> instance for EWS well-known folder.
		/// </summary>
		/// <param name="specialFolder">Distinguished folder identifier.</param>
		/// <param name="mailbox">Mailbox to operate on or <c>null</c> to operate on the mailbox specified in SOAP envelope.</param>
		public EwsFolderId(EwsSpecialFolder specialFolder, string mailbox)
		{
			// The enum value is stored unchecked, so values outside the defined names are
			// accepted.
			this.specialFolder = specialFolder;
			this.mailbox = mailbox;
		}

		/// <summary>
		/// Gets a value indicating whether folder ID was constructed using distinguished folder name.
		/// </summary>
		public bool IsSpecial
		{
			// True for every well-known folder instance, however it was created.
			get { return this.id == null; }
		}

		/// <summary>
		/// Gets the immutable identifier.
		/// </summary>
		/// <returns>Immutable folder identifier in encoded form used by Exchange web services natively.</returns>
		public string GetNativeValue()
		{
			// Well-known folders have no Exchange ID on this side, so all ID accessors throw
			// instead of returning null.
			if (IsSpecial)
				throw new InvalidOperationException("Cannot get Exchange ID of a special folder. Call Ews.GetFolderId() method instead.");
			return this.id.OriginalEncodedId;
		}

		/// <summary>
		/// Gets the immutable change key.
		/// </summary>
		/// <returns>Immutable change key in encoded form used by Exchange web services natively.</returns>
		public string GetNativeChangeKey()
		{
			if (IsSpecial)
				throw new InvalidOperationException("Cannot get Change key of a special folder. Call Ews.GetFolderId() method instead.");
			return this.id.OriginalEncodedChangeKey;
		}

		/// <summary>
		/// Gets the mutable folder identifier.
		/// </summary>
		public string Value
		{
			get
			{
				if (IsSpecial)
					throw new InvalidOperationException("Cannot get Id of a special folder. Call Ews.GetFolderId() method instead.");
				return this.id.EncodedId;
			}
		}

		/// <summary>
		/// Gets the mutable change key.
		/// </summary>
		public string ChangeKey
		{
			get
			{
				if (IsSpecial)
					throw new InvalidOperationException("Cannot get ChangeKey of a special folder. Call Ews.GetFolderId() method instead.");
				return this.id.EncodedChangeKey;
			}
		}

		/// <summary>
		/// Gets value of distinguished folder ID.
		/// </summary>
		public EwsSpecialFolder SpecialFolder
		{
			get
			{
				// The reverse guard: ID-based instances have no well-known name.
				if (!IsSpecial)
					throw new InvalidOperationException("Cannot get Distinguished name from instances initialized by ID.");
				return this.specialFolder;
			}
		}

		/// <summary>
		/// Gets mailbox to operate on distinguished folder from.
		/// </summary>
		public string Mailbox
		{
			get
			{
				if (!IsSpecial)
					throw new InvalidOperationException("Cannot get Mailbox from instances initialized by ID.");
				return this.mailbox;
			}
		}
		#region Special folders

		/// <summary>
		/// Shared instances; safe to share because EwsFolderId has no setters.
		/// </summary>
		private static readonly EwsFolderId _inbox = new EwsFolderId(EwsSpecialFolder.Inbox);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Inbox"/> folder.
		/// </summary>
		public static EwsFolderId Inbox { get { return _inbox; } }

		private static readonly EwsFolderId _root = new EwsFolderId(EwsSpecialFolder.Root);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Root"/> folder.
		/// </summary>
		public static EwsFolderId Root { get { return _root; } }

		private static readonly EwsFolderId _drafts = new EwsFolderId(EwsSpecialFolder.Drafts);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Drafts"/> folder.
		/// </summary>
		public static EwsFolderId Drafts { get { return _drafts; } }

		private static readonly EwsFolderId _calendar = new EwsFolderId(EwsSpecialFolder.Calendar);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Calendar"/> folder.
		/// </summary>
		public static EwsFolderId Calendar { get { return _calendar; } }

		private static readonly EwsFolderId _tasks = new EwsFolderId(EwsSpecialFolder.Tasks);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Tasks"/> folder.
		/// </summary>
		public static EwsFolderId Tasks { get { return _tasks; } }

		private static readonly EwsFolderId _contacts = new EwsFolderId(EwsSpecialFolder.Contacts);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Contacts"/> folder.
		/// </summary>
		public static EwsFolderId Contacts { get { return _contacts; } }

		private static readonly EwsFolderId _deleted = new EwsFolderId(EwsSpecialFolder.DeletedItems);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.DeletedItems"/> folder.
		/// </summary>
		public static EwsFolderId DeletedItems { get { return _deleted; } }

		private static readonly EwsFolderId _junk = new EwsFolderId(EwsSpecialFolder.JunkEmail);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.JunkEmail"/> folder.
		/// </summary>
		public static EwsFolderId JunkEmail { get { return _junk; } }

		private static readonly EwsFolderId _outbox = new EwsFolderId(EwsSpecialFolder.Outbox);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.Outbox"/> folder.
		/// </summary>
		public static EwsFolderId Outbox { get { return _outbox; } }

		private static readonly EwsFolderId _sent = new EwsFolderId(EwsSpecialFolder.SentItems);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.SentItems"/> folder.
		/// </summary>
		public static EwsFolderId SentItems { get { return _sent; } }

		private static readonly EwsFolderId _public = new EwsFolderId(EwsSpecialFolder.PublicFolders);

		/// <summary>
		/// Gets an instance of <see cref="EwsFolderId"/> initialized from 
		/// well-know <see cref="EwsSpecialFolder.PublicFolders"/> folder.
		/// </summary>
		public static EwsFolderId PublicFolders { get { return _public; } }

		#endregion

		/// <summary>
		/// Performs an implicit conversion from <see cref="System.String"/> to <see cref="EwsFolderId"/>.
		/// </summary>
		/// <param name="value">Folder identifier.</param>
		/// <returns>Folder identifier.</returns>
		public static implicit operator EwsFolderId(string value)
		{
			return new EwsFolderId(value);
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="EwsFolderId"/> to <see cref="System.String"/>.
		/// </summary>
		/// <param name="value">Folder identifier.</param>
		/// <returns>Folder identifier.</returns>
		public static implicit operator string(EwsFolderId value)
		{
			// ID-based folders give the mutable ID; well-known ones give text the string
			// constructor parses back.
			if (!value.IsSpecial)
				return value.Value;

			if (value.mailbox == null)
				return string.Format("[{0}]", value.specialFolder);

			// Example: Inbox with mailbox "user" gives "[Inbox]/user".
			return string.Format("[{0}]/{1}", value.specialFolder, value.mailbox);
		}

		/// <summary>
		/// Returns a System.String that represents the EwsFolderId.
		/// </summary>
		/// <returns>Mutable folder identifier.</returns>
		public override string ToString()
		{
			return this; // implicitly converted
		}
	}
}
