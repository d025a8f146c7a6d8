/*
 * Exposes one integer property whose getter always returns 0 and whose setter discards the value.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    /// <summary>
    /// PowershellScriptResult
    /// </summary>
    [ComVisible(false)]
    public class PowershellScriptResult {
        public int PowershellDefinitionResult {
            get => 0;
            set {
            }
        }
    }
}
