/*
 * Supplies three fixed palettes of hex color codes without a leading '#'. Each call returns a new
 * array, so a caller can change its copy without affecting later calls.
 */
namespace LS {
    public static class LSColors {
        /// <summary>
        /// Returns 26 entries.
        /// </summary>
        public static string[] MetroColors1() {
            return new[]
                   {
                       "F3B200", "77B900", "2572EB", "AD103C", "632F00", "B01E00", "C1004F", "7200AC", "4617B4", "006AC1",
                       "008287", "199900", "00C13F", "FF981D", "FF2E12", "FF1D77", "AA40FF", "1FAEFF", "56C5FF", "0D8CC",
                       "91D100", "E1B700", "FF76BC", "00A3A3", "FE7C22", "FFFFFF"

                   };
        }

        /// <summary>
        /// Returns 26 entries, as MetroColors1 does, so any index valid in one palette is valid in
        /// the other.
        /// </summary>
        public static string[] MetroColors2() {
            return new[]
            {
               "2E1700", "2E1700", "2E1700", "2E1700", "2E1700", "4E0000", "4E0038", "2D004E", "1F0068", "001E4E",
               "004D60", "004A00", "15992A", "E56C19", "B81B1B", "B81B6C", "691BB8", "1B58B8", "569CE3", "00AAAA",
               "83BA1F", "D39D09", "E064B7", "696969", "696969", "FFFFFF"

            };
        }

        /// <summary>
        /// Returns 16 entries, written in lowercase, unlike the other two palettes.
        /// </summary>
        public static string[] MetrocolorsUsers() {
            return new[]{
                 "99b433","00a300","1e7145","ff0097","9f00a7","7e3878","603cba","1d1d1d","00aba9","2d89ef","2b5797","ffc40d","e3a21a","da532c","ee1111","b91d47"
             };
        }
    }
}
