/*
 * Holds a cache entry's priority and its sliding, relative and absolute expirations, and merges
 * them with defaults. ApplyDefaults works on a copy, so the policy passed to it is not changed.
 */
using System;

/// <summary>
///     Expiration and priority settings of a cache entry.
/// </summary>
internal sealed class CachePolicy : ICachePolicy
{
    private DateTime? absoluteExpiration;
    private CachePriority priority;
    private TimeSpan? slidingExpiration;
    private TimeSpan? relativeExpiration;

    public CachePolicy()
    {
    }

    /// <summary>
    /// A null source leaves every setting at its default value, so ApplyDefaults also accepts a
    /// null policy.
    /// </summary>
    internal CachePolicy(CachePolicy other)
        : this()
    {
        if (other != null)
        {
            this.SetPriority(other.GetPriority());
            this.SetSlidingExpiration(other.GetSlidingExpiration());
            this.SetRelativeExpiration(other.GetRelativeExpiration());
            this.SetAbsoluteExpiration(other.GetAbsoluteExpiration());
        }
    }

    internal static CachePolicy ApplyDefaults(CachePolicy policy, CacheDefaults defaults)
    {
        CachePolicy result = new CachePolicy(policy);
        // Only settings still unset on the copy take the defaults' values; values set explicitly
        // are kept.
        result.SetPriority(result.GetPriority() ?? defaults.GetPriority());
        result.SetSlidingExpiration(result.GetSlidingExpiration() ?? defaults.GetSlidingExpiration());
        result.SetRelativeExpiration(result.GetRelativeExpiration() ?? defaults.GetRelativeExpiration());
        // An absolute expiration is derived only when none was set and a relative one exists. It
        // is measured from local DateTime.Now at the time of the call, so a relative expiration of
        // 10 minutes gives now plus 10 minutes.
        if (!result.GetAbsoluteExpiration().HasValue && result.GetRelativeExpiration().HasValue)
        {
            result.SetAbsoluteExpiration(DateTime.Now + result.GetRelativeExpiration().Value);
        }

        return result;
    }

    internal DateTime? GetAbsoluteExpiration()
    {
        return this.absoluteExpiration;
    }

    internal void SetAbsoluteExpiration(DateTime? value)
    {
        this.absoluteExpiration = value;
    }

    public CachePriority GetPriority()
    {
        return this.priority;
    }

    public void SetPriority(CachePriority value)
    {
        this.priority = value;
    }

    public TimeSpan? GetSlidingExpiration()
    {
        return this.slidingExpiration;
    }

    public void SetSlidingExpiration(TimeSpan? value)
    {
        this.slidingExpiration = value;
    }

    public TimeSpan? GetRelativeExpiration()
    {
        return this.relativeExpiration;
    }

    public void SetRelativeExpiration(TimeSpan? value)
    {
        this.relativeExpiration = value;
    }
}
