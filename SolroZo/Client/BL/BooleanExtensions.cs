/*
 * Turns a bool into the XML flag text "1" for true and "0" for false.
 */
namespace Ralvorix.Echo.Client.BL {
    public static class BooleanExtensions {
        public static string ToXmlString(this bool ob) {
            return ob ? "1" : "0";
        }
    }
}
