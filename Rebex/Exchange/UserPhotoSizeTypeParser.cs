/*
 * Converts a photo size name made of "HR" plus width, "x" and height, from "HR48x48" to
 * "HR648x648", into UserPhotoSizeType. The nine names go into a table that is built on the first
 * non-null call and cached in the shared StringSwitchTables.UserPhotoSizeTypeValues field. The
 * index found there selects the member in a switch.
 */
using System.Collections.Generic;
namespace Rebex.Exchange {
    internal class UserPhotoSizeTypeParser {
        public UserPhotoSizeTypeParser() {
        }
        public static UserPhotoSizeType Parse(string value) {
            string text;
            // The null test guards the table lookup below, since a null key would make TryGetValue
            // throw ArgumentNullException rather than reach the InvalidOperationException at the
            // end.
            if ((text = value) != null) {
                if (StringSwitchTables.UserPhotoSizeTypeValues == null) {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
                    dictionary.Add("HR48x48", 0);
                    dictionary.Add("HR64x64", 1);
                    dictionary.Add("HR96x96", 2);
                    dictionary.Add("HR120x120", 3);
                    dictionary.Add("HR240x240", 4);
                    dictionary.Add("HR360x360", 5);
                    dictionary.Add("HR432x432", 6);
                    dictionary.Add("HR504x504", 7);
                    dictionary.Add("HR648x648", 8);
                    StringSwitchTables.UserPhotoSizeTypeValues = dictionary;
                }
                // Only these nine exact strings match. "HR96x96" yields 2 and returns HR96x96,
                // while "HR100x100" or "hr48x48" misses and throws.
                if (StringSwitchTables.UserPhotoSizeTypeValues.TryGetValue(text, out int index)) switch (index) {
                        case 0:return UserPhotoSizeType.HR48x48;
                        case 1:return UserPhotoSizeType.HR64x64;
                        case 2:return UserPhotoSizeType.HR96x96;
                        case 3:return UserPhotoSizeType.HR120x120;
                        case 4:return UserPhotoSizeType.HR240x240;
                        case 5:return UserPhotoSizeType.HR360x360;
                        case 6:return UserPhotoSizeType.HR432x432;
                        case 7:return UserPhotoSizeType.HR504x504;
                        case 8:return UserPhotoSizeType.HR648x648;
                    }
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UserPhotoSizeType'.", value));
        }
    }
}
