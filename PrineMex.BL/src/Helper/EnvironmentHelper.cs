using System;
using System.Configuration;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.Helper;

/// <summary>
/// Helper class to determine the current environment for components
/// </summary>
public static class EnvironmentHelper
{
    /// <summary>
    /// Each component's value is read from configuration once and then kept for the life of the
    /// process. Later changes to the config file are not picked up.
    /// </summary>
    private static ConfigurationEnvironment? masterEnvironment;

    private static ConfigurationEnvironment? slaveEnvironment;

    private static ConfigurationEnvironment? identificationEnvironment;

    /// <summary>
    /// Gets the current environment for a certain component by reading the config appsettings items.
    /// Each member of the component (Master,Slave or Identification) has it's own config key where
    /// you define the environment
    /// (E.g:  <![CDATA[<add key="Component.Slave.Environment" value="Debug" />]]>).
    /// Defined config keys will be found under <see cref="Constants.ConfigAppSettings" />
    /// <example>
    /// Example of config entry for MASTER environment
    /// <![CDATA[<add key="Component.Master.Environment" value="Debug"/>]]>
    /// where the value is either Debug or Release based on your current configuration
    /// </example>
    /// <example>
    /// Example of config entry for SLAVE environment  
    /// <![CDATA[<add key="Component.Slave.Environment" value="Debug"/>]]>
    /// where the value is either Debug or Release based on your current configuration
    /// </example>
    /// <example>
    /// Example of config entry for IDENTIFICATION environment 
    /// <![CDATA[<add key="Component.Identification.Environment" value="Debug"/>]]>
    /// where the value is either Debug or Release based on your current configuration
    /// </example>
    /// </summary>
    /// <param name="component">PrineMex.Domain.Enums.RalvorixComponent</param>
    /// <returns>Returns environment <![CDATA[Either DEBUG / RELEASE]]></returns>
    public static ConfigurationEnvironment GetCurrentEnvironmentForComponent(RalvorixComponent component)
    {
        // The three cases follow the same pattern: return the cached value if there is one,
        // otherwise read it and store it.
        switch (component)
        {
            case RalvorixComponent.Identification:
                if (identificationEnvironment != null)
                {
                    return identificationEnvironment.Value;
                }

                identificationEnvironment = GetEnvironmentFromConfigForComponentInDebugOrRelease(Constants.ConfigAppSettings.IdentificationEnvironment);
                return identificationEnvironment.Value;

            case RalvorixComponent.Slave:
                if (slaveEnvironment != null)
                {
                    return slaveEnvironment.Value;
                }

                slaveEnvironment = GetEnvironmentFromConfigForComponentInDebugOrRelease(Constants.ConfigAppSettings.SlaveEnvironment);

                return slaveEnvironment.Value;

            case RalvorixComponent.Master:
                if (masterEnvironment != null)
                {
                    return masterEnvironment.Value;
                }

                masterEnvironment = GetEnvironmentFromConfigForComponentInDebugOrRelease(Constants.ConfigAppSettings.MasterEnvironment);
                return masterEnvironment.Value;
            // A component that is not listed gets the enum's default value, and nothing is cached
            // for it.
            default:
                return default;
        }
    }

    /// <summary>
    /// Gets the environment from config for component.
    /// <example>
    /// The method will read the appsettings on the given key and return either Debug (if value is debug) or Release (all the other possible values)
    /// <![CDATA[<add key="Component.Master.Environment" value="Debug" />]]>
    /// </example>
    /// </summary>
    /// <param name="configKey">Key (in appsettings) to read the environment for component</param>
    private static ConfigurationEnvironment GetEnvironmentFromConfigForComponentInDebugOrRelease(string configKey)
    {
        // A missing key counts as Debug. The value is lowercased and trimmed, so " DEBUG " also
        // means Debug.
        string environmentForComponent = ConfigurationManager.AppSettings[configKey]?.ToLowerInvariant().Trim() ?? ConfigurationEnvironmentString.Debug;
        bool   isInDebugMode           = environmentForComponent.Equals(ConfigurationEnvironmentString.Debug, StringComparison.InvariantCultureIgnoreCase);

        // Any value other than debug, including empty or misspelled values, means Release.
        if (!isInDebugMode)
        {
            return ConfigurationEnvironment.Release;
        }

        return ConfigurationEnvironment.Debug;
    }
}
