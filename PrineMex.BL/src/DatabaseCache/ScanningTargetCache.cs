/*
 * Base for the scanning target caches. Derived classes supply ReloadCachedItems; this class guards
 * the list with one lock, reloads only when the timestamp changes, and hands out clones.
 */
using System.Collections.Generic;
using PrineMex.Utilities.ELinq;
using System;
using System.Data;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Interfaces;
using PrineMex.IBL.DatabaseCache;

namespace PrineMex.BL.DatabaseCache
{
	public abstract class ScanningTargetCache<T> : IScanningTargetCache<T> where T : class, IClonable<T>
	{
		private IList<T> _cache;
		private readonly object _syncLock = new object();
		private DateTime? _updateTimeStamp = DateTime.MinValue;

		protected abstract IList<T> ReloadCachedItems(IDbConnection connection = null);

		public void Update(DateTime? lastUpdate, IDbConnection connection = null)
		{
			lock (_syncLock)
			{
				if (_updateTimeStamp == lastUpdate) return;
				_cache = ReloadCachedItems(connection);
				_updateTimeStamp = lastUpdate;
			}
		}

		/// <summary>
		/// Reloads without touching the timestamp, so a later Update with the stored timestamp is
		/// still skipped.
		/// </summary>
		public void ForceUpdate(IDbConnection connection = null)
		{
			lock (_syncLock)
			{
				_cache = ReloadCachedItems(connection);
			}
		}

		public virtual IList<T> CachedItems
		{
			get
			{
				lock (_syncLock)
				{
					// Each item is cloned so that callers cannot change the cached objects. A null
					// or empty cache yields a new empty list.
					return _cache.IsNullOrEmpty() ? new List<T>(0) : _cache.Select(item => item.Clone()).ToList();
				}
			}
		}
	}
}
