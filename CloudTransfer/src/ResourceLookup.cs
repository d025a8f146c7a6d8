/*
 * Lazily builds a single ResourceManager over this assembly's resources and serves static string
 * and object lookups through it. Every lookup passes a null culture, so ResourceManager uses the
 * current UI culture. GetFormattedString shortens overlong string arguments before formatting
 * them.
 */
#region Imports

using System.Reflection;
using System.Resources;
using System.Threading;

#endregion

internal sealed class ResourceLookup
{
    #region Fields

    private static ResourceLookup instance;

    private ResourceManager resourceManager;

    /// <summary>
    /// A longer string argument is cut to 1021 characters and then given a looked-up suffix.
    /// </summary>
    private const int MaxArgumentsLength = 1024;

    #endregion

    #region Constructors

    internal ResourceLookup()
    {
        resourceManager = new ResourceManager(StringLookup.GetString(-588381366), GetType().Assembly);
    }

    static ResourceLookup()
    {
    }

    #endregion

    #region Methods

    #region Public Methods

    public static ResourceManager GetResourceManager()
    {
        return GetInstance().resourceManager;
    }

    public static string GetFormattedString(string key, object[] parameterList)
    {
        ResourceLookup resources = GetInstance();

        if (resources == null)
        {
            return null;
        }

        string resourceString = resources.resourceManager.GetString(key, GetCultureInfo());

        if (parameterList != null && parameterList.Length > 0)
        {
            for (int i = 0; i < parameterList.Length; i++)
            {
                string value = parameterList[i] as string;

                if (value != null
                    && value.Length > MaxArgumentsLength)
                {
                    // This writes into the caller's array, so the caller also sees the shortened
                    // value. A 2000-character string keeps its first 1021 characters.
                    parameterList[i] = value.Substring(0, MaxArgumentsLength - 3) + StringLookup.GetString(-588467533);
                }
            }

            // A missing key gives a null format string, which string.Format rejects with
            // ArgumentNullException.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, resourceString, parameterList);
        }

        return resourceString;
    }

    public static string GetString(string resourceName) 
    {
        ResourceLookup resources = GetInstance();
        
        if (resources == null) return null;

        return resources.resourceManager.GetString(resourceName, GetCultureInfo());
    }

    public static string TryGetString(string resourceName, out bool usedFallback)
    {
        // No fallback is used here, so the flag is always false.
        usedFallback = false;
        return GetString(resourceName);
    }

    public static object GetObject(string resourceName)
    {
        ResourceLookup resources = GetInstance();
        if (resources == null)
        {
            return null;
        }

        return resources.resourceManager.GetObject(resourceName, GetCultureInfo());
    }

    #endregion

    private static ResourceLookup GetInstance()
    {
        if (instance == null)
        {
            ResourceLookup created = new ResourceLookup();
            // Two threads may each build an instance, but only the first one stored is kept, and
            // every caller returns that one.
            Interlocked.CompareExchange(ref instance, created, null);
        }

        return instance;
    }

    private static System.Globalization.CultureInfo GetCultureInfo()
    {
        // Returning null makes ResourceManager use the thread's current UI culture.
        return null;
    }

    #endregion
}
