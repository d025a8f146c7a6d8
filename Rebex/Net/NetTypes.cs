/*
 * Declares the public value types of a networking API for SMTP, SSH and TLS. These are event
 * handler delegates, state enums, and Flags enums whose bits callers OR together into masks to
 * choose algorithms, cipher suites, versions and options. Internal enums and the CipherSuiteGroups
 * masks group TlsCipherSuite bits. No code here runs: masks are built with | and tested with &, so
 * a new flag member needs a bit no other single member uses. A second namespace holds internal
 * enums and PropertyDataType codes, where each multi-valued code is the single-valued code plus
 * 0x1000, e.g. Integer32 0x0003 becomes 0x1003. Public types carry ComVisible(false), so COM type
 * export leaves them out.
 */
namespace Rebex.Net {
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;

    /// <summary>
    /// Delegates here follow the (object sender, args) shape of .NET events, so any method with
    /// that signature can be attached with +=.
    /// </summary>
    [ComVisible(false)]
    public delegate void SmtpRejectedRecipientEventHandler(object sender, SmtpRejectedRecipientEventArgs e);

    [ComVisible(false)]
    public delegate void SmtpResponseReadEventHandler(object sender, SmtpResponseReadEventArgs e);

    /// <summary>
    /// Obsolete makes every use a compiler warning that points to SslMode, and Browsable(false)
    /// with EditorBrowsable(Never) hide the enum from property grids and IntelliSense. Its distinct
    /// values 0, 1 and 2 equal None, Implicit and Explicit in SslMode.
    /// </summary>
    [Obsolete("This enum is deprecated. Use SslMode instead."), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ComVisible(false)]
    public enum SmtpSecurity {
        Unsecure = 0,
        Implicit = 1,  // SSL/TLS after connect
        Explicit = 2, // STARTTLS
        /// <summary>
        /// Secure is an alias with the same value 2 as Explicit, so Enum.ToString may print either
        /// name for that value, and a switch cannot list both as separate cases.
        /// </summary>
        Secure = Explicit
    }

    [ComVisible(false)]
    public enum SmtpState {
        Disconnected,
        Connecting,
        Ready,
        Sending,
        Reading,
        Processing,
        Disposed,
        Pipelining,
	}

    [ComVisible(false)]
    public delegate void SmtpStateChangedEventHandler(object sender, SmtpStateChangedEventArgs e);

    [ComVisible(false)]
    public delegate void SmtpTransferProgressEventHandler(object sender, SmtpTransferProgressEventArgs e);

    [ComVisible(false)]
    public enum SmtpTransferState {
        None,
        Sending = 2,
    }

    [ComVisible(false)]
    public enum SocketSelectMode { 
        SelectRead
    }

    [ComVisible(false)]
    public enum SocketState { 
        NotConnected,
        Connected
    }

    [ComVisible(false), Flags()]
    public enum SshAuthenticationMethod {
        None = 0,
        Password = 0x01,
        KeyboardInteractive = 0x02,
        PublicKey = 0x04,
        GssapiWithMic = 0x08,
        Any = Password | KeyboardInteractive | PublicKey | GssapiWithMic
    }

    [ComVisible(false)]
    public delegate void SshAuthenticationRequestEventHandler(object sender, SshAuthenticationRequestEventArgs e);

    [ComVisible(false)]
    public enum SshChannelExtendedDataMode {        
        Discard,
        TreatAsNormalData,
        NormalAndStderrSeparately
    }

    [ComVisible(false)]
    public enum SshChannelState {
        None,
        Connected,
        Closed
    }

    [ComVisible(false)]
    public enum SshChannelType {
        Session,
        DirectTcpIp,
        ForwardedTcpIp,
    }

    [ComVisible(false), Flags()]
    public enum SshEncryptionAlgorithm : long {
        None = 0,
        RC4 = 0x01,
        TripleDES = 0x02,
        AES = 0x04,
        Blowfish = 0x08,
        Twofish = 0x10,
        Any = RC4 | TripleDES | AES | Blowfish | Twofish
    }

    [ComVisible(false), Flags()]
    public enum SshEncryptionMode {
        None = 0,
        CBC = 0x01,
        CTR = 0x02,
        Any = CBC | CTR
    }

    [ComVisible(false)]
    public enum SshExceptionStatus {
        UnclassifiableError,
        ConnectFailure,
        ConnectionClosed,
        ProtocolError,
        UnexpectedMessage,
        Timeout,
        OperationFailure,
        PasswordChangeRequired,
        SocketError
    }

    [ComVisible(false)]
    public delegate void SshFingerprintEventHandler(object sender, SshFingerprintEventArgs e);

    [ComVisible(false)]
    public enum SshGssApiMechanisms {
        Ntlm = 0x01,
        KerberosV5 = 0x02,
    }

    [ComVisible(false), Flags()]
    public enum SshHostKeyAlgorithm {
        None = 0,
        RSA = 0x01,
        DSS = 0x02,
        Certificate = 0x04,
        ED25519 = 0x08,
        ECDsaNistP256 = 0x10,
        ECDsaNistP384 = 0x20,
        ECDsaNistP521 = 0x40,
        Any = RSA | DSS | Certificate | ED25519 | ECDsaNistP256 | ECDsaNistP384 | ECDsaNistP521
    }

    [ComVisible(false), Flags()]
    public enum SshMacAlgorithm : long {
        None = 0,
        MD5 = 0x01,
        SHA1 = 0x02,
        SHA256 = 0x04,
        SHA512 = 0x08,
        Any = MD5 | SHA1 | SHA256 | SHA512,
    }

    [ComVisible(false)]
    public delegate void SshMessageEventHandler(object sender, SshMessageEventArgs e);

    [ComVisible(false), Flags()]
    public enum SshOptions {
        None = 0,
        DoNotSplitChannelPackets = 0x01,
        WaitForServerWelcomeMessage = 0x00010000,
        TryPasswordFirst = 0x00020000,
        PostponeChannelClose = 0x00040000,
        EnableSignaturePadding = 0x00080000,
        EnsureKeyAcceptable = 0x00100000,
    }

    [ComVisible(false)]
    public enum SshPasswordChangeResult {
        Success,
        ChangedButNotAuthenticated,
        Failure,
    }

    [ComVisible(false)]
    public enum SshPrivateKeyFormat {
        Pkcs8,
        Putty,
        OpenSsh,
        NewOpenSsh = 4,
    }

    [ComVisible(false)]
    public enum SshPublicKeyFormat {
        Ssh2Base64,
        Ssh2Raw,
    }

    [ComVisible(false)]
    public enum SshState {
        None,
        Connecting,
        KeyExchange,
        Ready = 4,
	    Closed,
    }

    [ComVisible(false)]
    public enum SslMode {
        None,
        Implicit,
        Explicit,
    }

    /// <summary>
    /// Values are explicit and sparse, with gaps such as 17, 27 and 39 to 42, so no member may be
    /// renumbered. Every code is below 128 and Flag24 to Flag27 sit at bits 24 to 27, so a code and
    /// flags can share one int and be split by masking with 0xFF and 0x0F000000.
    /// </summary>
    internal enum InternalCode {
        Code15 = 15, Code16 = 16, Code18 = 18, Code19 = 19, Code20 = 20, Code21 = 21, Code22 = 22, Code23 = 23,
        Code24 = 24, Code25 = 25, Code26 = 26, Code28 = 28, Code29 = 29, Code30 = 30, Code31 = 31, Code32 = 32,
        Code33 = 33, Code34 = 34, Code35 = 35, Code36 = 36, Code37 = 37, Code38 = 38, Code43 = 43, Code44 = 44,
        Code45 = 45, Code46 = 46, Code47 = 47, Code48 = 48, Code50 = 50, Code54 = 54, Code58 = 58, Code59 = 59,
        Code63 = 63, Code65 = 65, Code66 = 66, Code69 = 69, Code71 = 71, Code72 = 72, Code74 = 74, Code75 = 75,
        Code76 = 76, Code77 = 77, Code78 = 78, Code81 = 81, Code82 = 82, Code83 = 83, Code84 = 84, Code85 = 85,
        Code86 = 86,
        Flag24 = 1 << 24, Flag25 = 1 << 25, Flag26 = 1 << 26, Flag27 = 1 << 27,
    }

    /// <summary>
    /// Gives the owned socket and a bool Poll through one contract, so callers need not know the
    /// owner's concrete type.
    /// </summary>
    internal interface ISocketOwner {
        bool Poll();
        ISocket Socket { get; }
    }

    [ComVisible(false)]
    public enum TlsBulkCipherAlgorithm {
        None,
        RC4,
        RC2,
        DES,
        TripleDES,
        AES,
        Twofish,
    }

    [ComVisible(false)]
    public enum TlsCertificateAcceptance {
        Accept = 0,
        CommonNameMismatch = -1,
        RevocationCheckFailed = -2,
        UnsupportedSignatureAlgorithm = -3,
        Bad = 42,
        Unsupported = 43,
        Revoked = 44,
        Expired = 45,
        UnknownAuthority = 48,
        /// <summary>
        /// Other is declared last but is 46, between Expired 45 and UnknownAuthority 48, so
        /// declaration order differs from numeric order here.
        /// </summary>
        Other = 46,
    }

    [ComVisible(false)]
    public enum TlsCertificatePolicy {
        NoClientCertificate,
        AllowClientCertificate,
        RequireClientCertificate,
    }

    [ComVisible(false), Flags()]
    public enum TlsCipherSuite : long {
        None = 0L,
        RSA_EXPORT_WITH_RC4_40_MD5 = 1L << 0,
        RSA_WITH_RC4_128_MD5 = 1L << 1,
        RSA_WITH_RC4_128_SHA = 1L << 2,
        RSA_EXPORT_WITH_RC2_CBC_40_MD5 = 1L << 3,
        RSA_EXPORT_WITH_DES40_CBC_SHA = 1L << 4,
        RSA_WITH_DES_CBC_SHA = 1L << 5,
        RSA_WITH_3DES_EDE_CBC_SHA = 1L << 6,
        RSA_EXPORT1024_WITH_DES_CBC_SHA = 1L << 7,
        RSA_EXPORT1024_WITH_RC4_56_SHA = 1L << 8,
        RSA_WITH_AES_128_CBC_SHA = 1L << 9,
        RSA_WITH_AES_256_CBC_SHA = 1L << 10,
        DHE_DSS_EXPORT_WITH_DES40_CBC_SHA = 1L << 11,
        DHE_DSS_WITH_DES_CBC_SHA = 1L << 12,
        DHE_DSS_WITH_3DES_EDE_CBC_SHA = 1L << 13,
        DHE_DSS_WITH_AES_128_CBC_SHA = 1L << 14,
        DHE_DSS_WITH_AES_256_CBC_SHA = 1L << 15,
        DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA = 1L << 16,
        DHE_DSS_EXPORT1024_WITH_RC4_56_SHA = 1L << 17,
        DHE_DSS_WITH_RC4_128_SHA = 1L << 18,
        DHE_RSA_EXPORT_WITH_DES40_CBC_SHA = 1L << 19,
        DHE_RSA_WITH_DES_CBC_SHA = 1L << 20,
        DHE_RSA_WITH_3DES_EDE_CBC_SHA = 1L << 21,
        DHE_RSA_WITH_AES_128_CBC_SHA = 1L << 22,
        DHE_RSA_WITH_AES_256_CBC_SHA = 1L << 23,
        RSA_WITH_AES_128_CBC_SHA256 = 1L << 24,
        RSA_WITH_AES_256_CBC_SHA256 = 1L << 25,
        DHE_DSS_WITH_AES_128_CBC_SHA256 = 1L << 26,
        DHE_RSA_WITH_AES_128_CBC_SHA256 = 1L << 27,
        DHE_DSS_WITH_AES_256_CBC_SHA256 = 1L << 28,
        DHE_RSA_WITH_AES_256_CBC_SHA256 = 1L << 29,
        ECDHE_RSA_WITH_AES_128_CBC_SHA = 1L << 30,
        ECDHE_RSA_WITH_AES_256_CBC_SHA = 1L << 31,
        ECDHE_RSA_WITH_AES_128_CBC_SHA256 = 1L << 32,
        ECDHE_RSA_WITH_AES_256_CBC_SHA384 = 1L << 33,
        ECDHE_RSA_WITH_3DES_EDE_CBC_SHA = 1L << 34,
        ECDHE_RSA_WITH_RC4_128_SHA = 1L << 35,

        /// <summary>
        /// Anonymous suites run downward from bit 62 to bit 53, with bit 56 left unnamed, well
        /// above the bits 0 to 35 used by the suites before them.
        /// </summary>
        DH_anon_WITH_RC4_128_MD5 = 1L << 62,
        DH_anon_WITH_3DES_EDE_CBC_SHA = 1L << 61,
        DH_anon_WITH_DES_CBC_SHA = 1L << 60,
        DH_anon_EXPORT_WITH_RC4_40_MD5 = 1L << 59,
        DH_anon_EXPORT_WITH_DES40_CBC_SHA = 1L << 58,
        DH_anon_WITH_AES_256_CBC_SHA256 = 1L << 57,
        DH_anon_WITH_AES_128_CBC_SHA256 = 1L << 55,
        DH_anon_WITH_AES_128_CBC_SHA = 1L << 54,
        DH_anon_WITH_AES_256_CBC_SHA = 1L << 53,

        /// <summary>
        /// Secure collects the AES CBC suites with SHA, SHA256 or SHA384 MACs and the four 3DES EDE
        /// CBC suites of RSA, DHE_DSS, DHE_RSA and ECDHE_RSA; no RC4, single DES, export or DH_anon
        /// suite is in it.
        /// </summary>
        Secure = RSA_WITH_AES_128_CBC_SHA | DHE_DSS_WITH_AES_128_CBC_SHA | DHE_DSS_WITH_AES_256_CBC_SHA | RSA_WITH_AES_256_CBC_SHA
            | DHE_RSA_WITH_AES_128_CBC_SHA | DHE_RSA_WITH_AES_256_CBC_SHA | RSA_WITH_AES_128_CBC_SHA256 | RSA_WITH_AES_256_CBC_SHA256
            | DHE_DSS_WITH_AES_128_CBC_SHA256 | DHE_RSA_WITH_AES_128_CBC_SHA256 | DHE_DSS_WITH_AES_256_CBC_SHA256 | DHE_RSA_WITH_AES_256_CBC_SHA256
            | ECDHE_RSA_WITH_AES_128_CBC_SHA | ECDHE_RSA_WITH_AES_256_CBC_SHA | ECDHE_RSA_WITH_AES_128_CBC_SHA256 | ECDHE_RSA_WITH_AES_256_CBC_SHA384
            | RSA_WITH_3DES_EDE_CBC_SHA | DHE_DSS_WITH_3DES_EDE_CBC_SHA | DHE_RSA_WITH_3DES_EDE_CBC_SHA | ECDHE_RSA_WITH_3DES_EDE_CBC_SHA,

        /// <summary>
        /// Anonymous is the OR of all nine DH_anon bits, 53 to 62 except 56.
        /// </summary>
        Anonymous = DH_anon_WITH_RC4_128_MD5 | DH_anon_WITH_3DES_EDE_CBC_SHA | DH_anon_WITH_DES_CBC_SHA | DH_anon_EXPORT_WITH_RC4_40_MD5 | DH_anon_EXPORT_WITH_DES40_CBC_SHA 
            | DH_anon_WITH_AES_256_CBC_SHA256 | DH_anon_WITH_AES_128_CBC_SHA256 | DH_anon_WITH_AES_128_CBC_SHA | DH_anon_WITH_AES_256_CBC_SHA,

        /// <summary>
        /// All is 0x7FFFFFFFFF, bits 0 to 38. It covers every suite at bits 0 to 35 plus unnamed
        /// bits 36 to 38, but none of the DH_anon bits 53 to 62, so anonymous suites are selected
        /// only through Anonymous or their own members.
        /// </summary>
        All = 0x7FFFFFFFFFL,
    }

    [ComVisible(false)]
    public enum TlsCompressionMethod {
        None,
    }

    [ComVisible(false)]
    public enum TlsConnectionEnd {
        None,
        Server,
        Client,
    }

    [ComVisible(false)]
    public enum TlsDebugEventGroup {
        Info,
        HandshakeMessage,
        Alert,
        StateChange,
        CipherSpec,
    }

    [ComVisible(false)]
    public delegate void TlsDebugEventHandler(object sender, TlsDebugEventArgs e);

    [ComVisible(false)]
    public enum TlsDebugEventSource {
        Unspecified,
        Sent = 1,
        Received = 2,
    }

    [ComVisible(false)]
    public enum TlsDebugLevel {
        None = 0,
        Important = 2,
        Detailed = 4
    }

    [ComVisible(false), Flags()]
    public enum TlsEllipticCurve : long {
        None = 0,
        NistP256 = 1L << 0,
        NistP384 = 1L << 1,
        NistP521 = 1L << 2,
        BrainpoolP256R1 = 1L << 3,
        BrainpoolP384R1 = 1L << 4,
        BrainpoolP512R1 = 1L << 5,
        Curve25519 = 1L << 6,
        All = 0x7FFFFFFFFFL,
    }

    [ComVisible(false)]
    public enum TlsKeyExchangeAlgorithm {
        None,
        RSA,
        DHE_RSA,
        DHE_DSS,
        DH_anon,
        ECDHE_RSA,
    }

    [ComVisible(false)]
    public enum TlsMacAlgorithm {
        None,
        MD5,
        SHA1,
        SHA256,
        SHA384,
    }

    [ComVisible(false), Flags()]
    public enum TlsOptions {
        None = 0,
        DoNotCacheSessions = 0x00000001,
        StayConnected = 0x00000002,
        DoNotInsertEmptyFragment = 0x00000100,
        SkipRollbackDetection = 0x00000200,
        SilentUnprotect = 0x00000400,
        Reserved = 0x00000800,
        AllowCloseWhileNegotiating = 0x00001000,
        SilentClose = 0x00002000,
        DisableRenegotiationExtension = 0x00008000,
    }

    [ComVisible(false)]
    public enum TlsProtocol {
        None = 0x0000,
        SSL30 = 0x0300,
        TLS10 = 0x0301,
        TLS11 = 0x0302,
        TLS12 = 0x0303
    }

    [ComVisible(false), Flags()]
    public enum TlsVersion {
        None = 0,
        SSL30 = 1,
        TLS10 = 2,
        TLS11 = 4,
        TLS12 = 8,
        Any = 0xFFFF,
    }

    [ComVisible(false)]
    public enum TransferType {
        Ascii,
        Binary
    }

    /// <summary>
    /// This and the internal enums just after it number their members by declaration order only,
    /// State0 being 0.
    /// </summary>
    internal enum BinaryState {
        State0, State1,
    }

    internal enum QuadState {
        State0, State1, State2, State3,
    }

    internal enum TriState {
        State0, State1, State2,
    }

    /// <summary>
    /// The byte base limits values to 0 to 255. Explicit values start each group of tens and
    /// implicit members continue from it, e.g. Code51 is 51 after Code40 = 40, so each name equals
    /// its number.
    /// </summary>
    internal enum StageCode : byte {
        Code0,
        Code10 = 10,
        Code20 = 20, Code21, Code22,
        Code30 = 30,
        Code40 = 40, Code41, Code42, Code43, Code44, Code45, Code46, Code47, Code48, Code49, Code50, Code51,
        Code60 = 60,
        Code70 = 70, Code71,
        Code80 = 80,
        Code90 = 90,
        Code100 = 100,
    }

    /// <summary>
    /// Const masks over TlsCipherSuite fold into expressions such as suites &amp;
    /// ~CipherSuiteGroups.Export at compile time. The groups overlap: RSA_WITH_3DES_EDE_CBC_SHA is
    /// in Legacy, TripleDes and TlsCipherSuite.Secure.
    /// </summary>
    internal static class CipherSuiteGroups {
        /// <summary>
        /// 0x0100000000000000 is bit 56, the gap in the DH_anon range that no TlsCipherSuite member
        /// names.
        /// </summary>
        public const TlsCipherSuite Reserved = (TlsCipherSuite) 0x0100000000000000;
        /// <summary>
        /// Holds only the two ECDHE suites with SHA-2 MACs, bits 32 and 33.
        /// </summary>
        public const TlsCipherSuite EcdheSha2 = TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384;
        /// <summary>
        /// Legacy holds all nine RSA suites at bits 0 to 8 and the five DH_anon suites using RC4,
        /// DES or 3DES at bits 58 to 62; no DHE suite is in it.
        /// </summary>
        public const TlsCipherSuite Legacy = TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.RSA_WITH_RC4_128_MD5 | TlsCipherSuite.RSA_WITH_RC4_128_SHA | TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 |
            TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA | TlsCipherSuite.RSA_WITH_DES_CBC_SHA | TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA |
            TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA | TlsCipherSuite.DH_anon_WITH_RC4_128_MD5 | TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DH_anon_WITH_DES_CBC_SHA |
            TlsCipherSuite.DH_anon_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.DH_anon_EXPORT_WITH_DES40_CBC_SHA;
        /// <summary>
        /// Ecdhe is all six ECDHE_RSA suites, bits 30 to 35.
        /// </summary>
        public const TlsCipherSuite Ecdhe = TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 
            | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_RC4_128_SHA;
        /// <summary>
        /// Joins the five 3DES EDE suites across RSA, DHE_DSS, DHE_RSA, ECDHE_RSA and DH_anon key
        /// exchange.
        /// </summary>
        public const TlsCipherSuite TripleDes = TlsCipherSuite.RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_3DES_EDE_CBC_SHA
            | TlsCipherSuite.ECDHE_RSA_WITH_3DES_EDE_CBC_SHA | TlsCipherSuite.DH_anon_WITH_3DES_EDE_CBC_SHA;
        /// <summary>
        /// Aes holds every AES suite, including the four DH_anon AES suites that
        /// TlsCipherSuite.Secure leaves out.
        /// </summary>
        public const TlsCipherSuite Aes = TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA | 
            TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA | 
            TlsCipherSuite.RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.RSA_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_128_CBC_SHA256 | 
            TlsCipherSuite.DHE_RSA_WITH_AES_128_CBC_SHA256 | TlsCipherSuite.DHE_DSS_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DHE_RSA_WITH_AES_256_CBC_SHA256 | 
            TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA | TlsCipherSuite.ECDHE_RSA_WITH_AES_128_CBC_SHA256 |
            TlsCipherSuite.ECDHE_RSA_WITH_AES_256_CBC_SHA384 | TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA256 | TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA256 |
            TlsCipherSuite.DH_anon_WITH_AES_128_CBC_SHA | TlsCipherSuite.DH_anon_WITH_AES_256_CBC_SHA;
        /// <summary>
        /// Export covers all eleven EXPORT and EXPORT1024 suites; its five RSA and two DH_anon
        /// members are also in Legacy.
        /// </summary>
        public const TlsCipherSuite Export = TlsCipherSuite.RSA_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.RSA_EXPORT_WITH_RC2_CBC_40_MD5 | TlsCipherSuite.RSA_EXPORT_WITH_DES40_CBC_SHA | 
            TlsCipherSuite.RSA_EXPORT1024_WITH_DES_CBC_SHA | TlsCipherSuite.RSA_EXPORT1024_WITH_RC4_56_SHA | TlsCipherSuite.DHE_DSS_EXPORT_WITH_DES40_CBC_SHA | 
            TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA | TlsCipherSuite.DHE_DSS_EXPORT1024_WITH_RC4_56_SHA | TlsCipherSuite.DHE_RSA_EXPORT_WITH_DES40_CBC_SHA | 
            TlsCipherSuite.DH_anon_EXPORT_WITH_RC4_40_MD5 | TlsCipherSuite.DH_anon_EXPORT_WITH_DES40_CBC_SHA;
    }

    internal enum SelectionState {
        State0, State1, State2,
    }

}

namespace Rebex.OutlookMessages {
    using System;

    /// <summary>
    /// None is 0 and First is 1, so with Flags a cleared value prints "None".
    /// </summary>
    [Flags()]
    internal enum BinaryFlags
    {
        None, First
    }

    internal enum OrdinalKind
    {
        Value1 = 1, Value2, Value3, Value4, Value5, Value6, Value7, Value8, Value9, Value10, Value11, Value12
    }

    internal enum EntryKind
    {
        Kind0001 = 0x0001, Kind0003 = 0x0003,

        Kind0100 = 0x0100, Kind0101, Kind0102, Kind0103, Kind0104, Kind0105, Kind0106, Kind0107, Kind0108, Kind0109, Kind010A, Kind010B, Kind010C, Kind010D, Kind010E,
        Kind011B = 0x011B, Kind011C,
        Kind0139 = 0x0139,
        Kind0200 = 0x0200, Kind0201,
        Kind0300 = 0x0300, Kind0301, Kind0302, Kind0303, Kind0304,
        Kind0400 = 0x0400, Kind0401, Kind0402, Kind0403, Kind0404, Kind0405, Kind0406, Kind0407, Kind0408, Kind0409,
        Kind0500 = 0x0500, Kind0501, Kind0502, Kind0503, Kind0504, Kind0505, Kind0506,
        Kind0601 = 0x0601, Kind0602, Kind0603, Kind0604,
        Kind0606 = 0x0606, Kind0607, Kind0608, Kind0609, Kind060A, Kind060B, Kind060C, Kind060D, Kind060E, Kind060F, Kind0610,
        Kind0612 = 0x0612, Kind0613, Kind0614, Kind0615,

        Indeterminate = -1,
    }

    internal enum QuadKind
    {
        Kind0, Kind1, Kind2, Kind3
    }

    internal enum TriKind
    {
        Kind0, Kind1, Kind2
    }

    [Flags()]
    internal enum SixFlags {
        Flag1 = 0x0001,
        Flag2 = 0x0002,
        Flag4 = 0x0004,
        Flag8 = 0x0008,
        Flag16 = 0x0010,
        Flag32 = 0x0020
    }

    internal enum TriKindAlt
    {
        Kind0, Kind1, Kind2
    }

    [Flags()]
    internal enum ThreeFlags {
        None,
        Flag1 = 0x0001,
        Flag2 = 0x0002,
        Flag4 = 0x0004,
    }

    internal enum SparseKind
    {
        Kind0, Kind1, Kind2, Kind4 = 4, Kind5, Kind6
    }

    internal enum QuadKindAlt
    {
        Kind0, Kind1, Kind2, Kind3
    }

    /// <summary>
    /// Specifies the possible PropertyDataType values
    /// </summary>
    internal enum PropertyDataType {

        /// <summary>
        /// This enum value MUST NOT be used
        /// </summary>
        Unspecified = 0x0000,

        /// <summary>
        /// The property MUST NOT have a value
        /// </summary>
        Null = 0x0001,

        /// <summary>
        /// A 16-bit integer
        /// </summary>
        Integer16 = 0x0002,

        /// <summary>
        /// A 32-bit integer
        /// </summary>
        Integer32 = 0x0003,

        /// <summary>
        /// A 32-bit floating point number
        /// </summary>
        Floating32 = 0x0004,

        /// <summary>
        /// A 64-bit floating point number
        /// </summary>
        Floating64 = 0x0005,

        /// <summary>
        /// A signed decimal integer that does not have a decimal point but MUST be scaled by 10,000, as in a fixed-point value
        /// </summary>
        Currency = 0x0006,

        /// <summary>
        /// A floating point value that encodes a 64-bit date and time value
        /// </summary>
        FloatingTime = 0x0007,
        /// <summary>
        /// A 32-bit integer that encodes an error value.
        /// </summary>
        ErrorCode = 0x000A,

        /// <summary>
        /// A Boolean value
        /// </summary>
        Boolean = 0x000B,

        /// <summary>
        /// A COM object
        /// </summary>
        ComObject = 0x000D,

        /// <summary>
        /// A 64-bit integer
        /// </summary>
        Integer64 = 0x0014,

        /// <summary>
        /// A string of multibyte characters in externally specified encoding with terminating null character (single 0 byte).
        /// </summary>
        String8 = 0x001E,

        /// <summary>
        /// A null-terminated string of 16-bit Unicode characters in little-endian format.
        /// </summary>
        String = 0x001F,

        /// <summary>
        /// A 64-bit integer representing the number of 100-nanosecond intervals since January 1, 1601.
        /// </summary>
        Time = 0x0040,

        /// <summary>
        /// A 16-byte GUID/UUID.
        /// </summary>
        Guid = 0x0048,

        /// <summary>
        /// A server identifier.
        /// </summary>
        ServerId = 0x00FB,

        /// <summary>
        /// A restriction element structure per [MS-OXCDATA] that specifies a restriction.
        /// </summary>
        Restriction = 0x00FD,

        /// <summary>
        /// A rule_action structure as specified in [MS-OXORULE].
        /// </summary>
        RuleAction = 0x00FE,

        /// <summary>
        /// A structure that contains a 32-bit integer indicating the property value size in bytes, and a byte array for the property value itself (must be used when the value consists of 8-bit or 32-bit characters)
        /// </summary>
        Binary = 0x0102,

        /// <summary>
        /// Multi-valued Integer16
        /// </summary>
        MultipleInteger16 = 0x1002,
        /// <summary>
        /// Multi-valued Integer32
        /// </summary>
        MultipleInteger32 = 0x1003,
        /// <summary>
        /// Multi-valued Floating32
        /// </summary>
        MultipleFloating32 = 0x1004,
        /// <summary>
        /// Multi-valued Floating64
        /// </summary>
        MultipleFloating64 = 0x1005,
        /// <summary>
        /// Multi-valued Currency
        /// </summary>
        MultipleCurrency = 0x1006,
        /// <summary>
        /// Multi-valued FloatingTime
        /// </summary>
        MultipleFloatingTime = 0x1007,
        /// <summary>
        /// Multi-valued Integer64
        /// </summary>
        MultipleInteger64 = 0x1014,
        /// <summary>
        /// Multi-valued String8
        /// </summary>
        MultipleString8 = 0x101E,
        /// <summary>
        /// Multi-valued String
        /// </summary>
        MultipleString = 0x101F,
        /// <summary>
        /// Multi-valued Time
        /// </summary>
        MultipleTime = 0x1040,
        /// <summary>
        /// Multi-valued Guid
        /// </summary>
        MultipleGuid = 0x1048,
        /// <summary>
        /// Multi-valued Binary
        /// </summary>
        MultipleBinary = 0x1102,
    }
}
