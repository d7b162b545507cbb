/*
 * Checks arithmetic, comparison, powers and text formatting on SiUnit quantities. The tests cover
 * dimension checking, and the exceptions for dividing by zero, for undefined powers and for
 * overflow.
 */
using Velreza.Units;

namespace Velreza.Units.Tests;

// Computing with SI quantities and showing them as text.
public class SiUnitTests
{
    /// <summary>
    /// The first argument is the value and the rest are exponents. Going by these three fields, the
    /// order is second, metre, kilogram, then four more.
    /// </summary>
    private static readonly SiUnit Metre = new(1, 0, 1, 0, 0, 0, 0, 0);
    private static readonly SiUnit Second = new(1, 1, 0, 0, 0, 0, 0, 0);
    private static readonly SiUnit Kilogram = new(1, 0, 0, 1, 0, 0, 0, 0);

    [Fact]
    public void ComputesWithQuantities()
    {
        // 3 kg·m/s² has exponents −2 for the second and 1 each for the metre and the kilogram, as
        // the expected value below shows.
        var force = 3 * Kilogram * Metre / (Second * Second);
        Assert.Equal("newton", force.CoherentName);
        Assert.Equal(new SiUnit(3, -2, 1, 1, 0, 0, 0, 0), force);
        Assert.Equal("watt", (force * Metre / Second).CoherentName);
        // 3 + 2 = 5 and 3 − 4 = −1. Adding and subtracting keep the dimension and act on the
        // value.
        Assert.Equal(5, (force + 2 * force / 3).Value, 12);
        Assert.Equal(-1, (force - 4 * force / 3).Value, 12);
        Assert.Equal(-3, (-force).Value);
        Assert.True(force > force / 2 && force != force / 2);
        Assert.True(SiUnit.Scalar(2).IsDimensionless);
        // Adding a plain number is allowed only because the quantity is dimensionless.
        Assert.Equal(SiUnit.Scalar(3), SiUnit.Scalar(1) + 2);
        Assert.False(force.DimensionsMatch(Metre));
        Assert.Null(Metre.CoherentName);
    }

    [Fact]
    public void RaisesToPowers()
    {
        // A negative base is allowed with an integer exponent: (−2)³ = −8 and (−2)⁻² = 0.25. For
        // √(4 m²) the exponent is halved to 1.
        Assert.Equal(new SiUnit(-8, 0, 3, 0, 0, 0, 0, 0), SiUnit.Pow(-2 * Metre, 3.0));
        Assert.Equal(new SiUnit(0.25, 0, -2, 0, 0, 0, 0, 0), SiUnit.Pow(-2 * Metre, -2.0));
        Assert.Equal(new SiUnit(2, 0, 1, 0, 0, 0, 0, 0), SiUnit.Pow(4 * Metre * Metre, 0.5));
    }

    [Fact]
    public void RefusesUndefinedOperations()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => new SiUnit(double.NaN, 0, 0, 0, 0, 0, 0, 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => new SiUnit(1, float.PositiveInfinity, 0, 0, 0, 0, 0, 0));
        Assert.Throws<SiUnitException>(() => Metre + Second);
        Assert.Throws<SiUnitException>(() => Metre + 1);
        Assert.Throws<SiUnitException>(() => 1 - Metre);
        // Division by a zero quantity or by a zero scalar gives DivideByZeroException, while 0⁰, a
        // fractional power of a negative value and a comparison across dimensions give
        // SiUnitException.
        Assert.Throws<DivideByZeroException>(() => Metre / (0 * Second));
        Assert.Throws<DivideByZeroException>(() => Metre / 0);
        Assert.Throws<SiUnitException>(() => SiUnit.Pow(0 * Metre, 0.0));
        Assert.Throws<SiUnitException>(() => SiUnit.Pow(-1 * Metre, 0.5));
        Assert.Throws<SiUnitException>(() => Metre < Second);
        // 1e300 × 1e300 overflows to infinity, and the result is refused rather than kept.
        Assert.Throws<SiUnitException>(() => SiUnit.Scalar(1e300) * 1e300);
    }

    [Fact]
    public void ShowsQuantitiesAsText()
    {
        // Positive exponents go before the slash and are joined by ·. Several denominator terms
        // get parentheses, an empty numerator becomes 1, and a fractional exponent uses ^ instead
        // of superscripts.
        Assert.Equal("2 kg·m²/s³", (2 * Kilogram * SiUnit.Pow(Metre, 2.0) / SiUnit.Pow(Second, 3.0)).ToString());
        Assert.Equal("50 1/s", (50 / Second).ToString());
        Assert.Equal("1 kg/(m·s²)", (Kilogram / (Metre * Second * Second)).ToString());
        Assert.Equal("1 m¹²", SiUnit.Pow(Metre, 12.0).ToString());
        Assert.Equal("2 m^0.5", SiUnit.Pow(4 * Metre, 0.5).ToString());
        Assert.Equal("0.5", SiUnit.Scalar(0.5).ToString());
    }
}
