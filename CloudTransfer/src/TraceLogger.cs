using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

internal static class TraceLogger
{
    /// <summary>
    /// Shared by all callers. It is set to null on close, so the trace methods check isClosed
    /// before touching it.
    /// </summary>
    private static TraceSource traceSource = new TraceSource(StringLookup.GetString(-588338418));

    /// <summary>Whether the trace listener has been closed.</summary>
    private static volatile bool isClosed = false;

    /// <summary>
    /// Closes the source on whichever comes first, domain unload or process exit. Close may
    /// therefore run twice; the second call finds the source already null.
    /// </summary>
    static TraceLogger()
    {
        AppDomain.CurrentDomain.DomainUnload += OnDomainUnload;
        AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
    }

    private static void Close()
    {
        // The flag is raised before the field is cleared, so a tracer that sees isClosed as false
        // reads the source before it becomes null.
        isClosed = true;

        TraceSource localTraceSource = Volatile.Read(ref traceSource);
        if (localTraceSource != null)
        {
            traceSource = null;

            // Close the listener properly.
            localTraceSource.Close();
        }
    }

    private static void OnProcessExit(object sender, EventArgs e)
    {
        Close();
    }

    private static void OnDomainUnload(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>Helper to trace error messages.</summary>
    /// <param name="source">The source triggering the trace.</param>
    /// <param name="format">String format to be passed on to the Format method.</param>
    /// <param name="args">Arguments for the format string.</param>
    internal static void TraceError(EntitySetBase source, string format, object[] args)
    {
        // Two filters must both pass: the source's switch and the per-source level. The event ids
        // are fixed per severity: 1 error, 2 warning, 3 information, 4 verbose.
        if (!isClosed && traceSource.Switch.ShouldTrace(TraceEventType.Error))
        {
            if (ShouldTraceEvent(TraceEventLevel.Error, source))
            {
                traceSource.TraceEvent(TraceEventType.Error, 1, GetTraceMessage(source, format, args));
            }
        }
    }

    /// <summary>Helper to trace warning messages.</summary>
    /// <param name="source">The source triggering the trace.</param>
    /// <param name="format">String format to be passed on to the Format method.</param>
    /// <param name="args">Arguments for the format string.</param>
    internal static void TraceWarning(EntitySetBase source, string format, object[] args)
    {
        if (!isClosed && traceSource.Switch.ShouldTrace(TraceEventType.Warning))
        {
            if (ShouldTraceEvent(TraceEventLevel.Warning, source))
            {
                traceSource.TraceEvent(TraceEventType.Warning, 2, GetTraceMessage(source, format, args));
            }
        }
    }

    /// <summary>Helper to trace info messages.</summary>
    /// <param name="source">The source triggering the trace.</param>
    /// <param name="format">String format to be passed on to the Format method.</param>
    /// <param name="args">Arguments for the format string.</param>
    internal static void TraceInformation(EntitySetBase source, string format, object[] args)
    {
        if (!isClosed && traceSource.Switch.ShouldTrace(TraceEventType.Information))
        {
            if (ShouldTraceEvent(TraceEventLevel.Information, source))
            {
                traceSource.TraceEvent(TraceEventType.Information, 3, GetTraceMessage(source, format, args));
            }
        }
    }

    /// <summary>Helper to trace verbose messages.</summary>
    /// <param name="source">The source triggering the trace.</param>
    /// <param name="format">String format to be passed on to the Format method.</param>
    /// <param name="args">Arguments for the format string.</param>
    internal static void TraceVerbose(EntitySetBase source, string format, object[] args)
    {
        if (!isClosed && traceSource.Switch.ShouldTrace(TraceEventType.Verbose))
        {
            if (ShouldTraceEvent(TraceEventLevel.Verbose, source))
            {
                traceSource.TraceEvent(TraceEventType.Verbose, 4, GetTraceMessage(source, format, args));
            }
        }
    }

    private static string GetTraceMessage(EntitySetBase source, string format, object[] args)
    {
        // When args is null the format is used as literal text, so braces in it are not
        // interpreted. Formatted text has newlines turned into '.', keeping each event on one
        // line.
        return string.Format(
            CultureInfo.InvariantCulture,
            StringLookup.GetString(-588472205),
            source == null ? StringLookup.GetString(-588470494) : source.GetName(),
            args == null ? format : string.Format(CultureInfo.InvariantCulture, format, args).Replace('\n', '.'));
    }

    /// <summary>
    /// Determines if the trace event should be traced
    /// </summary>
    /// <param name="eventLevel">The event's level.</param>
    /// <param name="source">The source triggering the event, can be null</param>
    /// <returns>Tells if the trace event should be traced</returns>
    private static bool ShouldTraceEvent(TraceEventLevel eventLevel, EntitySetBase source) =>
            source == null || eventLevel <= source.GetTraceLevel();
}
