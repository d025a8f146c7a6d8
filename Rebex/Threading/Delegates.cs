/*
 * Generic one-argument callback delegates; the EventArgs variant limits its argument to EventArgs
 * types.
 */
using System;

namespace Rebex.Threading
{
	#region EventArgsCallback<TEventArgs>
	internal delegate void EventArgsCallback<TEventArgs>(TEventArgs arg) where TEventArgs : EventArgs;
	#endregion EventArgsCallback<TEventArgs>

	#region Callback<T>
	internal delegate void Callback<T>(T arg);
	#endregion Callback<T>
}
