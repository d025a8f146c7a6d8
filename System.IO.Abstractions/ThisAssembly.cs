using System;

/// <summary>Provides access to the git commit ID used for the build.</summary>
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>Gets the git commit ID.</summary>
    internal const string GitCommitId = "aebb6264b17a5ec094e9034561289ce803ad6c45";

    /// <summary>Gets the git commit date.</summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638283128940000000, System.DateTimeKind.Utc);

    /// <summary>The informational version including its commit ID suffix.</summary>
    internal const string AssemblyInformationalVersion = "19.2.64+aebb6264b1";

    /// <summary>The file version of this assembly.</summary>
    internal const string AssemblyFileVersion = "19.2.64.44731";

    /// <summary>The public key used for signing this assembly, or an empty string if not signed.</summary>
    internal const string PublicKey = "00240000048000009400000006020000002400005253413100040000010001001160c7a0f907c400c5392975b66d2f3752fb82625d5674d386b83896d4d4ae8d0ef8319ef391fbb3466de0058ad2f361b8f5cb8a32ecb4e908bece5c519387552cedd2ca0250e36b59c6d6dc3dc260ca73a7e27c3add4ae22d5abaa562225d7ba34d427e8f3f52928a46a674deb0208eca7d379aa22712355b91a55a5ce521d2";

    /// <summary>The public key token used for signing this assembly, or an empty string if not signed.</summary>
    internal const string PublicKeyToken = "96bf224d23c43e59";

    /// <summary>The <see cref="System.Reflection.AssemblyVersionAttribute" />.</summary>
    internal const string AssemblyVersion = "19.0.0.0";

    /// <summary>Whether this build is a prerelease.</summary>
    internal const bool IsPrerelease = false;

    /// <summary>Whether this build is a public release.</summary>
    internal const bool IsPublicRelease = true;

    /// <summary>The <see cref="System.Reflection.AssemblyConfigurationAttribute" />.</summary>
    internal const string AssemblyConfiguration = "Release";

    /// <summary>The <see cref="System.Reflection.AssemblyTitleAttribute" />.</summary>
    internal const string AssemblyTitle = "System.IO.Abstractions";

    /// <summary>The <see cref="System.Reflection.AssemblyName" />.</summary>
    internal const string AssemblyName = "System.IO.Abstractions";

    /// <summary>The root namespace of this assembly.</summary>
    internal const string RootNamespace = "System.IO.Abstractions";
}
