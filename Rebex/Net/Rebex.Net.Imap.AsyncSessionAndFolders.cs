using System;
using System.ComponentModel;
using System.Threading.Tasks;


namespace Rebex.Net {
	/// <summary>
	/// Provides access to a remote IMAP4rev1 server.
	/// </summary>
	public partial class Imap {
		internal IAsyncResult BeginConnect(
			string serverName, int serverPort, TlsParameters tlsParameters, SslMode sslMode, AsyncCallback userCallback, object userState
		) {
			if (serverName == null) {
				throw new ArgumentNullException("serverName");
			}

			// hostname cannot contain graphical spaces
			serverName = serverName.Trim();
			if (serverName.Length == 0) {
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			}

			// Zero means "use the default", and the default depends on the mode: Implicit gets
			// DefaultImplicitSslPort, and every other mode gets DefaultPort. This happens before
			// the range check, so 0 never fails it, while negative values and values above 65535
			// do.
			if (serverPort == 0) {
				serverPort = (sslMode != SslMode.Implicit) ? DefaultPort : DefaultImplicitSslPort;
			}

			if (!ProxySocket.IsValidHost(serverName)) {
				throw new ArgumentException("Hostname is invalid.", "serverName");
			}
			if ((serverPort < 1) || (serverPort > 65535)) {
				throw ArgumentExceptionHelper.CreateOutOfRange("serverPort", serverPort, "Port is out of range of valid values.");
			}

			// The argument array order (host, port, TLS parameters, mode) is positional and must
			// match what the runner reads for code Connect. The same holds for every array passed to BeginOperation
			// and CreateTask below.
			return BeginOperation(false, this, AsyncMethod.Connect, userCallback, userState, new object[] {
				serverName, serverPort, tlsParameters, sslMode
			});
		}
		/// <summary>
		/// This repeats BeginConnect's checks in the same order, so both forms reject the same
		/// input with the same exceptions.
		/// </summary>
		internal Task<string> ConnectAsync(
			string serverName, int serverPort, TlsParameters tlsParameters, SslMode sslMode, object state = null
		) {
			if (serverName == null) {
				throw new ArgumentNullException("serverName");
			}

			// hostname cannot contain graphical spaces
			serverName = serverName.Trim();
			if (serverName.Length == 0) {
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			}

			if (serverPort == 0) {
				serverPort = (sslMode != SslMode.Implicit) ? DefaultPort : DefaultImplicitSslPort;
			}

			if (!ProxySocket.IsValidHost(serverName)) {
				throw new ArgumentException("Hostname is invalid.", "serverName");
			}
			if ((serverPort < 1) || (serverPort > 65535)) {
				throw ArgumentExceptionHelper.CreateOutOfRange("serverPort", serverPort, "Port is out of range of valid values.");
			}

			return CreateTask<string>(this, AsyncMethod.Connect, state, new object[] {
				serverName, serverPort, tlsParameters, sslMode
			});
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		private string EndConnect(IAsyncResult asyncResult, string methodName) {
			return (string)EndOperationChecked(asyncResult, this, methodName, new Enum[] { AsyncMethod.Connect });
		}

		internal IAsyncResult BeginDisconnect(AsyncCallback userCallback, object userState) {
			return BeginOperation(false, this, AsyncMethod.Disconnect, userCallback, userState, new object[0]);
		}
		public Task<string> DisconnectAsync(object state = null) {
			return CreateTask<string>(this, AsyncMethod.Disconnect, state, new object[0]);
		}

		internal string EndDisconnect(IAsyncResult asyncResult) {
			return (string)EndOperationChecked(asyncResult, this, "Disconnect", new Enum[] { AsyncMethod.Disconnect });
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		internal IAsyncResult BeginSecure(TlsParameters tlsParams, AsyncCallback userCallback, object userState) {
			return BeginOperation(false, this, AsyncMethod.Secure, userCallback, userState, new object[] {
				tlsParams
			});
		}
		internal IAsyncResult BeginSecure(AsyncCallback userCallback, object userState) {
			// This is a one-element array holding null: the TLS parameter slot is still present
			// but empty, as opposed to the deprecated overload, which passes tlsParams.
			return BeginOperation(false, this, AsyncMethod.Secure, userCallback, userState, new object[1]);
		}

		public Task SecureAsync(
			object state = null
		) {
			return CreateTask<object>(this, AsyncMethod.Secure, state, new object[1]);
		}

		[Obsolete("This overload of the Secure method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		internal void EndSecure(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "Secure", new Enum[] { AsyncMethod.Secure });
		}

		internal IAsyncResult BeginLogin(ImapAuthentication method, AsyncCallback userCallback, object userState) {
			return BeginOperation(false, this, AsyncMethod.Login, userCallback, userState, new object[] {
				method
			});
		}
		public Task LoginAsync(
			ImapAuthentication method, object state = null
		) {
			return CreateTask<object>(this, AsyncMethod.Login, state, new object[] {
				method
			});
		}

		internal IAsyncResult BeginLogin(GssApiProvider provider, AsyncCallback userCallback, object userState) {
			return BeginOperation(false, this, AsyncMethod.LoginWithGssApi, userCallback, userState, new object[] {
				provider
			});
		}
		public Task LoginAsync(
			GssApiProvider provider, object state = null
		) {
			return CreateTask<object>(this, AsyncMethod.LoginWithGssApi, state, new object[] {
				provider
			});
		}

		internal IAsyncResult BeginLogin(
			string userName, string password, ImapAuthentication method, AsyncCallback userCallback, object userState
		) {
			if (userName == null)
				throw new ArgumentNullException("userName");

			// Whitespace-only values are rejected, but the strings themselves are passed on
			// untrimmed.
			if (userName.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");

			if (password == null)
				throw new ArgumentNullException("password");

			if (password.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "password");


			return BeginOperation(false, this, AsyncMethod.LoginWithCredentials, userCallback, userState, new object[] {
				userName, password, method
			});
		}
		public Task LoginAsync(
			string userName, string password, ImapAuthentication method, object state = null
		) {
			if (userName == null)
				throw new ArgumentNullException("userName");

			if (userName.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "userName");

			if (password == null)
				throw new ArgumentNullException("password");

			if (password.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "password");


			return CreateTask<object>(this, AsyncMethod.LoginWithCredentials, state, new object[] {
				userName, password, method
			});
		}

		internal IAsyncResult BeginLogin(
			string token, ImapAuthentication method, AsyncCallback userCallback, object userState
		) {
			if (token == null)
				throw new ArgumentNullException("token");

			if (token.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "token");

			// A token goes only with OAuth20; any other method is rejected here, before anything
			// is started, so no async operation is ever created for it.
			if (method != ImapAuthentication.OAuth20)
				throw new ImapException(
					string.Format("Authentication method {0} is not token-based.", method), 
					ImapExceptionStatus.OperationFailure
				);


			// The token travels in the password slot with a null user name, so this shares
			// operation code LoginWithCredentials with the user/password login. EndLogin accepts Login, LoginWithGssApi and LoginWithCredentials, and so
			// ends any of the Login overloads.
			return BeginOperation(false, this, AsyncMethod.LoginWithCredentials, userCallback, userState, new object[] {
				null, token, method
			});
		}
		public Task LoginAsync(
			string token, ImapAuthentication method, object state = null
		) {
			if (token == null)
				throw new ArgumentNullException("token");

			if (token.Trim().Length == 0)
				throw new ArgumentException("String cannot have zero length.", "token");

			if (method != ImapAuthentication.OAuth20)
				throw new ImapException(
					string.Format("Authentication method {0} is not token-based.", method), 
					ImapExceptionStatus.OperationFailure
				);


			return CreateTask<object>(this, AsyncMethod.LoginWithCredentials, state, new object[] {
				null, token, method
			});
		}

		/// <summary>
		/// Omitting the method means ImapAuthentication.Auto, with the same validation as the
		/// explicit form.
		/// </summary>
		internal IAsyncResult BeginLogin(string userName, string password, AsyncCallback userCallback, object userState) {
			return this.BeginLogin(userName, password, ImapAuthentication.Auto, userCallback, userState);
		}

		public Task LoginAsync(string userName, string password, object state = null) {
			return this.LoginAsync(userName, password, ImapAuthentication.Auto, state);
		}

		internal void EndLogin(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "Login", new Enum[] {
				AsyncMethod.Login, 
				AsyncMethod.LoginWithGssApi, 
				AsyncMethod.LoginWithCredentials
			});
		}

		internal IAsyncResult BeginCheckForUpdates(int duration, AsyncCallback userCallback, object userState) {
			// The duration must be at least 1. The parameterless overloads pass exactly 1, the
			// smallest accepted value.
			if (duration < 1) {
				throw ArgumentExceptionHelper.CreateOutOfRange("duration", duration, "Argument is out of range of valid values.");
			}
			return BeginOperation(false, this, AsyncMethod.CheckForUpdates, userCallback, userState, new object[] {
				duration
			});
		}
		public Task<bool> CheckForUpdatesAsync(int duration, object state = null) {
			if (duration < 1) {
				throw ArgumentExceptionHelper.CreateOutOfRange("duration", duration, "Argument is out of range of valid values.");
			}
			return CreateTask<bool>(this, AsyncMethod.CheckForUpdates, state, new object[] {
				duration
			});
		}

		internal IAsyncResult BeginCheckForUpdates(AsyncCallback userCallback, object userState) {
			return this.BeginCheckForUpdates(1, userCallback, userState);
		}

		public Task<bool> CheckForUpdatesAsync(
			object state = null
		) {
			return this.CheckForUpdatesAsync(1, state);
		}

		/// <summary>
		/// The result is cast to bool, so the runner must complete code CheckForUpdates with a boxed bool.
		/// </summary>
		internal bool EndCheckForUpdates(IAsyncResult asyncResult) {
			return (bool)EndOperationChecked(asyncResult, this, "CheckForUpdates", new Enum[] { AsyncMethod.CheckForUpdates });
		}

		internal IAsyncResult BeginFolderExists(string folder, AsyncCallback userCallback, object userState) {
			// A null folder is allowed through unchecked. A non-null name containing any character
			// in HO is rejected, since wildcards would change the meaning of the lookup.
			if (folder != null) {
				if (folder.IndexOfAny(ListMailbox_WildCards) >= 0) {
					throw new ArgumentException("The specified folder name contains special wildcard characters.", "folder");
				}
			}

			return BeginOperation(false, this, AsyncMethod.FolderExists, userCallback, userState, new object[] {
				folder
			});
		}
		public Task<bool> FolderExistsAsync(string folder, object state = null) {
			if (folder != null) {
				if (folder.IndexOfAny(ListMailbox_WildCards) >= 0) {
					throw new ArgumentException("The specified folder name contains special wildcard characters.", "folder");
				}
			}

			return CreateTask<bool>(this, AsyncMethod.FolderExists, state, new object[] {
				folder
			});
		}

		internal bool EndFolderExists(IAsyncResult asyncResult) {
			return (bool)EndOperationChecked(asyncResult, this, "FolderExists", new Enum[] { AsyncMethod.FolderExists });
		}

		internal IAsyncResult BeginGetFolderList(
			string folder, ImapFolderListMode mode, bool recursive, AsyncCallback userCallback, object userState
		) {
			return BeginOperation(false, this, AsyncMethod.GetFolderList, userCallback, userState, new object[] {
				folder, mode, recursive
			});
		}
		public Task<ImapFolderCollection> GetFolderListAsync(
			string folder, ImapFolderListMode mode, bool recursive, object state = null
		) {
			return CreateTask<ImapFolderCollection>(this, AsyncMethod.GetFolderList, state, new object[] {
				folder, mode, recursive
			});
		}

		internal ImapFolderCollection EndGetFolderList(IAsyncResult asyncResult) {
			return (ImapFolderCollection)EndOperationChecked(asyncResult, this, "GetFolderList", new Enum[] { AsyncMethod.GetFolderList });
		}

		/// <summary>
		/// purgeDeleted defaults to false in the shorter overloads, so unselecting never purges
		/// unless asked.
		/// </summary>
		internal IAsyncResult BeginUnselectFolder(bool purgeDeleted, AsyncCallback userCallback, object userState) {
			return BeginOperation(false, this, AsyncMethod.UnselectFolder, userCallback, userState, new object[] {
				purgeDeleted
			});
		}
		public Task UnselectFolderAsync(bool purgeDeleted, object state = null) {
			return CreateTask<object>(this, AsyncMethod.UnselectFolder, state, new object[] {
				purgeDeleted
			});
		}

		internal IAsyncResult BeginUnselectFolder(AsyncCallback userCallback, object userState) {
			return this.BeginUnselectFolder(false, userCallback, userState);
		}

		public Task UnselectFolderAsync(
			object state = null
		) {
			return this.UnselectFolderAsync(false, state);
		}

		internal void EndUnselectFolder(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "UnselectFolder", new Enum[] { AsyncMethod.UnselectFolder });
		}
		internal IAsyncResult BeginSelectFolder(
			string folder, bool readOnly, AsyncCallback userCallback, object userState
		) {
			// Select checks only for null, so an empty name is passed on, unlike Create, Delete,
			// Rename and Subscribe, which also reject zero length.
			if (folder == null)
				throw new ArgumentNullException("folder");

			return BeginOperation(false, this, AsyncMethod.SelectFolder, userCallback, userState, new object[] {
				folder, readOnly
			});
		}
		public Task SelectFolderAsync(string folder, bool readOnly, object state = null) {
			if (folder == null)
				throw new ArgumentNullException("folder");

			return CreateTask<object>(this, AsyncMethod.SelectFolder, state, new object[] {
				folder, readOnly
			});
		}

		internal void EndSelectFolder(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "SelectFolder", new Enum[] { AsyncMethod.SelectFolder });
		}

		internal IAsyncResult BeginCreateFolder(string folder, AsyncCallback userCallback, object userState) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			// Create, Delete, Rename, Subscribe and Unsubscribe all share code WriteCommand. The IMAP command
			// word and the encoded folder names in the inner array choose the action, so each End
			// method here lists D alone.
			return BeginOperation(false, this, AsyncMethod.WriteCommand, userCallback, userState, new object[] {
				"CREATE", new object[] { ImapTools.QuoteString(folder) }
			});
		}
		public Task CreateFolderAsync(string folder, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return CreateTask<object>(this, AsyncMethod.WriteCommand, state, new object[] {
				"CREATE", new object[] { ImapTools.QuoteString(folder) }
			});
		}

		internal void EndCreateFolder(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "CreateFolder", new Enum[] { AsyncMethod.WriteCommand });
		}

		internal IAsyncResult BeginDeleteFolder(string folder, AsyncCallback userCallback, object userState) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return BeginOperation(false, this, AsyncMethod.WriteCommand, userCallback, userState, new object[] {
				"DELETE", new object[] { ImapTools.QuoteString(folder) }
			});
		}
		public Task DeleteFolderAsync(string folder, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return CreateTask<object>(this, AsyncMethod.WriteCommand, state, new object[] {
				"DELETE", new object[] { ImapTools.QuoteString(folder) }
			});
		}

		internal void EndDeleteFolder(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "DeleteFolder", new Enum[] { AsyncMethod.WriteCommand });
		}

		internal IAsyncResult BeginRenameFolder(
			string folder, string newFolderName, AsyncCallback userCallback, object userState
		) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}


			if (newFolderName == null) {
				throw new ArgumentNullException("newFolderName");
			}

			if (newFolderName.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "newFolderName");
			}

			// For RENAME, the source name comes first and the new name second, matching the IMAP
			// RENAME argument order. Swapping them would rename in the wrong direction.
			return BeginOperation(false, this, AsyncMethod.WriteCommand, userCallback, userState, new object[] {
				"RENAME", 
				new object[] { ImapTools.QuoteString(folder), ImapTools.QuoteString(newFolderName) }
			});
		}
		public Task RenameFolderAsync(string folder, string newFolderName, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}


			if (newFolderName == null) {
				throw new ArgumentNullException("newFolderName");
			}

			if (newFolderName.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "newFolderName");
			}

			return CreateTask<object>(this, AsyncMethod.WriteCommand, state, new object[] {
				"RENAME", 
				new object[] { ImapTools.QuoteString(folder), ImapTools.QuoteString(newFolderName) }
			});
		}

		internal void EndRenameFolder(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "RenameFolder", new Enum[] { AsyncMethod.WriteCommand });
		}
		internal IAsyncResult BeginSubscribe(string folder, AsyncCallback userCallback, object userState) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return BeginOperation(false, this, AsyncMethod.WriteCommand, userCallback, userState, new object[] {
				"SUBSCRIBE", new object[] { ImapTools.QuoteString(folder) }
			});
		}
		public Task SubscribeAsync(string folder, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return CreateTask<object>(this, AsyncMethod.WriteCommand, state, new object[] {
				"SUBSCRIBE", new object[] { ImapTools.QuoteString(folder) }
			});
		}

		internal void EndSubscribe(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "Subscribe", new Enum[] { AsyncMethod.WriteCommand });
		}
		internal IAsyncResult BeginUnsubscribe(string folder, AsyncCallback userCallback, object userState) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return BeginOperation(false, this, AsyncMethod.WriteCommand, userCallback, userState, new object[] {
				"UNSUBSCRIBE", new object[] { ImapTools.QuoteString(folder) }
			});
		}
		public Task UnsubscribeAsync(string folder, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}

			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return CreateTask<object>(this, AsyncMethod.WriteCommand, state, new object[] {
				"UNSUBSCRIBE", new object[] { ImapTools.QuoteString(folder) }
			});
		}

		internal void EndUnsubscribe(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "Unsubscribe", new Enum[] { AsyncMethod.WriteCommand });
		}

		/// <summary>
		/// Unlike FolderExists, a null or empty name is rejected here, and wildcard characters are
		/// not checked.
		/// </summary>
		internal IAsyncResult BeginGetFolderInfo(string folder, AsyncCallback userCallback, object userState) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return BeginOperation(false, this, AsyncMethod.GetFolderInfo, userCallback, userState, new object[] {
				folder
			});
		}
		public Task<ImapFolder> GetFolderInfoAsync(string folder, object state = null) {
			if (folder == null) {
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0) {
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return CreateTask<ImapFolder>(this, AsyncMethod.GetFolderInfo, state, new object[] {
				folder
			});
		}

		internal ImapFolder EndGetFolderInfo(IAsyncResult asyncResult) {
			return (ImapFolder)EndOperationChecked(asyncResult, this, "GetFolderInfo", new Enum[] { AsyncMethod.GetFolderInfo });
		}
		internal IAsyncResult BeginRequestCheckpoint(
			AsyncCallback userCallback, object userState
		) {
			return BeginOperation(false, this, AsyncMethod.RequestCheckpoint, userCallback, userState, new object[0]);
		}
		public Task RequestCheckpointAsync(
			object state = null
		) {
			return CreateTask<object>(this, AsyncMethod.RequestCheckpoint, state, new object[0]);
		}

		internal void EndRequestCheckpoint(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "RequestCheckpoint", new Enum[] { AsyncMethod.RequestCheckpoint });
		}
		internal IAsyncResult BeginPurge(ImapMessageSet messageSet, AsyncCallback userCallback, object userState) {
			if (messageSet != null) {
				// A null set passes all checks and reaches the runner as null, while
				// ImapMessageSet.All from the parameterless overload goes through the IsAll test.
				if (!messageSet.IsAll) {
					if (!messageSet.IsUniqueIdSet) {
						throw new ArgumentException("Purge method only accepts message sets based on unique IDs.", "messageSet");
					}

					// UIDPLUS is required only when a real subset is given; when IsAll is set the
					// purge covers the whole folder and needs no extension, so both checks are
					// skipped. The capability bit must be present in both extensions and enabledExtensions, since they
					// are ANDed together with 1.
					if (((long)extensions & (long)enabledExtensions & 1L) == 0L) {
						throw new InvalidOperationException("Purge method can only accept message sets on servers that support the UIDPLUS extension.");
					}
				}
			}

			return BeginOperation(false, this, AsyncMethod.Purge, userCallback, userState, new object[] {
				messageSet
			});
		}
		public Task PurgeAsync(ImapMessageSet messageSet, object state = null) {
			if (messageSet != null) {
				if (!messageSet.IsAll) {
					if (!messageSet.IsUniqueIdSet) {
						throw new ArgumentException("Purge method only accepts message sets based on unique IDs.", "messageSet");
					}

					if (((long)extensions & (long)enabledExtensions & 1L) == 0L) {
						throw new InvalidOperationException("Purge method can only accept message sets on servers that support the UIDPLUS extension.");
					}
				}
			}

			return CreateTask<object>(this, AsyncMethod.Purge, state, new object[] {
				messageSet
			});
		}

		internal IAsyncResult BeginPurge(AsyncCallback userCallback, object userState) {
			return this.BeginPurge(ImapMessageSet.All, userCallback, userState);
		}

		public Task PurgeAsync(
			object state = null
		) {
			return this.PurgeAsync(ImapMessageSet.All, state);
		}

		internal void EndPurge(IAsyncResult asyncResult) {
			EndOperationChecked(asyncResult, this, "Purge", new Enum[] { AsyncMethod.Purge });
		}

		internal IAsyncResult BeginSearch(
			ImapMessageSet messageSet, ImapListFields fields, ImapSearchParameter[] parameters, AsyncCallback userCallback, object userState
		) {
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}

			if (parameters == null) {
				throw new ArgumentNullException("parameters");
			}

			// A fields value of 0 selects nothing to return, so it is rejected even though the
			// enum allows it.
			if (fields == 0) {
				throw new ArgumentException("No fields specified.", "fields");
			}

			// start asynchronous operation
			return BeginOperation(false, this, AsyncMethod.Search, userCallback, userState, new object[] {
				messageSet, fields, parameters
			});
		}
		public Task<ImapMessageCollection> SearchAsync(ImapMessageSet messageSet, ImapListFields fields, ImapSearchParameter[] parameters, object state = null) {
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}

			if (parameters == null) {
				throw new ArgumentNullException("parameters");
			}

			if (fields == 0) {
				throw new ArgumentException("No fields specified.", "fields");
			}

			// start asynchronous operation
			return CreateTask<ImapMessageCollection>(this, AsyncMethod.Search, state, new object[] {
				messageSet, fields, parameters
			});
		}

		/// <summary>
		/// Without a message set, the search runs over ImapMessageSet.All.
		/// </summary>
		internal IAsyncResult BeginSearch(ImapListFields fields, ImapSearchParameter[] parameters, AsyncCallback userCallback, object userState) {
			return this.BeginSearch(ImapMessageSet.All, fields, parameters, userCallback, userState);
		}

		public Task<ImapMessageCollection> SearchAsync(ImapListFields fields, ImapSearchParameter[] parameters, object state = null) {
			return this.SearchAsync(ImapMessageSet.All, fields, parameters, state);
		}

		internal ImapMessageCollection EndSearch(IAsyncResult asyncResult) {
			return (ImapMessageCollection)EndOperationChecked(asyncResult, this, "Search", new Enum[] { AsyncMethod.Search });
		}
		internal IAsyncResult BeginSetMessageFlags(ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, AsyncCallback userCallback, object userState) {
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}

			// Recent may appear in flags only when its bit is clear; any other combination passes
			// this check.
			if ((flags & ImapMessageFlags.Recent) != 0) {
				throw new ArgumentException(
					"The 'Recent' flag cannot be set by the client, it is assigned and cleared automatically by the server.", 
					"flags"
				);
			}
			// The keywords are validated before the operation starts, so invalid keywords fail
			// synchronously rather than inside the async run.
			ImapUtil.VerifyKeywords(keywords);

			// Code 16 is given as a number and must match what the runner expects for flag
			// changes.
			return BeginOperation(false, this, AsyncMethod.SetMessageFlags, userCallback, userState, new object[] {
				messageSet, action, flags, keywords
			});
		}
		public Task SetMessageFlagsAsync(ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags, string[] keywords, object state = null) {
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}

			if ((flags & ImapMessageFlags.Recent) != 0) {
				throw new ArgumentException(
					"The 'Recent' flag cannot be set by the client, it is assigned and cleared automatically by the server.", 
					"flags"
				);
			}
			ImapUtil.VerifyKeywords(keywords);

			return CreateTask<object>(this, AsyncMethod.SetMessageFlags, state, new object[] {
				messageSet, action, flags, keywords
			});
		}

		/// <summary>
		/// These shorter overloads pass null keywords, so only the system flags are changed.
		/// </summary>
		internal IAsyncResult BeginSetMessageFlags(ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback userCallback, object userState) {
			return this.BeginSetMessageFlags(messageSet, action, flags, null, userCallback, userState);
		}

		/// <summary>
		/// A single id becomes a one-message set built by ImapMessageSet.FromSequenceNumber or FromUniqueId.
		/// </summary>
		internal IAsyncResult BeginSetMessageFlags(int messageUniqueId, ImapFlagAction action, ImapMessageFlags flags, AsyncCallback userCallback, object userState) {
			return this.BeginSetMessageFlags(
				ImapMessageSet.FromSequenceNumber(messageUniqueId), action, flags, null, userCallback, userState
			);
		}
	}
}
