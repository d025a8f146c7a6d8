using System;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Certificate authority flag and path length constraint.
	/// </summary>
	internal class WJ : WW
	{
		private AA isAuthority;
		private INTEGER pathLength;

		public WJ() { }

		/// <summary>
		/// A missing flag means the subject is not a certificate authority.
		/// </summary>
		public bool IE
		{
			get
			{
				if (isAuthority == null)
				{
					return false;
				}
				return isAuthority.RG();
			}
		}
		
		/// <summary>
		/// A missing path length means no limit. It is reported as Int32.MaxValue so callers can
		/// compare a depth against it without a special case.
		/// </summary>
		public int BE
		{
			get
			{
				if (pathLength == null)
				{
					return Int32.MaxValue;
				}
				return pathLength.GetValueInt32();
			}
		}

		void WW.UK(Asn1Type tag, bool constructed, int length)
		{
			HO.IT(Asn1Type.Sequence, tag, constructed);
		}

		WW WW.GK(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
				case 0x00:
					isAuthority = new AA();
					return isAuthority;

				case 0x01:
					pathLength = new INTEGER();
					return pathLength;
			}
			return null;
		}

		void WW.NK()
		{
		}

		void WW.LK(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Same order as GK reads them: authority flag, then path length.
		/// </summary>
		void WW.EK(PO output)
		{
			PO writer = output;
			WW[] array = new WW[2];
			int constructed = 0;
			WW wW = this.isAuthority;
			array[constructed] = wW;
			WW wW2 = this.pathLength;
			array[1] = wW2;

			writer.U(array);
		}
	}
}
