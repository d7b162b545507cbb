/*
 * Checks Decibel conversions against round figures in both directions, and checks that it refuses
 * inputs that have no defined level.
 */
using Velreza.Units;

namespace Velreza.Units.Tests;

// Decibels: ratios both ways, dBm and dBW.
public class DecibelTests
{
    [Fact]
    public void ConvertsRatiosAndPowers()
    {
        // Power ratios use 10·log10 and amplitude ratios use 20·log10, so the same ratio of 100
        // gives 20 dB as power but 40 dB as amplitude.
        Assert.Equal(20, Decibel.FromPowerRatio(100), 12);
        Assert.Equal(100, Decibel.ToPowerRatio(20), 10);
        Assert.Equal(40, Decibel.FromAmplitudeRatio(100), 12);
        Assert.Equal(100, Decibel.ToAmplitudeRatio(40), 10);
        // 30 dBm is 10^(30/10) = 1000 mW, which is one watt, so it must match a watt reading of 1
        // in coherent units.
        Assert.Equal(NamedUnits.Watt.ToCoherent(1).Value, Decibel.PowerFromDbm(30).Value, 12);
        Assert.Equal(30, Decibel.DbmFromPower(NamedUnits.Watt.ToCoherent(1)), 12);
        Assert.Equal(10, Decibel.PowerFromDbw(10).Value, 10);
        Assert.Equal(-30, Decibel.DbwFromPower(NamedUnits.Watt.ToCoherent(0.001)), 12);
        // The result carries power dimensions, which the coherent name "watt" confirms.
        Assert.Equal("watt", Decibel.PowerFromDbw(0).CoherentName);
    }

    [Fact]
    public void RefusesBadRatiosLevelsAndPowers()
    {
        // A logarithm needs a positive ratio, so zero and negative ratios throw, and so do NaN and
        // infinite levels when converting back.
        Assert.Throws<ArgumentOutOfRangeException>(() => Decibel.FromPowerRatio(0));
        Assert.Throws<ArgumentOutOfRangeException>(() => Decibel.FromAmplitudeRatio(-1));
        Assert.Throws<ArgumentOutOfRangeException>(() => Decibel.ToPowerRatio(double.NaN));
        Assert.Throws<ArgumentOutOfRangeException>(() => Decibel.ToAmplitudeRatio(double.NegativeInfinity));
        // A length has the wrong dimension for a dBm level, and zero watts has no finite
        // logarithm, so both throw SiUnitException.
        Assert.Throws<SiUnitException>(() => Decibel.DbmFromPower(NamedUnits.Metre.ToCoherent(1)));
        Assert.Throws<SiUnitException>(() => Decibel.DbwFromPower(NamedUnits.Watt.ToCoherent(0)));
    }
}
