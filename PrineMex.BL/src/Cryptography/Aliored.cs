using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Enums;

namespace PrineMex.Utilities.Cryptography
{
    /// <summary>
    /// The accessor of the program's encrypted data strings (RecognitionPrerequisitesJob reads its test endpoints per
    /// environment from one). The strings are hidden and are not decoded here: each
    /// environment's value is the placeholder "[string &lt;data&gt;]".
    /// </summary>
    public class Aliored
    {
        public Dictionary<ConfigurationEnvironment, string> DataString(string data)
        {
            return Enum.GetValues<ConfigurationEnvironment>().Distinct().ToDictionary(environment => environment, _ => $"[string {data}]");
        }
    }
}
