/*
 * Converts between raw and ASN.1 forms of DSA signatures and S/MIME capabilities, and collects
 * signature validation flags. DsaSignature turns a 40-byte r-then-s signature into a SEQUENCE of
 * two INTEGERs and back. SecureMimeCapability is a SEQUENCE of an object identifier and optional
 * parameters. For each IAsn1Node type, GetChild creates the field for each decoded element,
 * EndLoading then rejects a sequence that lacks a required element, and EncodeTo writes the fields
 * back as a SEQUENCE. SignatureValidationResult ORs status flags from several checks into one
 * result.
 */
using System;
using System.Security.Cryptography;

using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class DsaSignature : IAsn1Node
	{
		private INTEGER rValue;
		private INTEGER sValue;
		public DsaSignature() { }
		public DsaSignature(byte[] signature)
		{
			// The raw form is exactly 20 bytes of r followed by 20 bytes of s, so any other length
			// is rejected.
			if (signature.Length != 40)
			{
				throw new ArgumentException("Invalid signature.", "signature");
			}
			// The padding is 1 when the top bit is set, which adds a leading zero byte so the DER
			// INTEGER stays positive. For example, a first byte of 0x80 gives a 21-byte rBytes,
			// with the 20 bytes copied in at offset 1.
			int rPadding = signature[0] >> 7;
			int sPadding = signature[20] >> 7;
			byte[] rBytes = new byte[20 + rPadding];
			byte[] sBytes = new byte[20 + sPadding];
			Array.Copy(signature, 0, rBytes, rBytes.Length - 20, 20);
			Array.Copy(signature, 20, sBytes, sBytes.Length - 20, 20);
			this.rValue = new INTEGER(rBytes);
			this.sValue = new INTEGER(sBytes);
		}
		public byte[] ToRawSignature()
		{
			// Each value is taken as exactly 20 bytes so that r and s fill fixed halves of the
			// 40-byte result.
			byte[] rBytes = INTEGER.ToBinary(this.rValue.Contents, 20, 20);
			byte[] sBytes = INTEGER.ToBinary(this.sValue.Contents, 20, 20);
			byte[] result = new byte[40];
			Array.Copy(rBytes, 0, result, 0, 20);
			Array.Copy(sBytes, 0, result, 20, 20);
			return result;
		}
		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			// Element 0 is r and element 1 is s. Any further element returns null.
			int position = index;
			switch (position)
			{
				case 0:
					this.rValue = new INTEGER();
					return this.rValue;
				case 1:
					this.sValue = new INTEGER();
					return this.sValue;
				default:
					return null;
			}
		}
		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count) { }
		void IAsn1Node.EndLoading()
		{
			// A sequence that yields fewer than two INTEGERs leaves a field null and fails here.
			if (this.rValue == null)
			{
				throw new System.Security.Cryptography.CryptographicException("R value not found in DSS signature.");
			}
			if (this.sValue == null)
			{
				throw new System.Security.Cryptography.CryptographicException("S value not found in DSS signature.");
			}
		}
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			DerEncoder output = writer;
			IAsn1Node[] items = new IAsn1Node[2];
			items[0] = this.rValue;
			items[1] = this.sValue;
			output.WriteSequence(items);
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class SignatureValidationResult
	{
		private SignatureValidationStatus status;
		private ValidationStatus certificateStatus;

		internal SignatureValidationResult() { }

		public SignatureValidationStatus Status => this.status;
		public ValidationStatus CertificateValidationStatus => this.certificateStatus;
		/// <summary>
		/// Valid only while no flag at all has been added by AddStatus, Merge or
		/// AddCertificateResult.
		/// </summary>
		public bool Valid => this.status == 0;

		internal void AddStatus(SignatureValidationStatus value)
		{
			this.status |= value;
		}

		internal void Merge(SignatureValidationResult other)
		{
			this.status |= other.status;
			this.certificateStatus |= other.certificateStatus;
		}

		/// <summary>
		/// The certificate's flags are always kept. An invalid certificate also marks the signature
		/// as CertificateNotValid, so Valid becomes false.
		/// </summary>
		internal void AddCertificateResult(ValidationResult result)
		{
			this.certificateStatus |= result.Status;
			if (!result.Valid)
			{
				this.status |= SignatureValidationStatus.CertificateNotValid;
			}
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class SecureMimeCapability : IAsn1Node
	{
		private OBJECT_IDENTIFIER identifier;
		private EncodedValue parametersValue;
		internal SecureMimeCapability() { }
		public SecureMimeCapability(ObjectIdentifier oid)
			: this(oid, null) { }
		/// <summary>
		/// Parameters are BER-decoded at construction into an EncodedValue, so the bytes are parsed
		/// here rather than at encoding time.
		/// </summary>
		public SecureMimeCapability(ObjectIdentifier oid, byte[] parameters)
		{
			identifier = new OBJECT_IDENTIFIER(oid);
			if (parameters != null)
			{
				EncodedValue value = new EncodedValue();
				BerDecoder.Decode(value, parameters);
				this.parametersValue = value;
			}
		}
		public ObjectIdentifier Oid => identifier.Oid;
		public byte[] Parameters
		{
			get
			{
				if (this.parametersValue == null)
				{
					return null;
				}
				// Returns null when there are no parameters. Otherwise it returns the encoded
				// bytes held by the EncodedValue.
				return this.parametersValue.Encoded;
			}
		}
		internal SecureMimeCapability Copy()
		{
			SecureMimeCapability capability = new SecureMimeCapability();
			// The identifier object is shared with the copy; only the parameters go through Clone.
			capability.identifier = this.identifier;
			if (this.parametersValue != null)
			{
				capability.parametersValue = this.parametersValue.Clone();
			}
			return capability;
		}
		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			int position = index;
			switch (position)
			{
				// Element 0 is the identifier. Element 1, when present, is kept as an opaque
				// encoded value.
				case 0:
					identifier = new OBJECT_IDENTIFIER();
					return identifier;
				case 1:
					this.parametersValue = new EncodedValue();
					return this.parametersValue;
				default:
					return null;
			}
		}
		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count) { }
		void IAsn1Node.EndLoading()
		{
			// Parameters are optional, but a capability without an identifier is rejected.
			if (this.identifier == null)
			{
				throw new CryptographicException("S/MIME capability does not contain an identifier.");
			}
		}
		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			IAsn1Node[] single;
			// With no parameters, the capability encodes as a one-element SEQUENCE holding only
			// the identifier.
			if (this.parametersValue == null)
			{
				DerEncoder output = writer;
				single = new IAsn1Node[1];
				single[0] = this.identifier;
				output.WriteSequence(single);
				return;
			}
			DerEncoder target = writer;
			IAsn1Node[] pair = new IAsn1Node[2];
			pair[0] = this.identifier;
			pair[1] = this.parametersValue;
			target.WriteSequence(pair);
		}
	}
}
