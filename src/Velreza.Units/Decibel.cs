/*
 * Converts between linear power or amplitude ratios and decibels, and between SI power values and
 * dBm or dBW. Power values pass through the watt unit: dBm is measured against 1 mW and dBW
 * against 1 W.
 */
namespace Velreza.Units;

/// <summary>Dimensionless logarithmic ratios.</summary>
public static class Decibel
{
    private const double Milliwatt = 0.001;

    public static double FromPowerRatio(double ratio)
    {
        RequirePositive(ratio);
        // Power uses ten times log10, so a ratio of 100 gives 20 dB.
        return 10.0 * Math.Log10(ratio);
    }

    public static double ToPowerRatio(double decibels)
    {
        RequireFinite(decibels);
        return Math.Pow(10.0, decibels / 10.0);
    }

    public static double FromAmplitudeRatio(double ratio)
    {
        RequirePositive(ratio);
        // Amplitude uses twenty times log10, so a ratio of 10 also gives 20 dB.
        return 20.0 * Math.Log10(ratio);
    }

    public static double ToAmplitudeRatio(double decibels)
    {
        RequireFinite(decibels);
        return Math.Pow(10.0, decibels / 20.0);
    }

    /// <summary>
    /// Example: 30 dBm gives a power ratio of 1000, and 1000 times 0.001 W is 1 W.
    /// </summary>
    public static SiUnit PowerFromDbm(double dbm) =>
        NamedUnits.Watt.ToCoherent(Milliwatt * ToPowerRatio(dbm));

    public static double DbmFromPower(SiUnit power) =>
        FromPowerRatio(Watts(power) / Milliwatt);

    public static SiUnit PowerFromDbw(double dbw) =>
        NamedUnits.Watt.ToCoherent(ToPowerRatio(dbw));

    public static double DbwFromPower(SiUnit power) =>
        FromPowerRatio(Watts(power));

    private static double Watts(SiUnit power)
    {
        var watts = NamedUnits.Watt.FromCoherent(power);
        // Zero or negative power has no logarithm, so it is rejected here with the units
        // exception.
        if (watts <= 0.0)
            throw new SiUnitException("The ratio must be positive.");
        return watts;
    }

    private static void RequirePositive(double ratio)
    {
        // NaN and infinities fail IsFinite, so they are rejected along with zero and negatives.
        if (!double.IsFinite(ratio) || ratio <= 0.0)
            throw new ArgumentOutOfRangeException(nameof(ratio), "The ratio must be positive.");
    }

    private static void RequireFinite(double decibels)
    {
        if (!double.IsFinite(decibels))
            throw new ArgumentOutOfRangeException(nameof(decibels), "Value must be a finite double.");
    }
}
