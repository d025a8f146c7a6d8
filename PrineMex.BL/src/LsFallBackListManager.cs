/*
 * Holds a string-keyed dictionary of FallBackClass entries that ignores case, so keys "A" and "a"
 * collide, together with a lock object. The dictionary does no locking of its own, so callers
 * coordinate access through the exposed lock.
 */
using System;
using System.Collections.Generic;
using PrineMex.IBL;

namespace PrineMex.BL
{
	public class LsFallBackListManager : ILsFallBackListManager
	{
		private readonly object _LockLsFallBackList = new object ();
		private readonly Dictionary<string,FallBackClass> _LsFallBackProcessList 
			= new Dictionary<string, FallBackClass> (StringComparer.InvariantCultureIgnoreCase);

		public LsFallBackListManager ()
		{
		}

		#region ILsFallBackListManager implementation
		public object LockLsFallBackList {
			get {
				return _LockLsFallBackList;
			}
		}

		public Dictionary<string, FallBackClass> LsFallBackProcessList {
			get {
				return _LsFallBackProcessList;
			}
		}
		#endregion
	}
}
