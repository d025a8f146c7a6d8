/*
 * Abstract base that adds an active flag, read and written through explicit get and set methods,
 * to the NamedItemCollection constructors.
 */
using System.Runtime.InteropServices;

/// <summary>
/// In XAML markup, element content is assigned to the Items member.
/// </summary>
[System.Windows.Markup.ContentProperty("Items")]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class ItemCollectionBase : NamedItemCollection
{
	/// <summary>
	/// Starts false; only SetIsActive changes it.
	/// </summary>
	private bool _isActive;

	protected ItemCollectionBase() : base()
	{ }

	protected ItemCollectionBase(string key) : base(key)
	{ }

	protected ItemCollectionBase(string key, string data) : base(key, data)
	{ }

	public bool GetIsActive()
	{
		return _isActive;
	}

	public void SetIsActive(bool value)
	{
		_isActive = value;
	}
}
