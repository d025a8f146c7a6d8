/*
 * Static helpers for subclasses: they run scripts and commands through an IPowerShell wrapper and
 * copy members of the returned PSObjects onto an object's public instance properties with the same
 * name. Each value is converted from its string form to Guid, bool, int, long or DateTime
 * according to the property type, and every other type receives the string. Property lists are
 * cached per type in a dictionary shared by all subclasses and threads.
 */
using System.Collections.Concurrent;
using System.Management.Automation;
using System.Reflection;
using PrineMex.Logging;
using PrineMex.Utilities.PowerShell;

namespace PrineMex.SA;

public abstract class PowershellClient
{
    /// <summary>
    /// Keyed by Type.GetHashCode rather than by the Type itself; each value holds the public
    /// instance properties returned by GetProperties.
    /// </summary>
    private static readonly ConcurrentDictionary<int, PropertyInfo[]> _cachedProperties = new();

    [CLSCompliant(false)]
    protected static void RunScript(IPowerShell powerShellInstance, string script)
    {
        // AddScript clears earlier commands first, so Invoke runs only this script, and its output
        // is discarded.
        powerShellInstance = AddScript(powerShellInstance, script);
        powerShellInstance.Invoke();
    }

    [CLSCompliant(false)]
    public static IPowerShell AddScript(IPowerShell powerShellInstance, string script)
    {
        // Without clearing, commands added by an earlier call on the same reused instance would be
        // invoked again along with the new script.
        powerShellInstance.Commands.Clear();
        powerShellInstance.AddScript(script);
        return powerShellInstance;
    }

    [CLSCompliant(false)]
    protected static List<PSObject> RunScriptAndCommand(IPowerShell powerShellInstance, string script, string command)
    {
        powerShellInstance = AddScript(powerShellInstance, script);
        powerShellInstance.Invoke();

        // The script and the command run as two separate invocations on the same instance; only
        // the command's output is returned, copied into a list.
        powerShellInstance.Commands.Clear();
        powerShellInstance.Commands.AddCommand(command);
        return powerShellInstance.Invoke().ToList();
    }

    protected static PropertyInfo[] GetPropertiesForType(Type type)
    {
        // Under concurrent first use, GetOrAdd can call the factory more than once, but only one
        // result is stored and returned.
        return _cachedProperties.GetOrAdd(type.GetHashCode(), _ => type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
    }

    [CLSCompliant(false)]
    protected static void SetPropertiesFromPsObject(object newObject, PSObject item, string[] excludedProperties, Type? objectType = null)
    {
        var properties = PowershellClient.GetPropertiesForType(objectType ?? newObject.GetType());

        foreach (var pi in properties)
        {
            // Exclusions compare names ignoring case, while the member lookup below matches names
            // exactly, case included.
            if (excludedProperties.Contains(pi.Name, StringComparer.InvariantCultureIgnoreCase))
            {
                continue;
            }

            var data = item.Members.FirstOrDefault(x => x.Name == pi.Name)?.Value;
            // A missing member or a null value leaves the property unchanged.
            if (data == null)
            {
                continue ;
            }

            try
            {
                PowershellClient.SetPropertyData(pi, newObject, data);
            }
            catch (Exception ex)
            {
                // A conversion or assignment failure is logged for that property, and the loop
                // continues with the next one.
                Logging.Logger.LogSection(LogSection._050_008_SA, LogLevel.SERVICES,
                    $"Couldn't retrieve data for {pi.Name} from {newObject.GetType().Name}: {ex.Message}");
            }
        }
    }

    protected static void SetPropertyData(PropertyInfo pi, object obj, object? data)
    {
        if (data == null)
        {
            return;
        }

        // Every branch converts data.ToString(). Guid and bool are parsed without a blank check,
        // so an empty string throws to the caller.
        if (pi.PropertyType == typeof(Guid))
        {
            pi.SetValue(obj, Guid.Parse(data.ToString()), null);
        }
        else
        {
            // ReSharper disable once RedundantCheckBeforeAssignment
            if (pi.PropertyType == typeof(Guid?))
            {
                // A blank value leaves a Guid? property unchanged instead of throwing.
                if (!string.IsNullOrEmpty(data.ToString()?.Trim()))
                {
                    pi.SetValue(obj, Guid.Parse(data.ToString()), null);
                }
            }
            else
            {
                if (pi.PropertyType == typeof(bool?))
                {
                    // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                    // whitespace; "1" throws.
                    pi.SetValue(obj, bool.Parse(data.ToString()), null);
                }
                else
                {
                    if (pi.PropertyType == typeof(bool))
                    {
                        pi.SetValue(obj, bool.Parse(data.ToString()), null);
                    }
                    else
                    {
                        if (pi.PropertyType == typeof(int))
                        {
                            // The int, int? and long branches skip blank strings and parse with
                            // the current culture.
                            if (!string.IsNullOrEmpty(data.ToString()?.Trim()))
                            {
                                pi.SetValue(obj, int.Parse(data.ToString()), null);
                            }
                        }
                        else if (pi.PropertyType == typeof(int?))
                        {
                            if (!string.IsNullOrEmpty(data.ToString()?.Trim()))
                            {
                                pi.SetValue(obj, int.Parse(data.ToString()), null);
                            }
                        }
                        else if (pi.PropertyType == typeof(long) || pi.PropertyType == typeof(long?))
                        {
                            if (!string.IsNullOrEmpty(data.ToString()?.Trim()))
                            {
                                pi.SetValue(obj, long.Parse(data.ToString()), null);
                            }
                        }
                        else
                        {

                            if (pi.PropertyType == typeof(DateTime))
                            {
                                // DateTime parsing uses the current culture; a null ToString
                                // result becomes an empty string, which throws.
                                pi.SetValue(obj, DateTime.Parse(data.ToString() ?? string.Empty), null);
                            }
                            else if (pi.PropertyType == typeof(DateTime?))
                            {
                                DateTime? nullableDate = DateTime.Parse(data.ToString() ?? string.Empty);
                                // Dates before the year 1800, such as DateTime.MinValue in year 1,
                                // are stored as null.
                                if (nullableDate.Value.Year < 1800)
                                {
                                    nullableDate = null;
                                }

                                pi.SetValue(obj, nullableDate, null);
                            }
                            else
                            {
                                // Any other property type is assigned the string; a property that
                                // isn't a string then makes SetValue throw, which the caller logs.
                                pi.SetValue(obj, data.ToString(), null);
                            }
                        }
                    }
                }
            }
        }
    }
}
