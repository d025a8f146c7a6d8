/*
 * Holds the default install path and a filter that passes on only the printable ASCII characters
 * of a string.
 */
using System.Runtime.Versioning;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.Deployment
{
	[SupportedOSPlatform("windows")]
	public static partial class DeploymentConfig
    {
        #region Fields

        public static string InstallPath { get; set; } = @"C:\DalteLor\";

        #endregion

        #region Methods

        /// <summary>
        /// Method to retrieve only printable characters
        /// </summary>
        public static IEnumerable<char> GetPrintableCharacters(string inputString)
        {
            foreach (char singleChar in inputString)
            {
                if (Char.IsControl(singleChar)) continue;

                var numericChar = Convert.ToUInt16(singleChar);
                // Keeps codes 32 through 126: 'A' (65) and space (32) pass, while 'é' (233) is
                // dropped. The iterator is lazy, so a null input throws only once it is
                // enumerated.
                if ((numericChar >= 32) && (numericChar <= 126))
                {
                    yield return singleChar;
                }
            }
        }

        #endregion
    }
}
