/*
 * Pairs a Unit with the place, period, authority and kind of source it comes from, and validates
 * every field on construction. The constructor checks the text lengths and ties the kind to the
 * uncertainty: an Exact kind carries no uncertainty, and a Reconstructed kind must carry one.
 * Conversion delegates to the Unit.
 */
namespace Velreza.Units;

public readonly struct SourcedUnit : IEquatable<SourcedUnit>
{
    public SourcedUnit(
        string id,
        Unit unit,
        string place,
        HistoricalPeriod period,
        string authority,
        SourceKind kind,
        double? scaleStandardUncertainty,
        string? commodity)
    {
        // Lengths count UTF-16 chars: id 1 to 64, place 1 to 48, authority 1 to 192, and none may
        // be blank.
        if (string.IsNullOrWhiteSpace(id) || id.Length > 64)
            throw new ArgumentException("The historical id does not fit.", nameof(id));
        if (string.IsNullOrWhiteSpace(place) || place.Length > 48)
            throw new ArgumentException("The place does not fit.", nameof(place));
        if (string.IsNullOrWhiteSpace(authority) || authority.Length > 192)
            throw new ArgumentException("The authority does not fit.", nameof(authority));
        if (!Enum.IsDefined(kind))
            throw new ArgumentOutOfRangeException(nameof(kind),
                "The source kind is not defined.");
        // Kind decides the uncertainty: Exact forbids it, Reconstructed requires it, and any other
        // defined kind leaves it optional. A value, when present, must be finite and above zero.
        if (kind == SourceKind.Exact && scaleStandardUncertainty is not null)
            throw new ArgumentException(
                "An exact scale has no uncertainty.",
                nameof(scaleStandardUncertainty));
        if (kind == SourceKind.Reconstructed && scaleStandardUncertainty is null)
            throw new ArgumentException("A reconstructed scale states its uncertainty.",
                nameof(scaleStandardUncertainty));
        if (scaleStandardUncertainty is { } uncertainty
            && (!double.IsFinite(uncertainty) || uncertainty <= 0))
            throw new ArgumentOutOfRangeException(nameof(scaleStandardUncertainty),
                "The uncertainty must be a positive finite double.");
        // Null means no commodity; a commodity that is given must be 1 to 32 characters and not
        // blank.
        if (commodity is not null
            && (string.IsNullOrWhiteSpace(commodity) || commodity.Length > 32))
            throw new ArgumentException("The commodity does not fit.", nameof(commodity));
        Id = id;
        Unit = unit;
        Place = place;
        Period = period;
        Authority = authority;
        Kind = kind;
        ScaleStandardUncertainty = scaleStandardUncertainty;
        Commodity = commodity;
    }

    public string Id { get; }

    public Unit Unit { get; }

    public string Place { get; }

    public HistoricalPeriod Period { get; }

    public string Authority { get; }

    public SourceKind Kind { get; }

    public double? ScaleStandardUncertainty { get; }

    public string? Commodity { get; }

    /// <summary>
    /// Delegates to Unit.ToCoherent, so the unit's offset is applied as well as its scale.
    /// </summary>
    public SiUnit ToCoherent(double reading)
    {
        return Unit.ToCoherent(reading);
    }

    /// <summary>
    /// Compares every field, including Id, whereas Unit equality ignores symbols; the same unit
    /// under two ids is therefore unequal.
    /// </summary>
    public bool Equals(SourcedUnit other)
    {
        return Id == other.Id
            && Unit.Equals(other.Unit)
            && Place == other.Place
            && Period.Equals(other.Period)
            && Authority == other.Authority
            && Kind == other.Kind
            && Nullable.Equals(ScaleStandardUncertainty, other.ScaleStandardUncertainty)
            && Commodity == other.Commodity;
    }

    public override bool Equals(object? obj)
    {
        return obj is SourcedUnit other && Equals(other);
    }

    /// <summary>
    /// Nested Combine calls fold in all eight fields that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            HashCode.Combine(
                Id,
                Unit,
                Place,
                Period,
                Authority,
                Kind,
                Commodity),
            ScaleStandardUncertainty);
    }

    public static bool operator ==(SourcedUnit left, SourcedUnit right) => left.Equals(right);

    public static bool operator !=(SourcedUnit left, SourcedUnit right) => !left.Equals(right);

    /// <summary>
    /// Shows only the Id.
    /// </summary>
    public override string ToString()
    {
        return Id;
    }
}
