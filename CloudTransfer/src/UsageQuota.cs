using System;
using System.Globalization;

/// <summary>
/// Tracks the remaining uses of a limited quota; a limit of zero means no limit.
/// </summary>
internal sealed class UsageQuota
{
    private int? remaining;

    private int limit;

    public UsageQuota(int limit)
    {
        // Negative limits are rejected here, so the clamp below matters only if that check does
        // not throw.
        ArgumentValidator.CheckRange<int>(StringLookup.GetString(-588369321), limit, 0, int.MaxValue);
        this.limit = limit <= 0 ? 0 : limit;
        if (this.limit > 0)
        {
            // Remaining stays null when there is no limit.
            this.remaining = this.limit;
        }
    }

    internal int GetLimit()
    {
        return this.limit;
    }

    internal bool HasLimit()
    {
        return this.limit > 0;
    }

    internal bool IsExhausted()
    {
        // An unlimited quota is never exhausted, because remaining is then null rather than 0.
        return this.remaining == 0;
    }

    internal int? GetRemaining()
    {
        if (this.limit > 0)
        {
            // Reading the count leaves an exhausted quota at 0: with a limit of 5 and 0 remaining,
            // this returns 0; the stored value is filled with the limit only when it is unset.
            this.remaining = this.remaining ?? this.limit;
        }
        else
        {
            this.remaining = null;
        }

        return this.remaining;
    }

    internal void Consume(int count)
    {
        if (this.limit > 0)
        {
            // Remaining is reduced before the check, so an overdraft leaves a negative value
            // stored: 2 remaining, Consume(3) stores -1 and throws.
            this.remaining = this.remaining.Value - count;
            if (this.remaining < 0)
            {
                string message = string.Format(CultureInfo.CurrentCulture, ErrorMessages.QuotaExceeded());
                throw new InvalidOperationException(message);
            }
        }
    }
}
