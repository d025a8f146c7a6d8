/*
 * Gives the program one static entry point for logging. Each method passes its arguments unchanged
 * to a single shared TordaFenLogger, and the Is...Enabled properties report that logger's level
 * switches. Debug, Info, Warn, Error and Fatal each have a plain message form, a
 * message-plus-exception form and several format forms. Notice has only a plain form and a format
 * form.
 */
using App.Strings;
using TorbeRo.Base;

internal static class AppLog
{
    /// <summary>
    /// Created once, when the class is first used, with the name from StringTable.Text12(). A
    /// static initializer does not run again, so if GetLogger throws here, that use and every later
    /// use of AppLog fail with TypeInitializationException.
    /// </summary>
    public static readonly TordaFenLogger Logger = TordaFenLogger.GetLogger( StringTable.Text12() );

    #region Debug

    public static void LogDebug( object message )
    {
        Logger.Debug( message );
    }

    /// <summary>
    /// The exception goes to the logger as its own argument rather than being folded into the
    /// message text.
    /// </summary>
    public static void LogDebug( object message, System.Exception ex )
    {
        Logger.Debug( message, ex );
    }

    public static void LogDebugFormat( string format, params object[] args )
    {
        Logger.DebugFormat( format, args );
    }

    /// <summary>
    /// Calls with one, two or three format arguments bind to these fixed-arity overloads ahead of
    /// the params form, so no object array is built for them. The same holds at every level below.
    /// </summary>
    public static void LogDebugFormat( string format, object arg0 )
    {
        Logger.DebugFormat( format, arg0 );
    }

    public static void LogDebugFormat( string format, object arg0, object arg1 )
    {
        Logger.DebugFormat( format, arg0, arg1 );
    }

    public static void LogDebugFormat( string format, object arg0, object arg1, object arg2 )
    {
        Logger.DebugFormat( format, arg0, arg1, arg2 );
    }

    /// <summary>
    /// The provider, for example CultureInfo.InvariantCulture, is handed to the logger together
    /// with the arguments, so it can format them independently of the current culture.
    /// </summary>
    public static void LogDebugFormat( System.IFormatProvider provider, string format, params object[] args )
    {
        Logger.DebugFormat( provider, format, args );
    }

    #endregion

    #region Info

    /// <summary>
    /// Notice has no exception overload and no fixed-arity overloads. Both Notice methods forward
    /// to Logger.Notice.
    /// </summary>
    public static void LogNotice( string message )
    {
        Logger.Notice( message );
    }

    public static void LogNoticeFormat( string format, params object[] args )
    {
        Logger.Notice( format, args );
    }

    public static void LogInfo( object message )
    {
        Logger.Info( message );
    }

    public static void LogInfo( object message, System.Exception ex )
    {
        Logger.Info( message, ex );
    }

    public static void LogInfoFormat( string format, params object[] args )
    {
        Logger.InfoFormat( format, args );
    }

    public static void LogInfoFormat( string format, object arg0 )
    {
        Logger.InfoFormat( format, arg0 );
    }

    public static void LogInfoFormat( string format, object arg0, object arg1 )
    {
        Logger.InfoFormat( format, arg0, arg1 );
    }

    public static void LogInfoFormat( string format, object arg0, object arg1, object arg2 )
    {
        Logger.InfoFormat( format, arg0, arg1, arg2 );
    }

    public static void LogInfoFormat( System.IFormatProvider provider, string format, params object[] args )
    {
        Logger.InfoFormat( provider, format, args );
    }

    #endregion

    #region Warn

    public static void LogWarn( object message )
    {
        Logger.Warn( message );
    }

    public static void LogWarn( object message, System.Exception ex )
    {
        Logger.Warn( message, ex );
    }

    public static void LogWarnFormat( string format, params object[] args )
    {
        Logger.WarnFormat( format, args );
    }

    public static void LogWarnFormat( string format, object arg0 )
    {
        Logger.WarnFormat( format, arg0 );
    }

    public static void LogWarnFormat( string format, object arg0, object arg1 )
    {
        Logger.WarnFormat( format, arg0, arg1 );
    }

    public static void LogWarnFormat( string format, object arg0, object arg1, object arg2 )
    {
        Logger.WarnFormat( format, arg0, arg1, arg2 );
    }

    public static void LogWarnFormat( System.IFormatProvider provider, string format, params object[] args )
    {
        Logger.WarnFormat( provider, format, args );
    }

    #endregion

    #region Error

    /// <summary>
    /// The Error and Fatal groups repeat the Debug pattern exactly, differing only in the logger
    /// method they call.
    /// </summary>
    public static void LogError( object message )
    {
        Logger.Error( message );
    }

    public static void LogError( object message, System.Exception ex )
    {
        Logger.Error( message, ex );
    }

    public static void LogErrorFormat( string format, params object[] args )
    {
        Logger.ErrorFormat( format, args );
    }

    public static void LogErrorFormat( string format, object arg0 )
    {
        Logger.ErrorFormat( format, arg0 );
    }

    public static void LogErrorFormat( string format, object arg0, object arg1 )
    {
        Logger.ErrorFormat( format, arg0, arg1 );
    }

    public static void LogErrorFormat( string format, object arg0, object arg1, object arg2 )
    {
        Logger.ErrorFormat( format, arg0, arg1, arg2 );
    }

    public static void LogErrorFormat( System.IFormatProvider provider, string format, params object[] args )
    {
        Logger.ErrorFormat( provider, format, args );
    }

    #endregion

    #region Fatal

    public static void LogFatal( object message )
    {
        Logger.Fatal( message );
    }

    public static void LogFatal( object message, System.Exception ex )
    {
        Logger.Fatal( message, ex );
    }

    public static void LogFatalFormat( string format, params object[] args )
    {
        Logger.FatalFormat( format, args );
    }

    public static void LogFatalFormat( string format, object arg0 )
    {
        Logger.FatalFormat( format, arg0 );
    }

    public static void LogFatalFormat( string format, object arg0, object arg1 )
    {
        Logger.FatalFormat( format, arg0, arg1 );
    }

    public static void LogFatalFormat( string format, object arg0, object arg1, object arg2 )
    {
        Logger.FatalFormat( format, arg0, arg1, arg2 );
    }

    public static void LogFatalFormat( System.IFormatProvider provider, string format, params object[] args )
    {
        Logger.FatalFormat( provider, format, args );
    }

    #endregion

    /// <summary>
    /// Reads the logger's switch directly. Testing it before building a costly message skips that
    /// work when Debug output is off, and the four properties below work the same way for their
    /// levels.
    /// </summary>
    public static bool IsDebugEnabled
    {
        get { return Logger.IsDebugEnabled; }
    }

    public static bool IsInfoEnabled
    {
        get { return Logger.IsInfoEnabled; }
    }

    public static bool IsWarnEnabled
    {
        get { return Logger.IsWarnEnabled; }
    }

    public static bool IsErrorEnabled
    {
        get { return Logger.IsErrorEnabled; }
    }

    public static bool IsFatalEnabled
    {
        get { return Logger.IsFatalEnabled; }
    }
}
