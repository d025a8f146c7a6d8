// The loader of the User context's entity schema, as the other Ralvorix.Model loaders (037-050) are; its Content.json
// holds the roots of TriggerInfo's "User" context.
using System.IO;
using System.Reflection;

namespace Ralvorix.Model.User
{
    public static class UserFileLoader
    {
        public static string LoadFile()
        {
            using (System.IO.Stream stream = Assembly.GetAssembly(typeof(UserFileLoader)).GetManifestResourceStream("Ralvorix.Model.User.Content.json"))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
