using Rebex.IO;
using System.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// BinaryWriter over a SmartMemoryStream. D is the current length of the underlying stream.
	/// </summary>
	internal class SmartMemoryBinaryWriter : BinaryWriter
	{
		public SmartMemoryBinaryWriter() : base(new SmartMemoryStream())
		{
		}
		public long Length
		{
			get
			{
				return base.BaseStream.Length;
			}
		}
	}
}
