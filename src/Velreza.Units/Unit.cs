/*
 * Describes a measuring unit as a symbol plus an affine map onto an SiUnit: coherent value =
 * reading × Scale + Offset, with the powers taken from Dimension. ToCoherent and FromCoherent use
 * the full map, while the Difference pair drops Offset so that intervals convert by scale alone.
 * WithPrefix, Multiply and Divide build new units and refuse any unit with an offset.
 */
namespace Velreza.Units;

public readonly struct Unit : IEquatable<Unit>
{
    private const string OffsetRefused
        = "A prefix does not apply to a unit with an offset.";
    private const string CombineRefused
        = "A unit with an offset cannot be combined.";
    private const int SymbolLimit = 48;

    /// <summary>
    /// Only the powers of dimension are kept; its Value is replaced by 1, so all scaling lives in
    /// Scale. Scale must be finite and non-zero, which keeps the divisions below defined, and an
    /// offset of -0 is stored as 0.
    /// </summary>
    public Unit(string symbol, SiUnit dimension, double scale, double offset)
    {
        if (string.IsNullOrWhiteSpace(symbol) || symbol.Length > SymbolLimit)
            throw new ArgumentException("The unit symbol does not fit.", nameof(symbol));
        if (!double.IsFinite(scale) || scale == 0)
            throw new ArgumentOutOfRangeException(nameof(scale),
                "Scale must be a finite non-zero double.");
        if (!double.IsFinite(offset))
            throw new ArgumentOutOfRangeException(nameof(offset),
                "Offset must be a finite double.");
        Symbol = symbol;
        Dimension = new SiUnit(1, dimension.Second, dimension.Metre, dimension.Kilogram,
            dimension.Ampere, dimension.Kelvin, dimension.Mole, dimension.Candela);
        Scale = scale;
        Offset = offset == 0 ? 0 : offset;
    }

    public string Symbol { get; }

    public SiUnit Dimension { get; }

    public double Scale { get; }

    public double Offset { get; }

    public bool HasOffset => Offset != 0;

    /// <summary>
    /// E.g. with Scale 1 and Offset 273.15, a reading of 20 gives 293.15. A sum too large for
    /// double becomes infinity, and the SiUnit constructor then throws ArgumentOutOfRangeException.
    /// </summary>
    public SiUnit ToCoherent(double reading)
    {
        RequireFinite(reading);
        return WithMagnitude(reading * Scale + Offset);
    }

    /// <summary>
    /// Inverse of ToCoherent: subtract Offset, then divide by the non-zero Scale, so 293.15 gives
    /// back 20. The quantity's powers must match within DimensionTolerance.
    /// </summary>
    public double FromCoherent(SiUnit quantity)
    {
        RequireDimension(quantity);
        var reading = (quantity.Value - Offset) / Scale;
        if (!double.IsFinite(reading))
            throw new SiUnitException("This operation does not produce a finite value.");
        return reading;
    }

    /// <summary>
    /// For a difference the offset cancels, so only Scale applies: a change of 5 in a unit with
    /// Scale 1 and Offset 273.15 stays 5, not 278.15.
    /// </summary>
    public SiUnit DifferenceToCoherent(double reading)
    {
        RequireFinite(reading);
        return WithMagnitude(reading * Scale);
    }

    public double DifferenceFromCoherent(SiUnit quantity)
    {
        RequireDimension(quantity);
        var reading = quantity.Value / Scale;
        if (!double.IsFinite(reading))
            throw new SiUnitException("This operation does not produce a finite value.");
        return reading;
    }

    /// <summary>
    /// Prepends the prefix symbol and multiplies Scale by the prefix factor; the guard above
    /// ensures no offset is lost.
    /// </summary>
    public Unit WithPrefix(SiPrefix prefix)
    {
        if (HasOffset)
            throw new SiUnitException(OffsetRefused);
        return new Unit(
            SiPrefixes.Symbol(prefix) + Symbol,
            Dimension,
            Scale * SiPrefixes.Factor(prefix),
            0);
    }

    public Unit WithSymbol(string symbol)
    {
        return new Unit(symbol, Dimension, Scale, Offset);
    }

    /// <summary>
    /// Joins the symbols with a middle dot, adds the powers through SiUnit multiplication and
    /// multiplies the scales.
    /// </summary>
    public static Unit Multiply(Unit left, Unit right)
    {
        RequireLinear(left);
        RequireLinear(right);
        return new Unit(
            left.Symbol + "·" + right.Symbol,
            left.Dimension * right.Dimension,
            left.Scale * right.Scale,
            0);
    }

    public static Unit Divide(Unit left, Unit right)
    {
        RequireLinear(left);
        RequireLinear(right);
        // A compound right symbol is wrapped so that it reads as one divisor, e.g. J over kg·K
        // gives J/(kg·K); the left symbol is never wrapped.
        var denominator = right.Symbol.Contains('/', StringComparison.Ordinal)
            || right.Symbol.Contains('·', StringComparison.Ordinal)
            ? "(" + right.Symbol + ")"
            : right.Symbol;
        // Both Dimension values are 1, so this SiUnit division never meets a zero divisor.
        return new Unit(
            left.Symbol + "/" + denominator,
            left.Dimension / right.Dimension,
            left.Scale / right.Scale,
            0);
    }

    public static Unit operator *(Unit left, Unit right) => Multiply(left, right);

    public static Unit operator /(Unit left, Unit right) => Divide(left, right);

    /// <summary>
    /// Symbol is not compared, so the same scale, offset and powers under different symbols are
    /// equal. Dimension equality needs exactly equal powers, not just powers within the tolerance.
    /// </summary>
    public bool Equals(Unit other)
    {
        return Scale.Equals(other.Scale)
            && Offset.Equals(other.Offset)
            && Dimension.Equals(other.Dimension);
    }

    public override bool Equals(object? obj)
    {
        return obj is Unit other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Scale, Offset, Dimension);
    }

    public static bool operator ==(Unit left, Unit right) => left.Equals(right);

    public static bool operator !=(Unit left, Unit right) => !left.Equals(right);

    public override string ToString() => Symbol;

    /// <summary>
    /// Pairs a computed magnitude with Dimension's powers; the SiUnit constructor rejects a
    /// non-finite magnitude.
    /// </summary>
    private SiUnit WithMagnitude(double magnitude)
    {
        return new SiUnit(
            magnitude,
            Dimension.Second,
            Dimension.Metre,
            Dimension.Kilogram,
            Dimension.Ampere,
            Dimension.Kelvin,
            Dimension.Mole,
            Dimension.Candela);
    }

    private void RequireDimension(SiUnit quantity)
    {
        if (!quantity.DimensionsMatch(Dimension))
            throw new SiUnitException("These quantities have different dimensions.");
    }

    private static void RequireFinite(double reading)
    {
        if (!double.IsFinite(reading))
            throw new ArgumentOutOfRangeException(nameof(reading),
                "Value must be a finite double.");
    }

    private static void RequireLinear(Unit unit)
    {
        if (unit.HasOffset)
            throw new SiUnitException(CombineRefused);
    }
}
