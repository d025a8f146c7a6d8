/*
 * Serves the indexed strings 2180 through 2370 through one static accessor per index. Each
 * accessor returns the entry in CachedStrings when that slot is non-null, and otherwise returns
 * whatever DecodeAndCache gives for the same index. The second and third arguments chain: each
 * accessor's second argument equals the previous accessor's second plus third, so the calls cover
 * back-to-back spans from 77940 up to 83854 with no gap or overlap. The accessors hold no state of
 * their own; the only shared state they touch is CachedStrings.
 */
namespace App.Strings
{
    internal partial class StringTable
    {
        public static string GetString2180()
        {
            // The ?? operator reads CachedStrings[2180] first and calls DecodeAndCache only when
            // that slot is null, so any non-null entry comes back without a second call. The first
            // argument, 2180, matches both the slot read and the method's number, as it does in
            // every accessor here. A mismatch would make an accessor check one slot but pass a
            // different index on.
            return (CachedStrings[2180] ?? DecodeAndCache(2180, 77940, 5));
        }

        public static string GetString2181()
        {
            // This span starts where GetString2180's ended: 77940 + 5 = 77945. It runs 6 further
            // to 77951, the start GetString2182 uses.
            return (CachedStrings[2181] ?? DecodeAndCache(2181, 77945, 6));
        }

        public static string GetString2182()
        {
            // 77951 + 4 = 77955, which is exactly the start passed by GetString2183.
            return (CachedStrings[2182] ?? DecodeAndCache(2182, 77951, 4));
        }

        public static string GetString2183()
        {
            return (CachedStrings[2183] ?? DecodeAndCache(2183, 77955, 7));
        }

        public static string GetString2184()
        {
            // The length of 11 moves the next start from 77962 to 77973, the value GetString2185
            // passes.
            return (CachedStrings[2184] ?? DecodeAndCache(2184, 77962, 11));
        }

        public static string GetString2185()
        {
            return (CachedStrings[2185] ?? DecodeAndCache(2185, 77973, 7));
        }

        public static string GetString2186()
        {
            return (CachedStrings[2186] ?? DecodeAndCache(2186, 77980, 10));
        }

        public static string GetString2187()
        {
            // 77990 + 19 = 78009, and GetString2188 begins its span there.
            return (CachedStrings[2187] ?? DecodeAndCache(2187, 77990, 19));
        }

        public static string GetString2188()
        {
            return (CachedStrings[2188] ?? DecodeAndCache(2188, 78009, 21));
        }

        public static string GetString2189()
        {
            return (CachedStrings[2189] ?? DecodeAndCache(2189, 78030, 26));
        }

        public static string GetString2190()
        {
            // A length of 41 takes the sequence from 78056 to 78097, where GetString2191 starts.
            return (CachedStrings[2190] ?? DecodeAndCache(2190, 78056, 41));
        }

        public static string GetString2191()
        {
            return (CachedStrings[2191] ?? DecodeAndCache(2191, 78097, 18));
        }

        public static string GetString2192()
        {
            return (CachedStrings[2192] ?? DecodeAndCache(2192, 78115, 34));
        }

        public static string GetString2193()
        {
            return (CachedStrings[2193] ?? DecodeAndCache(2193, 78149, 7));
        }

        public static string GetString2194()
        {
            return (CachedStrings[2194] ?? DecodeAndCache(2194, 78156, 20));
        }

        public static string GetString2195()
        {
            // At 214 this is one of the longest spans in this range. 78176 + 214 = 78390, the
            // start passed by GetString2196.
            return (CachedStrings[2195] ?? DecodeAndCache(2195, 78176, 214));
        }

        public static string GetString2196()
        {
            return (CachedStrings[2196] ?? DecodeAndCache(2196, 78390, 11));
        }

        public static string GetString2197()
        {
            return (CachedStrings[2197] ?? DecodeAndCache(2197, 78401, 17));
        }

        public static string GetString2198()
        {
            return (CachedStrings[2198] ?? DecodeAndCache(2198, 78418, 25));
        }

        public static string GetString2199()
        {
            return (CachedStrings[2199] ?? DecodeAndCache(2199, 78443, 15));
        }

        public static string GetString2200()
        {
            // 78458 + 46 = 78504, matching GetString2201's second argument.
            return (CachedStrings[2200] ?? DecodeAndCache(2200, 78458, 46));
        }

        public static string GetString2201()
        {
            return (CachedStrings[2201] ?? DecodeAndCache(2201, 78504, 12));
        }

        public static string GetString2202()
        {
            // This call and the next two all use length 17, so their starts step evenly: 78516,
            // 78533, 78550. The run ends at 78567, where GetString2205 starts.
            return (CachedStrings[2202] ?? DecodeAndCache(2202, 78516, 17));
        }

        public static string GetString2203()
        {
            return (CachedStrings[2203] ?? DecodeAndCache(2203, 78533, 17));
        }

        public static string GetString2204()
        {
            return (CachedStrings[2204] ?? DecodeAndCache(2204, 78550, 17));
        }

        public static string GetString2205()
        {
            return (CachedStrings[2205] ?? DecodeAndCache(2205, 78567, 9));
        }

        public static string GetString2206()
        {
            return (CachedStrings[2206] ?? DecodeAndCache(2206, 78576, 48));
        }

        public static string GetString2207()
        {
            // A length of 91 moves the start from 78624 to 78715, the value GetString2208 uses.
            return (CachedStrings[2207] ?? DecodeAndCache(2207, 78624, 91));
        }

        public static string GetString2208()
        {
            return (CachedStrings[2208] ?? DecodeAndCache(2208, 78715, 38));
        }

        public static string GetString2209()
        {
            return (CachedStrings[2209] ?? DecodeAndCache(2209, 78753, 81));
        }

        public static string GetString2210()
        {
            return (CachedStrings[2210] ?? DecodeAndCache(2210, 78834, 14));
        }

        public static string GetString2211()
        {
            return (CachedStrings[2211] ?? DecodeAndCache(2211, 78848, 59));
        }

        public static string GetString2212()
        {
            // This span repeats GetString2207's length of 91: 78907 + 91 = 78998, where
            // GetString2213 starts.
            return (CachedStrings[2212] ?? DecodeAndCache(2212, 78907, 91));
        }

        public static string GetString2213()
        {
            return (CachedStrings[2213] ?? DecodeAndCache(2213, 78998, 56));
        }

        public static string GetString2214()
        {
            // A third length-91 span: 79054 + 91 = 79145, the start of GetString2215.
            return (CachedStrings[2214] ?? DecodeAndCache(2214, 79054, 91));
        }

        public static string GetString2215()
        {
            return (CachedStrings[2215] ?? DecodeAndCache(2215, 79145, 30));
        }

        public static string GetString2216()
        {
            return (CachedStrings[2216] ?? DecodeAndCache(2216, 79175, 40));
        }

        public static string GetString2217()
        {
            return (CachedStrings[2217] ?? DecodeAndCache(2217, 79215, 39));
        }

        public static string GetString2218()
        {
            return (CachedStrings[2218] ?? DecodeAndCache(2218, 79254, 38));
        }

        public static string GetString2219()
        {
            return (CachedStrings[2219] ?? DecodeAndCache(2219, 79292, 6));
        }

        public static string GetString2220()
        {
            return (CachedStrings[2220] ?? DecodeAndCache(2220, 79298, 22));
        }

        public static string GetString2221()
        {
            return (CachedStrings[2221] ?? DecodeAndCache(2221, 79320, 7));
        }

        public static string GetString2222()
        {
            return (CachedStrings[2222] ?? DecodeAndCache(2222, 79327, 17));
        }

        public static string GetString2223()
        {
            // The shortest span so far in this range: 79344 + 3 = 79347, passed by GetString2224.
            return (CachedStrings[2223] ?? DecodeAndCache(2223, 79344, 3));
        }

        public static string GetString2224()
        {
            return (CachedStrings[2224] ?? DecodeAndCache(2224, 79347, 20));
        }

        public static string GetString2225()
        {
            return (CachedStrings[2225] ?? DecodeAndCache(2225, 79367, 25));
        }

        public static string GetString2226()
        {
            return (CachedStrings[2226] ?? DecodeAndCache(2226, 79392, 10));
        }

        public static string GetString2227()
        {
            return (CachedStrings[2227] ?? DecodeAndCache(2227, 79402, 6));
        }

        public static string GetString2228()
        {
            return (CachedStrings[2228] ?? DecodeAndCache(2228, 79408, 10));
        }

        public static string GetString2229()
        {
            return (CachedStrings[2229] ?? DecodeAndCache(2229, 79418, 16));
        }

        public static string GetString2230()
        {
            // Several length-3 spans fall between longer ones from here on: 79434, 79450, 79463,
            // 79498, 79511 and 79528. Each one's start is the previous span's start plus that
            // span's length; for example 79437 + 13 = 79450.
            return (CachedStrings[2230] ?? DecodeAndCache(2230, 79434, 3));
        }

        public static string GetString2231()
        {
            return (CachedStrings[2231] ?? DecodeAndCache(2231, 79437, 13));
        }

        public static string GetString2232()
        {
            return (CachedStrings[2232] ?? DecodeAndCache(2232, 79450, 3));
        }

        public static string GetString2233()
        {
            return (CachedStrings[2233] ?? DecodeAndCache(2233, 79453, 10));
        }

        public static string GetString2234()
        {
            return (CachedStrings[2234] ?? DecodeAndCache(2234, 79463, 3));
        }

        public static string GetString2235()
        {
            return (CachedStrings[2235] ?? DecodeAndCache(2235, 79466, 20));
        }

        public static string GetString2236()
        {
            return (CachedStrings[2236] ?? DecodeAndCache(2236, 79486, 12));
        }

        public static string GetString2237()
        {
            return (CachedStrings[2237] ?? DecodeAndCache(2237, 79498, 3));
        }

        public static string GetString2238()
        {
            return (CachedStrings[2238] ?? DecodeAndCache(2238, 79501, 10));
        }

        public static string GetString2239()
        {
            return (CachedStrings[2239] ?? DecodeAndCache(2239, 79511, 3));
        }

        public static string GetString2240()
        {
            return (CachedStrings[2240] ?? DecodeAndCache(2240, 79514, 14));
        }

        public static string GetString2241()
        {
            return (CachedStrings[2241] ?? DecodeAndCache(2241, 79528, 3));
        }

        public static string GetString2242()
        {
            return (CachedStrings[2242] ?? DecodeAndCache(2242, 79531, 25));
        }

        public static string GetString2243()
        {
            return (CachedStrings[2243] ?? DecodeAndCache(2243, 79556, 12));
        }

        public static string GetString2244()
        {
            return (CachedStrings[2244] ?? DecodeAndCache(2244, 79568, 12));
        }

        public static string GetString2245()
        {
            return (CachedStrings[2245] ?? DecodeAndCache(2245, 79580, 4));
        }

        public static string GetString2246()
        {
            return (CachedStrings[2246] ?? DecodeAndCache(2246, 79584, 8));
        }

        public static string GetString2247()
        {
            // 79592 + 81 = 79673, the start GetString2248 passes.
            return (CachedStrings[2247] ?? DecodeAndCache(2247, 79592, 81));
        }

        public static string GetString2248()
        {
            return (CachedStrings[2248] ?? DecodeAndCache(2248, 79673, 20));
        }

        public static string GetString2249()
        {
            return (CachedStrings[2249] ?? DecodeAndCache(2249, 79693, 3));
        }

        public static string GetString2250()
        {
            // A length of 61 moves the start from 79696 to 79757, the short span passed by
            // GetString2251.
            return (CachedStrings[2250] ?? DecodeAndCache(2250, 79696, 61));
        }

        public static string GetString2251()
        {
            return (CachedStrings[2251] ?? DecodeAndCache(2251, 79757, 3));
        }

        public static string GetString2252()
        {
            return (CachedStrings[2252] ?? DecodeAndCache(2252, 79760, 41));
        }

        public static string GetString2253()
        {
            return (CachedStrings[2253] ?? DecodeAndCache(2253, 79801, 13));
        }

        public static string GetString2254()
        {
            return (CachedStrings[2254] ?? DecodeAndCache(2254, 79814, 13));
        }

        public static string GetString2255()
        {
            return (CachedStrings[2255] ?? DecodeAndCache(2255, 79827, 8));
        }

        public static string GetString2256()
        {
            return (CachedStrings[2256] ?? DecodeAndCache(2256, 79835, 9));
        }

        public static string GetString2257()
        {
            // At 290 this is the largest length in this range. 79844 + 290 = 80134, where
            // GetString2258 starts.
            return (CachedStrings[2257] ?? DecodeAndCache(2257, 79844, 290));
        }

        public static string GetString2258()
        {
            return (CachedStrings[2258] ?? DecodeAndCache(2258, 80134, 15));
        }

        public static string GetString2259()
        {
            return (CachedStrings[2259] ?? DecodeAndCache(2259, 80149, 19));
        }

        public static string GetString2260()
        {
            // 80168 + 87 = 80255, matching GetString2261.
            return (CachedStrings[2260] ?? DecodeAndCache(2260, 80168, 87));
        }

        public static string GetString2261()
        {
            return (CachedStrings[2261] ?? DecodeAndCache(2261, 80255, 17));
        }

        public static string GetString2262()
        {
            return (CachedStrings[2262] ?? DecodeAndCache(2262, 80272, 18));
        }

        public static string GetString2263()
        {
            // A length of 112 takes the start from 80290 to 80402, the value GetString2264 uses.
            return (CachedStrings[2263] ?? DecodeAndCache(2263, 80290, 112));
        }

        public static string GetString2264()
        {
            return (CachedStrings[2264] ?? DecodeAndCache(2264, 80402, 15));
        }

        public static string GetString2265()
        {
            return (CachedStrings[2265] ?? DecodeAndCache(2265, 80417, 16));
        }

        public static string GetString2266()
        {
            return (CachedStrings[2266] ?? DecodeAndCache(2266, 80433, 15));
        }

        public static string GetString2267()
        {
            // 80448 + 56 = 80504, where GetString2268 begins.
            return (CachedStrings[2267] ?? DecodeAndCache(2267, 80448, 56));
        }

        public static string GetString2268()
        {
            return (CachedStrings[2268] ?? DecodeAndCache(2268, 80504, 10));
        }

        public static string GetString2269()
        {
            return (CachedStrings[2269] ?? DecodeAndCache(2269, 80514, 21));
        }

        public static string GetString2270()
        {
            return (CachedStrings[2270] ?? DecodeAndCache(2270, 80535, 20));
        }

        public static string GetString2271()
        {
            return (CachedStrings[2271] ?? DecodeAndCache(2271, 80555, 21));
        }

        public static string GetString2272()
        {
            return (CachedStrings[2272] ?? DecodeAndCache(2272, 80576, 12));
        }

        public static string GetString2273()
        {
            return (CachedStrings[2273] ?? DecodeAndCache(2273, 80588, 42));
        }

        public static string GetString2274()
        {
            return (CachedStrings[2274] ?? DecodeAndCache(2274, 80630, 10));
        }

        public static string GetString2275()
        {
            return (CachedStrings[2275] ?? DecodeAndCache(2275, 80640, 19));
        }

        public static string GetString2276()
        {
            return (CachedStrings[2276] ?? DecodeAndCache(2276, 80659, 17));
        }

        public static string GetString2277()
        {
            return (CachedStrings[2277] ?? DecodeAndCache(2277, 80676, 29));
        }

        public static string GetString2278()
        {
            return (CachedStrings[2278] ?? DecodeAndCache(2278, 80705, 18));
        }

        public static string GetString2279()
        {
            return (CachedStrings[2279] ?? DecodeAndCache(2279, 80723, 22));
        }

        public static string GetString2280()
        {
            // 80745 + 54 = 80799, the start of the length-6 span in GetString2281.
            return (CachedStrings[2280] ?? DecodeAndCache(2280, 80745, 54));
        }

        public static string GetString2281()
        {
            return (CachedStrings[2281] ?? DecodeAndCache(2281, 80799, 6));
        }

        public static string GetString2282()
        {
            return (CachedStrings[2282] ?? DecodeAndCache(2282, 80805, 38));
        }

        public static string GetString2283()
        {
            return (CachedStrings[2283] ?? DecodeAndCache(2283, 80843, 7));
        }

        public static string GetString2284()
        {
            return (CachedStrings[2284] ?? DecodeAndCache(2284, 80850, 39));
        }

        public static string GetString2285()
        {
            return (CachedStrings[2285] ?? DecodeAndCache(2285, 80889, 39));
        }

        public static string GetString2286()
        {
            return (CachedStrings[2286] ?? DecodeAndCache(2286, 80928, 33));
        }

        public static string GetString2287()
        {
            // A length of 60 moves the start from 80961 to 81021, passed by GetString2288.
            return (CachedStrings[2287] ?? DecodeAndCache(2287, 80961, 60));
        }

        public static string GetString2288()
        {
            return (CachedStrings[2288] ?? DecodeAndCache(2288, 81021, 32));
        }

        public static string GetString2289()
        {
            return (CachedStrings[2289] ?? DecodeAndCache(2289, 81053, 22));
        }

        public static string GetString2290()
        {
            return (CachedStrings[2290] ?? DecodeAndCache(2290, 81075, 28));
        }

        public static string GetString2291()
        {
            return (CachedStrings[2291] ?? DecodeAndCache(2291, 81103, 34));
        }

        public static string GetString2292()
        {
            return (CachedStrings[2292] ?? DecodeAndCache(2292, 81137, 33));
        }

        public static string GetString2293()
        {
            return (CachedStrings[2293] ?? DecodeAndCache(2293, 81170, 30));
        }

        public static string GetString2294()
        {
            return (CachedStrings[2294] ?? DecodeAndCache(2294, 81200, 36));
        }

        public static string GetString2295()
        {
            // 81236 + 4 = 81240, so GetString2296 follows immediately with its own short span.
            return (CachedStrings[2295] ?? DecodeAndCache(2295, 81236, 4));
        }

        public static string GetString2296()
        {
            return (CachedStrings[2296] ?? DecodeAndCache(2296, 81240, 6));
        }

        public static string GetString2297()
        {
            return (CachedStrings[2297] ?? DecodeAndCache(2297, 81246, 29));
        }

        public static string GetString2298()
        {
            return (CachedStrings[2298] ?? DecodeAndCache(2298, 81275, 32));
        }

        public static string GetString2299()
        {
            return (CachedStrings[2299] ?? DecodeAndCache(2299, 81307, 27));
        }

        public static string GetString2300()
        {
            // 81334 + 37 = 81371, the value GetString2301 passes.
            return (CachedStrings[2300] ?? DecodeAndCache(2300, 81334, 37));
        }

        public static string GetString2301()
        {
            return (CachedStrings[2301] ?? DecodeAndCache(2301, 81371, 31));
        }

        public static string GetString2302()
        {
            return (CachedStrings[2302] ?? DecodeAndCache(2302, 81402, 29));
        }

        public static string GetString2303()
        {
            return (CachedStrings[2303] ?? DecodeAndCache(2303, 81431, 36));
        }

        public static string GetString2304()
        {
            return (CachedStrings[2304] ?? DecodeAndCache(2304, 81467, 41));
        }

        public static string GetString2305()
        {
            return (CachedStrings[2305] ?? DecodeAndCache(2305, 81508, 43));
        }

        public static string GetString2306()
        {
            return (CachedStrings[2306] ?? DecodeAndCache(2306, 81551, 49));
        }

        public static string GetString2307()
        {
            return (CachedStrings[2307] ?? DecodeAndCache(2307, 81600, 44));
        }

        public static string GetString2308()
        {
            return (CachedStrings[2308] ?? DecodeAndCache(2308, 81644, 51));
        }

        public static string GetString2309()
        {
            return (CachedStrings[2309] ?? DecodeAndCache(2309, 81695, 52));
        }

        public static string GetString2310()
        {
            // This uses the same length of 112 as GetString2263: 81747 + 112 = 81859, where
            // GetString2311 starts.
            return (CachedStrings[2310] ?? DecodeAndCache(2310, 81747, 112));
        }

        public static string GetString2311()
        {
            // 81859 + 140 = 81999, the start of the length-3 span in GetString2312.
            return (CachedStrings[2311] ?? DecodeAndCache(2311, 81859, 140));
        }

        public static string GetString2312()
        {
            return (CachedStrings[2312] ?? DecodeAndCache(2312, 81999, 3));
        }

        public static string GetString2313()
        {
            return (CachedStrings[2313] ?? DecodeAndCache(2313, 82002, 4));
        }

        public static string GetString2314()
        {
            return (CachedStrings[2314] ?? DecodeAndCache(2314, 82006, 5));
        }

        public static string GetString2315()
        {
            // This call and the next two each have length 1, so their starts rise by one: 82011,
            // 82012, 82013. GetString2318 then starts at 82014.
            return (CachedStrings[2315] ?? DecodeAndCache(2315, 82011, 1));
        }

        public static string GetString2316()
        {
            return (CachedStrings[2316] ?? DecodeAndCache(2316, 82012, 1));
        }

        public static string GetString2317()
        {
            return (CachedStrings[2317] ?? DecodeAndCache(2317, 82013, 1));
        }

        public static string GetString2318()
        {
            return (CachedStrings[2318] ?? DecodeAndCache(2318, 82014, 30));
        }

        public static string GetString2319()
        {
            return (CachedStrings[2319] ?? DecodeAndCache(2319, 82044, 40));
        }

        public static string GetString2320()
        {
            return (CachedStrings[2320] ?? DecodeAndCache(2320, 82084, 35));
        }

        public static string GetString2321()
        {
            return (CachedStrings[2321] ?? DecodeAndCache(2321, 82119, 29));
        }

        public static string GetString2322()
        {
            return (CachedStrings[2322] ?? DecodeAndCache(2322, 82148, 36));
        }

        public static string GetString2323()
        {
            // Another single-length span: 82184 + 1 = 82185, the start GetString2324 uses.
            return (CachedStrings[2323] ?? DecodeAndCache(2323, 82184, 1));
        }

        public static string GetString2324()
        {
            return (CachedStrings[2324] ?? DecodeAndCache(2324, 82185, 25));
        }

        public static string GetString2325()
        {
            return (CachedStrings[2325] ?? DecodeAndCache(2325, 82210, 10));
        }

        public static string GetString2326()
        {
            return (CachedStrings[2326] ?? DecodeAndCache(2326, 82220, 45));
        }

        public static string GetString2327()
        {
            // 82265 + 100 = 82365, matching GetString2328's second argument.
            return (CachedStrings[2327] ?? DecodeAndCache(2327, 82265, 100));
        }

        public static string GetString2328()
        {
            return (CachedStrings[2328] ?? DecodeAndCache(2328, 82365, 47));
        }

        public static string GetString2329()
        {
            return (CachedStrings[2329] ?? DecodeAndCache(2329, 82412, 55));
        }

        public static string GetString2330()
        {
            // A length of 70 moves the start from 82467 to 82537, passed by GetString2331.
            return (CachedStrings[2330] ?? DecodeAndCache(2330, 82467, 70));
        }

        public static string GetString2331()
        {
            return (CachedStrings[2331] ?? DecodeAndCache(2331, 82537, 38));
        }

        public static string GetString2332()
        {
            return (CachedStrings[2332] ?? DecodeAndCache(2332, 82575, 15));
        }

        public static string GetString2333()
        {
            return (CachedStrings[2333] ?? DecodeAndCache(2333, 82590, 28));
        }

        public static string GetString2334()
        {
            // 82618 + 65 = 82683, where GetString2335 starts.
            return (CachedStrings[2334] ?? DecodeAndCache(2334, 82618, 65));
        }

        public static string GetString2335()
        {
            return (CachedStrings[2335] ?? DecodeAndCache(2335, 82683, 27));
        }

        public static string GetString2336()
        {
            return (CachedStrings[2336] ?? DecodeAndCache(2336, 82710, 4));
        }

        public static string GetString2337()
        {
            return (CachedStrings[2337] ?? DecodeAndCache(2337, 82714, 40));
        }

        public static string GetString2338()
        {
            return (CachedStrings[2338] ?? DecodeAndCache(2338, 82754, 28));
        }

        public static string GetString2339()
        {
            return (CachedStrings[2339] ?? DecodeAndCache(2339, 82782, 21));
        }

        public static string GetString2340()
        {
            return (CachedStrings[2340] ?? DecodeAndCache(2340, 82803, 48));
        }

        public static string GetString2341()
        {
            return (CachedStrings[2341] ?? DecodeAndCache(2341, 82851, 36));
        }

        public static string GetString2342()
        {
            return (CachedStrings[2342] ?? DecodeAndCache(2342, 82887, 32));
        }

        public static string GetString2343()
        {
            return (CachedStrings[2343] ?? DecodeAndCache(2343, 82919, 8));
        }

        public static string GetString2344()
        {
            return (CachedStrings[2344] ?? DecodeAndCache(2344, 82927, 21));
        }

        public static string GetString2345()
        {
            return (CachedStrings[2345] ?? DecodeAndCache(2345, 82948, 36));
        }

        public static string GetString2346()
        {
            return (CachedStrings[2346] ?? DecodeAndCache(2346, 82984, 38));
        }

        public static string GetString2347()
        {
            return (CachedStrings[2347] ?? DecodeAndCache(2347, 83022, 49));
        }

        public static string GetString2348()
        {
            // This call shares length 49 with GetString2347: 83022 + 49 = 83071 and 83071 + 49 =
            // 83120. 83120 is where GetString2349 begins.
            return (CachedStrings[2348] ?? DecodeAndCache(2348, 83071, 49));
        }

        public static string GetString2349()
        {
            return (CachedStrings[2349] ?? DecodeAndCache(2349, 83120, 7));
        }

        public static string GetString2350()
        {
            return (CachedStrings[2350] ?? DecodeAndCache(2350, 83127, 58));
        }

        public static string GetString2351()
        {
            return (CachedStrings[2351] ?? DecodeAndCache(2351, 83185, 19));
        }

        public static string GetString2352()
        {
            return (CachedStrings[2352] ?? DecodeAndCache(2352, 83204, 14));
        }

        public static string GetString2353()
        {
            return (CachedStrings[2353] ?? DecodeAndCache(2353, 83218, 12));
        }

        public static string GetString2354()
        {
            return (CachedStrings[2354] ?? DecodeAndCache(2354, 83230, 32));
        }

        public static string GetString2355()
        {
            return (CachedStrings[2355] ?? DecodeAndCache(2355, 83262, 24));
        }

        public static string GetString2356()
        {
            return (CachedStrings[2356] ?? DecodeAndCache(2356, 83286, 17));
        }

        public static string GetString2357()
        {
            // 83303 + 89 = 83392, the start of GetString2358.
            return (CachedStrings[2357] ?? DecodeAndCache(2357, 83303, 89));
        }

        public static string GetString2358()
        {
            return (CachedStrings[2358] ?? DecodeAndCache(2358, 83392, 48));
        }

        public static string GetString2359()
        {
            // 83440 + 92 = 83532, the value GetString2360 passes.
            return (CachedStrings[2359] ?? DecodeAndCache(2359, 83440, 92));
        }

        public static string GetString2360()
        {
            return (CachedStrings[2360] ?? DecodeAndCache(2360, 83532, 87));
        }

        public static string GetString2361()
        {
            return (CachedStrings[2361] ?? DecodeAndCache(2361, 83619, 23));
        }

        public static string GetString2362()
        {
            return (CachedStrings[2362] ?? DecodeAndCache(2362, 83642, 28));
        }

        public static string GetString2363()
        {
            return (CachedStrings[2363] ?? DecodeAndCache(2363, 83670, 40));
        }

        public static string GetString2364()
        {
            return (CachedStrings[2364] ?? DecodeAndCache(2364, 83710, 19));
        }

        public static string GetString2365()
        {
            return (CachedStrings[2365] ?? DecodeAndCache(2365, 83729, 38));
        }

        public static string GetString2366()
        {
            return (CachedStrings[2366] ?? DecodeAndCache(2366, 83767, 5));
        }

        public static string GetString2367()
        {
            return (CachedStrings[2367] ?? DecodeAndCache(2367, 83772, 18));
        }

        public static string GetString2368()
        {
            return (CachedStrings[2368] ?? DecodeAndCache(2368, 83790, 41));
        }

        public static string GetString2369()
        {
            return (CachedStrings[2369] ?? DecodeAndCache(2369, 83831, 11));
        }

        public static string GetString2370()
        {
            // This is the final accessor in this range. 83842 + 12 = 83854 marks the end of the
            // chained spans that began at 77940.
            return (CachedStrings[2370] ?? DecodeAndCache(2370, 83842, 12));
        }
    }
}
