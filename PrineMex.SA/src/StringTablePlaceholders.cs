// The obfuscated string tables that the agents read (Cz, bw, IS) are not in the tree. Their texts
// are not restored: each accessor yields a placeholder built from the id it is given, which is
// clearly not the text.
namespace PrineMex.SA
{
    internal static class Cz
    {
        internal static string m(string id) => "[string " + id + "]";
    }

    internal static class bw
    {
        internal static string ahk(int id) => "[string " + id + "]";
    }
}

namespace PrineMex.SA.Recognition
{
    internal static class IS
    {
        internal static readonly Lazy<string> RalvorixApi = Placeholder(nameof(RalvorixApi));
        internal static readonly Lazy<string> RalvorixApiEu2 = Placeholder(nameof(RalvorixApiEu2));
        internal static readonly Lazy<string> RalvorixApiAu = Placeholder(nameof(RalvorixApiAu));
        internal static readonly Lazy<string> RalvorixApiUs = Placeholder(nameof(RalvorixApiUs));
        internal static readonly Lazy<string> RalvorixApiUs2 = Placeholder(nameof(RalvorixApiUs2));

        private static Lazy<string> Placeholder(string id) => new Lazy<string>(() => "[string " + id + "]");
    }
}
