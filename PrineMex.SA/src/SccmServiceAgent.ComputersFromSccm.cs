/*
 * Lists computer names from an SCCM WMI namespace on a given machine, streaming back each
 * non-blank Name value the query returns.
 */
using System.Collections.Generic;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA {
    public partial class SccmServiceAgent : ISccmServiceAgent {
        /// <inheritdoc />
        public IEnumerable<string> GetComputersFromSccm(string computerName) {
            // For "HOST1" this builds \\HOST1\ROOT\Microsoft\SCCM, a remote WMI path.
            var namespaceName = "\\\\" + computerName + "\\ROOT\\Microsoft\\SCCM";
            // As an iterator, nothing runs until enumeration starts, and the searcher is disposed
            // when enumeration finishes or the enumerator is disposed.
            using (var sccmResults = new System.Management.ManagementObjectSearcher(namespaceName,
                       SccmComputerQuery)) {
                foreach (var sccmResult in sccmResults.Get()) {
                    var computerInScup = WmiUtils.GetPropertyValue<string>(sccmResult, "Name");

                    // Null, empty or whitespace-only names are dropped rather than yielded.
                    if (string.IsNullOrWhiteSpace(computerInScup))
                        continue;

                    yield return computerInScup;
                }
            }
        }
    }
}
