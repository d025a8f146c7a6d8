using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;

using X509 = Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// S/MIME capability collection. Collection item is of type SecureMimeCapability.
    /// </summary>
    [ComVisible(false)]
    public class	SecureMimeCapabilityCollection : CryptographicCollection, IAsn1Node
    {
        internal SecureMimeCapabilityCollection() : base ( Asn1Type.Sequence )
        {
        }

        /// <summary>
        /// Each child met while decoding becomes a new SecureMimeCapability appended to this
        /// collection; the type and index are ignored, so decoding into a non-empty collection adds
        /// to the existing items.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild ( Asn1Type type , bool constructed , int cindex )
        {
            IAsn1Node
            retVal = new SecureMimeCapability( );

            AddItem( retVal );
            return retVal;
        }
        /// <summary>
        /// Gets the 'SecureMimeCapability' enveloping item at the specified index.
        /// </summary>
        public SecureMimeCapability this [ int index ]
        {
            get
            {
                return ( SecureMimeCapability ) base [ index ];
            }
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException ( "value" );
                }
                base [ index ] = value;
            }
        }
        /// <summary>
        /// If possible, returns a <see cref="SecureMimeCapability"/> with
        /// the specified algorithm identifier,
        /// otherwise a null reference (Nothing in Visual Basic).
        /// </summary>
        public SecureMimeCapability this [string oid]
        {
            get
            {
                // The first capability whose OID value matches exactly (ordinal string comparison)
                // is returned, so a later duplicate OID is never found here; no match gives null
                // rather than an exception.
                if ( oid == null )
                    throw new ArgumentNullException ( "oid" );

                foreach ( SecureMimeCapability s in this )
                {
                    if ( s.Oid.Value == oid )
                        return s;
                }

                return null;
            }
        }
        /// <summary>
        /// Adds a specific capability structure to the collection.
        /// </summary>
        /// <param name="capability">Capability structure</param>
        public void Add ( SecureMimeCapability capability )
        {
            // Rejecting null here keeps the OID lookup from dereferencing a null item.
            if ( capability == null )
                throw new ArgumentNullException ( "capability" );

            AddItem( capability );
        }
        /// <summary>
        /// Removes the specified capability from the collection.
        /// </summary>
        /// <param name="capability">Capability</param>
        public void Remove ( SecureMimeCapability capability )
        {
            if ( capability == null )
                throw new ArgumentNullException ( "capability" );

            RemoveItem( capability );
        }

        /// <summary>
        /// Copies the collection elements to a specific array, starting at the specified index.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Index of the first item in the destination structure</param>
        public void CopyTo ( SecureMimeCapability [ ] array, int index )
        {
            base.CopyTo ( array, index );
        }
    }

    /// <summary>
    /// Collection of attributes.
    /// </summary>
    internal class	AttributeTypeCollection : CryptographicCollection, IAsn1Node
    {
        /// <summary>
        /// Matches the context index given to distinguished-name entries on decoding (0x10004 -
        /// 0x10000 = 4).
        /// </summary>
        private const int   c_cindex_contentType = 4;

        internal AttributeTypeCollection ( ) : base ( Asn1Type.Sequence )
        {
        }
        IAsn1Node IAsn1Node.GetChild ( Asn1Type type , bool constructed, int cindex )
        {
            IAsn1Node
            retVal;

            // Decoded indices carry 0x10000 above the context tag; subtracting it gives the index
            // stored on the wrapper, e.g. 0x10006 becomes 6. Any other index returns null and adds
            // nothing.
            switch ( cindex )
            {
                // adding implicit encapsulating tagged structures that are
                // optional when comming from an encoded structure
                case 0x10001:
                case 0x10002:
                case 0x10006:
                    retVal = new ImplicitTaggedNode ( new StringIO ( ), cindex - 0x10000, Asn1Type.IA5String );
                    break;
                case 0x10004:
                    retVal = new ImplicitTaggedNode ( new TrDistinguishedName ( ), cindex - 0x10000, Asn1Type.Sequence );
                    break;
                default:
                    return null;
            }
            AddItem( retVal );
            return retVal;
        }

        /// <summary>
        /// Adds an attribute with the specified object identifier value to the collection.
        /// </summary>
        /// <param name="value">OID value</param>
        /// <param name="attributeType">Type of the attribute</param>
        public void Add ( string value , AttributeType attributeType )
        {
            // The entry's context index is the numeric value of attributeType, which is what
            // ToStringArray filters on, so values added here are found there.
            AddItem( new ImplicitTaggedNode ( new StringIO ( Asn1Type.IA5String , EncodingTools.ASCII.GetBytes ( value ) ) , ( int ) attributeType , Asn1Type.IA5String ) );
        }

        /// <summary>
        /// Returns the matching values in collection order, or an empty array when none match;
        /// every item must be an ImplicitTaggedNode, and matching ones must hold a
        /// StringIO.
        /// </summary>
        internal string [ ] ToStringArray ( AttributeType type )
        {
            int
            cindex = ( int ) type;
            ArrayList
            retVal = new ArrayList();

            foreach ( ImplicitTaggedNode es in this )
            {
                if ( es.ContextIndex == cindex )
                {
                    retVal.Add ( ( ( StringIO ) es.Substructure ).Value );
                }
            }

            return ( string [ ] ) retVal.ToArray ( typeof ( string ) );
        }

        /// <summary>
        /// Only entries with context index 4 are taken; an empty array is returned when there are
        /// none.
        /// </summary>
        internal X509.DistinguishedName [ ] ToNameArray ( )
        {
            List<X509.DistinguishedName> names = new List<X509.DistinguishedName>();

            foreach ( ImplicitTaggedNode es in this )
            {
                if ( es.ContextIndex == c_cindex_contentType )
                {
                    names.Add ( ( ( TrDistinguishedName ) es.Substructure ).DistinguishedName );
                }
            }

            return names.ToArray();
        }
    }

    /// <summary>
    /// Wrapper class for issuer and serial number fields.
    /// </summary>
    internal class	UniqueIdentifier : IAsn1Node
    {
        /// <summary>
        /// Used for decoding; both fields stay null until GetChildByIndex fills them, and
        /// CheckDefaults rejects a result missing either one.
        /// </summary>
        internal UniqueIdentifier ( )
        {
        }

        /// <summary>
        /// Issuer identifier.
        /// </summary>
        private TrDistinguishedName
        mIssuerName;

        /// <summary>
        /// Certificate serial number.
        /// </summary>
        private INTEGER
        mSerialNumber;

        /// <summary>
        /// Certificate issuer identified via <see cref="X509.DistinguishedName"/>.
        /// </summary>
        /// <value>The issuer.</value>
        internal X509.DistinguishedName Issuer
        {
            get
            {
                return mIssuerName.DistinguishedName;
            }
        }

        /// <summary>
        /// Binary representation of a certificate's serial number.
        /// </summary>
        /// <value>The serial number.</value>
        internal byte[] SerialNumber
        {
            get
            {
                return mSerialNumber.Contents;
            }
        }


        /// <summary>
        /// Inicializes a new instance of the <see cref="UniqueIdentifier"/> class.
        /// </summary>
        /// <param name="issuer">Issuer distinguished name.</param>
        /// <param name="serial">Certificate serial number.</param>
        internal UniqueIdentifier ( X509.DistinguishedName issuer , byte [] serial )
        {
            // Wraps the issuer and serial without validating them; a null argument only surfaces
            // when the structure is used.
            this.mIssuerName = new TrDistinguishedName ( issuer );
            this.mSerialNumber = new INTEGER ( serial );
        }

        void IAsn1Node.LoadHeader ( Asn1Type type , bool constructed , int cindex )
        {
            BerDecoder.CheckType ( Asn1Type.Sequence , type , constructed );
        }
        IAsn1Node IAsn1Node.GetChild ( Asn1Type type , bool constructed , int cindex )
        {
            // Child 0 is the issuer and child 1 the serial number, the same order DataDump writes;
            // changing either side breaks round-tripping.
            switch ( cindex )
            {
                case 0:
                    this.mIssuerName = new TrDistinguishedName();
                    return this.mIssuerName;
                case 1:
                    this.mSerialNumber = new INTEGER();
                    return this.mSerialNumber;
            }
            return null;
        }
        /// <summary>
        /// The raw encoded bytes are not kept; only the decoded fields are.
        /// </summary>
        void IAsn1Node.LoadContents ( byte [] buffer , int offset , int count )
        {
            // not used here...
        }
        void IAsn1Node.EndLoading ( )
        {
            if ( this.mIssuerName == null )
            {
                throw new CryptographicException ( "Subject identifier does not contain an issuer." );
            }
            if ( this.mSerialNumber == null )
            {
                throw new CryptographicException ( "Subject identifier does not contain a serial number." );
            }
        }

        void IAsn1Node.EncodeTo(DerEncoder sendTo)
        {
            sendTo.WriteConstructed(Asn1Type.Sequence, new IAsn1Node[] { this.mIssuerName , this.mSerialNumber } );
        }
    }

    internal class OriginatorPublicKey : IAsn1Node
    {
        AlgorithmIdentifier mAlgorithmId;
        OCTET_STRING mOctetStringStructure;

        public OriginatorPublicKey( )
        {
        }

        public AlgorithmIdentifier Algorithm
        {
            get
            {
                return this.mAlgorithmId;
            }
        }
        public byte[] PublicKey
        {
            get
            {
                return this.mOctetStringStructure.Contents;
            }
        }

        void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int cindex)
        {
            BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
        }
        /// <summary>
        /// Child 0 is the algorithm and child 1 the key, matching the order written by DataDump.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int cindex)
        {
            switch (cindex)
            {
                case 0:
                    this.mAlgorithmId = new AlgorithmIdentifier();
                    return this.mAlgorithmId;
                case 1:
                    this.mOctetStringStructure = new OCTET_STRING();
                    return this.mOctetStringStructure;
                default:
                    return null;
            }
        }
        void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
        {
            // not used here...
        }
        /// <summary>
        /// Both parts are required; decoding fails when either child never appeared.
        /// </summary>
        void IAsn1Node.EndLoading()
        {
            if (this.mAlgorithmId == null)
                throw new CryptographicException("Originator identifier does not contain an algorithm.");
            if (this.mOctetStringStructure == null)
                throw new CryptographicException("Originator identifier does not contain a public key.");
        }

        void IAsn1Node.EncodeTo(DerEncoder sendTo)
        {
            sendTo.WriteConstructed(Asn1Type.Sequence, new IAsn1Node[2] 
            {
                this.mAlgorithmId,
                this.mOctetStringStructure
            });
        }
    }

    /// <summary>
    /// Wrapper class for a subject identified either by issuer and serial number or by key identifier.
    /// </summary>
    internal class	IssuerAndSerialNumber
    {
        private UniqueIdentifier
        mID;
        private OCTET_STRING
        mKeyIdentifier;
        private IAsn1Node
        mSubstructure;

        /// <summary>
        /// Inicializes a new instance of the <see cref="IssuerAndSerialNumber"/> class.
        /// </summary>
        /// <param name="id">Issuer identifier (= certificate identifier).</param>
        internal IssuerAndSerialNumber ( UniqueIdentifier id )
        {
            // Encoded as context tag 0 holding a sequence.
            this.mID = id;
            this.mSubstructure =
                new ImplicitTaggedNode ( this.mID , 0 , Asn1Type.Sequence );
        }

        /// <summary>
        /// Inicializes a new instance of the <see cref="IssuerAndSerialNumber"/> class.
        /// </summary>
        /// <param name="keyIdentifier">Subject key identifier.</param>
        internal IssuerAndSerialNumber ( OCTET_STRING keyIdentifier )
        {
            // Encoded as context tag 2 holding an octet string.
            this.mKeyIdentifier = keyIdentifier;
            this.mSubstructure =
                new ImplicitTaggedNode ( this.mKeyIdentifier , 2 , Asn1Type.OctetString );
        }

        /// <summary>
        /// Inicializes a new instance of the <see cref="IssuerAndSerialNumber"/> class.
        /// </summary>
        /// <param name="certIdentifier">Cert identifier to be configured as subject identifier.</param>
        internal IssuerAndSerialNumber(int certIdentifier)
        {
            int
                cindex = certIdentifier;
            // 0x10000 selects the tag-0 issuer-and-serial form and 0x10002 the tag-2 key
            // identifier form; any other value gets an empty structure, and ToSubjectIdentifier
            // then returns null.
            switch (cindex)
            {
                case 0x10000:
                    this.mID = new UniqueIdentifier();
                    this.mSubstructure =
                    new ImplicitTaggedNode (this.mID, 0, Asn1Type.Sequence);
                    break;
                case 0x10002:
                    this.mKeyIdentifier = new OCTET_STRING();
                    this.mSubstructure =
                    new ImplicitTaggedNode (this.mKeyIdentifier, 2, Asn1Type.OctetString);
                    break;
                default:
                    this.mSubstructure = WrapperNull.Null;
                    break;
            }
        }

        /// <summary>
        /// The issuer-and-serial form is preferred when set; null when neither was set.
        /// </summary>
        internal SubjectIdentifier ToSubjectIdentifier()
        {
            if (this.mID != null)
                return new SubjectIdentifier(mID);
            if (this.mKeyIdentifier != null)
                return new SubjectIdentifier(mKeyIdentifier);
            return null;
        }
        internal IAsn1Node GetStructure()
        {
            return this.mSubstructure;
        }
    }

    /// <summary>
    /// Subject identifier.
    /// </summary>
    internal class	SubjectIdentifierStructure : IAsn1Node
    {
        UniqueIdentifier
        m_issuerAndSerialNumber;

        OCTET_STRING
        mSubjectKeyIdentifier;

        OriginatorPublicKey
        mOriginatorPublicKey;

        IAsn1Node
        mSubstructure;

        internal SubjectIdentifierStructure ( ) : base ( )
        {
        }

        /// <summary>
        /// Precedence is issuer and serial, then key identifier, then originator key; a read sets
        /// only one, and an unrecognised alternative yields null.
        /// </summary>
        internal SubjectIdentifier ToSubjectIdentifier ( )
        {
            if ( m_issuerAndSerialNumber != null )
                return new SubjectIdentifier ( m_issuerAndSerialNumber );
            if ( this.mSubjectKeyIdentifier != null )
                return new SubjectIdentifier ( this.mSubjectKeyIdentifier );
            if (this.mOriginatorPublicKey != null)
                return new SubjectIdentifier(this.mOriginatorPublicKey);

            return null;
        }

        void IAsn1Node.LoadHeader ( Asn1Type type , bool constructed , int cindex )
        {
            BerDecoder.CheckType ( Asn1Type.Tagged , type , constructed );
            // The decoder's index picks the alternative: 0 is issuer and serial directly, 0x10000
            // a key identifier under tag 0, 0x10001 an originator public key under tag 1, anything
            // else an empty structure.
            switch ( cindex )
            {
                case 0: // UniqueIdentifier
                    this.mSubstructure = m_issuerAndSerialNumber = new UniqueIdentifier ( );
                    break;
                case 0x10000:
                    this.mSubjectKeyIdentifier = new OCTET_STRING( );
                    this.mSubstructure = new ImplicitTaggedNode ( this.mSubjectKeyIdentifier , 0 , Asn1Type.OctetString );
                    break;
                case 0x10001:
                    this.mOriginatorPublicKey = new OriginatorPublicKey();
                    this.mSubstructure = new ImplicitTaggedNode(this.mOriginatorPublicKey, 1, Asn1Type.Sequence);
                    break;
                default:
                    this.mSubstructure = WrapperNull.Null;
                    break;
            }
            // The chosen substructure must see the same type information, because every later call
            // is forwarded to it.
            this.mSubstructure.LoadHeader(type , constructed , cindex);
        }
        IAsn1Node IAsn1Node.GetChild ( Asn1Type type , bool constructed , int cindex )
        {
            if ( this.mSubstructure != null )
                return this.mSubstructure.GetChild( type , constructed , cindex );
            return null;
        }

        void IAsn1Node.LoadContents ( byte [ ] buffer , int offset , int count )
        {
            if ( this.mSubstructure != null )
                this.mSubstructure.LoadContents( buffer , offset , count );
        }

        void IAsn1Node.EndLoading ( )
        {
            if ( this.mSubstructure != null )
                this.mSubstructure.EndLoading( );
        }

        /// <summary>
        /// Requires a substructure to have been chosen by ReadTypeInformation first.
        /// </summary>
        void IAsn1Node.EncodeTo(DerEncoder writer)
        {
            this.mSubstructure.EncodeTo( writer );
        }
    }
}
