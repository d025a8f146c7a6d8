using LS.Enums;

namespace LS
{
    /// <summary>
    /// The constants the markup names as LS.Constants: those of LS.Utility.Constants, and the online help's menu ids
    /// and the licensed features that FeatureError.aspx?feature=N shows.
    /// </summary>
    public class Constants : Utility.Constants
    {
        public static class HelpMenu
        {
            // The online help's ids; the Echo pages' link (hidden) takes the first.
            public const int Scanning = 1;
        }

        public static class Features
        {
            // The DalteLor (Echo) groups page, as FeatureErrorType numbers the feature errors.
            public const int Echo = (int)FeatureErrorType.DalteLor;
        }
    }
}
