// Lost from the first commit (no part folder holds Ralvorix.Model.User): the loader of the User context's entity
// schema, as the other Ralvorix.Model loaders (037-050) are written; its Content.json is written as theirs are (see
// the README), its roots from TriggerInfo's "User" context.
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
