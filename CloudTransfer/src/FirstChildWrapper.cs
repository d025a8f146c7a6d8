/*
 * Presents a node whose Name, Elements and FindElement results all come from the first child
 * returned by GetChildren, so the wrapper takes on that child's identity while reporting Function
 * as its kind and no parent or text.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
///   Node that passes its name and elements through to its first child.
/// </summary>
internal sealed class FirstChildWrapper : ChildCollectionBase<INode>, IBaseEntity, IEntryCollection, ISpatialElement,
	IDescribable, IEntryOwner, INode
{
	public FirstChildWrapper(INode next, INode additionalNode)
		: base(next, additionalNode)
	{
	}

	public IEntryProvider Parent => null;

	public NodeKind Kind => NodeKind.Function;

	public string Name
	{
		get
		{
			// With no children, falls back to an empty string rather than null.
			INode first = this.GetChildren().FirstOrDefault();
			if (first == null)
			{
				return string.Empty;
			}

			return first.Name;
		}
	}

	public string Text => null;

	public IEnumerable<IElement> Elements
	{
		get
		{
			INode first = this.GetChildren().FirstOrDefault();
			if (first == null)
			{
				return Enumerable.Empty<IElement>();
			}

			return first.Elements;
		}
	}

	public IElement FindElement(string name)
	{
		INode first = this.GetChildren().FirstOrDefault();
		if (first == null)
		{
			return null;
		}

		return first.FindElement(name);
	}
}
