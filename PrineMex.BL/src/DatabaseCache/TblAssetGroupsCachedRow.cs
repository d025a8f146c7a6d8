/*
 * Represents a read-only asset group entry keyed by Id for the asset group cache. The private
 * setters are called only from the constructor, so the values never change after creation.
 */
using PrineMex.Utilities.Caching;


namespace PrineMex.BL.DatabaseCache
{

	public class TblAssetGroupsCachedRow : ICachedData<int>
	{
		private int _id;
		private string _name;
		private bool _dynamic;

		public TblAssetGroupsCachedRow(int id, string name, bool dynamic)
		{
			SetId(id);
			SetName(name);
			SetDynamic(dynamic);
		}

		public int Id
		{
			get
			{
				return _id;
			}
		}

		private void SetId(int value)
		{
			_id = value;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		private void SetName(string value)
		{
			_name = value;
		}

		public bool Dynamic
		{
			get
			{
				return _dynamic;
			}
		}

		private void SetDynamic(bool value)
		{
			_dynamic = value;
		}
	}
}
