namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents a collection of <see cref="AlgorithmIdentifier"/> objects.
	/// </summary>
	internal class AlgorithmIdentifierCollection : CryptographicCollection, IAsn1Node
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AlgorithmIdentifierCollection"/> class.
		/// </summary>
		public AlgorithmIdentifierCollection() : base(Asn1Type.Set)
		{
		}

		/// <summary>
		/// Each call creates a new AlgorithmIdentifier, passes it to Add and returns that same
		/// instance, whatever the type, tag or index. So every child requested grows the collection
		/// by one.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool explicitTag, int index)
		{
			var node = new AlgorithmIdentifier();
			Add(node);
			return node;
		}

		/// <summary>
		/// Gets the <see cref="AlgorithmIdentifier"/> at the specified index.
		/// </summary>
		/// <value>The algorithm identifier.</value>
		public AlgorithmIdentifier this[int index]
		{
			// The cast throws InvalidCastException if the element at index is not an
			// AlgorithmIdentifier.
			get { return (AlgorithmIdentifier)base[index]; }
		}

		/// <summary>
		/// Adds an algorithm identifier to the collection.
		/// </summary>
		/// <param name="node">The node.</param>
		public void Add(AlgorithmIdentifier node)
		{
			base.AddItem(node);
		}

		/// <summary>
		/// Removes the algorithm identifier at the specified index.
		/// </summary>
		/// <param name="index">The node index.</param>
		public void RemoveAt(int index)
		{
			RemoveItemAt(index);
		}
	}
}
