namespace Velreza.Units;

/// <summary>
/// A dated interval of recorded history. Historical time is not continuous (BCE and CE have no zero year between them), so dates are
/// years rather than date-time values, negative years being BCE and <c>BCE(n)</c> = <c>-(n-1)</c>. An interval runs between
/// <see cref="YearStart"/> and <see cref="YearEnd"/>, both inclusive; whether a date *inside* that span carries interest — a battle, a
/// conspiracy, a treaty signature — is outside the primitive and belongs to the record built on it.
/// </summary>
public readonly struct HistoricalPeriod : IEquatable<HistoricalPeriod>
{
    public HistoricalPeriod(string name, int yearStart, int yearEnd)
    {
        // A name of exactly 48 characters is accepted; whitespace-only names are rejected like
        // null ones.
        if (string.IsNullOrWhiteSpace(name) || name.Length > 48)
        {
            throw new ArgumentException("The period name does not fit.", nameof(name));
        }
        // Equal years are allowed: both ends are inclusive, so a period from -43 to -43 covers the
        // single year 44 BCE.
        if (yearEnd < yearStart)
        {
            throw new ArgumentOutOfRangeException(nameof(yearEnd), "The period ends before it starts.");
        }

        Name = name;
        YearStart = yearStart;
        YearEnd = yearEnd;
    }

    public string Name { get; }
    public int YearStart { get; }
    public int YearEnd { get; }

    /// <summary>
    /// Name is part of identity, so periods with the same years but different names are unequal.
    /// </summary>
    public bool Equals(HistoricalPeriod other) => Name == other.Name && YearStart == other.YearStart && YearEnd == other.YearEnd;
    public override bool Equals(object? obj) => obj is HistoricalPeriod other && Equals(other);
    public override int GetHashCode() => HashCode.Combine(Name, YearStart, YearEnd);
    public static bool operator ==(HistoricalPeriod left, HistoricalPeriod right) => left.Equals(right);
    public static bool operator !=(HistoricalPeriod left, HistoricalPeriod right) => !left.Equals(right);
    /// <summary>
    /// Prints only the name, so periods differing only in years print alike.
    /// </summary>
    public override string ToString() => Name;
}
