/*
 * Maps fixed slot numbers to text. Each GetStringN method reads slot N of Entries and returns it
 * when it is not null. Only when the slot is null does it call qu with three arguments: the same
 * slot number, a start position and a length. The start positions line up end to end, because one
 * method's start plus its length gives the next method's start. For example, 12520 + 15 = 12535
 * and 12535 + 37 = 12572. The slot number appears twice in each method, once for Entries and once
 * for qu, so the two must stay equal.
 */
namespace App.Strings
{
    internal partial class StringTable
    {
        public static string GetString374()
        {
            // 0x176 is 374, matching the method number, and the same value goes to qu. Because of
            // the ?? operator, qu runs only when Entries[374] is null, and a non-null slot is
            // returned as it is. This span starts at 12520 and has length 15, so it ends where
            // GetString375 begins, at 12535.
            return (Entries[0x176] ?? qu(0x176, 12520, 15));
        }

        public static string GetString375()
        {
            // Start 12535 plus length 0x25 (37) gives 12572, which is exactly the start used by
            // GetString376. Changing this length without shifting every later start would break
            // that end-to-end layout.
            return (Entries[0x177] ?? qu(0x177, 12535, 0x25));
        }

        public static string GetString376()
        {
            return (Entries[0x178] ?? qu(0x178, 12572, 13));
        }

        public static string GetString377()
        {
            return (Entries[0x179] ?? qu(0x179, 12585, 10));
        }

        public static string GetString378()
        {
            // Slot 0x17a is 378. Its length of 450 is far longer than its neighbours' lengths, and
            // 12595 + 450 = 13045 is the start GetString379 uses. Both the slot index and the qu
            // index must stay 0x17a for the null check and the fallback to refer to the same
            // entry.
            return (Entries[0x17a] ?? qu(0x17a, 12595, 450));
        }

        public static string GetString379()
        {
            return (Entries[0x17b] ?? qu(0x17b, 13045, 0x2e));
        }

        public static string GetString380()
        {
            // The Entries index is written in hex (0x17c) and the qu index in decimal (380), but
            // both are the same slot. Start 13091 plus length 0x1b (27) gives 13118, the start of
            // GetString381.
            return (Entries[0x17c] ?? qu(380, 13091, 0x1b));
        }

        public static string GetString381()
        {
            return (Entries[0x17d] ?? qu(0x17d, 13118, 15));
        }

        public static string GetString382()
        {
            return (Entries[0x17e] ?? qu(0x17e, 13133, 50));
        }

        public static string GetString383()
        {
            return (Entries[0x17f] ?? qu(0x17f, 13183, 0x12));
        }

        public static string GetString384()
        {
            return (Entries[0x180] ?? qu(0x180, 13201, 0x29));
        }

        public static string GetString385()
        {
            return (Entries[0x181] ?? qu(0x181, 13242, 0x1c));
        }

        public static string GetString386()
        {
            // A length of 1 is valid here. The span covers the single position 13270, and
            // GetString387 starts at the next one, 13271.
            return (Entries[0x182] ?? qu(0x182, 13270, 1));
        }

        public static string GetString387()
        {
            return (Entries[0x183] ?? qu(0x183, 13271, 0x2d));
        }

        public static string GetString388()
        {
            return (Entries[0x184] ?? qu(0x184, 13316, 0x19));
        }

        public static string GetString389()
        {
            return (Entries[0x185] ?? qu(0x185, 13341, 9));
        }

        public static string GetString390()
        {
            return (Entries[0x186] ?? qu(0x186, 13350, 0x31));
        }

        public static string GetString391()
        {
            return (Entries[0x187] ?? qu(0x187, 13399, 0x22));
        }

        public static string GetString392()
        {
            return (Entries[0x188] ?? qu(0x188, 13433, 0x27));
        }

        public static string GetString393()
        {
            // Slot 0x189 is 393. Start 13472 plus 0x2b (43) reaches 13515, which is where
            // GetString394 begins.
            return (Entries[0x189] ?? qu(0x189, 13472, 0x2b));
        }

        public static string GetString394()
        {
            return (Entries[0x18a] ?? qu(0x18a, 13515, 30));
        }

        public static string GetString395()
        {
            return (Entries[0x18b] ?? qu(0x18b, 13545, 0x25));
        }

        public static string GetString396()
        {
            return (Entries[0x18c] ?? qu(0x18c, 13582, 0x20));
        }

        public static string GetString397()
        {
            return (Entries[0x18d] ?? qu(0x18d, 13614, 0x29));
        }

        public static string GetString398()
        {
            return (Entries[0x18e] ?? qu(0x18e, 13655, 0x2a));
        }

        public static string GetString399()
        {
            // The length 0x47 is 71, so this span runs from 13697 up to 13768, where GetString400
            // starts.
            return (Entries[0x18f] ?? qu(0x18f, 13697, 0x47));
        }

        public static string GetString400()
        {
            // Both indexes are written as the decimal 400. Start 13768 plus length 0x29 (41) gives
            // 13809, the start of GetString401.
            return (Entries[400] ?? qu(400, 13768, 0x29));
        }

        public static string GetString401()
        {
            // A two-unit span: 13809 + 2 = 13811, which is the start passed by GetString402.
            return (Entries[0x191] ?? qu(0x191, 13809, 2));
        }

        public static string GetString402()
        {
            return (Entries[0x192] ?? qu(0x192, 13811, 0x25));
        }

        public static string GetString403()
        {
            return (Entries[0x193] ?? qu(0x193, 13848, 40));
        }

        public static string GetString404()
        {
            return (Entries[0x194] ?? qu(0x194, 13888, 0x23));
        }

        public static string GetString405()
        {
            // Length 0x52 is 82. Start 13923 plus 82 lands on 14005, the start of GetString406.
            return (Entries[0x195] ?? qu(0x195, 13923, 0x52));
        }

        public static string GetString406()
        {
            // Entries uses hex 0x196 and qu uses decimal 406, which is the same slot. Start 14005
            // plus 0x23 (35) gives 14040, where GetString407 begins.
            return (Entries[0x196] ?? qu(406, 14005, 0x23));
        }

        public static string GetString407()
        {
            return (Entries[0x197] ?? qu(0x197, 14040, 0x68));
        }

        public static string GetString408()
        {
            // GetString407 ends at 14040 + 0x68 (104) = 14144, which is this method's start. This
            // span, 0x6a (106) long, in turn ends at 14250, the start of GetString409.
            return (Entries[0x198] ?? qu(0x198, 14144, 0x6a));
        }

        public static string GetString409()
        {
            return (Entries[0x199] ?? qu(0x199, 14250, 0x27));
        }

        public static string GetString410()
        {
            return (Entries[0x19a] ?? qu(0x19a, 14289, 18));
        }

        public static string GetString411()
        {
            return (Entries[0x19b] ?? qu(0x19b, 14307, 0x1c));
        }

        public static string GetString412()
        {
            // Length 0x6d is 109. The span runs from 14335 to 14444, the start of GetString413.
            return (Entries[0x19c] ?? qu(0x19c, 14335, 0x6d));
        }

        public static string GetString413()
        {
            return (Entries[0x19d] ?? qu(0x19d, 14444, 0x1a));
        }

        public static string GetString414()
        {
            return (Entries[0x19e] ?? qu(0x19e, 14470, 0x18));
        }

        public static string GetString415()
        {
            // Another one-unit span, at 14494. GetString416 begins right after it, at 14495.
            return (Entries[0x19f] ?? qu(0x19f, 14494, 1));
        }

        public static string GetString416()
        {
            return (Entries[0x1a0] ?? qu(0x1a0, 14495, 0x22));
        }

        public static string GetString417()
        {
            return (Entries[0x1a1] ?? qu(0x1a1, 14529, 0x23));
        }

        public static string GetString418()
        {
            return (Entries[0x1a2] ?? qu(0x1a2, 14564, 0x36));
        }

        public static string GetString419()
        {
            return (Entries[0x1a3] ?? qu(0x1a3, 14618, 0x34));
        }

        public static string GetString420()
        {
            // Slot 0x1a4 is 420. Start 14670 plus 9 gives 14679, the start of GetString421.
            return (Entries[0x1a4] ?? qu(0x1a4, 14670, 9));
        }

        public static string GetString421()
        {
            return (Entries[0x1a5] ?? qu(0x1a5, 14679, 0x26));
        }

        public static string GetString422()
        {
            return (Entries[0x1a6] ?? qu(0x1a6, 14717, 20));
        }

        public static string GetString423()
        {
            return (Entries[0x1a7] ?? qu(0x1a7, 14737, 0x19));
        }

        public static string GetString424()
        {
            return (Entries[0x1a8] ?? qu(0x1a8, 14762, 15));
        }

        public static string GetString425()
        {
            return (Entries[0x1a9] ?? qu(0x1a9, 14777, 0x11));
        }

        public static string GetString426()
        {
            // This method and GetString427 both have length 14, so their starts step evenly:
            // 14794, 14808, then 14822 for GetString428.
            return (Entries[0x1aa] ?? qu(0x1aa, 14794, 14));
        }

        public static string GetString427()
        {
            return (Entries[0x1ab] ?? qu(0x1ab, 14808, 14));
        }

        public static string GetString428()
        {
            return (Entries[0x1ac] ?? qu(0x1ac, 14822, 0x10));
        }

        public static string GetString429()
        {
            return (Entries[0x1ad] ?? qu(0x1ad, 14838, 0x1a));
        }

        public static string GetString430()
        {
            // Slot 430 is written in decimal in both places. Length 0x3f (63) carries 14864 to
            // 14927, where GetString431 starts.
            return (Entries[430] ?? qu(430, 14864, 0x3f));
        }

        public static string GetString431()
        {
            return (Entries[0x1af] ?? qu(0x1af, 14927, 0x20));
        }

        public static string GetString432()
        {
            return (Entries[0x1b0] ?? qu(0x1b0, 14959, 0x16));
        }

        public static string GetString433()
        {
            // Short spans in a row: 14981 + 7 = 14988 is GetString434's start, and 14988 + 6 =
            // 14994 is GetString435's start.
            return (Entries[0x1b1] ?? qu(0x1b1, 14981, 7));
        }

        public static string GetString434()
        {
            return (Entries[0x1b2] ?? qu(0x1b2, 14988, 6));
        }

        public static string GetString435()
        {
            return (Entries[0x1b3] ?? qu(0x1b3, 14994, 0x21));
        }

        public static string GetString436()
        {
            return (Entries[0x1b4] ?? qu(0x1b4, 15027, 0x17));
        }

        public static string GetString437()
        {
            // A single-unit span at 15050. GetString438 starts at 15051 and runs for 0x43 (67).
            return (Entries[0x1b5] ?? qu(0x1b5, 15050, 1));
        }

        public static string GetString438()
        {
            return (Entries[0x1b6] ?? qu(0x1b6, 15051, 0x43));
        }

        public static string GetString439()
        {
            return (Entries[0x1b7] ?? qu(0x1b7, 15118, 0x20));
        }

        public static string GetString440()
        {
            return (Entries[440] ?? qu(440, 15150, 0x26));
        }

        public static string GetString441()
        {
            return (Entries[0x1b9] ?? qu(0x1b9, 15188, 0x15));
        }

        public static string GetString442()
        {
            return (Entries[0x1ba] ?? qu(0x1ba, 15209, 0x21));
        }

        public static string GetString443()
        {
            // Length 0x45 is 69. Start 15242 plus 69 is 15311, the start of GetString444.
            return (Entries[0x1bb] ?? qu(0x1bb, 15242, 0x45));
        }

        public static string GetString444()
        {
            return (Entries[0x1bc] ?? qu(0x1bc, 15311, 0x49));
        }

        public static string GetString445()
        {
            return (Entries[0x1bd] ?? qu(0x1bd, 15384, 0x3c));
        }

        public static string GetString446()
        {
            return (Entries[0x1be] ?? qu(0x1be, 15444, 0x20));
        }

        public static string GetString447()
        {
            return (Entries[0x1bf] ?? qu(0x1bf, 15476, 0x35));
        }

        public static string GetString448()
        {
            return (Entries[0x1c0] ?? qu(0x1c0, 15529, 0x11));
        }

        public static string GetString449()
        {
            return (Entries[0x1c1] ?? qu(0x1c1, 15546, 0x12));
        }

        public static string GetString450()
        {
            // Decimal slot 450. Start 15564 plus 0x17 (23) gives 15587, the start of GetString451.
            return (Entries[450] ?? qu(450, 15564, 0x17));
        }

        public static string GetString451()
        {
            return (Entries[0x1c3] ?? qu(0x1c3, 15587, 0x11));
        }

        public static string GetString452()
        {
            return (Entries[0x1c4] ?? qu(0x1c4, 15604, 40));
        }

        public static string GetString453()
        {
            return (Entries[0x1c5] ?? qu(0x1c5, 15644, 0x1f));
        }

        public static string GetString454()
        {
            return (Entries[0x1c6] ?? qu(0x1c6, 15675, 0x4e));
        }

        public static string GetString455()
        {
            return (Entries[0x1c7] ?? qu(0x1c7, 15753, 9));
        }

        public static string GetString456()
        {
            return (Entries[0x1c8] ?? qu(0x1c8, 15762, 0x1b));
        }

        public static string GetString457()
        {
            // Length 0x93 is 147, among the longer spans here. Start 15789 plus 147 equals 15936,
            // the start of GetString458.
            return (Entries[0x1c9] ?? qu(0x1c9, 15789, 0x93));
        }

        public static string GetString458()
        {
            return (Entries[0x1ca] ?? qu(0x1ca, 15936, 0x12));
        }

        public static string GetString459()
        {
            return (Entries[0x1cb] ?? qu(0x1cb, 15954, 0x2d));
        }

        public static string GetString460()
        {
            // The index for Entries is hex 0x1cc, while qu receives decimal 460; the values are
            // equal. Start 15999 plus 0x41 (65) gives 16064, where GetString461 begins.
            return (Entries[0x1cc] ?? qu(460, 15999, 0x41));
        }

        public static string GetString461()
        {
            return (Entries[0x1cd] ?? qu(0x1cd, 16064, 0x21));
        }

        public static string GetString462()
        {
            return (Entries[0x1ce] ?? qu(0x1ce, 16097, 0x26));
        }

        public static string GetString463()
        {
            return (Entries[0x1cf] ?? qu(0x1cf, 16135, 0x2b));
        }

        public static string GetString464()
        {
            return (Entries[0x1d0] ?? qu(0x1d0, 16178, 0x35));
        }

        public static string GetString465()
        {
            return (Entries[0x1d1] ?? qu(0x1d1, 16231, 0x25));
        }

        public static string GetString466()
        {
            return (Entries[0x1d2] ?? qu(0x1d2, 16268, 13));
        }

        public static string GetString467()
        {
            return (Entries[0x1d3] ?? qu(0x1d3, 16281, 0x16));
        }

        public static string GetString468()
        {
            // A four-unit span: 16303 + 4 = 16307, which is the start of GetString469.
            return (Entries[0x1d4] ?? qu(0x1d4, 16303, 4));
        }

        public static string GetString469()
        {
            return (Entries[0x1d5] ?? qu(0x1d5, 16307, 13));
        }

        public static string GetString470()
        {
            // Decimal slot 470 with length 0x44 (68). Start 16320 plus 68 reaches 16388, the start
            // of GetString471.
            return (Entries[470] ?? qu(470, 16320, 0x44));
        }

        public static string GetString471()
        {
            return (Entries[0x1d7] ?? qu(0x1d7, 16388, 30));
        }

        public static string GetString472()
        {
            return (Entries[0x1d8] ?? qu(0x1d8, 16418, 0x16));
        }

        public static string GetString473()
        {
            return (Entries[0x1d9] ?? qu(0x1d9, 16440, 0x2e));
        }

        public static string GetString474()
        {
            return (Entries[0x1da] ?? qu(0x1da, 16486, 0x42));
        }

        public static string GetString475()
        {
            return (Entries[0x1db] ?? qu(0x1db, 16552, 0x15));
        }

        public static string GetString476()
        {
            return (Entries[0x1dc] ?? qu(0x1dc, 16573, 0x11));
        }

        public static string GetString477()
        {
            return (Entries[0x1dd] ?? qu(0x1dd, 16590, 0x4d));
        }

        public static string GetString478()
        {
            // Two units long: 16667 + 2 = 16669, where GetString479 starts.
            return (Entries[0x1de] ?? qu(0x1de, 16667, 2));
        }

        public static string GetString479()
        {
            return (Entries[0x1df] ?? qu(0x1df, 16669, 13));
        }

        public static string GetString480()
        {
            return (Entries[480] ?? qu(480, 16682, 0x18));
        }

        public static string GetString481()
        {
            return (Entries[0x1e1] ?? qu(0x1e1, 16706, 0x16));
        }

        public static string GetString482()
        {
            return (Entries[0x1e2] ?? qu(0x1e2, 16728, 0x23));
        }

        public static string GetString483()
        {
            return (Entries[0x1e3] ?? qu(0x1e3, 16763, 0x2d));
        }

        public static string GetString484()
        {
            return (Entries[0x1e4] ?? qu(0x1e4, 16808, 0x15));
        }

        public static string GetString485()
        {
            return (Entries[0x1e5] ?? qu(0x1e5, 16829, 0x13));
        }

        public static string GetString486()
        {
            return (Entries[0x1e6] ?? qu(0x1e6, 16848, 0x11));
        }

        public static string GetString487()
        {
            return (Entries[0x1e7] ?? qu(0x1e7, 16865, 0x1a));
        }

        public static string GetString488()
        {
            return (Entries[0x1e8] ?? qu(0x1e8, 16891, 0x10));
        }

        public static string GetString489()
        {
            return (Entries[0x1e9] ?? qu(0x1e9, 16907, 13));
        }

        public static string GetString490()
        {
            // Entries is indexed with 0x1ea and qu with 490, which is the same slot. Start 16920
            // plus 4 gives 16924, the start of GetString491.
            return (Entries[0x1ea] ?? qu(490, 16920, 4));
        }

        public static string GetString491()
        {
            return (Entries[0x1eb] ?? qu(0x1eb, 16924, 13));
        }

        public static string GetString492()
        {
            return (Entries[0x1ec] ?? qu(0x1ec, 16937, 12));
        }

        public static string GetString493()
        {
            return (Entries[0x1ed] ?? qu(0x1ed, 16949, 7));
        }

        public static string GetString494()
        {
            return (Entries[0x1ee] ?? qu(0x1ee, 16956, 0x12));
        }

        public static string GetString495()
        {
            // A three-unit span: 16974 + 3 = 16977, the start of GetString496.
            return (Entries[0x1ef] ?? qu(0x1ef, 16974, 3));
        }

        public static string GetString496()
        {
            return (Entries[0x1f0] ?? qu(0x1f0, 16977, 0x3d));
        }

        public static string GetString497()
        {
            return (Entries[0x1f1] ?? qu(0x1f1, 17038, 0x2a));
        }

        public static string GetString498()
        {
            return (Entries[0x1f2] ?? qu(0x1f2, 17080, 40));
        }

        public static string GetString499()
        {
            return (Entries[0x1f3] ?? qu(0x1f3, 17120, 0x1f));
        }

        public static string GetString500()
        {
            // Decimal slot 500. Length 0x1d (29) takes 17151 to 17180, the start of GetString501.
            return (Entries[500] ?? qu(500, 17151, 0x1d));
        }

        public static string GetString501()
        {
            return (Entries[0x1f5] ?? qu(0x1f5, 17180, 0x2a));
        }

        public static string GetString502()
        {
            return (Entries[0x1f6] ?? qu(0x1f6, 17222, 0x18));
        }

        public static string GetString503()
        {
            return (Entries[0x1f7] ?? qu(0x1f7, 17246, 30));
        }

        public static string GetString504()
        {
            return (Entries[0x1f8] ?? qu(0x1f8, 17276, 13));
        }

        public static string GetString505()
        {
            return (Entries[0x1f9] ?? qu(0x1f9, 17289, 0x2b));
        }

        public static string GetString506()
        {
            return (Entries[0x1fa] ?? qu(0x1fa, 17332, 0x37));
        }

        public static string GetString507()
        {
            return (Entries[0x1fb] ?? qu(0x1fb, 17387, 0x1f));
        }

        public static string GetString508()
        {
            return (Entries[0x1fc] ?? qu(0x1fc, 17418, 0x13));
        }

        public static string GetString509()
        {
            return (Entries[0x1fd] ?? qu(0x1fd, 17437, 0x2a));
        }

        public static string GetString510()
        {
            return (Entries[510] ?? qu(510, 17479, 0x24));
        }

        public static string GetString511()
        {
            return (Entries[0x1ff] ?? qu(0x1ff, 17515, 0x15));
        }

        public static string GetString512()
        {
            return (Entries[0x200] ?? qu(0x200, 17536, 15));
        }

        public static string GetString513()
        {
            // Length 0x60 is 96. The span from 17551 ends at 17647, which is GetString514's start.
            return (Entries[0x201] ?? qu(0x201, 17551, 0x60));
        }

        public static string GetString514()
        {
            return (Entries[0x202] ?? qu(0x202, 17647, 0x21));
        }

        public static string GetString515()
        {
            return (Entries[0x203] ?? qu(0x203, 17680, 0x17));
        }

        public static string GetString516()
        {
            return (Entries[0x204] ?? qu(0x204, 17703, 0x1a));
        }

        public static string GetString517()
        {
            // Length 0x5e is 94. Start 17729 plus 94 gives 17823, the start of GetString518.
            return (Entries[0x205] ?? qu(0x205, 17729, 0x5e));
        }

        public static string GetString518()
        {
            return (Entries[0x206] ?? qu(0x206, 17823, 0x34));
        }

        public static string GetString519()
        {
            return (Entries[0x207] ?? qu(0x207, 17875, 0x12));
        }

        public static string GetString520()
        {
            // Decimal slot 520 with a four-unit span: 17893 + 4 = 17897, the start of
            // GetString521.
            return (Entries[520] ?? qu(520, 17893, 4));
        }

        public static string GetString521()
        {
            return (Entries[0x209] ?? qu(0x209, 17897, 0x21));
        }

        public static string GetString522()
        {
            return (Entries[0x20a] ?? qu(0x20a, 17930, 0x1a));
        }

        public static string GetString523()
        {
            // Length 0x5b is 91. Start 17956 plus 91 is 18047, where GetString524 begins.
            return (Entries[0x20b] ?? qu(0x20b, 17956, 0x5b));
        }

        public static string GetString524()
        {
            return (Entries[0x20c] ?? qu(0x20c, 18047, 0x20));
        }

        public static string GetString525()
        {
            return (Entries[0x20d] ?? qu(0x20d, 18079, 0x19));
        }

        public static string GetString526()
        {
            return (Entries[0x20e] ?? qu(0x20e, 18104, 0x42));
        }

        public static string GetString527()
        {
            return (Entries[0x20f] ?? qu(0x20f, 18170, 8));
        }

        public static string GetString528()
        {
            return (Entries[0x210] ?? qu(0x210, 18178, 0x31));
        }

        public static string GetString529()
        {
            return (Entries[0x211] ?? qu(0x211, 18227, 0x19));
        }

        public static string GetString530()
        {
            // Slot 530, twelve units: 18252 + 12 = 18264, the start of GetString531.
            return (Entries[530] ?? qu(530, 18252, 12));
        }

        public static string GetString531()
        {
            return (Entries[0x213] ?? qu(0x213, 18264, 20));
        }

        public static string GetString532()
        {
            return (Entries[0x214] ?? qu(0x214, 18284, 0x21));
        }

        public static string GetString533()
        {
            return (Entries[0x215] ?? qu(0x215, 18317, 0x35));
        }

        public static string GetString534()
        {
            return (Entries[0x216] ?? qu(0x216, 18370, 0x24));
        }

        public static string GetString535()
        {
            return (Entries[0x217] ?? qu(0x217, 18406, 0x26));
        }

        public static string GetString536()
        {
            return (Entries[0x218] ?? qu(0x218, 18444, 0x15));
        }

        public static string GetString537()
        {
            return (Entries[0x219] ?? qu(0x219, 18465, 0x11));
        }

        public static string GetString538()
        {
            return (Entries[0x21a] ?? qu(0x21a, 18482, 0x16));
        }

        public static string GetString539()
        {
            return (Entries[0x21b] ?? qu(0x21b, 18504, 14));
        }

        public static string GetString540()
        {
            return (Entries[0x21c] ?? qu(0x21c, 18518, 0x16));
        }

        public static string GetString541()
        {
            return (Entries[0x21d] ?? qu(0x21d, 18540, 0x12));
        }

        public static string GetString542()
        {
            return (Entries[0x21e] ?? qu(0x21e, 18558, 0x10));
        }

        public static string GetString543()
        {
            return (Entries[0x21f] ?? qu(0x21f, 18574, 0x11));
        }

        public static string GetString544()
        {
            return (Entries[0x220] ?? qu(0x220, 18591, 15));
        }

        public static string GetString545()
        {
            return (Entries[0x221] ?? qu(0x221, 18606, 0x10));
        }

        public static string GetString546()
        {
            return (Entries[0x222] ?? qu(0x222, 18622, 0x12));
        }

        public static string GetString547()
        {
            return (Entries[0x223] ?? qu(0x223, 18640, 0x15));
        }

        public static string GetString548()
        {
            // Slot 0x224 is 548. Length 80 is written in decimal here. Start 18661 plus 80 gives
            // 18741, the start of GetString549.
            return (Entries[0x224] ?? qu(0x224, 18661, 80));
        }

        public static string GetString549()
        {
            return (Entries[0x225] ?? qu(0x225, 18741, 0x10));
        }

        public static string GetString550()
        {
            return (Entries[550] ?? qu(550, 18757, 0x18));
        }

        public static string GetString551()
        {
            return (Entries[0x227] ?? qu(0x227, 18781, 14));
        }

        public static string GetString552()
        {
            return (Entries[0x228] ?? qu(0x228, 18795, 0x22));
        }

        public static string GetString553()
        {
            return (Entries[0x229] ?? qu(0x229, 18829, 0x17));
        }

        public static string GetString554()
        {
            return (Entries[0x22a] ?? qu(0x22a, 18852, 0x1a));
        }

        public static string GetString555()
        {
            return (Entries[0x22b] ?? qu(0x22b, 18878, 0x19));
        }

        public static string GetString556()
        {
            return (Entries[0x22c] ?? qu(0x22c, 18903, 0x1b));
        }

        public static string GetString557()
        {
            return (Entries[0x22d] ?? qu(0x22d, 18930, 0x15));
        }

        public static string GetString558()
        {
            return (Entries[0x22e] ?? qu(0x22e, 18951, 0x1f));
        }

        public static string GetString559()
        {
            return (Entries[0x22f] ?? qu(0x22f, 18982, 14));
        }

        public static string GetString560()
        {
            return (Entries[560] ?? qu(560, 18996, 0x16));
        }

        public static string GetString561()
        {
            // Length 0x8a is 138. Start 19018 plus 138 equals 19156, the start of GetString562.
            return (Entries[0x231] ?? qu(0x231, 19018, 0x8a));
        }

        public static string GetString562()
        {
            return (Entries[0x232] ?? qu(0x232, 19156, 0x2d));
        }

        public static string GetString563()
        {
            return (Entries[0x233] ?? qu(0x233, 19201, 0x21));
        }

        public static string GetString564()
        {
            return (Entries[0x234] ?? qu(0x234, 19234, 0x16));
        }

        public static string GetString565()
        {
            return (Entries[0x235] ?? qu(0x235, 19256, 9));
        }

        public static string GetString566()
        {
            return (Entries[0x236] ?? qu(0x236, 19265, 0x16));
        }

        public static string GetString567()
        {
            return (Entries[0x237] ?? qu(0x237, 19287, 20));
        }

        public static string GetString568()
        {
            return (Entries[0x238] ?? qu(0x238, 19307, 15));
        }

        public static string GetString569()
        {
            return (Entries[0x239] ?? qu(0x239, 19322, 9));
        }

        public static string GetString570()
        {
            return (Entries[570] ?? qu(570, 19331, 9));
        }

        public static string GetString571()
        {
            return (Entries[0x23b] ?? qu(0x23b, 19340, 0x19));
        }

        public static string GetString572()
        {
            return (Entries[0x23c] ?? qu(0x23c, 19365, 0x43));
        }

        public static string GetString573()
        {
            return (Entries[0x23d] ?? qu(0x23d, 19432, 0x29));
        }

        public static string GetString574()
        {
            // A one-unit span at 19473. GetString575 starts at 19474.
            return (Entries[0x23e] ?? qu(0x23e, 19473, 1));
        }

        public static string GetString575()
        {
            return (Entries[0x23f] ?? qu(0x23f, 19474, 0x2e));
        }

        public static string GetString576()
        {
            return (Entries[0x240] ?? qu(0x240, 19520, 0x24));
        }

        public static string GetString577()
        {
            return (Entries[0x241] ?? qu(0x241, 19556, 0x2d));
        }

        public static string GetString578()
        {
            return (Entries[0x242] ?? qu(0x242, 19601, 0x21));
        }

        public static string GetString579()
        {
            return (Entries[0x243] ?? qu(0x243, 19634, 0x3f));
        }

        public static string GetString580()
        {
            return (Entries[580] ?? qu(580, 19697, 0x17));
        }

        public static string GetString581()
        {
            return (Entries[0x245] ?? qu(0x245, 19720, 14));
        }

        public static string GetString582()
        {
            return (Entries[0x246] ?? qu(0x246, 19734, 0x19));
        }

        public static string GetString583()
        {
            return (Entries[0x247] ?? qu(0x247, 19759, 0x33));
        }

        public static string GetString584()
        {
            return (Entries[0x248] ?? qu(0x248, 19810, 0x29));
        }

        public static string GetString585()
        {
            return (Entries[0x249] ?? qu(0x249, 19851, 0x22));
        }

        public static string GetString586()
        {
            return (Entries[0x24a] ?? qu(0x24a, 19885, 0x3f));
        }

        public static string GetString587()
        {
            return (Entries[0x24b] ?? qu(0x24b, 19948, 14));
        }

        public static string GetString588()
        {
            return (Entries[0x24c] ?? qu(0x24c, 19962, 0x55));
        }

        public static string GetString589()
        {
            // Length 0x75 is 117. Start 20047 plus 117 reaches 20164, the start of decimal slot
            // 590.
            return (Entries[0x24d] ?? qu(0x24d, 20047, 0x75));
        }

        public static string GetString590()
        {
            return (Entries[590] ?? qu(590, 20164, 0x28));
        }

        public static string GetString591()
        {
            return (Entries[0x24f] ?? qu(0x24f, 20204, 0x28));
        }

        public static string GetString592()
        {
            return (Entries[0x250] ?? qu(0x250, 20244, 0x20));
        }

        public static string GetString593()
        {
            // Short adjacent spans: 20276 + 6 = 20282 for GetString594, and 20282 + 5 = 20287 for
            // GetString595.
            return (Entries[0x251] ?? qu(0x251, 20276, 6));
        }

        public static string GetString594()
        {
            return (Entries[0x252] ?? qu(0x252, 20282, 5));
        }

        public static string GetString595()
        {
            return (Entries[0x253] ?? qu(0x253, 20287, 0x33));
        }

        public static string GetString596()
        {
            return (Entries[0x254] ?? qu(0x254, 20338, 0x16));
        }

        public static string GetString597()
        {
            return (Entries[0x255] ?? qu(0x255, 20360, 0x44));
        }

        public static string GetString598()
        {
            return (Entries[0x256] ?? qu(0x256, 20428, 0x4c));
        }

        public static string GetString599()
        {
            return (Entries[0x257] ?? qu(0x257, 20504, 0x2d));
        }

        public static string GetString600()
        {
            return (Entries[600] ?? qu(600, 20549, 0x18));
        }

        public static string GetString601()
        {
            return (Entries[0x259] ?? qu(0x259, 20573, 0x20));
        }

        public static string GetString602()
        {
            return (Entries[0x25a] ?? qu(0x25a, 20605, 0x16));
        }

        public static string GetString603()
        {
            return (Entries[0x25b] ?? qu(0x25b, 20627, 0x34));
        }

        public static string GetString604()
        {
            // Three small spans in a row: 20679 + 5 = 20684, 20684 + 7 = 20691 and 20691 + 5 =
            // 20696. The last is where GetString607 starts.
            return (Entries[0x25c] ?? qu(0x25c, 20679, 5));
        }

        public static string GetString605()
        {
            return (Entries[0x25d] ?? qu(0x25d, 20684, 7));
        }

        public static string GetString606()
        {
            return (Entries[0x25e] ?? qu(0x25e, 20691, 5));
        }

        public static string GetString607()
        {
            return (Entries[0x25f] ?? qu(0x25f, 20696, 0x29));
        }

        public static string GetString608()
        {
            return (Entries[0x260] ?? qu(0x260, 20737, 0x1a));
        }

        public static string GetString609()
        {
            return (Entries[0x261] ?? qu(0x261, 20763, 6));
        }

        public static string GetString610()
        {
            return (Entries[610] ?? qu(610, 20769, 0x10));
        }

        public static string GetString611()
        {
            // Length 0x53 is 83. Start 20785 plus 83 gives 20868, the start of GetString612.
            return (Entries[0x263] ?? qu(0x263, 20785, 0x53));
        }

        public static string GetString612()
        {
            return (Entries[0x264] ?? qu(0x264, 20868, 0x26));
        }

        public static string GetString613()
        {
            return (Entries[0x265] ?? qu(0x265, 20906, 0x22));
        }

        public static string GetString614()
        {
            return (Entries[0x266] ?? qu(0x266, 20940, 40));
        }

        public static string GetString615()
        {
            return (Entries[0x267] ?? qu(0x267, 20980, 0x38));
        }

        public static string GetString616()
        {
            return (Entries[0x268] ?? qu(0x268, 21036, 0x4b));
        }

        public static string GetString617()
        {
            return (Entries[0x269] ?? qu(0x269, 21111, 0x17));
        }

        public static string GetString618()
        {
            return (Entries[0x26a] ?? qu(0x26a, 21134, 0x4c));
        }

        public static string GetString619()
        {
            return (Entries[0x26b] ?? qu(0x26b, 21210, 0x20));
        }

        public static string GetString620()
        {
            return (Entries[620] ?? qu(620, 21242, 0x1c));
        }

        public static string GetString621()
        {
            // A two-unit span followed by a one-unit span: 21270 + 2 = 21272 for GetString622,
            // then 21272 + 1 = 21273 for GetString623.
            return (Entries[0x26d] ?? qu(0x26d, 21270, 2));
        }

        public static string GetString622()
        {
            return (Entries[0x26e] ?? qu(0x26e, 21272, 1));
        }

        public static string GetString623()
        {
            return (Entries[0x26f] ?? qu(0x26f, 21273, 11));
        }

        public static string GetString624()
        {
            return (Entries[0x270] ?? qu(0x270, 21284, 14));
        }

        public static string GetString625()
        {
            return (Entries[0x271] ?? qu(0x271, 21298, 0x1f));
        }

        public static string GetString626()
        {
            return (Entries[0x272] ?? qu(0x272, 21329, 0x1d));
        }

        public static string GetString627()
        {
            return (Entries[0x273] ?? qu(0x273, 21358, 10));
        }

        public static string GetString628()
        {
            return (Entries[0x274] ?? qu(0x274, 21368, 0x11));
        }

        public static string GetString629()
        {
            return (Entries[0x275] ?? qu(0x275, 21385, 8));
        }

        public static string GetString630()
        {
            return (Entries[630] ?? qu(630, 21393, 0x12));
        }

        public static string GetString631()
        {
            return (Entries[0x277] ?? qu(0x277, 21411, 12));
        }

        public static string GetString632()
        {
            return (Entries[0x278] ?? qu(0x278, 21423, 15));
        }

        public static string GetString633()
        {
            return (Entries[0x279] ?? qu(0x279, 21438, 12));
        }

        public static string GetString634()
        {
            return (Entries[0x27a] ?? qu(0x27a, 21450, 8));
        }

        public static string GetString635()
        {
            return (Entries[0x27b] ?? qu(0x27b, 21458, 15));
        }

        public static string GetString636()
        {
            return (Entries[0x27c] ?? qu(0x27c, 21473, 14));
        }

        public static string GetString637()
        {
            return (Entries[0x27d] ?? qu(0x27d, 21487, 20));
        }

        public static string GetString638()
        {
            // From here on, several lengths are written in decimal rather than hex, which has no
            // effect on the value. Start 21507 plus 47 gives 21554, the start of GetString639.
            return (Entries[0x27e] ?? qu(0x27e, 21507, 47));
        }

        public static string GetString639()
        {
            return (Entries[0x27f] ?? qu(0x27f, 21554, 0x21));
        }

        public static string GetString640()
        {
            return (Entries[0x280] ?? qu(0x280, 21587, 0x22));
        }

        public static string GetString641()
        {
            return (Entries[0x281] ?? qu(0x281, 21621, 0x21));
        }

        public static string GetString642()
        {
            return (Entries[0x282] ?? qu(0x282, 21654, 0x22));
        }

        public static string GetString643()
        {
            return (Entries[0x283] ?? qu(0x283, 21688, 0x1e));
        }

        public static string GetString644()
        {
            return (Entries[0x284] ?? qu(0x284, 21718, 0x1b));
        }

        public static string GetString645()
        {
            return (Entries[0x285] ?? qu(0x285, 21745, 0x1b));
        }

        public static string GetString646()
        {
            return (Entries[0x286] ?? qu(0x286, 21772, 0x2c));
        }

        public static string GetString647()
        {
            return (Entries[0x287] ?? qu(0x287, 21816, 5));
        }

        public static string GetString648()
        {
            return (Entries[0x288] ?? qu(0x288, 21821, 10));
        }

        public static string GetString649()
        {
            return (Entries[0x289] ?? qu(0x289, 21831, 0x2d));
        }

        public static string GetString650()
        {
            return (Entries[0x28a] ?? qu(0x28a, 21876, 0x3a));
        }

        public static string GetString651()
        {
            return (Entries[0x28b] ?? qu(0x28b, 21934, 10));
        }

        public static string GetString652()
        {
            return (Entries[0x28c] ?? qu(0x28c, 21944, 0x10));
        }

        public static string GetString653()
        {
            // Slot 0x28d is 653. Four units long: 21960 + 4 = 21964, the start of GetString654.
            return (Entries[0x28d] ?? qu(0x28d, 21960, 4));
        }

        public static string GetString654()
        {
            return (Entries[0x28e] ?? qu(0x28e, 21964, 7));
        }

        public static string GetString655()
        {
            return (Entries[0x28f] ?? qu(0x28f, 21971, 17));
        }

        public static string GetString656()
        {
            return (Entries[0x290] ?? qu(0x290, 21988, 15));
        }

        public static string GetString657()
        {
            return (Entries[0x291] ?? qu(0x291, 22003, 6));
        }

        public static string GetString658()
        {
            return (Entries[0x292] ?? qu(0x292, 22009, 8));
        }

        public static string GetString659()
        {
            return (Entries[0x293] ?? qu(0x293, 22017, 18));
        }

        public static string GetString660()
        {
            return (Entries[0x294] ?? qu(0x294, 22035, 0x11));
        }

        public static string GetString661()
        {
            // Start 22052 plus 32 gives 22084, where GetString662 begins.
            return (Entries[0x295] ?? qu(0x295, 22052, 32));
        }

        public static string GetString662()
        {
            return (Entries[0x296] ?? qu(0x296, 22084, 24));
        }

        public static string GetString663()
        {
            return (Entries[0x297] ?? qu(0x297, 22108, 0x15));
        }

        public static string GetString664()
        {
            return (Entries[0x298] ?? qu(0x298, 22129, 14));
        }

        public static string GetString665()
        {
            return (Entries[0x299] ?? qu(0x299, 22143, 49));
        }

        public static string GetString666()
        {
            return (Entries[0x29a] ?? qu(0x29a, 22192, 30));
        }

        public static string GetString667()
        {
            return (Entries[0x29b] ?? qu(0x29b, 22222, 38));
        }

        public static string GetString668()
        {
            return (Entries[0x29c] ?? qu(0x29c, 22260, 24));
        }

        public static string GetString669()
        {
            return (Entries[0x29d] ?? qu(0x29d, 22284, 39));
        }

        public static string GetString670()
        {
            return (Entries[0x29e] ?? qu(0x29e, 22323, 45));
        }

        public static string GetString671()
        {
            return (Entries[0x29f] ?? qu(0x29f, 22368, 27));
        }

        public static string GetString672()
        {
            return (Entries[0x2a0] ?? qu(0x2a0, 22395, 8));
        }

        public static string GetString673()
        {
            return (Entries[0x2a1] ?? qu(0x2a1, 22403, 21));
        }

        public static string GetString674()
        {
            return (Entries[0x2a2] ?? qu(0x2a2, 22424, 18));
        }

        public static string GetString675()
        {
            return (Entries[0x2a3] ?? qu(0x2a3, 22442, 27));
        }

        public static string GetString676()
        {
            return (Entries[0x2a4] ?? qu(0x2a4, 22469, 27));
        }

        public static string GetString677()
        {
            return (Entries[0x2a5] ?? qu(0x2a5, 22496, 23));
        }

        public static string GetString678()
        {
            return (Entries[0x2a6] ?? qu(0x2a6, 22519, 29));
        }

        public static string GetString679()
        {
            return (Entries[0x2a7] ?? qu(0x2a7, 22548, 41));
        }

        public static string GetString680()
        {
            return (Entries[0x2a8] ?? qu(0x2a8, 22589, 55));
        }

        public static string GetString681()
        {
            // Length 103 takes 22644 to 22747, the start of GetString682.
            return (Entries[0x2a9] ?? qu(0x2a9, 22644, 103));
        }

        public static string GetString682()
        {
            return (Entries[0x2aa] ?? qu(0x2aa, 22747, 82));
        }

        public static string GetString683()
        {
            return (Entries[0x2ab] ?? qu(0x2ab, 22829, 22));
        }

        public static string GetString684()
        {
            return (Entries[0x2ac] ?? qu(0x2ac, 22851, 9));
        }

        public static string GetString685()
        {
            return (Entries[0x2ad] ?? qu(0x2ad, 22860, 41));
        }

        public static string GetString686()
        {
            return (Entries[0x2ae] ?? qu(0x2ae, 22901, 6));
        }

        public static string GetString687()
        {
            return (Entries[0x2af] ?? qu(0x2af, 22907, 5));
        }

        public static string GetString688()
        {
            return (Entries[0x2b0] ?? qu(0x2b0, 22912, 6));
        }

        public static string GetString689()
        {
            // Length 110 is one of the longest spans after slot 378. Start 22918 plus 110 equals
            // 23028, the start of GetString690.
            return (Entries[0x2b1] ?? qu(0x2b1, 22918, 110));
        }

        public static string GetString690()
        {
            // Decimal slot 690. Start 23028 plus 36 gives 23064, where GetString691 begins.
            return (Entries[690] ?? qu(690, 23028, 36));
        }

        public static string GetString691()
        {
            return (Entries[0x2b3] ?? qu(0x2b3, 23064, 25));
        }

        public static string GetString692()
        {
            return (Entries[0x2b4] ?? qu(0x2b4, 23089, 48));
        }

        public static string GetString693()
        {
            return (Entries[0x2b5] ?? qu(0x2b5, 23137, 77));
        }

        public static string GetString694()
        {
            return (Entries[0x2b6] ?? qu(0x2b6, 23214, 31));
        }

        public static string GetString695()
        {
            return (Entries[0x2b7] ?? qu(0x2b7, 23245, 52));
        }

        public static string GetString696()
        {
            return (Entries[0x2b8] ?? qu(0x2b8, 23297, 47));
        }

        public static string GetString697()
        {
            return (Entries[0x2b9] ?? qu(0x2b9, 23344, 23));
        }

        public static string GetString698()
        {
            return (Entries[0x2ba] ?? qu(0x2ba, 23367, 31));
        }

        public static string GetString699()
        {
            return (Entries[0x2bb] ?? qu(0x2bb, 23398, 41));
        }

        public static string GetString700()
        {
            return (Entries[0x2bc] ?? qu(0x2bc, 23439, 45));
        }

        public static string GetString701()
        {
            return (Entries[0x2bd] ?? qu(0x2bd, 23484, 42));
        }

        public static string GetString702()
        {
            return (Entries[0x2be] ?? qu(0x2be, 23526, 26));
        }

        public static string GetString703()
        {
            // Two units long: 23552 + 2 = 23554, the start of GetString704.
            return (Entries[0x2bf] ?? qu(0x2bf, 23552, 2));
        }

        public static string GetString704()
        {
            return (Entries[0x2c0] ?? qu(0x2c0, 23554, 23));
        }

        public static string GetString705()
        {
            // Length 86 runs from 23577 to 23663, the start of GetString706.
            return (Entries[0x2c1] ?? qu(0x2c1, 23577, 86));
        }

        public static string GetString706()
        {
            return (Entries[0x2c2] ?? qu(0x2c2, 23663, 49));
        }

        public static string GetString707()
        {
            return (Entries[0x2c3] ?? qu(0x2c3, 23712, 31));
        }

        public static string GetString708()
        {
            return (Entries[0x2c4] ?? qu(0x2c4, 23743, 39));
        }

        public static string GetString709()
        {
            return (Entries[0x2c5] ?? qu(0x2c5, 23782, 28));
        }

        public static string GetString710()
        {
            return (Entries[710] ?? qu(710, 23810, 20));
        }

        public static string GetString711()
        {
            return (Entries[0x2c7] ?? qu(0x2c7, 23830, 33));
        }

        public static string GetString712()
        {
            return (Entries[0x2c8] ?? qu(0x2c8, 23863, 35));
        }

        public static string GetString713()
        {
            return (Entries[0x2c9] ?? qu(0x2c9, 23898, 52));
        }

        public static string GetString714()
        {
            // A one-unit span at 23950, then GetString715's three-unit span from 23951 to 23954.
            return (Entries[0x2ca] ?? qu(0x2ca, 23950, 1));
        }

        public static string GetString715()
        {
            return (Entries[0x2cb] ?? qu(0x2cb, 23951, 3));
        }

        public static string GetString716()
        {
            return (Entries[0x2cc] ?? qu(0x2cc, 23954, 34));
        }

        public static string GetString717()
        {
            return (Entries[0x2cd] ?? qu(0x2cd, 23988, 16));
        }

        public static string GetString718()
        {
            return (Entries[0x2ce] ?? qu(0x2ce, 24004, 37));
        }

        public static string GetString719()
        {
            return (Entries[0x2cf] ?? qu(0x2cf, 24041, 39));
        }

        public static string GetString720()
        {
            // Decimal slot 720 with a hex length, 0x11 (17). Start 24080 plus 17 gives 24097, the
            // start of GetString721.
            return (Entries[720] ?? qu(720, 24080, 0x11));
        }

        public static string GetString721()
        {
            return (Entries[0x2d1] ?? qu(0x2d1, 24097, 37));
        }

        public static string GetString722()
        {
            // Equal three-unit spans here and in GetString723: 24134, then 24137, then 24140 for
            // GetString724.
            return (Entries[0x2d2] ?? qu(0x2d2, 24134, 3));
        }

        public static string GetString723()
        {
            return (Entries[0x2d3] ?? qu(0x2d3, 24137, 3));
        }

        public static string GetString724()
        {
            return (Entries[0x2d4] ?? qu(0x2d4, 24140, 26));
        }

        public static string GetString725()
        {
            return (Entries[0x2d5] ?? qu(0x2d5, 24166, 24));
        }

        public static string GetString726()
        {
            return (Entries[0x2d6] ?? qu(0x2d6, 24190, 30));
        }

        public static string GetString727()
        {
            return (Entries[0x2d7] ?? qu(0x2d7, 24220, 28));
        }

        public static string GetString728()
        {
            return (Entries[0x2d8] ?? qu(0x2d8, 24248, 29));
        }

        public static string GetString729()
        {
            // A four-unit span: 24277 + 4 = 24281, the start of GetString730.
            return (Entries[0x2d9] ?? qu(0x2d9, 24277, 4));
        }

        public static string GetString730()
        {
            return (Entries[0x2da] ?? qu(0x2da, 24281, 50));
        }

        public static string GetString731()
        {
            return (Entries[0x2db] ?? qu(0x2db, 24331, 14));
        }

        public static string GetString732()
        {
            // A five-unit span: 24345 + 5 = 24350, where GetString733 begins.
            return (Entries[0x2dc] ?? qu(0x2dc, 24345, 5));
        }

        public static string GetString733()
        {
            return (Entries[0x2dd] ?? qu(0x2dd, 24350, 34));
        }

        public static string GetString734()
        {
            return (Entries[0x2de] ?? qu(0x2de, 24384, 20));
        }

        public static string GetString735()
        {
            return (Entries[0x2df] ?? qu(0x2df, 24404, 23));
        }

        public static string GetString736()
        {
            return (Entries[0x2e0] ?? qu(0x2e0, 24427, 35));
        }

        public static string GetString737()
        {
            return (Entries[0x2e1] ?? qu(0x2e1, 24462, 21));
        }

        public static string GetString738()
        {
            return (Entries[0x2e2] ?? qu(0x2e2, 24483, 36));
        }

        public static string GetString739()
        {
            return (Entries[0x2e3] ?? qu(0x2e3, 24519, 30));
        }

        public static string GetString740()
        {
            // Decimal slot 740. Start 24549 plus 23 gives 24572, the start of GetString741.
            return (Entries[740] ?? qu(740, 24549, 23));
        }

        public static string GetString741()
        {
            return (Entries[0x2e5] ?? qu(0x2e5, 24572, 39));
        }

        public static string GetString742()
        {
            return (Entries[0x2e6] ?? qu(0x2e6, 24611, 38));
        }

        public static string GetString743()
        {
            return (Entries[0x2e7] ?? qu(0x2e7, 24649, 22));
        }

        public static string GetString744()
        {
            return (Entries[0x2e8] ?? qu(0x2e8, 24671, 49));
        }

        public static string GetString745()
        {
            return (Entries[0x2e9] ?? qu(0x2e9, 24720, 34));
        }

        public static string GetString746()
        {
            return (Entries[0x2ea] ?? qu(0x2ea, 24754, 37));
        }

        public static string GetString747()
        {
            // Slot 0x2eb is 747, the highest slot among these methods. Its span starts at 24791
            // and has length 43, so it ends at 24834.
            return (Entries[0x2eb] ?? qu(0x2eb, 24791, 43));
        }

    }
}
