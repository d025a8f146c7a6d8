// The parts of the obfuscator's runtime the application calls: its hidden strings and its
// virtual machine, which runs methods stored encrypted in a resource that the project lacks.
using System;
using System.IO;

/// <summary>
/// The application's texts are hidden in the obfuscator's string table, which is not decoded:
/// each id yields a placeholder.
/// </summary>
internal static class StringLookup
{
    public static string GetString(int id)
    {
        return "[string " + id + "]";
    }
}

/// <summary>
/// Entry of the obfuscator's virtual machine: sqk() is the resource of the encrypted methods,
/// sqj() the interpreter, and qyc(resource, method, arguments) runs a method from it. The
/// resource is not in the project, so no method can run.
/// </summary>
internal sealed class ObjectInvoker
{
    // The manifest resource the methods are stored in.
    private const string ResourceName = "CloudTransfer.VirtualizedMethods";
    private static ObjectInvoker _instance;

    public static ObjectInvoker sqj()
    {
        return _instance ?? (_instance = new ObjectInvoker());
    }

    public static Stream sqk()
    {
        return typeof(ObjectInvoker).Assembly.GetManifestResourceStream(ResourceName);
    }

    public object qyc(Stream methods, string method, object[] arguments)
    {
        if (methods == null)
        {
            throw new InvalidOperationException("The virtualized method " + method + " can't run: the resource that holds it is missing");
        }
        throw new NotSupportedException("The obfuscator's method format is not read");
    }
}

/// <summary>
/// The obfuscator's start-up hook: loads its runtime before the application uses it.
/// </summary>
internal static class AppBootstrap
{
    public static void aifd()
    {
        ObjectInvoker.sqj();
    }
}
