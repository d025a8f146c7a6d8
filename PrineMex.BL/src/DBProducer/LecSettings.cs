/*
 * Exposes the LecGraphQlUrl app setting, read once when the class is first used, with a built-in
 * default when the key is missing.
 */
using System.Configuration;

namespace PrineMex.BL.DBProducer
{
    public class LecSettings
    {
        private static readonly string lecGraphQlUrl = ConfigurationManager.AppSettings["LecGraphQlUrl"] ?? "https://graphql.example/graphql";

        public static string LecGraphQlUrl
        {
            get => lecGraphQlUrl;
        }
    }
}
