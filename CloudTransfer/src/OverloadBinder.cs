/// <summary>
/// Binds call and member-access tokens to IBinding nodes. Bind resolves the parent, then tries a
/// member on that parent, then a member with no parent, and only then a function. Member lookup
/// goes through bkq.waq and cil.abqw, and the member's return type picks the node class. A function
/// is either one of the two built-in type operations, whose arguments are checked and possibly
/// expanded here, or a name looked up by cza.agtk and matched to an overload by the arguments'
/// source types. Argument tokens become bindings only through the selector given to the
/// constructor.
/// </summary>
internal sealed class OverloadBinder
{
    internal OverloadBinder(Pipelines.ItemSelector selector)
    {
        this.selector = selector;
    }

    /// <summary>
    /// Replaces each argument in place with TypeHelper.hhu applied against the parameter type at
    /// the same position in signature.agty(). Every argument must be an ItemNode, and the signature
    /// must list at least as many parameter types as there are arguments, or the cast or the
    /// indexer throws.
    /// </summary>
    internal static void UpdateArguments(czd signature, System.Collections.Generic.List<IBinding> arguments)
    {
        for (int i = 0; i < arguments.Count; i++)
        {
            ItemNode argument = (ItemNode)arguments[i];
            IEntryProvider targetType = signature.agty()[i];
            arguments[i] = (IBinding)TypeHelper.hhu(argument, targetType);
        }
    }

    /// <summary>
    /// Builds an array of argument source types in argument order. An argument that is not an
    /// ItemNode aborts with ResolutionException. An ItemNode without a source type, such as a
    /// NamedExpression, leaves a null entry, which ResolveOverload handles separately.
    /// </summary>
    internal static IEntryProvider[] GetArgumentTypes(string functionName, System.Collections.Generic.List<IBinding> arguments)
    {
        Guard.udq<string>(functionName, StringLookup.GetString(-588457059));
        Guard.udq<System.Collections.Generic.List<IBinding>>(arguments, StringLookup.GetString(-588457355));
        IEntryProvider[] argumentTypes = new IEntryProvider[arguments.Count];
        for (int i = 0; i < arguments.Count; i++)
        {
            ItemNode argument = arguments[i] as ItemNode;
            if (argument == null)
            {
                throw new ResolutionException(ErrorMessages2.ksc(functionName));
            }

            argumentTypes[i] = argument.GetSourceType();
        }

        return argumentTypes;
    }

    internal static cyb ResolveOverload(string functionName, IEntryProvider[] argumentTypes, cyb[] signatures)
    {
        int argumentCount = argumentTypes.Length;
        cyb signature;
        // All returns true for an empty array, so the count check keeps zero-argument calls out of
        // this branch. When every argument is untyped, only the parameter count can match: with
        // two untyped arguments and signatures of one and two parameters, the first two-parameter
        // signature in array order is taken.
        if (System.Linq.Enumerable.All<IEntryProvider>(argumentTypes, type => type == null) && argumentCount > 0)
        {
            signature = System.Linq.Enumerable.FirstOrDefault<cyb>(
                signatures,
                candidate => System.Linq.Enumerable.Count<IEntryProvider>(candidate.agty()) == argumentCount);
            if (signature == null)
            {
                throw new ResolutionException(
                    ErrorMessages2.kth(functionName,
                        System.Linq.Enumerable.Count<IEntryProvider>(argumentTypes)));
            }

            // Returns a new cyb built from the matched parameter types, with null as its first
            // constructor argument, rather than the matched signature itself.
            signature = new cyb(null, signature.agty());
        }
        else
        {
            // With at least one typed argument, avw.sfe picks the overload; null means none fits,
            // and the error lists the candidates that cza.agtl formats.
            signature = avw.sfe(signatures, argumentTypes);
            if (signature == null)
            {
                throw new ResolutionException(ErrorMessages2.ksd(functionName, cza.agtl(functionName, signatures)));
            }
        }

        return signature;
    }

    internal static cyb[] GetOverloads(string functionName)
    {
        cyb[] signatures;
        if (!cza.agtk(functionName, out signatures))
        {
            throw new ResolutionException(ErrorMessages2.ksb(functionName));
        }

        return signatures;
    }

    /// <summary>
    /// The parent is the selector's binding of token.ajds() when one exists, otherwise a binding
    /// made from context.aeqh(). The three attempts run in a fixed order, so a member with the same
    /// name always wins over a function.
    /// </summary>
    internal IBinding Bind(VisitableNode7 token, BuildContext context)
    {
        Guard.udq<VisitableNode7>(token, StringLookup.GetString(-588457059));
        Guard.udq<string>(token.Name, StringLookup.GetString(-588457399));
        IBinding parent = null;
        if (token.ajds() != null)
        {
            parent = selector.Invoke(token.ajds());
        }
        else
        {
            parent = BindingFactory.tau(context.aeqh());
        }

        IBinding result;
        if (TryBindMember(token.Name, token.ajdr(), parent, context, out result))
        {
            return result;
        }

        if (TryBindMember(token.Name, token.ajdr(), null, context, out result))
        {
            return result;
        }

        // Arguments are bound through SelectBinding only after both member attempts fail; the List
        // constructor forces the lazy Select, so every argument is bound before function
        // resolution.
        System.Collections.Generic.List<IBinding> arguments = new System.Collections.Generic.List<IBinding>(
            System.Linq.Enumerable.Select<VisitableNode18, IBinding>(token.ajdr(),
                new System.Func<VisitableNode18, IBinding>(SelectBinding)));
        return BindFunction(token, context, arguments);
    }

    /// <summary>
    /// These wrappers look a member up by the token's name with no argument tokens, so only the
    /// name and the parent's type decide the match.
    /// </summary>
    internal bool TryBindAccessor(VisitableNode12 token, IBinding parent, BuildContext context, out IBinding result)
    {
        return TryBindMember(token.__nf5b9841a7cc10a8471132fca(), null, parent, context, out result);
    }

    internal bool TryBindInvocation(VisitableNode10 token, IBinding parent, BuildContext context, out IBinding result)
    {
        return TryBindMember(token.__nf5b9841a7cc10a8471132fca(), null, parent, context, out result);
    }

    internal bool TryBindOperation(IRequest token, ItemNode parent, BuildContext context, out IBinding result)
    {
        return TryBindMember(token.__nf5b9841a7cc10a8471132fca(), null, parent, context, out result);
    }

    /// <summary>
    /// A function call may not have a parent token, so that case fails first. Built-in names skip
    /// overload lookup; other names go through GetOverloads, GetArgumentTypes and ResolveOverload
    /// in that order, because each step needs the previous result.
    /// </summary>
    private static IBinding BindFunction(VisitableNode7 token, BuildContext context, System.Collections.Generic.List<IBinding> arguments)
    {
        if (token.ajds() != null)
        {
            throw new ResolutionException(ErrorMessages2.ktk(token.Name));
        }

        if (IsBuiltInFunction(token.Name))
        {
            return BindBuiltInFunction(token, arguments, context);
        }

        cyb[] signatures = GetOverloads(token.Name);
        IEntryProvider[] argumentTypes = GetArgumentTypes(token.Name, arguments);
        cyb signature = ResolveOverload(token.Name, argumentTypes, signatures);
        // When agol() is null, the arguments stay as bound and the resulting bpm gets a null
        // return type.
        if (signature.agol() != null)
        {
            UpdateArguments(signature, arguments);
        }

        IEntryProvider returnType = signature.agol();
        return new bpm(token.Name,
            (System.Collections.Generic.IEnumerable<IBinding>)
            new System.Collections.ObjectModel.ReadOnlyCollection<IBinding>(arguments), returnType);
    }

    /// <summary>
    /// Returns false, with result null, when the parent type fails MemberCache.tji, when bkq.waq
    /// finds no member for the name and the tokens' xqj() strings, when the member's
    /// __n2309f604a1726ee3fe76ed9b() is true, or when cil.abqw cannot bind the tokens. It throws
    /// only after a member was found for a parent ItemNode that has no source type.
    /// </summary>
    private bool TryBindMember(string name, System.Collections.Generic.IEnumerable<VisitableNode18> argumentTokens, IBinding parent, BuildContext context, out IBinding result)
    {
        result = null;
        INamed parentType = null;
        // The parent type comes from an ItemNode's source type or from a ckc's
        // __nf6dec516a27c9f40a31e4a91() value; any other parent, including null, leaves it null.
        ItemNode parentNode = parent as ItemNode;
        if (parentNode != null)
        {
            if (parentNode.GetSourceType() != null)
            {
                parentType = parentNode.GetSourceType().__n69751135cf76bf6076284cc4();
            }
        }
        else
        {
            ckc collectionNode = parent as ckc;
            if (collectionNode != null)
            {
                parentType = collectionNode.__nf6dec516a27c9f40a31e4a91().__n69751135cf76bf6076284cc4();
            }
        }

        if (!MemberCache.tji(parentType))
        {
            return false;
        }

        System.Collections.Generic.List<VisitableNode18> tokens = argumentTokens == null
            ? new System.Collections.Generic.List<VisitableNode18>()
            : System.Linq.Enumerable.ToList<VisitableNode18>(argumentTokens);
        ChildEntry member;
        if (!bkq.waq(name,
                System.Linq.Enumerable.ToList<string>(
                    System.Linq.Enumerable.Select<VisitableNode18, string>(tokens, token => token.xqj())),
                parentType, context.aeqf(), out member))
        {
            return false;
        }

        if (parentNode != null && parentNode.GetSourceType() == null)
        {
            throw new ResolutionException(ErrorMessages2.ktl(name));
        }

        if (member.__n2309f604a1726ee3fe76ed9b())
        {
            return false;
        }

        System.Collections.Generic.ICollection<VisitableNode18> boundTokens;
        if (!cil.abqw(tokens, context.aeqg(), member, out boundTokens))
        {
            return false;
        }

        // Select is lazy, so the selector binds these tokens only when the created node enumerates
        // the sequence.
        System.Collections.Generic.IEnumerable<IBinding> arguments = System.Linq.Enumerable.Select<VisitableNode18, IBinding>(
            boundTokens, token => selector.Invoke(token));
        IEntryProvider returnType = member.__n0137db3a79ee572041c50c09();
        RouteOptions routeOptions = null;
        IResolvable resolvableParent = parent as IResolvable;
        if (resolvableParent != null)
        {
            routeOptions = lv.gvb(member, resolvableParent.__n9c042cd2cb4bb7eb5cfc2081(), context.aeqf());
        }

        ChildEntry[] members = new ChildEntry[1];
        members[0] = member;
        // The first check on the return type that holds picks the node class: ckn.acbm gives a clc
        // over the provider found for the type, MemberCache.tjg gives a cvp, ckn.acbl gives an ago
        // without route options, and anything else gives a plain bpm.
        if (ckn.acbm(returnType))
        {
            result = new clc(name,
                (System.Collections.Generic.IEnumerable<ChildEntry>)members, arguments,
                (gb)ProviderLookup.gsr(returnType.__n69751135cf76bf6076284cc4()), routeOptions, parent);
        }
        else if (MemberCache.tjg(returnType))
        {
            result = new cvp(name, members, arguments, (bac)returnType, routeOptions, parent);
        }
        else if (ckn.acbl(returnType))
        {
            result = new ago(name, members, arguments, (bac)returnType, parent);
        }
        else
        {
            result = new bpm(name,
                (System.Collections.Generic.IEnumerable<ChildEntry>)members, arguments, returnType, parent);
        }

        return true;
    }

    private static bool IsBuiltInFunction(string functionName)
    {
        return System.Linq.Enumerable.Contains<string>(builtInFunctionNames, functionName);
    }

    /// <summary>
    /// Handles the two names in builtInFunctionNames, one through BindTypeCheckArguments and the
    /// other through BindCastArguments. The list is passed by ref because those helpers may swap in
    /// an expanded list, which then becomes the node's arguments.
    /// </summary>
    private static ItemNode BindBuiltInFunction(VisitableNode7 token, System.Collections.Generic.List<IBinding> arguments, BuildContext context)
    {
        IEntryProvider returnType = null;
        string name = token.Name;
        if (name == StringLookup.GetString(-588457066))
        {
            returnType = BindTypeCheckArguments(context, ref arguments);
        }
        else if (name == StringLookup.GetString(-588457077))
        {
            returnType = BindCastArguments(context, ref arguments);
            // A cast whose target passes ckn.acbm and whose first argument is IResolvable yields a
            // clc carrying that argument's __n9c042cd2cb4bb7eb5cfc2081() value; other casts and
            // all type checks end in the bpm below.
            if (ckn.acbm(returnType))
            {
                gb targetType = ckn.accx(returnType);
                IResolvable source = System.Linq.Enumerable.ElementAt<IBinding>(arguments, 0) as IResolvable;
                if (source != null)
                {
                    return new clc(token.Name,
                        (System.Collections.Generic.IEnumerable<IBinding>)arguments,
                        targetType, source.__n9c042cd2cb4bb7eb5cfc2081());
                }
            }
        }

        return new bpm(token.Name,
            (System.Collections.Generic.IEnumerable<IBinding>)arguments, returnType);
    }

    private static IEntryProvider BindCastArguments(BuildContext context, ref System.Collections.Generic.List<IBinding> arguments)
    {
        return BindTypeArguments(context, true, ref arguments);
    }

    private static IEntryProvider BindTypeCheckArguments(BuildContext context, ref System.Collections.Generic.List<IBinding> arguments)
    {
        return BindTypeArguments(context, false, ref arguments);
    }

    /// <summary>
    /// Takes one or two arguments; the last must be an agv whose nrm() value is a string that
    /// FindType resolves. A wrong count throws ODataErrorException; a missing or unknown type, or a
    /// target that passes ckn.acbl, throws ResolutionException.
    /// </summary>
    private static IEntryProvider BindTypeArguments(BuildContext context, bool returnTargetType,
        ref System.Collections.Generic.List<IBinding> arguments)
    {
        if (arguments.Count != 1 && arguments.Count != 2)
        {
            throw new Microsoft.Data.OData.ODataErrorException(ErrorMessages2.kss(arguments.Count));
        }

        agv typeToken = System.Linq.Enumerable.Last<IBinding>(arguments) as agv;
        IEntryProvider targetType = null;
        if (typeToken != null)
        {
            targetType = FindType(context.aeqf(), typeToken.nrm() as string);
        }

        if (targetType == null)
        {
            throw new ResolutionException(ErrorMessages2.kst());
        }

        if (ckn.acbl(targetType))
        {
            throw new ResolutionException(ErrorMessages2.ksu());
        }

        // With one argument the implicit value is made explicit, so [T] becomes [vl built from
        // context.aeqh(), T] and both forms reach the node with two arguments. With two arguments,
        // the first must already be an ItemNode.
        if (arguments.Count == 1)
        {
            System.Collections.Generic.List<IBinding> expanded = new System.Collections.Generic.List<IBinding>();
            expanded.Add((IBinding)new vl(context.aeqh().Name, context.aeqh() as cxa));
            expanded.Add(arguments[0]);
            arguments = expanded;
        }
        else if (!(arguments[0] is ItemNode))
        {
            throw new ResolutionException(ErrorMessages2.ksu());
        }

        // A cast reports the target type; a type check reports DefaultHost.ewj.ewx(true), whatever
        // the target.
        if (returnTargetType)
        {
            return targetType;
        }

        return DefaultHost.ewj.ewx(true);
    }

    private static IEntryProvider FindType(DependencyNode model, string typeName)
    {
        IEntryProvider type = ProviderLookup.gsr(MemberCache.tix(model, typeName));
        if (type == null)
        {
            return MemberCache.tiy(model, typeName);
        }

        return type;
    }

    private IBinding SelectBinding(VisitableNode18 token)
    {
        return selector.Invoke(token);
    }

    private readonly Pipelines.ItemSelector selector;

    private static readonly string[] builtInFunctionNames = new string[]
        { StringLookup.GetString(-588457077), StringLookup.GetString(-588457066) };
}
