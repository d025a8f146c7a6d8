/*
 * Holds one disk's path, key and change-tracking markers. The constructor derives fileName and a
 * hash from the path. Equals compares the descriptive fields one by one, and GetHashCode sums
 * their bytes and narrows the sum to an int through an overlay struct.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using CommonLogic.Components;

namespace UraniumVMware
{
	public class ThinDiskInfo
	{
		public string path;

		public string fileName;

		public string diskName;

		public int key;

		public string contentId;

		public string changeId;

		public string oldChangeId;

		public long oldChangeIdDate;

		public string hash;

		public string unitNumber;

		/// <summary>
		/// changeId and oldChangeId default to "*", and oldChangeIdDate defaults to 0.
		/// </summary>
		public ThinDiskInfo(string _path, int _key, string _contentId = "", string _changeId = "*", string _diskName = "", string _unitNumber = "")
		{
			this.path = _path;
			this.key = _key;
			this.contentId = _contentId;
			this.changeId = _changeId;
			this.diskName = _diskName;
			this.oldChangeId = "*";
			this.oldChangeIdDate = 0L;
			try
			{
				// fileName is the text after the last '/', or the whole path when there is none,
				// because LastIndexOf returns -1.
				this.fileName = this.path.Substring(this.path.LastIndexOf("/") + 1);
			}
			catch (Exception expr_27)
			{
				ProjectData.SetProjectError(expr_27);
				this.fileName = this.path;
				ProjectData.ClearProjectError();
			}
			// Hashes the path with every occurrence of fileName replaced by diskName, plus a fixed
			// suffix. For example, "[ds] vm/vm.vmdk" with diskName "Hard disk 1" hashes "[ds]
			// vm/Hard disk 1" followed by the suffix.
			this.hash = HashHelper.EncryptMD5standardPelnorix(this.path.Replace(this.fileName, this.diskName) + ";UraniumThinLSI", false);
			this.unitNumber = _unitNumber;
		}

		public override bool Equals(object obj)
		{
			// Convert.ChangeType returns a ThinDiskInfo unchanged. The fields are then compared in
			// turn; hash and unitNumber take no part.
			ThinDiskInfo thinDiskInfo = (ThinDiskInfo)Convert.ChangeType(RuntimeHelpers.GetObjectValue(obj), typeof(ThinDiskInfo));
			bool result;
			if (Operators.CompareString(thinDiskInfo.changeId, this.changeId, false) != 0)
			{
				result = false;
			}
			else if (Operators.CompareString(thinDiskInfo.contentId, this.contentId, false) != 0)
			{
				result = false;
			}
			else if (Operators.CompareString(thinDiskInfo.diskName, this.diskName, false) != 0)
			{
				result = false;
			}
			else if (Operators.CompareString(thinDiskInfo.fileName, this.fileName, false) != 0)
			{
				result = false;
			}
			else if (thinDiskInfo.key != this.key)
			{
				result = false;
			}
			else if (Operators.CompareString(thinDiskInfo.oldChangeId, this.oldChangeId, false) != 0)
			{
				result = false;
			}
			else if (thinDiskInfo.oldChangeIdDate != this.oldChangeIdDate)
			{
				result = false;
			}
			else if (Operators.CompareString(thinDiskInfo.path, this.path, false) != 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public override int GetHashCode()
		{
			long num = 0L;
			// Sums the ASCII byte values of the concatenated fields, leaving out oldChangeId and
			// unitNumber. Each summed field is also checked by Equals, so equal objects hash
			// equally. Non-ASCII characters count as '?' (63). key.ToString() always adds at least
			// one character, so the do-while never reads an empty array.
			byte[] bytes = Encoding.ASCII.GetBytes(this.changeId + this.contentId + this.diskName + this.fileName + this.key.ToString() + this.oldChangeIdDate.ToString() + this.path);
			int num2 = 0;
			do
			{
				byte b = bytes[num2];
				num += Convert.ToInt16(b);
				num2++;
			}
			while (num2 < bytes.Length);
			return this.LongToInteger(num);
		}

		/// <summary>
		/// Reinterprets the long through the overlay. On little-endian machines AsInt is the low 32
		/// bits, so a sum of 300 stays 300.
		/// </summary>
		public int LongToInteger(long value)
		{
			ThinDiskInfo.LongIntOverlay converter = default(ThinDiskInfo.LongIntOverlay);
			converter.AsLong = value;
			return converter.AsInt;
		}

		/// <summary>
		/// Both fields start at offset 0, so writing AsLong and reading AsInt share storage instead
		/// of converting.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		private struct LongIntOverlay
		{
			[FieldOffset(0)]
			public long AsLong;

			[FieldOffset(0)]
			public int AsInt;
		}
	}
}
