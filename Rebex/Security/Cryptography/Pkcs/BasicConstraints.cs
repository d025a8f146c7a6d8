using System;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Certificate authority flag and path length constraint.
	/// </summary>
	internal class BasicConstraints : IAsn1Node
	{
		private BOOLEAN isAuthority;
		private INTEGER pathLength;

		public BasicConstraints() { }

		/// <summary>
		/// A missing flag means the subject is not a certificate authority.
		/// </summary>
		public bool IsAuthority
		{
			get
			{
				if (isAuthority == null)
				{
					return false;
				}
				return isAuthority.IsTrue();
			}
		}
		
		/// <summary>
		/// A missing path length means no limit. It is reported as Int32.MaxValue so callers can
		/// compare a depth against it without a special case.
		/// </summary>
		public int PathLengthConstraint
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

		void IAsn1Node.LoadHeader(Asn1Type tag, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, tag, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type tag, bool constructed, int index)
		{
			switch (index)
			{
				case 0x00:
					isAuthority = new BOOLEAN();
					return isAuthority;

				case 0x01:
					pathLength = new INTEGER();
					return pathLength;
			}
			return null;
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.LoadContents(byte[] data, int length, int level)
		{
		}

		/// <summary>
		/// Same order as GetChild reads them: authority flag, then path length.
		/// </summary>
		void IAsn1Node.EncodeTo(DerEncoder output)
		{
			DerEncoder writer = output;
			IAsn1Node[] array = new IAsn1Node[2];
			int constructed = 0;
			IAsn1Node wW = this.isAuthority;
			array[constructed] = wW;
			IAsn1Node wW2 = this.pathLength;
			array[1] = wW2;

			writer.WriteSequence(array);
		}
	}
}
