using Rebex.Exchange;

namespace Rebex.Net
{
	/// <summary>
	/// Describes folder used in <see cref="Ews"/>.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsFolderInfo
	{
		private EwsFolderId _id;
		private EwsFolderId _parentId;
		private string _exchangeClass;
		private string _name;
		private string _relativePath;
		private int _childFolderCount;
		private int _itemCount;

		/// <summary>
		/// Id and ParentId stay null when the server omitted them.
		/// </summary>
		internal EwsFolderInfo(string relativePath, BaseFolder folder)
		{
			this.RelativePath = relativePath;

			if (folder.FolderId != null)
				this._id = new EwsFolderId(folder.FolderId.Id, folder.FolderId.ChangeKey);

			if (folder.ParentFolderId != null)
				this._parentId = new EwsFolderId(folder.ParentFolderId.Id, folder.ParentFolderId.ChangeKey);

			this.ExchangeClass = folder.FolderClass;
			this.Name = folder.DisplayName;
			// Counts the server did not report read as 0, so zero can mean unknown.
			this.ChildFolderCount = folder.ChildFolderCountSpecified ? folder.ChildFolderCount : 0;
			this.ItemsTotal = folder.TotalCountSpecified ? folder.TotalCount : 0;
		}

		/// <summary>
		/// Internal path the folder was listed under, stored as given.
		/// </summary>
		internal string RelativePath
		{
			get { return this._relativePath; }
			private set { this._relativePath = value; }
		}

		/// <summary>
		/// Unique folder identifier.
		/// </summary>
		public EwsFolderId Id
		{
			get { return this._id; }
		}
		
		/// <summary>
		/// Unique identifier of parent folder.
		/// </summary>
		public EwsFolderId ParentId
		{
			get { return this._parentId; }
		}

		/// <summary>
		/// Natural type of folder items.
		/// </summary>
		public string ExchangeClass
		{
			get { return this._exchangeClass; }
			private set { this._exchangeClass = value; }
		}

		/// <summary>
		/// Human-readable name of the folder.
		/// </summary>
		public string Name
		{
			get { return this._name; }
			private set { this._name = value; }
		}

		/// <summary>
		/// Number of child folders in the folder.
		/// </summary>
		public int ChildFolderCount
		{
			get { return this._childFolderCount; }
			private set { this._childFolderCount = value; }
		}

		/// <summary>
		/// Total number of items contained in the folder.
		/// </summary>
		public int ItemsTotal
		{
			get { return this._itemCount; }
			private set { this._itemCount = value; }
		}
	}
}
