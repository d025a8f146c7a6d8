/*
 * Wraps another IWrapperNodeFormatter so that a node opened as Tagged is written by the inner
 * formatter under a fixed base type. Encoding goes to the encoder as the stored tag around the
 * inner formatter, and child, data and close calls pass straight through.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography.Asn1;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class WrapperFormatter : IWrapperNodeFormatter
	{
		private IWrapperNodeFormatter m_inner;
		private readonly int m_tag;
		private readonly Asn1Type m_baseType;

		public WrapperFormatter(IWrapperNodeFormatter inner, int tag, Asn1Type baseType)
		{
			// A null inner is rejected here because every member forwards to it.
			if (inner == null)
				throw new ArgumentNullException("inner");

			m_inner = inner;
			m_tag = tag;
			m_baseType = baseType;
		}

		internal IWrapperNodeFormatter Inner
		{
			get { return m_inner; }
		}

		public int Tag
		{
			get { return m_tag; }
		}

		#region IWrapperNodeFormatter Members

		public void OpenNode(Asn1Type type, bool constructed, int length)
		{
			Asn1Utils.ValidateFormatterParams(Asn1Type.Tagged, type, constructed);
			// The caller's type is checked against Tagged above, but the inner formatter receives
			// m_baseType from construction instead.
			m_inner.OpenNode(m_baseType, constructed, length);
		}

		public IWrapperNodeFormatter GetChildFormatter(Asn1Type type, bool constructed, int length)
		{
			return m_inner.GetChildFormatter(type, constructed, length);
		}

		public void WriteData(byte[] buffer, int offset, int length)
		{
			m_inner.WriteData(buffer, offset, length);
		}

		public void CloseNode()
		{
			m_inner.CloseNode();
		}

		void IWrapperNodeFormatter.Encode(WrapperEncoder encoder)
		{
			encoder.AppendTagged(m_tag, m_inner);
		}

		#endregion
	}
}
