/*
 * Converts one of six view names into FreeBusyViewType, testing them in turn and returning on the
 * first exact match.
 */
namespace Rebex.Exchange {
    internal class FreeBusyViewTypeParser {
        public FreeBusyViewTypeParser() {
        }
        public static FreeBusyViewType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "None") return FreeBusyViewType.None;
                if (text == "MergedOnly") return FreeBusyViewType.MergedOnly;
                // The == operator compares whole strings, so "FreeBusyMerged" fails this test and
                // is matched one line later. The order of the tests therefore cannot change the
                // result.
                if (text == "FreeBusy") return FreeBusyViewType.FreeBusy;
                if (text == "FreeBusyMerged") return FreeBusyViewType.FreeBusyMerged;
                if (text == "Detailed") return FreeBusyViewType.Detailed;
                if (text == "DetailedMerged") return FreeBusyViewType.DetailedMerged;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'FreeBusyViewType'.", value));
        }
    }
}
