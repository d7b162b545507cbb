/*
 * Checks unit readings with offsets and differences, derived and prefixed units and their symbols,
 * and the refusals for offset units. It also checks that every ready-made unit is a Unit and that
 * several of them carry their known scales.
 */
using Velreza.Units;

namespace Velreza.Units.Tests;

// Converting readings, deriving units, and the ready-made units.
public class UnitTests
{
    [Fact]
    public void ConvertsReadingsBothWays()
    {
        // Celsius adds its offset: 25 + 273.15 = 298.15 K.
        Assert.Equal(298.15, NamedUnits.Celsius.ToCoherent(25).Value, 12);
        Assert.Equal(212, NamedUnits.Fahrenheit.FromCoherent(NamedUnits.Kelvin.ToCoherent(373.15)), 10);
        // Differences skip the offset, so only the scale counts: a difference of 9 °F is 9 × 5/9 =
        // 5 K.
        Assert.Equal(5, NamedUnits.Fahrenheit.DifferenceToCoherent(9).Value, 12);
        Assert.Equal(9, NamedUnits.Fahrenheit.DifferenceFromCoherent(NamedUnits.Celsius.DifferenceToCoherent(5)), 12);
        Assert.Equal(1.5, NamedUnits.Kilometre.FromCoherent(NamedUnits.Metre.ToCoherent(1500)), 12);
    }

    [Fact]
    public void RefusesBadUnitsAndReadings()
    {
        var length = NamedUnits.Metre.Dimension;
        Assert.Throws<ArgumentException>(() => new Unit(" ", length, 1, 0));
        // A symbol of 49 characters is too long, and a blank symbol is refused too.
        Assert.Throws<ArgumentException>(() => new Unit(new string('m', 49), length, 1, 0));
        // A scale of zero or NaN is refused.
        Assert.Throws<ArgumentOutOfRangeException>(() => new Unit("m", length, 0, 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Unit("m", length, double.NaN, 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => NamedUnits.Celsius.ToCoherent(double.PositiveInfinity));
        // Converting from a quantity of another dimension throws, both for readings and for
        // differences.
        Assert.Throws<SiUnitException>(() => NamedUnits.Celsius.FromCoherent(NamedUnits.Metre.ToCoherent(1)));
        Assert.Throws<SiUnitException>(() => NamedUnits.Metre.DifferenceFromCoherent(NamedUnits.Second.ToCoherent(1)));
    }

    [Fact]
    public void DerivesUnits()
    {
        Assert.Equal("km", NamedUnits.Kilometre.Symbol);
        Assert.Equal(1000, NamedUnits.Kilometre.Scale);
        Assert.Equal("mbar", NamedUnits.Millibar.Symbol);
        Assert.Equal(100, NamedUnits.Millibar.Scale, 12);
        Assert.Equal(1e-6, SiPrefixes.Factor(SiPrefix.Micro));
        Assert.Equal("µ", SiPrefixes.Symbol(SiPrefix.Micro));
        var acceleration = NamedUnits.Metre / (NamedUnits.Second * NamedUnits.Second);
        // Symbols are composed as text without simplifying, and a compound right operand is put in
        // parentheses.
        Assert.Equal("m/(s·s)", acceleration.Symbol);
        Assert.Equal(new SiUnit(1, -2, 1, 0, 0, 0, 0, 0), acceleration.Dimension);
        Assert.Equal("m/(m/s)", (NamedUnits.Metre / NamedUnits.MetrePerSecond).Symbol);
    }

    [Fact]
    public void RefusesPrefixesAndProductsOnOffsetUnits()
    {
        // Celsius has an offset, so prefixing it, multiplying by it or dividing by it is refused.
        Assert.Throws<SiUnitException>(() => NamedUnits.Celsius.WithPrefix(SiPrefix.Milli));
        Assert.Throws<SiUnitException>(() => NamedUnits.Celsius * NamedUnits.Metre);
        Assert.Throws<SiUnitException>(() => NamedUnits.Metre / NamedUnits.Celsius);
        // An undefined prefix value is refused by both lookups.
        Assert.Throws<ArgumentOutOfRangeException>(() => SiPrefixes.Factor((SiPrefix)4));
        Assert.Throws<ArgumentOutOfRangeException>(() => SiPrefixes.Symbol((SiPrefix)4));
    }

    [Fact]
    public void ReadyMadeUnitsCarryTheirScales()
    {
        // Every public property of NamedUnits is read statically and must yield a Unit.
        foreach (var property in typeof(NamedUnits).GetProperties())
            Assert.IsType<Unit>(property.GetValue(null));
        // A knot is 1852 m per 3600 s.
        Assert.Equal(1852.0 / 3600, NamedUnits.Knot.Scale, 12);
        Assert.Equal(6894.757293168361, NamedUnits.Psi.Scale, 9);
        Assert.Equal(745.6998715822702, NamedUnits.Horsepower.Scale, 9);
        Assert.Equal(0.000946352946, NamedUnits.UsQuart.Scale, 15);
        // 1 g/mL is 1000 kg/m³.
        Assert.Equal(1000, NamedUnits.GramPerMillilitre.Scale, 12);
    }
}
