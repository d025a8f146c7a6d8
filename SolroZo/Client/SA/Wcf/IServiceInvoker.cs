/*
 * Runs a caller's delegate against a service of reference type T and returns the delegate's
 * result.
 */
using System;

namespace Ralvorix.Echo.Client.SA.Wcf
{
	public interface IServiceInvoker
	{
		R InvokeService<T, R>(Func<T, R> invokeHandler) where T : class;
	}
}
