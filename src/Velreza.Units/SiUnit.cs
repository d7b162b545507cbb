/*
 * Represents a physical quantity as a double magnitude plus seven float powers of s, m, kg, A, K,
 * mol and cd, and does checked arithmetic on it. The factories and operators all build their
 * results through the constructor, directly or via FromComputed. The constructor rejects
 * non-finite input and stores zeros without a sign. Addition, subtraction and ordering demand
 * powers that match within DimensionTolerance. Multiplication and division add or subtract powers,
 * and Pow scales them. A non-finite result raises SiUnitException, and ToString renders the
 * magnitude with a unit string built from the powers.
 */
using System.Globalization;

namespace Velreza.Units;

public readonly partial struct SiUnit : IEquatable<SiUnit>, IComparable<SiUnit>, IComparable
{
    /// <summary>
    /// Largest gap at which two powers count as equal. DimensionsMatch, IsDimensionless,
    /// CoherentName, IsWhole and the formatting helpers all use it, e.g. powers 2 and 2.0000005
    /// match.
    /// </summary>
    public const float DimensionTolerance = 1e-6F;
    public const int CellByteLength = 36;
    private const string DifferentDimensions = "These quantities have different dimensions.";
    private const string NumberNeedsDimensionless
        = "A number can be added only when every power is zero.";
    private const string ResultNotFinite
        = "This operation does not produce a finite value.";
    private const string NegativeNeedsWhole
        = "A negative value needs a whole-number exponent.";
    private const string ZeroPowerRefused = "Zero has no defined power at or below zero.";
    private const string DivisorIsZero = "The divisor is zero.";

    /// <summary>
    /// Indexed by the field order of the powers, Second first, so index 2 is kg; ShowOrder decides
    /// the order in which they appear.
    /// </summary>
    private static readonly string[] Symbols
        = ["s", "m", "kg", "A", "K", "mol", "cd"];

    /// <summary>
    /// Display order as indexes into Symbols: kg, m, s, then A, K, mol, cd, so a force lists kg and
    /// m before s.
    /// </summary>
    private static readonly int[] ShowOrder = [2, 1, 0, 3, 4, 5, 6];

    /// <summary>
    /// Powers for named derived units, in field order Second to Candela. Every row differs from
    /// every other by at least one whole power, so with DimensionTolerance at most one row can
    /// match a quantity.
    /// </summary>
    private static readonly (
        float Second,
        float Metre,
        float Kilogram,
        float Ampere,
        float Kelvin,
        float Mole,
        float Candela,
        string Name
    )[] CoherentUnits =
    [
        (-1, 0, 0, 0, 0, 0, 0, "hertz"),
        (-2, 1, 1, 0, 0, 0, 0, "newton"),
        (-2, -1, 1, 0, 0, 0, 0, "pascal"),
        (-2, 2, 1, 0, 0, 0, 0, "joule"),
        (-3, 2, 1, 0, 0, 0, 0, "watt"),
        (1, 0, 0, 1, 0, 0, 0, "coulomb"),
        (-3, 2, 1, -1, 0, 0, 0, "volt"),
        (4, -2, -1, 2, 0, 0, 0, "farad"),
        (-3, 2, 1, -2, 0, 0, 0, "ohm"),
        (3, -2, -1, 2, 0, 0, 0, "siemens"),
        (-2, 2, 1, -1, 0, 0, 0, "weber"),
        (-2, 0, 1, -1, 0, 0, 0, "tesla"),
        (-2, 2, 1, -2, 0, 0, 0, "henry"),
        (0, -2, 0, 0, 0, 0, 1, "lux"),
        (-1, 0, 0, 0, 0, 1, 0, "katal"),
        (-2, 2, 0, 0, 0, 0, 0, "gray"),
    ];

    /// <summary>
    /// Rejects a non-finite value or power with ArgumentOutOfRangeException before anything is
    /// stored. A zero magnitude or zero power is stored as positive zero.
    /// </summary>
    public SiUnit(
        double value,
        float second,
        float metre,
        float kilogram,
        float ampere,
        float kelvin,
        float mole,
        float candela)
    {
        if (!double.IsFinite(value))
            throw new ArgumentOutOfRangeException(nameof(value),
                "Value must be a finite double.");
        Value = Canonical(value);
        Second = CanonicalPower(RequirePower(second, nameof(second)));
        Metre = CanonicalPower(RequirePower(metre, nameof(metre)));
        Kilogram = CanonicalPower(RequirePower(kilogram, nameof(kilogram)));
        Ampere = CanonicalPower(RequirePower(ampere, nameof(ampere)));
        Kelvin = CanonicalPower(RequirePower(kelvin, nameof(kelvin)));
        Mole = CanonicalPower(RequirePower(mole, nameof(mole)));
        Candela = CanonicalPower(RequirePower(candela, nameof(candela)));
    }

    public double Value { get; }

    public float Second { get; }

    public float Metre { get; }

    public float Kilogram { get; }

    public float Ampere { get; }

    public float Kelvin { get; }

    public float Mole { get; }

    public float Candela { get; }

    /// <summary>
    /// True when all seven powers lie within DimensionTolerance of zero, so a float residue such as
    /// 1e-7 left by arithmetic still counts as a pure number.
    /// </summary>
    public bool IsDimensionless
    {
        get
        {
            return Near(Second, 0)
                && Near(Metre, 0)
                && Near(Kilogram, 0)
                && Near(Ampere, 0)
                && Near(Kelvin, 0)
                && Near(Mole, 0)
                && Near(Candela, 0);
        }
    }

    /// <summary>
    /// Ignores Value and returns the name of the row whose seven powers all lie within
    /// DimensionTolerance of this quantity's, or null. E.g. Second -2, Metre 1, Kilogram 1 gives
    /// newton, while plain metres give null.
    /// </summary>
    public string? CoherentName
    {
        get
        {
            foreach (var unit in CoherentUnits)
            {
                if (Near(Second, unit.Second)
                    && Near(Metre, unit.Metre)
                    && Near(Kilogram, unit.Kilogram)
                    && Near(Ampere, unit.Ampere)
                    && Near(Kelvin, unit.Kelvin)
                    && Near(Mole, unit.Mole)
                    && Near(Candela, unit.Candela))
                    return unit.Name;
            }
            return null;
        }
    }

    public static SiUnit Scalar(double value)
    {
        return new SiUnit(value, 0, 0, 0, 0, 0, 0, 0);
    }

    /// <summary>
    /// Each power is compared within DimensionTolerance, not exactly, and Value is ignored, so 3 m
    /// and 5 m match.
    /// </summary>
    public bool DimensionsMatch(SiUnit other)
    {
        return Near(Second, other.Second)
            && Near(Metre, other.Metre)
            && Near(Kilogram, other.Kilogram)
            && Near(Ampere, other.Ampere)
            && Near(Kelvin, other.Kelvin)
            && Near(Mole, other.Mole)
            && Near(Candela, other.Candela);
    }

    /// <summary>
    /// The result keeps left's powers, so when the operands differ only within the tolerance,
    /// left's exact floats win; e.g. 2 m + 3 m gives 5 m.
    /// </summary>
    public static SiUnit Add(SiUnit left, SiUnit right)
    {
        RequireSameDimension(left, right);
        return FromComputed(left.Value + right.Value, left);
    }

    /// <summary>
    /// A bare number can join only a dimensionless quantity: Scalar(2) + 0.5 gives 2.5, while
    /// adding 0.5 to 2 m throws SiUnitException.
    /// </summary>
    public static SiUnit Add(SiUnit left, double right)
    {
        RequireFiniteNumber(right);
        RequireDimensionless(left);
        return FromComputed(left.Value + right, left);
    }

    /// <summary>
    /// Addition commutes, so the number-first form swaps the operands and reuses the checks above.
    /// </summary>
    public static SiUnit Add(double left, SiUnit right) => Add(right, left);

    /// <summary>
    /// The decimal is rounded to the nearest double before the double overload runs.
    /// </summary>
    public static SiUnit Add(SiUnit left, decimal right) => Add(left, (double)right);

    public static SiUnit Add(decimal left, SiUnit right) => Add(right, (double)left);

    public static SiUnit Subtract(SiUnit left, SiUnit right)
    {
        RequireSameDimension(left, right);
        return FromComputed(left.Value - right.Value, left);
    }

    public static SiUnit Subtract(SiUnit left, double right)
    {
        RequireFiniteNumber(right);
        RequireDimensionless(left);
        return FromComputed(left.Value - right, left);
    }

    /// <summary>
    /// Subtraction does not commute, so this form cannot swap the operands. The number stays first
    /// in the difference, and the powers come from right.
    /// </summary>
    public static SiUnit Subtract(double left, SiUnit right)
    {
        RequireFiniteNumber(left);
        RequireDimensionless(right);
        return FromComputed(left - right.Value, right);
    }

    public static SiUnit Subtract(SiUnit left, decimal right) => Subtract(left, (double)right);

    public static SiUnit Subtract(decimal left, SiUnit right) => Subtract((double)left, right);

    /// <summary>
    /// Multiplies the magnitudes and adds the powers through Combine. E.g. 2 m times 3 m gives 6
    /// with Metre 2; any two quantities may be multiplied.
    /// </summary>
    public static SiUnit Multiply(SiUnit left, SiUnit right)
    {
        return new SiUnit(
            RequireFiniteResult(left.Value * right.Value),
            Combine(left.Second, right.Second, 1),
            Combine(left.Metre, right.Metre, 1),
            Combine(left.Kilogram, right.Kilogram, 1),
            Combine(left.Ampere, right.Ampere, 1),
            Combine(left.Kelvin, right.Kelvin, 1),
            Combine(left.Mole, right.Mole, 1),
            Combine(left.Candela, right.Candela, 1));
    }

    /// <summary>
    /// Scaling by a number leaves the powers unchanged.
    /// </summary>
    public static SiUnit Multiply(SiUnit left, double right)
    {
        RequireFiniteNumber(right);
        return FromComputed(left.Value * right, left);
    }

    public static SiUnit Multiply(double left, SiUnit right) => Multiply(right, left);

    public static SiUnit Multiply(SiUnit left, decimal right) => Multiply(left, (double)right);

    public static SiUnit Multiply(decimal left, SiUnit right) => Multiply(right, (double)left);

    /// <summary>
    /// The divisor is tested first, so a zero divisor raises DivideByZeroException; powers are
    /// subtracted, e.g. 10 with Kilogram 1, Metre 1 and Second -2 over 2 with Metre 2 gives 5 with
    /// a pascal's powers. A huge quotient such as 1e300 over 1e-300 still throws SiUnitException.
    /// </summary>
    public static SiUnit Divide(SiUnit left, SiUnit right)
    {
        RequireNonZero(right.Value);
        return new SiUnit(
            RequireFiniteResult(left.Value / right.Value),
            Combine(left.Second, right.Second, -1),
            Combine(left.Metre, right.Metre, -1),
            Combine(left.Kilogram, right.Kilogram, -1),
            Combine(left.Ampere, right.Ampere, -1),
            Combine(left.Kelvin, right.Kelvin, -1),
            Combine(left.Mole, right.Mole, -1),
            Combine(left.Candela, right.Candela, -1));
    }

    public static SiUnit Divide(SiUnit left, double right)
    {
        RequireFiniteNumber(right);
        RequireNonZero(right);
        return FromComputed(left.Value / right, left);
    }

    /// <summary>
    /// Inverts the quantity: each power is negated through ScalePower with exponent 1, e.g. 2 over
    /// 4 s gives 0.5 with Second -1, which CoherentName reports as hertz.
    /// </summary>
    public static SiUnit Divide(double left, SiUnit right)
    {
        RequireFiniteNumber(left);
        RequireNonZero(right.Value);
        return new SiUnit(
            RequireFiniteResult(left / right.Value),
            ScalePower(-right.Second, 1),
            ScalePower(-right.Metre, 1),
            ScalePower(-right.Kilogram, 1),
            ScalePower(-right.Ampere, 1),
            ScalePower(-right.Kelvin, 1),
            ScalePower(-right.Mole, 1),
            ScalePower(-right.Candela, 1));
    }

    public static SiUnit Divide(SiUnit left, decimal right) => Divide(left, (double)right);

    public static SiUnit Divide(decimal left, SiUnit right) => Divide((double)left, right);

    /// <summary>
    /// The powers stay as they are. Negating a zero value hands -0 to the constructor, which stores
    /// 0.
    /// </summary>
    public static SiUnit Negate(SiUnit value)
    {
        return FromComputed(-value.Value, value);
    }

    /// <summary>
    /// Checks run in this order: a finite exponent, then zero raised to zero or a negative exponent
    /// (0^0 and 0^-1 both throw), then a negative base needing a whole exponent.
    /// </summary>
    public static SiUnit Pow(SiUnit value, double exponent)
    {
        RequireFiniteNumber(exponent);
        if (value.Value == 0 && exponent <= 0)
            throw new SiUnitException(ZeroPowerRefused);
        var whole = IsWhole(exponent);
        if (value.Value < 0 && !whole)
            throw new SiUnitException(NegativeNeedsWhole);
        // A negative base has its exponent rounded to the nearest integer and computed by
        // IntegerPower, so (-2 m)^3 gives -8 with Metre 3. A non-negative base uses Math.Pow with
        // the exponent as given, e.g. (4 with Metre 2)^0.5 gives 2 with Metre 1.
        var effective = value.Value < 0 ? Math.Round(exponent) : exponent;
        var magnitude = value.Value < 0
            ? IntegerPower(value.Value, (long)effective)
            : Math.Pow(value.Value, effective);
        // Every power is scaled by the same exponent that produced the magnitude.
        return new SiUnit(
            RequireFiniteResult(magnitude),
            ScalePower(value.Second, effective),
            ScalePower(value.Metre, effective),
            ScalePower(value.Kilogram, effective),
            ScalePower(value.Ampere, effective),
            ScalePower(value.Kelvin, effective),
            ScalePower(value.Mole, effective),
            ScalePower(value.Candela, effective));
    }

    public static SiUnit Pow(SiUnit value, decimal exponent) => Pow(value, (double)exponent);

    public static SiUnit operator -(SiUnit value) => Negate(value);

    public static SiUnit operator +(SiUnit left, SiUnit right) => Add(left, right);

    public static SiUnit operator +(SiUnit left, double right) => Add(left, right);

    public static SiUnit operator +(double left, SiUnit right) => Add(left, right);

    public static SiUnit operator -(SiUnit left, SiUnit right) => Subtract(left, right);

    public static SiUnit operator -(SiUnit left, double right) => Subtract(left, right);

    public static SiUnit operator -(double left, SiUnit right) => Subtract(left, right);

    public static SiUnit operator *(SiUnit left, SiUnit right) => Multiply(left, right);

    public static SiUnit operator *(SiUnit left, double right) => Multiply(left, right);

    public static SiUnit operator *(double left, SiUnit right) => Multiply(left, right);

    public static SiUnit operator /(SiUnit left, SiUnit right) => Divide(left, right);

    public static SiUnit operator /(SiUnit left, double right) => Divide(left, right);

    public static SiUnit operator /(double left, SiUnit right) => Divide(left, right);

    /// <summary>
    /// Equality is exact on the magnitude and on every power, unlike DimensionsMatch. Two
    /// quantities whose powers differ by a tiny amount within the tolerance are therefore unequal,
    /// though CompareTo can return 0 for them.
    /// </summary>
    public static bool operator ==(SiUnit left, SiUnit right) => left.Equals(right);

    public static bool operator !=(SiUnit left, SiUnit right) => !left.Equals(right);

    /// <summary>
    /// Ordering goes through CompareTo, so comparing quantities with different powers throws
    /// SiUnitException instead of returning false.
    /// </summary>
    public static bool operator <(SiUnit left, SiUnit right) => left.CompareTo(right) < 0;

    public static bool operator >(SiUnit left, SiUnit right) => left.CompareTo(right) > 0;

    public static bool operator <=(SiUnit left, SiUnit right) => left.CompareTo(right) <= 0;

    public static bool operator >=(SiUnit left, SiUnit right) => left.CompareTo(right) >= 0;

    public bool Equals(SiUnit other)
    {
        return Value.Equals(other.Value)
            && Second.Equals(other.Second)
            && Metre.Equals(other.Metre)
            && Kilogram.Equals(other.Kilogram)
            && Ampere.Equals(other.Ampere)
            && Kelvin.Equals(other.Kelvin)
            && Mole.Equals(other.Mole)
            && Candela.Equals(other.Candela);
    }

    public override bool Equals(object? obj)
    {
        return obj is SiUnit other && Equals(other);
    }

    /// <summary>
    /// Hashes the same eight fields that Equals compares, so equal values hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(
            Value,
            Second,
            Metre,
            Kilogram,
            Ampere,
            Kelvin,
            Mole,
            Candela);
    }

    /// <summary>
    /// Orders by Value only, once the powers match: 2 m sorts before 3 m, but comparing 2 m with 2
    /// s throws.
    /// </summary>
    public int CompareTo(SiUnit other)
    {
        if (!DimensionsMatch(other))
            throw new SiUnitException(DifferentDimensions);
        return Value.CompareTo(other.Value);
    }

    /// <summary>
    /// Null sorts before any quantity, and any argument that is not an SiUnit raises
    /// ArgumentException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        if (obj is null)
            return 1;
        if (obj is SiUnit other)
            return CompareTo(other);
        throw new ArgumentException("Object must be an SI unit.", nameof(obj));
    }

    /// <summary>
    /// The magnitude uses the invariant culture's general format, and a dimensionless quantity
    /// shows it alone. E.g. 3 shows as 3, and 2.5 with Metre 1 and Second -1 shows as 2.5 m/s.
    /// </summary>
    public override string ToString()
    {
        var dimension = FormatDimension();
        var magnitude = Value.ToString("G", CultureInfo.InvariantCulture);
        return dimension == "1" ? magnitude : magnitude + " " + dimension;
    }

    /// <summary>
    /// Checks the computed magnitude for finiteness and pairs it with another quantity's powers.
    /// The additive, scalar and negation operations use it.
    /// </summary>
    private static SiUnit FromComputed(double value, SiUnit powers)
    {
        return new SiUnit(
            RequireFiniteResult(value),
            powers.Second,
            powers.Metre,
            powers.Kilogram,
            powers.Ampere,
            powers.Kelvin,
            powers.Mole,
            powers.Candela);
    }

    private static void RequireSameDimension(SiUnit left, SiUnit right)
    {
        if (!left.DimensionsMatch(right))
            throw new SiUnitException(DifferentDimensions);
    }

    private static void RequireDimensionless(SiUnit value)
    {
        if (!value.IsDimensionless)
            throw new SiUnitException(NumberNeedsDimensionless);
    }

    private static void RequireFiniteNumber(double value)
    {
        if (!double.IsFinite(value))
            throw new ArgumentOutOfRangeException(nameof(value),
                "Value must be a finite double.");
    }

    /// <summary>
    /// Only an exact zero is refused. A tiny non-zero divisor passes, and the quotient's finiteness
    /// is checked afterwards.
    /// </summary>
    private static void RequireNonZero(double value)
    {
        if (value == 0)
            throw new DivideByZeroException(DivisorIsZero);
    }

    /// <summary>
    /// Turns overflow into SiUnitException, e.g. 1e200 times 1e200 gives infinity and throws; a
    /// finite result comes back with negative zero normalized.
    /// </summary>
    private static double RequireFiniteResult(double value)
    {
        if (!double.IsFinite(value))
            throw new SiUnitException(ResultNotFinite);
        return Canonical(value);
    }

    private static float RequirePower(float power, string name)
    {
        if (!float.IsFinite(power))
            throw new ArgumentOutOfRangeException(name, "Power must be a finite float.");
        return power;
    }

    /// <summary>
    /// value == 0 is true for -0.0 as well, and the literal returned is +0, so stored zeros never
    /// carry a sign.
    /// </summary>
    private static double Canonical(double value)
    {
        return value == 0 ? 0 : value;
    }

    /// <summary>
    /// Same rule for powers. E.g. Divide(double, SiUnit) negates a zero power into -0, which is
    /// stored as 0.
    /// </summary>
    private static float CanonicalPower(float power)
    {
        return power == 0 ? 0 : power;
    }

    /// <summary>
    /// The test is inclusive, so a gap of exactly DimensionTolerance still matches.
    /// </summary>
    private static bool Near(float left, float right)
    {
        return MathF.Abs(left - right) <= DimensionTolerance;
    }

    /// <summary>
    /// A positive sign adds the powers, for multiplication; any other sign subtracts them, for
    /// division. Two huge finite floats can sum to infinity, which throws rather than being stored.
    /// </summary>
    private static float Combine(float left, float right, int sign)
    {
        var sum = sign > 0 ? left + right : left - right;
        if (!float.IsFinite(sum))
            throw new SiUnitException(ResultNotFinite);
        return CanonicalPower(sum);
    }

    /// <summary>
    /// Multiplies in double so the product can be range-checked before narrowing. A product beyond
    /// float.MaxValue, e.g. power 1e30 times exponent 1e20, would otherwise become infinity on the
    /// cast.
    /// </summary>
    private static float ScalePower(float power, double exponent)
    {
        var scaled = power * exponent;
        if (!double.IsFinite(scaled) || Math.Abs(scaled) > float.MaxValue)
            throw new SiUnitException(ResultNotFinite);
        return CanonicalPower((float)scaled);
    }

    /// <summary>
    /// Whole means within DimensionTolerance of an integer and no more than one million in size, so
    /// 3.0000000001 counts, while 2.5 and 1e7 do not. The bound also keeps the later cast to long,
    /// and Math.Abs on it, in range.
    /// </summary>
    private static bool IsWhole(double exponent)
    {
        return Math.Abs(exponent) <= 1e6
            && Math.Abs(exponent - Math.Round(exponent)) < DimensionTolerance;
    }

    /// <summary>
    /// Exponentiation by squaring over the bits of the exponent's magnitude, e.g. base -2 with
    /// exponent 3 (binary 11): result becomes -2, factor squares to 4, result becomes -8. A
    /// negative exponent takes the reciprocal at the end.
    /// </summary>
    private static double IntegerPower(double baseValue, long exponent)
    {
        var negative = exponent < 0;
        var remaining = (ulong)Math.Abs(exponent);
        var result = 1.0;
        var factor = baseValue;
        while (remaining > 0)
        {
            if ((remaining & 1) != 0)
            {
                result *= factor;
                // Stops once the product overflows. For a negative exponent, the reciprocal of
                // infinity is zero; otherwise the infinity reaches the caller's finiteness check.
                if (!double.IsFinite(result))
                    return negative ? 1 / result : result;
            }
            remaining >>= 1;
            if (remaining > 0)
            {
                factor *= factor;
                // A squared factor that overflows is returned at once, because a remaining bit
                // would multiply it into the result anyway; the same reciprocal rule applies.
                if (!double.IsFinite(factor))
                    return negative ? 1 / factor : factor;
            }
        }
        if (!negative)
            return result;
        // A product that underflowed to zero under a negative exponent yields positive infinity,
        // which the caller's finiteness check rejects.
        return result == 0 ? double.PositiveInfinity : 1 / result;
    }

    /// <summary>
    /// Positive powers form the numerator, and negative powers, shown by their size, form the
    /// denominator; a denominator of several terms is wrapped in parentheses. E.g. Ampere 1 with
    /// Metre and Second -1 gives A/(m·s), Second -1 alone gives 1/s, and no powers give 1.
    /// </summary>
    private string FormatDimension()
    {
        // Listed in field order, so the indexes line up with Symbols and ShowOrder.
        ReadOnlySpan<float> powers =
        [
            Second,
            Metre,
            Kilogram,
            Ampere,
            Kelvin,
            Mole,
            Candela,
        ];
        var numerator = JoinPowers(powers, true);
        var denominator = JoinPowers(powers, false);
        if (numerator.Length == 0 && denominator.Length == 0)
            return "1";
        if (denominator.Length == 0)
            return numerator;
        var shown = denominator.Contains('·', StringComparison.Ordinal)
            ? "(" + denominator + ")"
            : denominator;
        if (numerator.Length == 0)
            return "1/" + shown;
        return numerator + "/" + shown;
    }

    /// <summary>
    /// Picks out the positive or the negative powers only; a power within DimensionTolerance of
    /// zero appears in neither half. Terms are joined with a middle dot in ShowOrder.
    /// </summary>
    private static string JoinPowers(ReadOnlySpan<float> powers, bool positive)
    {
        var output = string.Empty;
        foreach (var index in ShowOrder)
        {
            var power = powers[index];
            var shown = positive
                ? power > DimensionTolerance
                : power < -DimensionTolerance;
            if (!shown)
                continue;
            var term = Symbols[index] + PowerSuffix(MathF.Abs(power));
            output = output.Length == 0 ? term : output + "·" + term;
        }
        return output;
    }

    /// <summary>
    /// A near-whole power rounds to an integer: 1 gets no suffix, and other integers go to
    /// Superscript. Any other power prints as ^ plus up to four decimals, e.g. 0.5 gives ^0.5 and
    /// 1/3 gives ^0.3333.
    /// </summary>
    private static string PowerSuffix(float power)
    {
        if (MathF.Abs(power - MathF.Round(power)) < DimensionTolerance)
        {
            var whole = (int)MathF.Round(power);
            return whole == 1 ? string.Empty : Superscript(whole);
        }
        return "^" + power.ToString("0.####", CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Derives from InvalidOperationException, so handlers for that type also catch the dimension and
/// finiteness failures raised here.
/// </summary>
public sealed class SiUnitException : InvalidOperationException
{
    public SiUnitException() : base("The SI operation is not defined.") { }

    public SiUnitException(string message) : base(message) { }

    public SiUnitException(string message, Exception innerException)
        : base(message, innerException) { }
}
