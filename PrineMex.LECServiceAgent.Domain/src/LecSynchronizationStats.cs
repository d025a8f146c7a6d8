/*
 * Serializable counters for a synchronization run: per-entity insert, update and delete totals,
 * acknowledgement and initial-push insert counts, and creation and last-update times.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain
{
	[Serializable]
	public class LecSynchronizationStats
	{
		[Serializable]
		public class EntityInfo
		{
			public string Name
			{
				get;
				set;
			}

			public long Insert
			{
				get;
				set;
			}

			public long Update
			{
				get;
				set;
			}

			public long Delete
			{
				get;
				set;
			}
		}

		public long Acknowledgement
		{
			get;
			set;
		}

		public long InitialPushInsertCount
		{
			get;
			set;
		}

		/// <summary>
		/// Initialized empty so entries can be added without a null check.
		/// </summary>
		public List<EntityInfo> EntityInfos
		{
			get;
			set;
		} = new List<EntityInfo>();

		public DateTime CreatedOn
		{
			get;
			set;
		}

		public DateTime LastUpdated
		{
			get;
			set;
		}

		public LecSynchronizationStats()
		{
		}
	}
}
