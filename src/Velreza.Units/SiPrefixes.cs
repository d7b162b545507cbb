namespace Velreza.Units;

/// <summary>
/// Factors and symbols of every metric prefix, which <see cref="Unit.WithPrefix"/> applies to a base unit.
/// </summary>
public static class SiPrefixes
{
    /// <summary>The multiplying factor a prefix denotes; a value no <see cref="SiPrefix"/> member names is not an SI prefix, hence the exception.</summary>
    public static double Factor(SiPrefix prefix) => prefix switch
    {
        SiPrefix.Quetta => 1e30,
        SiPrefix.Ronna => 1e27,
        SiPrefix.Yotta => 1e24,
        SiPrefix.Zetta => 1e21,
        SiPrefix.Exa => 1e18,
        SiPrefix.Peta => 1e15,
        SiPrefix.Tera => 1e12,
        SiPrefix.Giga => 1e9,
        SiPrefix.Mega => 1e6,
        SiPrefix.Kilo => 1e3,
        SiPrefix.Hecto => 1e2,
        SiPrefix.Deca => 1e1,
        SiPrefix.None => 1e0,
        SiPrefix.Deci => 1e-1,
        SiPrefix.Centi => 1e-2,
        SiPrefix.Milli => 1e-3,
        SiPrefix.Micro => 1e-6,
        SiPrefix.Nano => 1e-9,
        SiPrefix.Pico => 1e-12,
        SiPrefix.Femto => 1e-15,
        SiPrefix.Atto => 1e-18,
        SiPrefix.Zepto => 1e-21,
        SiPrefix.Yocto => 1e-24,
        SiPrefix.Ronto => 1e-27,
        SiPrefix.Quecto => 1e-30,
        _ => throw new ArgumentOutOfRangeException(nameof(prefix), "The prefix is not an SI prefix."),
    };

    /// <summary>The symbol a prefix is written as; <see cref="SiPrefix.None"/> is the empty string.</summary>
    public static string Symbol(SiPrefix prefix) => prefix switch
    {
        SiPrefix.Quetta => "Q",
        SiPrefix.Ronna => "R",
        SiPrefix.Yotta => "Y",
        SiPrefix.Zetta => "Z",
        SiPrefix.Exa => "E",
        SiPrefix.Peta => "P",
        SiPrefix.Tera => "T",
        SiPrefix.Giga => "G",
        SiPrefix.Mega => "M",
        SiPrefix.Kilo => "k",
        SiPrefix.Hecto => "h",
        SiPrefix.Deca => "da",
        SiPrefix.None => "",
        SiPrefix.Deci => "d",
        SiPrefix.Centi => "c",
        SiPrefix.Milli => "m",
        SiPrefix.Micro => "µ",
        SiPrefix.Nano => "n",
        SiPrefix.Pico => "p",
        SiPrefix.Femto => "f",
        SiPrefix.Atto => "a",
        SiPrefix.Zepto => "z",
        SiPrefix.Yocto => "y",
        SiPrefix.Ronto => "r",
        SiPrefix.Quecto => "q",
        _ => throw new ArgumentOutOfRangeException(nameof(prefix), "The prefix is not an SI prefix."),
    };
}
