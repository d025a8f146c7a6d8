using System;
using System.IO;

namespace Rebex.OutlookMessages
{
	/// <summary>
	/// Attachment list. Each new RQO receives the current count, which is the index it takes when
	/// appended.
	/// </summary>
	internal class JQO : TQO<RQO>
	{
		internal JQO(TKO D) : base(D)
		{
		}
		public RQO U(TKO D)
		{
			return this.U(D, null);
		}
		public RQO U(TKO D, string C)
		{
			return this.U(new RQO(this.N, D, this.V.Count, C));
		}
		public RQO U(string D)
		{
			return this.U(D, (string)null);
		}
		public RQO U(string D, string C)
		{
			RQO result;
			// The file is closed once U returns. RQO receives only the file-name part of the path.
			using (FileStream fileStream = File.OpenRead(D))
			{
				result = this.U(fileStream, Path.GetFileName(D), C);
			}
			return result;
		}
		public RQO U(Stream D)
		{
			string fileName = YK.C(D);
			return this.U(D, fileName, null);
		}
		public RQO U(Stream D, string C, string O)
		{
			return this.U(new RQO(this.N, D, this.V.Count, C, O));
		}
		public RQO U(Stream D, string C, string O, string A, string T, string J)
		{
			return this.U(new RQO(this.N, D, this.V.Count, C, O, A, T, J));
		}
		public RQO U(Stream D, string C, string O, string A, string T, string J, string R)
		{
			return this.U(new RQO(this.N, D, this.V.Count, C, O, A, T, J, R));
		}
		public RQO OC(Stream D, string C, string O, string A, string T)
		{
			// Hidden variants pass null as the fifth argument and set AttachmentHidden before the
			// item is added.
			RQO attachment = new RQO(this.N, D, this.V.Count, C, null, O, A, T);
			attachment.N.U(PropertyTag.AttachmentHidden, true);
			return this.U(attachment);
		}
		public RQO OC(Stream D, string C, string O, string A, string T, string J)
		{
			RQO attachment = new RQO(this.N, D, this.V.Count, C, null, O, A, T, J);
			attachment.N.U(PropertyTag.AttachmentHidden, true);
			return this.U(attachment);
		}
	}
}
