/*
 * Names TLS cipher suites by their numeric code points, and every value fits in 16 bits; members
 * are not declared in numeric order, and NULL = 0 is the default.
 */
namespace Rebex.Net
{
    internal enum CipherSuiteId
    {
        /// <summary>
        /// 0 is both the NULL suite and the default value of the enum.
        /// </summary>
        NULL = 0,
        RSA_EXPORT_WITH_RC4_40_MD5 = 1,
        RSA_WITH_RC4_128_MD5 = 4,
        RSA_WITH_RC4_128_SHA = 5,
        RSA_EXPORT_WITH_RC2_CBC_40_MD5 = 6,
        RSA_EXPORT_WITH_DES40_CBC_SHA = 8,
        RSA_WITH_DES_CBC_SHA = 9,
        RSA_WITH_3DES_EDE_CBC_SHA = 10,
        RSA_WITH_AES_128_CBC_SHA = 47,
        RSA_WITH_AES_256_CBC_SHA = 53,
        RSA_EXPORT1024_WITH_DES_CBC_SHA = 98,
        RSA_EXPORT1024_WITH_RC4_56_SHA = 100,
        /// <summary>
        /// Declared after 98 and 100 but valued 60 and 61; Enum.GetValues returns members sorted by
        /// value, not in declaration order.
        /// </summary>
        RSA_WITH_AES_128_CBC_SHA256 = 60,
        RSA_WITH_AES_256_CBC_SHA256 = 61,
        DHE_RSA_EXPORT_WITH_DES40_CBC_SHA = 20,
        DHE_RSA_WITH_DES_CBC_SHA = 21,
        DHE_RSA_WITH_3DES_EDE_CBC_SHA = 22,
        DHE_RSA_WITH_AES_128_CBC_SHA = 51,
        DHE_RSA_WITH_AES_256_CBC_SHA = 57,
        DHE_RSA_WITH_AES_128_CBC_SHA256 = 103,
        DHE_RSA_WITH_AES_256_CBC_SHA256 = 107,
        /// <summary>
        /// The ECDHE values start at 49169, which is 0xC011, above the 0x00xx range of the earlier
        /// suites.
        /// </summary>
        ECDHE_RSA_WITH_RC4_128_SHA = 49169,
        ECDHE_RSA_WITH_3DES_EDE_CBC_SHA = 49170,
        ECDHE_RSA_WITH_AES_128_CBC_SHA = 49171,
        ECDHE_RSA_WITH_AES_256_CBC_SHA = 49172,
        ECDHE_RSA_WITH_AES_128_CBC_SHA256 = 49191,
        ECDHE_RSA_WITH_AES_256_CBC_SHA384 = 49192,
        DHE_DSS_EXPORT_WITH_DES40_CBC_SHA = 17,
        DHE_DSS_WITH_DES_CBC_SHA = 18,
        DHE_DSS_WITH_3DES_EDE_CBC_SHA = 19,
        DHE_DSS_WITH_AES_128_CBC_SHA = 50,
        DHE_DSS_WITH_AES_256_CBC_SHA = 56,
        DHE_DSS_EXPORT1024_WITH_DES_CBC_SHA = 99,
        DHE_DSS_EXPORT1024_WITH_RC4_56_SHA = 101,
        DHE_DSS_WITH_RC4_128_SHA = 102,
        DHE_DSS_WITH_AES_128_CBC_SHA256 = 64,
        DHE_DSS_WITH_AES_256_CBC_SHA256 = 106,
        DH_anon_EXPORT_WITH_RC4_40_MD5 = 23,
        DH_anon_WITH_RC4_128_MD5 = 24,
        DH_anon_EXPORT_WITH_DES40_CBC_SHA = 25,
        DH_anon_WITH_DES_CBC_SHA = 26,
        DH_anon_WITH_3DES_EDE_CBC_SHA = 27,
        DH_anon_WITH_AES_128_CBC_SHA = 52,
        DH_anon_WITH_AES_256_CBC_SHA = 58,
        DH_anon_WITH_AES_128_CBC_SHA256 = 108,
        DH_anon_WITH_AES_256_CBC_SHA256 = 109,
        /// <summary>
        /// 62322 is the largest value and still below 65536, so every member fits in a ushort.
        /// </summary>
        DH_anon_WITH_TWOFISH_CBC_SHA256 = 62322,
        /// <summary>
        /// 255 (0x00FF) is a signaling value rather than a negotiable suite, as the SCSV suffix
        /// indicates.
        /// </summary>
        EMPTY_RENEGOTIATION_INFO_SCSV = 255
    }
}
