namespace Rebex.IO
{
	/// <summary>
	/// Represents a tree node for entry browse tree.
	/// </summary>
	internal class EntryTreeNode
	{
		/// <summary>
		/// The ID of this node.
		/// </summary>
		public int Id;
		/// <summary>
		/// Reference to the right child node.
		/// </summary>
		public EntryTreeNode Right;
		/// <summary>
		/// Reference to the left child node.
		/// </summary>
		public EntryTreeNode Left;
		/// <summary>
		/// Reference to the parent node.
		/// </summary>
		public EntryTreeNode Parent;
		/// <summary>
		/// The directory entry of this node.
		/// </summary>
		public CompoundFileEntry Entry;

		/// <summary>
		/// Left, Right and Parent start as null; the caller links the nodes.
		/// </summary>
		public EntryTreeNode(CompoundFileEntry entry, int id)
		{
			this.Id = id;
			this.Entry = entry;
		}

		public override string ToString()
		{
			// Delegates to Entry, so Entry must be non-null.
			return this.Entry.ToString();
		}
	}
}
