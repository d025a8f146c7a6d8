using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.ObjectModel;
using System.Security;
using System.Resources;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using System.Runtime.Versioning;

#region A
/// <summary>
/// Parse-tree node for an integer literal; the value and its diagnostics are computed lazily from
/// the source text and cached once per node.
/// </summary>
sealed class IntegerLiteralNode : chj, BaseNode, ILongValueNode, iu, EntryCollectionBase, ResultValue, IEntryOwner, dmy
{
    private readonly cxs source;

    /// <summary>
    /// Static delegates avoid allocating a new closure on every cached lookup.
    /// </summary>
    private static readonly System.Func<IntegerLiteralNode, long> valueFactory = ValueOf;

    private static readonly System.Func<IntegerLiteralNode, System.Collections.Generic.IEnumerable<Diagnostic>> errorsFactory = ErrorsOf;

    private readonly ThreadSafeLazy<IntegerLiteralNode, long> valueCache = new ThreadSafeLazy<IntegerLiteralNode, long>();

    private readonly ThreadSafeLazy<IntegerLiteralNode, System.Collections.Generic.IEnumerable<Diagnostic>> errorsCache = new ThreadSafeLazy<IntegerLiteralNode, System.Collections.Generic.IEnumerable<Diagnostic>>();

    public IntegerLiteralNode(cxs source, ImportScope scope)
        : base(scope, source)
    {
        this.source = source;
    }

    public override IResourceLocation __n22de6b700dec007e97db6c4b()
    {
        return source;
    }

    public long GetLongValue()
    {
        return valueCache.GetValue(this, valueFactory, null);
    }

    public override ccl GetKind()
    {
        return ccl.IntegerConstant;
    }

    public iy __n391dbaed369b4931f610c3c1()
    {
        return source.agnf();
    }

    /// <summary>
    /// Literals have no parent entry, so this always returns null.
    /// </summary>
    public IEntryProvider GetParent()
    {
        return null;
    }

    public System.Collections.Generic.IEnumerable<Diagnostic> GetErrors()
    {
        return errorsCache.GetValue(this, errorsFactory, null);
    }

    /// <summary>
    /// Text that fails to parse yields 0 here, so a caller cannot tell a bad literal from a literal
    /// zero without also checking GetErrors.
    /// </summary>
    private long ComputeValue()
    {
        long? parsed;
        if (!ack.mqv(source.agng(), out parsed))
        {
            return 0L;
        }

        return parsed.Value;
    }

    /// <summary>
    /// Runs the same parse as ComputeValue; a failed parse yields exactly one InvalidInteger
    /// diagnostic carrying the source text, and a successful one yields none.
    /// </summary>
    private System.Collections.Generic.IEnumerable<Diagnostic> ComputeErrors()
    {
        long? parsed;
        if (!ack.mqv(source.agng(), out parsed))
        {
            return new Diagnostic[]
            {
                new Diagnostic(__n771862cb47f63a290fb5de5c(), ErrorCodes.InvalidInteger, MessageFormatter.lzn(source.agng()))
            };
        }

        return System.Linq.Enumerable.Empty<Diagnostic>();
    }

    private static long ValueOf(IntegerLiteralNode node)
    {
        return node.ComputeValue();
    }

    private static System.Collections.Generic.IEnumerable<Diagnostic> ErrorsOf(IntegerLiteralNode node)
    {
        return node.ComputeErrors();
    }
}
#endregion

#region B
/// <summary>
/// Node holding a sequence of child items with an optional owner; the sequence is stored as given,
/// not copied.
/// </summary>
sealed class ElementListNode : cv, iu, ajz, IEntryOwner
{
    public ElementListNode(params iu[] items)
        : this((System.Collections.Generic.IEnumerable<iu>)items)
    {
    }

    public ElementListNode(IEntryProvider owner, params iu[] items)
        : this(owner, (System.Collections.Generic.IEnumerable<iu>)items)
    {
    }

    public ElementListNode(System.Collections.Generic.IEnumerable<iu> items)
        : this((IEntryProvider)null, items)
    {
    }

    public ElementListNode(IEntryProvider owner, System.Collections.Generic.IEnumerable<iu> items)
    {
        // Rejects a null item sequence before anything is stored.
        NameSplitter.fut<System.Collections.Generic.IEnumerable<iu>>(items, StringLookup.GetString(-588464981));

        this.owner = owner;

        this.items = items;
    }

    public IEntryProvider GetOwner()
    {
        return owner;
    }

    public System.Collections.Generic.IEnumerable<iu> GetItems()
    {
        return items;
    }

    public ccl GetKind()
    {
        return ccl.Collection;
    }

    private readonly IEntryProvider owner;

    private readonly System.Collections.Generic.IEnumerable<iu> items;
}
#endregion

#region C
/// <summary>
/// Conditional node; the condition and both branches are built on first access from the source and
/// cached, each resolved in this node's scope.
/// </summary>
sealed class IfStatementNode : chj, iu, iv, IEntryOwner
{
    public IfStatementNode(pg source, IDataContainer scope, ImportScope importScope)
        : base(importScope, source)
    {
        this.source = source;

        this.scope = scope;
    }

    public override IResourceLocation __n22de6b700dec007e97db6c4b()
    {
        return source;
    }

    public IDataContainer GetScope()
    {
        return scope;
    }

    public override ccl GetKind()
    {
        return ccl.If;
    }

    public iu GetCondition()
    {
        return conditionCache.GetValue(this, conditionFactory, null);
    }

    public iu GetThen()
    {
        return thenCache.GetValue(this, thenFactory, null);
    }

    public iu GetElse()
    {
        return elseCache.GetValue(this, elseFactory, null);
    }

    private iu ComputeCondition()
    {
        return EntryInfo.syy(source.hjq(), GetScope(), abmb());
    }

    private iu ComputeThen()
    {
        return EntryInfo.syy(source.hjr(), GetScope(), abmb());
    }

    private iu ComputeElse()
    {
        return EntryInfo.syy(source.hjs(), GetScope(), abmb());
    }

    private static iu ConditionOf(IfStatementNode node)
    {
        return node.ComputeCondition();
    }

    private static iu ThenOf(IfStatementNode node)
    {
        return node.ComputeThen();
    }

    private static iu ElseOf(IfStatementNode node)
    {
        return node.ComputeElse();
    }

    private static readonly System.Func<IfStatementNode, iu> conditionFactory = ConditionOf;

    private static readonly System.Func<IfStatementNode, iu> thenFactory = ThenOf;

    private static readonly System.Func<IfStatementNode, iu> elseFactory = ElseOf;

    private readonly ThreadSafeLazy<IfStatementNode, iu> conditionCache = new ThreadSafeLazy<IfStatementNode, iu>();

    private readonly ThreadSafeLazy<IfStatementNode, iu> thenCache = new ThreadSafeLazy<IfStatementNode, iu>();

    private readonly ThreadSafeLazy<IfStatementNode, iu> elseCache = new ThreadSafeLazy<IfStatementNode, iu>();

    private readonly pg source;

    private readonly IDataContainer scope;
}
#endregion

#region D
/// <summary>
/// Maps framework versions to their message lists, display names and canonical version; the tables
/// are filled once in the static constructor.
/// </summary>
static class FrameworkVersionTable
{
    static FrameworkVersionTable()
    {
        LegacyVersion = DefaultFramework.zrb;
        MidVersion = DefaultFramework.zre;
        LatestVersion = DefaultFramework.zrf;
        LatestAlias = LatestVersion;

        versionMessages = new System.Collections.Generic.Dictionary<System.Version, string[]>
        {
            {
                DefaultFramework.zrb,
                new string[]
                {
                    StringLookup.GetString(-588472254)
                }
            },
            {
                DefaultFramework.zrc,
                new string[]
                {
                    StringLookup.GetString(-588472271)
                }
            },
            {
                DefaultFramework.zrd,
                new string[]
                {
                    StringLookup.GetString(-588472092)
                }
            },
            {
                DefaultFramework.zre,
                new string[]
                {
                    StringLookup.GetString(-588472101),
                    StringLookup.GetString(-588472178)
                }
            },
            {
                DefaultFramework.zrf,
                new string[]
                {
                    StringLookup.GetString(-588468355)
                }
            }
        };

        versionNames = new System.Collections.Generic.Dictionary<System.Version, string>
        {
            {
                LegacyVersion,
                StringLookup.GetString(-588468432)
            },
            {
                MidVersion,
                StringLookup.GetString(-588468252)
            },
            {
                LatestVersion,
                StringLookup.GetString(-588468264)
            }
        };
        // Reverse lookup from display name to version. ToDictionary throws if two versions share a
        // display name, so the names must stay distinct.
        nameVersions = System.Linq.Enumerable.ToDictionary<System.Collections.Generic.KeyValuePair<System.Version, string>, string, System.Version>(versionNames, new System.Func<System.Collections.Generic.KeyValuePair<System.Version, string>, string>(GetName), new System.Func<System.Collections.Generic.KeyValuePair<System.Version, string>, System.Version>(GetVersion));

        // Every known version folds onto one of the three canonical versions; for example zrc and
        // zrd both resolve to LegacyVersion.
        versionAliases = new System.Collections.Generic.Dictionary<System.Version, System.Version>
        {
            {
                DefaultFramework.zrb,
                LegacyVersion
            },
            {
                DefaultFramework.zrc,
                LegacyVersion
            },
            {
                DefaultFramework.zrd,
                LegacyVersion
            },
            {
                DefaultFramework.zre,
                MidVersion
            },
            {
                DefaultFramework.zrf,
                LatestVersion
            }
        };
    }

    public static readonly System.Version LegacyVersion;

    public static readonly System.Version MidVersion;

    public static readonly System.Version LatestVersion;

    public static readonly System.Version LatestAlias;

    internal static System.Collections.Generic.Dictionary<System.Version, string[]> versionMessages;

    internal static System.Collections.Generic.Dictionary<System.Version, string> versionNames;

    internal static System.Collections.Generic.Dictionary<string, System.Version> nameVersions;

    internal static System.Collections.Generic.Dictionary<System.Version, System.Version> versionAliases;

    static string GetName(System.Collections.Generic.KeyValuePair<System.Version, string> entry)
    {
        return entry.Value;
    }

    static System.Version GetVersion(System.Collections.Generic.KeyValuePair<System.Version, string> entry)
    {
        return entry.Key;
    }
}

/// <summary>
/// Type node whose base type is resolved lazily by the name its declaration gives.
/// </summary>
sealed class NamedTypeNode : ada, IBaseEntity, IValueHolder, IEntryCollection, IDescribable, bmj, IVersioned, INamed, IMemberMap, IEntryOwner
{
    public NamedTypeNode(ImportScope scope, te declaration) : base(scope, declaration)
    {
        this.declaration = declaration;
    }

    public override IVersioned GetBaseType()
    {
        // The second factory is used when resolution re-enters itself, so a cyclic base chain
        // produces a crm placeholder rather than endless recursion.
        return baseTypeCache.GetValue(this, baseTypeFactory, cyclicBaseTypeFactory);
    }

    public override anm GetKind()
    {
        return anm.Complex;
    }

    public cxq GetCategory()
    {
        return cxq.Type;
    }

    public override bool IsResolved()
    {
        return declaration.hdg();
    }

    public string Name
    {
        get
        {
            return declaration.Name;
        }
    }

    protected override ahl GetDeclaration()
    {
        return declaration;
    }

    /// <summary>
    /// Returns null when the declaration names no base. A name that does not resolve to a bmj class
    /// still yields a den built from the resolved name, so callers receive a non-null node whenever
    /// a base is named.
    /// </summary>
    private bmj ResolveBaseType()
    {
        bmj baseType;
        if (declaration.hdf() != null)
        {
            baseType = msy().FindClass(declaration.hdf()) as bmj;
            if (baseType != null)
            {
                baseType.__nf4301e25ddd023e20ac7b78f();
            }
            return baseType ?? new den(msy().ResolveName(declaration.hdf()), __n771862cb47f63a290fb5de5c());
        }
        return null;
    }

    private static bmj ResolveBaseTypeOf(NamedTypeNode node)
    {
        return node.ResolveBaseType();
    }

    private static bmj CreateCyclicBaseType(NamedTypeNode node)
    {
        return new crm(node.mta(node.declaration.hdf()), node.__n771862cb47f63a290fb5de5c());
    }

    private static readonly System.Func<NamedTypeNode, bmj> baseTypeFactory = ResolveBaseTypeOf;

    private static readonly System.Func<NamedTypeNode, bmj> cyclicBaseTypeFactory = CreateCyclicBaseType;

    private readonly te declaration;

    private readonly ThreadSafeLazy<NamedTypeNode, bmj> baseTypeCache = new ThreadSafeLazy<NamedTypeNode, bmj>();
}
#endregion

#region E
/// <summary>
/// Reference to a labeled expression, resolved against this node's scope on first use and cached.
/// </summary>
sealed class LabelReferenceNode : chj, iu, EntryCollectionBase, avm, IEntryOwner
{
    public LabelReferenceNode(doh source, IDataContainer scope, ImportScope importScope) : base(importScope, source)
    {
        this.source = source;

        this.scope = scope;
    }

    public override IResourceLocation __n22de6b700dec007e97db6c4b()
    {
        return source;
    }

    public override ccl GetKind()
    {
        return ccl.LabeledExpressionReference;
    }

    public adr GetReference()
    {
        return referenceCache.GetValue(this, referenceFactory, null);
    }

    /// <summary>
    /// Only a failed resolution, which is an IEntityError, contributes diagnostics.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Diagnostic> GetErrors()
    {
        if (GetReference() is IEntityError)
        {
            return blo.wfj(GetReference());
        }

        return System.Linq.Enumerable.Empty<Diagnostic>();
    }

    private adr ResolveReference()
    {
        abmb().GetScope();
        // A null lookup is replaced by an akh carrying the label text, so GetReference never
        // returns null.
        adr reference = abmb().LookUp(source.alfe(), scope);
        if (reference != null)
        {
            return reference;
        }

        return new akh(source.alfe(), __n771862cb47f63a290fb5de5c());
    }

    private static readonly System.Func<LabelReferenceNode, adr> referenceFactory = node => node.ResolveReference();

    private readonly doh source;

    private readonly IDataContainer scope;

    private readonly ThreadSafeLazy<LabelReferenceNode, adr> referenceCache = new ThreadSafeLazy<LabelReferenceNode, adr>();
}
#endregion

#region F
/// <summary>
/// Base for named declarations; target and owner are both required and are checked for null on
/// construction.
/// </summary>
abstract class NamedDeclarationBase : avf, RouteEntry, IEntryCollection, IDescribable, IEntryOwner
{
    protected NamedDeclarationBase(IVersioned target, string name, IEntryProvider owner) : base(name)
    {
        NameSplitter.fut<IVersioned>(target, StringLookup.GetString(-588464452));
        NameSplitter.fut<IEntryProvider>(owner, StringLookup.GetString(-588467237));

        this.target = target;

        this.owner = owner;
    }

    public abstract NavigationKind GetDeclaredKind();

    public IEntryProvider GetOwner()
    {
        return owner;
    }

    public IVersioned GetTarget()
    {
        return target;
    }

    private readonly IVersioned target;

    private readonly IEntryProvider owner;
}
#endregion

#region G
/// <summary>
/// Reader settings for XML input. By default comments are kept, character checking is off, no flags
/// are set, and the conformance level is StringOnly.
/// </summary>
sealed class XmlSourceOptions : aad
{
    public XmlSourceOptions()
    {
        SetIgnoreComments(false);
        SetCheckCharacters(false);
        SetFlags(cxd.None);
        readerSource = cji.abvy();
        SetConformanceLevel(TimeContext.StringOnly);
    }

    /// <summary>
    /// Copy constructor: the reader factory and reader source are shared with the original, not
    /// duplicated.
    /// </summary>
    public XmlSourceOptions(XmlSourceOptions other) : base(other)
    {
        Guard.udq<XmlSourceOptions>(other, StringLookup.GetString(-588448078));
        SetBaseUri(other.GetBaseUri());
        SetCheckCharacters(other.GetCheckCharacters());
        SetIgnoreComments(other.GetIgnoreComments());
        SetFlags(other.GetFlags());
        SetConformanceLevel(other.GetConformanceLevel());
        readerFactory = other.readerFactory;
        readerSource = other.GetReaderSource();
    }

    public System.Uri GetBaseUri()
    {
        return baseUri;
    }

    public void SetBaseUri(System.Uri value)
    {
        baseUri = value;
    }

    public bool GetIgnoreComments()
    {
        return ignoreComments;
    }

    public void SetIgnoreComments(bool value)
    {
        ignoreComments = value;
    }

    public cxd GetFlags()
    {
        return flags;
    }

    public void SetFlags(cxd value)
    {
        flags = value;
    }

    public bool GetCheckCharacters()
    {
        return checkCharacters;
    }

    public void SetCheckCharacters(bool value)
    {
        checkCharacters = value;
    }

    public TimeContext GetConformanceLevel()
    {
        return conformanceLevel;
    }

    public void SetConformanceLevel(TimeContext value)
    {
        conformanceLevel = value;
    }

    internal bool HasSpecificSource()
    {
        return (GetReaderSource().abwf() == SyncMode.Xml) || (GetReaderSource().abwf() == SyncMode.Json);
    }

    internal cji GetReaderSource()
    {
        return readerSource;
    }

    internal System.Func<bnk, System.Xml.XmlReader, System.Uri, System.Xml.XmlReader> GetReaderFactory()
    {
        return readerFactory;
    }

    internal bool HasSecureFlag()
    {
        return (GetFlags() & cxd.Secure) == cxd.Secure;
    }

    internal bool HasResolveFlag()
    {
        return (GetFlags() & cxd.Resolve) == cxd.Resolve;
    }

    public void SetReaderFactory(System.Func<bnk, System.Xml.XmlReader, System.Uri, System.Xml.XmlReader> factory)
    {
        readerFactory = factory;
    }

    /// <summary>
    /// Switching source always clears any custom reader factory first, so a factory never outlives
    /// the source it was set with.
    /// </summary>
    public void ResetSource()
    {
        SetReaderFactory(null);
        readerSource = cji.abvy();
    }

    public void UseBoolSource(bool value)
    {
        SetReaderFactory(null);
        readerSource = cji.abwj(value);
    }

    public void UseCustomSource(System.Func<INamed, string, INamed> resolver, string first, string second, System.Func<bnk, System.Xml.XmlReader, System.Uri, System.Xml.XmlReader> factory)
    {
        Guard.udq<string>(first, StringLookup.GetString(-588459495));
        Guard.udq<string>(second, StringLookup.GetString(-588459278));
        SetReaderFactory(factory);
        readerSource = cji.abwi(resolver, first, second);
    }

    /// <summary>
    /// Installs the custom source first, because the filter is attached to the readerSource object
    /// that UseCustomSource creates.
    /// </summary>
    public void UseCustomSourceWithFilter(System.Func<INamed, string, INamed> resolver, string first, string second, System.Func<bnk, System.Xml.XmlReader, System.Uri, System.Xml.XmlReader> factory, System.Func<IDataContainer, bool> filter)
    {
        UseCustomSource(resolver, first, second, factory);
        readerSource.abwh(filter);
    }

    /// <summary>
    /// A level below StringOnly, or the absence of a predicate, causes every name to be skipped;
    /// otherwise a name is skipped when the predicate rejects it.
    /// </summary>
    internal bool ShouldSkip(string name)
    {
        return GetConformanceLevel() < TimeContext.StringOnly || __nf1335d4315e547526098c3ed() == null || !__nf1335d4315e547526098c3ed()(name);
    }

    private cji readerSource;

    private System.Func<bnk, System.Xml.XmlReader, System.Uri, System.Xml.XmlReader> readerFactory;

    private System.Uri baseUri;

    private bool ignoreComments;

    private cxd flags;

    private bool checkCharacters;

    private TimeContext conformanceLevel;
}
#endregion

#region S
/// <summary>
/// Wraps a stream in a text writer with the given encoding, optionally framing the output with
/// opening and closing text.
/// </summary>
sealed class TextOutputWriter : IDisposable
{
    internal TextOutputWriter(cni context, Stream stream, System.Text.Encoding encoding)
    {
        this.context = context;

        this.stream = stream;

        this.encoding = encoding;

        CreateWriter();
    }

    internal System.IO.TextWriter GetWriter()
    {
        return writer;
    }

    /// <summary>
    /// Disposing the StreamWriter also disposes the stream it writes to, which may be the caller's
    /// stream; the writer is nulled afterwards.
    /// </summary>
    public void Dispose()
    {
        writer.Dispose();

        writer = null;
    }

    internal void WriteOpening()
    {
        if (context.adtg())
        {
            writer.Write(context.adsg());

            writer.Write(StringLookup.GetString(-588468340));
        }
    }

    internal void WriteClosing()
    {
        if (context.adtg())
        {
            writer.Write(StringLookup.GetString(-588468323));
        }
    }

    /// <summary>
    /// Throws when the value has no text form, naming the value's runtime type; value must be
    /// non-null for that message to be built.
    /// </summary>
    internal void WriteValue(object value)
    {
        string text;
        if (!ac.dyi(value, out text))
        {
            throw new ResolutionException(ErrorMessages2.jwr(value.GetType().FullName));
        }

        writer.Write(text);
    }

    internal void FlushWriter()
    {
        if (null != GetWriter())
        {
            GetWriter().Flush();
        }
    }

    /// <summary>
    /// A stream that passes the abs.mml check, or that is an aeb, is written to directly; any other
    /// stream is wrapped by abs.mmi first.
    /// </summary>
    private void CreateWriter()
    {
        Stream target;
        if (abs.mml(stream) || stream is aeb)
        {
            target = stream;
        }
        else
        {
            target = abs.mmi(stream);
        }

        writer = new System.IO.StreamWriter(target, encoding);
    }

    private readonly cni context;

    private readonly Stream stream;

    private readonly System.Text.Encoding encoding;

    private System.IO.TextWriter writer;
}
#endregion

#region T
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class RuntimeFaultException : atx
{
    internal RuntimeFaultException(chf fault)
        : base(fault)
    {
        cvx.agat();
    }
}
#endregion

#region V
/// <summary>
/// Value node holding a native-sized integer.
/// </summary>
sealed class NativeIntValue : ValueNode
{
    private System.IntPtr value;

    public NativeIntValue()
    {
    }

    public System.IntPtr GetValue()
    {
        return value;
    }

    public void SetValue(System.IntPtr newValue)
    {
        value = newValue;
    }

    public override ValueNode Clone()
    {
        NativeIntValue copy = new NativeIntValue();
        copy.SetValue(value);
        copy.ubk(ubj());
        return copy;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        SetValue((System.IntPtr)boxed);
    }

    public override int GetKind()
    {
        return 0;
    }

    /// <summary>
    /// Converts from the source kind by its kind code. Sources read through an (int) cast are
    /// narrowed to 32 bits before widening; sources read through (long) can overflow IntPtr in a
    /// 32-bit process. An unknown kind throws.
    /// </summary>
    public override ValueNode CopyFrom(ValueNode source)
    {
        ubk(source.ubj());
        switch (source.GetKind())
        {
            case 0:
            {
                SetValue(((NativeIntValue)source).GetValue());
                break;
            }

            case 14:
            {
                SetValue((System.IntPtr)(int)((bhd)source).vaq());
                break;
            }

            case 12:
            {
                SetValue((System.IntPtr)(int)((cgt)source).abjy());
                break;
            }

            case 2:
            {
                SetValue((System.IntPtr)((civ)source).absr());
                break;
            }

            case 19:
            {
                SetValue((System.IntPtr)(int)((v)source).dxg());
                break;
            }

            case 13:
            {
                SetValue((System.IntPtr)(int)((ahr)source).nut());
                break;
            }

            case 22:
            {
                SetValue((System.IntPtr)(long)((vo)source).jgl());
                break;
            }

            case 21:
            {
                SetValue((System.IntPtr)((dgz)source).ainc());
                break;
            }

            case 11:
            {
                SetValue((System.IntPtr)(long)((ctm)source).afhb());
                break;
            }

            case 5:
            {
                SetValue((System.IntPtr)((ValueSource)source).reg());
                break;
            }

            case 3:
            {
                SetValue((System.IntPtr)(long)((ex)source).fgv());
                break;
            }

            case 15:
            {
                // This kind's value is boxed and converted through Convert.ToInt64, so any
                // IConvertible payload is accepted.
                SetValue(new System.IntPtr(System.Convert.ToInt64((object)((clh)source).acid())));
                break;
            }

            case 9:
            {
                SetValue((System.IntPtr)(long)((cgu)source).abkb());
                break;
            }

            case 20:
            {
                aao holder = (aao)source;
                SetValue(holder.mev());
                break;
            }

            default:
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        return this;
    }
}
#endregion

#region U
/// <summary>
/// Singleton request signer; it builds the signature from the request's canonical form followed by
/// the account-specific resource fragment.
/// </summary>
sealed class WebRequestSigner : AuthenticatorBase
{
    static WebRequestSigner()
    {
        WebRequestSigner.instance = new WebRequestSigner();
    }

    private WebRequestSigner()
    {
    }

    public static WebRequestSigner GetInstance()
    {
        return WebRequestSigner.instance;
    }

    public string GetTypeName()
    {
        return StringLookup.GetString(-588340558);
    }

    public string BuildSignature(HttpWebRequest request, string accountName)
    {
        ArgumentChecks.lql(StringLookup.GetString(-588428064), request);
        string text = CanonicalizationHelper.lcg(request);
        // Starts from the canonicalized request text; 150 is the initial size passed to the
        // builder.
        SignatureBuilder builder = new SignatureBuilder(text, 150);
        string fragment = CanonicalizationHelper.lcl(request.RequestUri, accountName, true);
        builder.ahcx(fragment);
        return builder.ToString();
    }

    private static WebRequestSigner instance;
}
#endregion
