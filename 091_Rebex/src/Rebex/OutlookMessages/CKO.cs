using Rebex.IO;
using System.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// BinaryWriter over a SmartMemoryStream. D is the current length of the underlying stream.
	/// </summary>
	internal class CKO : BinaryWriter
	{
		public CKO() : base(new SmartMemoryStream())
		{
		}
		public long D
		{
			get
			{
				return base.BaseStream.Length;
			}
		}
	}
}
