/*
 * Computes a zlib-style Adler-32 checksum over a byte range, continuing from an earlier checksum
 * so that data can be fed in pieces.
 */
namespace ComponentAce.Compression.Libs.zlib
{
    sealed class Adler32
    {
        // largest prime smaller than 65536
        private const int BASE = 65521;
        // NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
        private const int NMAX = 5552;

        internal long adler32(long adler, byte[] buf, int index, int len)
        {
            // A null buffer returns 1, which is the checksum of empty input, and the adler passed
            // in is ignored.
            if(buf == null)
                return 1L;

            // The low 16 bits hold the byte sum s1 and the high 16 bits hold the sum of sums s2.
            long s1=adler&0xffff;
            long s2=(adler>>16)&0xffff;
            int k;
            while(len > 0) {
                // At most NMAX bytes are added before reducing modulo BASE, so s2 stays within 32
                // bits.
                k=len < NMAX?len:NMAX;
                len-=k;
                // Sixteen bytes are unrolled per pass, and the do-while handles the remaining 1 to
                // 15 bytes.
                while(k>=16){
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    s1+=(buf[index++]&0xff); s2+=s1;
                    k-=16;
                }
                if(k != 0) {
                    do {
                        s1+=(buf[index++]&0xff);
                        s2+=s1;
                    }
						while(--k != 0);
                }
                s1%=BASE;
                s2%=BASE;
            }
            // For example, starting from 1 with the single byte 0x61 gives s1=98 and s2=98, so the
            // result is 0x00620062.
            return((s2<<16)|s1);
        }
    }
}
