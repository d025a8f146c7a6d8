/// <summary>
/// Resolves a request to a binding over a member's data container. The starting binding comes from
/// the context's target when the request has no source, otherwise from the selector. A member map
/// that is not a data container falls back to overload binding.
/// </summary>
internal sealed class ObjectResolver
{
    private readonly Pipelines.ItemSelector selector;

    internal ObjectResolver(Pipelines.ItemSelector selector)
    {
	Guard.NotNull<Pipelines.ItemSelector>(selector, StringLookup.GetString(-588456959));
	this.selector = selector;
    }

    internal IBinding Resolve(IRequest request, BuildContext context)
    {
	Guard.NotNull<IRequest>(request, StringLookup.GetString(-588456938));
	Guard.NotNull<BuildContext>(context, StringLookup.GetString(-588456730));

	IBinding binding;
	INamed named;

	if (request.GetSource() == null)
	{
	    binding = BindingFactory.Create(context.GetTarget());
	    named = context.GetTarget().GetDescriptor().GetNamed();
	}
	else
	{
	    binding = selector.Invoke(request.GetSource());
	    named = TypeHelper.GetNamed(binding);
	}

	IResolvable resolvable = binding as IResolvable;
	IMemberMap memberMap = MemberCache.Lookup(context.GetMembers(), request.GetMemberName());
	IDataContainer container = memberMap as IDataContainer;

	// If overload binding also fails, a ResolutionException naming the member is thrown.
	if (container == null)
	{
	    OverloadBinder binder = new OverloadBinder(selector);
	    IBinding bound;
	    if (binder.TryBindOperation(request, resolvable, context, out bound))
	    {
		return bound;
	    }
	    throw new ResolutionException(ErrorMessages2.MemberNotFound(request.GetMemberName()));
	}

	// Registration runs only after the container check, so failed lookups never reach the cache.
	MemberCache.Register(named, memberMap);

	// A binding target becomes a ResolvedBinding, and any other binding, null included, becomes a
	// BoundInstance.
	IBindingTarget target = binding as IBindingTarget;
	if (target != null)
	{
	    return new ResolvedBinding(target, container);
	}

	if (binding == null)
	{
	    return new BoundInstance(null, container);
	}

	return new BoundInstance(resolvable, container);
    }
}
