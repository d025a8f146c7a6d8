/*
 * Holds optional lookup criteria (id, tag, a modified-after and modified-before window in UTC,
 * offset, limit, version and region), built either through setters or through static factories
 * that each fill one field. Date bounds are converted to UTC as they are set, and HasCriteria
 * reports whether any filtering field is set while ignoring paging, version and region.
 */
using System;

sealed class CacheKey
{
	private DateTimeOffset? modifiedAfterUtc;
	private DateTimeOffset? modifiedBeforeUtc;
	private string id;
	private string tag;
	private long? offset;
	private long? limit;
	private long? version;
	private string region;

	public CacheKey()
	{
	}


	public string GetId()
	{
		return this.id;
	}


	public void SetId(string a)
	{
		this.id = a;
	}


	public string GetTag()
	{
		return this.tag;
	}


	public void SetTag(string a)
	{
		this.tag = a;
	}


	public DateTimeOffset? GetModifiedAfterUtc()
	{
		return this.modifiedAfterUtc;
	}


	/// <summary>
	/// Converts to UTC but keeps the instant: 10:00 at +02:00 is stored as 08:00 at +00:00, and
	/// null stays null.
	/// </summary>
	public void SetModifiedAfterUtc(DateTimeOffset? a)
	{
		this.modifiedAfterUtc = (a != null ? new DateTimeOffset?(a.Value.ToUniversalTime()) : a);
	}


	public DateTimeOffset? GetModifiedBeforeUtc()
	{
		return this.modifiedBeforeUtc;
	}


	public void SetModifiedBeforeUtc(DateTimeOffset? a)
	{
		this.modifiedBeforeUtc = (a != null ? new DateTimeOffset?(a.Value.ToUniversalTime()) : a);
	}


	public long? GetOffset()
	{
		return this.offset;
	}


	public void SetOffset(long? a)
	{
		this.offset = a;
	}


	public long? GetLimit()
	{
		return this.limit;
	}


	public void SetLimit(long? a)
	{
		this.limit = a;
	}


	public long? GetVersion()
	{
		return this.version;
	}


	public void SetVersion(long? a)
	{
		this.version = a;
	}


	public string GetRegion()
	{
		return this.region;
	}


	public void SetRegion(string a)
	{
		this.region = a;
	}


	/// <summary>
	/// True when id or tag is non-empty or either date bound is set; a key with only offset, limit,
	/// version or region set returns false, and an empty-string id counts as absent.
	/// </summary>
	internal bool HasCriteria()
	{
		return ((!string.IsNullOrEmpty(this.GetId())) || (!string.IsNullOrEmpty(this.GetTag()))) || ((this.GetModifiedAfterUtc() != null) || (this.GetModifiedBeforeUtc() != null));
	}


	public static CacheKey Create()
	{
		return new CacheKey();
	}


	public static CacheKey CreateWithId(string a)
	{
		CacheKey s = new CacheKey();
		s.SetId(a);
		return s;
	}


	public static CacheKey CreateWithModifiedAfter(DateTimeOffset a)
	{
		CacheKey s = new CacheKey();
		s.SetModifiedAfterUtc(a);
		return s;
	}


	public static CacheKey CreateWithTag(string a)
	{
		CacheKey s = new CacheKey();
		s.SetTag(a);
		return s;
	}


	public static CacheKey CreateWithModifiedBefore(DateTimeOffset a)
	{
		CacheKey s = new CacheKey();
		s.SetModifiedBeforeUtc(a);
		return s;
	}


	public static CacheKey CreateWithOffset(long a)
	{
		CacheKey s = new CacheKey();
		s.SetOffset(a);
		return s;
	}


	public static CacheKey CreateWithLimit(long a)
	{
		CacheKey s = new CacheKey();
		s.SetLimit(a);
		return s;
	}


	public static CacheKey CreateWithVersion(long a)
	{
		CacheKey s = new CacheKey();
		s.SetVersion(a);
		return s;
	}


	public static CacheKey CreateWithRegion(string a)
	{
		CacheKey s = new CacheKey();
		s.SetRegion(a);
		return s;
	}


	/// <summary>
	/// Builds a fresh key with id b and the region of a, or a null region when a is null; no other
	/// field of a is carried over.
	/// </summary>
	internal static CacheKey CopyRegionWithId(CacheKey a, string b)
	{
		CacheKey s = new CacheKey();
		s.SetId(b);
		s.SetRegion((a != null ? a.GetRegion() : null));
		return s;
	}
}
