/*
 * Builds a catalogue of units as static properties, each returning a fresh Unit that pairs a
 * symbol, an SiUnit dimension and a scale, plus an offset for affine units. Dimensions start from
 * seven base SiUnits made by Dim and are combined with * and / into derived ones. Units are then
 * made in one of three ways: by Linear or Affine, by applying a metric prefix to another unit, or
 * by combining units and renaming the result with WithSymbol. Every member is an expression-bodied
 * property, so nothing is cached and each read rebuilds its whole chain. For that reason
 * declaration order never matters, and a unit built from another, such as Kip from PoundForce,
 * always follows that other's current definition.
 */
namespace Velreza.Units;

/// <summary>
/// The ready-made units, together with a conversion factor chosen so a quantity in a unit *is* the corresponding SI number: a length in
/// inches is already its length in metres, a temperature in Fahrenheit its value in kelvin (against its own offset), an area in acres its
/// value in square metres. Built from two helpers only: linear units, which scale about zero, and affine ones, which also carry an offset.
/// </summary>
public static class NamedUnits
{
    /// <summary>
    /// Gives a dimension a leading value of 1.0. The seven arguments run in the order s, m, kg, A,
    /// K, mol, cd, so time comes first and length second, and the single-axis properties below
    /// depend on that order.
    /// </summary>
    private static SiUnit Dim(float second, float metre, float kilogram, float ampere, float kelvin, float mole, float candela)
        => new(1.0, second, metre, kilogram, ampere, kelvin, mole, candela);

    /// <summary>
    /// Each base dimension sets exactly one of Dim's seven arguments to 1. LengthDim sets the
    /// second argument, not the first.
    /// </summary>
    private static SiUnit LengthDim => Dim(0f, 1f, 0f, 0f, 0f, 0f, 0f);
    private static SiUnit TimeDim => Dim(1f, 0f, 0f, 0f, 0f, 0f, 0f);
    private static SiUnit MassDim => Dim(0f, 0f, 1f, 0f, 0f, 0f, 0f);
    private static SiUnit CurrentDim => Dim(0f, 0f, 0f, 1f, 0f, 0f, 0f);
    private static SiUnit TemperatureDim => Dim(0f, 0f, 0f, 0f, 1f, 0f, 0f);
    private static SiUnit AmountDim => Dim(0f, 0f, 0f, 0f, 0f, 1f, 0f);
    private static SiUnit IntensityDim => Dim(0f, 0f, 0f, 0f, 0f, 0f, 1f);

    /// <summary>
    /// Derived dimensions come from SiUnit's * and / on the base ones. For example, ForceDim is
    /// mass·length over time squared, and PressureDim divides that by area.
    /// </summary>
    private static SiUnit AreaDim => LengthDim * LengthDim;
    private static SiUnit VolumeDim => AreaDim * LengthDim;
    private static SiUnit SpeedDim => LengthDim / TimeDim;
    private static SiUnit ForceDim => MassDim * LengthDim / (TimeDim * TimeDim);
    private static SiUnit PressureDim => ForceDim / AreaDim;
    private static SiUnit EnergyDim => ForceDim * LengthDim;
    private static SiUnit PowerDim => EnergyDim / TimeDim;
    private static SiUnit ChargeDim => CurrentDim * TimeDim;
    /// <summary>
    /// Frequency is the dimensionless scalar divided by time. It uses the same SiUnit.Scalar(1.0)
    /// that OneDim names for angles and ratios.
    /// </summary>
    private static SiUnit FrequencyDim => SiUnit.Scalar(1.0) / TimeDim;
    private static SiUnit OneDim => SiUnit.Scalar(1.0);

    /// <summary>
    /// Linear units carry offset 0, so zero in the unit is zero in SI. Affine is for units like
    /// Celsius whose zero lies elsewhere.
    /// </summary>
    private static Unit Linear(string symbol, SiUnit dimension, double scale) => new(symbol, dimension, scale, 0.0);
    private static Unit Affine(string symbol, SiUnit dimension, double scale, double offset) => new(symbol, dimension, scale, offset);

    // Lengths

    public static Unit Metre => Linear("m", LengthDim, 1.0);
    /// <summary>
    /// WithPrefix takes its factor from SiPrefixes.Factor. Kilo gives 1e3, so one kilometre has
    /// scale 1000 relative to Metre's 1.
    /// </summary>
    public static Unit Kilometre => Metre.WithPrefix(SiPrefix.Kilo);
    public static Unit Centimetre => Metre.WithPrefix(SiPrefix.Centi);
    public static Unit Millimetre => Metre.WithPrefix(SiPrefix.Milli);
    public static Unit Micrometre => Metre.WithPrefix(SiPrefix.Micro);
    public static Unit Nanometre => Metre.WithPrefix(SiPrefix.Nano);
    public static Unit Femtometre => Metre.WithPrefix(SiPrefix.Femto);
    public static Unit Angstrom => Linear("Å", LengthDim, 1e-10);
    public static Unit Inch => Linear("in", LengthDim, 0.0254);
    public static Unit Foot => Linear("ft", LengthDim, 0.3048);
    public static Unit Yard => Linear("yd", LengthDim, 0.9144);
    public static Unit Mile => Linear("mi", LengthDim, 1609.344);
    public static Unit NauticalMile => Linear("nmi", LengthDim, 1852.0);
    public static Unit AstronomicalUnit => Linear("au", LengthDim, 1.495978707e11);
    public static Unit Parsec => Linear("pc", LengthDim, 3.0856775814913673e16);
    public static Unit LightYear => Linear("ly", LengthDim, 9.4607304725808e15);
    public static Unit BohrRadius => Linear("a0", LengthDim, 5.29177210544e-11);

    // Speeds

    public static Unit MetrePerSecond => Linear("m/s", SpeedDim, 1.0);
    /// <summary>
    /// The quotient of a length unit and Hour carries the combined dimension and scale, and
    /// WithSymbol replaces the quotient's symbol with the customary one.
    /// </summary>
    public static Unit Knot => (NauticalMile / Hour).WithSymbol("kn");
    public static Unit KilometrePerHour => (Kilometre / Hour).WithSymbol("km/h");
    public static Unit MilePerHour => (Mile / Hour).WithSymbol("mph");
    public static Unit FootPerSecond => (Foot / Second).WithSymbol("ft/s");
    /// <summary>
    /// SpeedOfLight is a unit in its own right, so a quantity of 1 c has scale 299792458 in m/s.
    /// </summary>
    public static Unit SpeedOfLight => Linear("c", SpeedDim, 299792458.0);

    // Times

    public static Unit Second => Linear("s", TimeDim, 1.0);
    public static Unit Minute => Linear("min", TimeDim, 60.0);
    public static Unit Hour => Linear("h", TimeDim, 3600.0);
    public static Unit Day => Linear("d", TimeDim, 86400.0);
    public static Unit Week => Linear("wk", TimeDim, 604800.0);
    /// <summary>
    /// A Julian year is 365.25 days: 365.25 × 86400 = 31557600 s.
    /// </summary>
    public static Unit JulianYear => Linear("aj", TimeDim, 31557600.0);
    public static Unit Shake => Linear("shake", TimeDim, 1e-8);
    public static Unit Millisecond => Second.WithPrefix(SiPrefix.Milli);
    public static Unit Microsecond => Second.WithPrefix(SiPrefix.Micro);
    public static Unit Nanosecond => Second.WithPrefix(SiPrefix.Nano);

    // Masses

    public static Unit Kilogram => Linear("kg", MassDim, 1.0);
    /// <summary>
    /// Gram, not Kilogram, is the base for the prefixed masses. Milligram therefore applies 1e-3 to
    /// Gram's 1e-3, giving 1e-6.
    /// </summary>
    public static Unit Gram => Linear("g", MassDim, 1e-3);
    public static Unit Tonne => Linear("t", MassDim, 1e3);
    public static Unit Milligram => Gram.WithPrefix(SiPrefix.Milli);
    public static Unit Microgram => Gram.WithPrefix(SiPrefix.Micro);
    public static Unit Pound => Linear("lb", MassDim, 0.45359237);
    public static Unit Ounce => Linear("oz", MassDim, 0.028349523125);
    public static Unit Stone => Linear("st", MassDim, 6.35029318);
    public static Unit ShortTon => Linear("ton", MassDim, 907.18474);
    public static Unit LongTon => Linear("lton", MassDim, 1016.0469088000001);
    public static Unit Carat => Linear("ct", MassDim, 2e-4);
    public static Unit TroyOunce => Linear("oz t", MassDim, 0.0311034768);
    public static Unit Dalton => Linear("Da", MassDim, 1.66053906892e-27);

    // Forces

    public static Unit Newton => Linear("N", ForceDim, 1.0);
    public static Unit Dyne => Linear("dyn", ForceDim, 1e-5);
    public static Unit KilogramForce => Linear("kgf", ForceDim, 9.80665);
    public static Unit PoundForce => Linear("lbf", ForceDim, 4.4482216152605);
    public static Unit Poundal => Linear("pdl", ForceDim, 0.13825495437600002);
    /// <summary>
    /// Reads PoundForce.Scale on each access: 1000 × 4.4482216152605 = 4448.2216152605.
    /// </summary>
    public static Unit Kip => Linear("kip", ForceDim, 1000.0 * PoundForce.Scale);

    // Pressures

    public static Unit Pascal => Linear("Pa", PressureDim, 1.0);
    public static Unit Kilopascal => Pascal.WithPrefix(SiPrefix.Kilo);
    public static Unit Megapascal => Pascal.WithPrefix(SiPrefix.Mega);
    public static Unit Bar => Linear("bar", PressureDim, 1e5);
    public static Unit Millibar => Bar.WithPrefix(SiPrefix.Milli);
    /// <summary>
    /// Hecto on Pascal and Milli on Bar both come to 100 Pa, so Hectopascal and Millibar share one
    /// scale under different symbols.
    /// </summary>
    public static Unit Hectopascal => Pascal.WithPrefix(SiPrefix.Hecto);
    public static Unit Atmosphere => Linear("atm", PressureDim, 101325.0);
    /// <summary>
    /// 101325 / 760 ≈ 133.3223684, which is a separate value from MillimetreOfMercury's literal
    /// 133.322387415 below.
    /// </summary>
    public static Unit Torr => Linear("Torr", PressureDim, Atmosphere.Scale / 760.0);
    public static Unit MillimetreOfMercury => Linear("mmHg", PressureDim, 133.322387415);
    /// <summary>
    /// Psi's scale comes from Unit's * and / on PoundForce and Inch, not from a literal.
    /// </summary>
    public static Unit Psi => (PoundForce / (Inch * Inch)).WithSymbol("psi");

    // Energies

    public static Unit Joule => Linear("J", EnergyDim, 1.0);
    public static Unit Electronvolt => Linear("eV", EnergyDim, 1.602176634e-19);
    public static Unit Kiloelectronvolt => Electronvolt.WithPrefix(SiPrefix.Kilo);
    public static Unit Megaelectronvolt => Electronvolt.WithPrefix(SiPrefix.Mega);
    public static Unit Gigaelectronvolt => Electronvolt.WithPrefix(SiPrefix.Giga);
    public static Unit Calorie => Linear("cal", EnergyDim, 4.184);
    public static Unit CalorieInternational => Linear("calIT", EnergyDim, 4.1868);
    /// <summary>
    /// Kilocalorie is built from the 4.184 J Calorie, giving 4184 J, not from CalorieInternational.
    /// </summary>
    public static Unit Kilocalorie => Calorie.WithPrefix(SiPrefix.Kilo);
    public static Unit Btu => Linear("Btu", EnergyDim, 1055.05585262);
    public static Unit WattHour => Linear("Wh", EnergyDim, 3600.0);
    public static Unit KilowattHour => WattHour.WithPrefix(SiPrefix.Kilo);
    public static Unit Erg => Linear("erg", EnergyDim, 1e-7);
    public static Unit FootPound => (Foot * PoundForce).WithSymbol("ft·lbf");
    public static Unit Hartree => Linear("Eh", EnergyDim, 4.359744722206e-18);

    // Powers

    public static Unit Watt => Linear("W", PowerDim, 1.0);
    public static Unit Megawatt => Watt.WithPrefix(SiPrefix.Mega);
    /// <summary>
    /// Depends on FootPound.Scale, itself a product of Foot and PoundForce. If that product
    /// multiplies scales, 0.3048 × 4.4482216152605 ≈ 1.35582 and 550 times that is about 745.7 W.
    /// </summary>
    public static Unit Horsepower => Linear("hp", PowerDim, 550.0 * FootPound.Scale);
    public static Unit MetricHorsepower => Linear("PS", PowerDim, 735.49875);
    public static Unit TonOfRefrigeration => Linear("TR", PowerDim, 3516.8528420666667);

    // Temperatures

    public static Unit Kelvin => Linear("K", TemperatureDim, 1.0);
    /// <summary>
    /// Celsius keeps kelvin's step of 1.0 and adds 273.15 as its offset.
    /// </summary>
    public static Unit Celsius => Affine("°C", TemperatureDim, 1.0, 273.15);
    /// <summary>
    /// The offset is 273.15 − 160/9 ≈ 255.3722. With it, 32 × 5/9 + offset = 273.15 and 212 × 5/9 +
    /// offset = 373.15.
    /// </summary>
    public static Unit Fahrenheit => Affine("°F", TemperatureDim, 5.0 / 9.0, 273.15 - 32.0 * 5.0 / 9.0);
    /// <summary>
    /// Rankine has Fahrenheit's 5/9 step but is Linear, so 0 °R lines up with 0 K.
    /// </summary>
    public static Unit Rankine => Linear("°R", TemperatureDim, 5.0 / 9.0);

    // Angles; dimensionless

    public static Unit Radian => Linear("rad", OneDim, 1.0);
    /// <summary>
    /// Angles share OneDim with plain ratios such as Percent, so only the scale tells them apart.
    /// One degree is π/180 ≈ 0.0174533.
    /// </summary>
    public static Unit Degree => Linear("deg", OneDim, Math.PI / 180.0);
    public static Unit Arcminute => Linear("arcmin", OneDim, Math.PI / 180.0 / 60.0);
    public static Unit Arcsecond => Linear("arcsec", OneDim, Math.PI / 180.0 / 3600.0);
    public static Unit Gradian => Linear("grad", OneDim, Math.PI / 200.0);
    public static Unit Turn => Linear("tr", OneDim, 2.0 * Math.PI);

    // Areas

    public static Unit SquareMetre => Linear("m²", AreaDim, 1.0);
    public static Unit Hectare => Linear("ha", AreaDim, 1e4);
    /// <summary>
    /// 43560 × 0.3048² = 4046.8564224 m², recomputed from Foot.Scale on each access.
    /// </summary>
    public static Unit Acre => Linear("ac", AreaDim, 43560.0 * Foot.Scale * Foot.Scale);
    public static Unit Barn => Linear("b", AreaDim, 1e-28);

    // Volumes

    public static Unit CubicMetre => Linear("m³", VolumeDim, 1.0);
    public static Unit Litre => Linear("L", VolumeDim, 1e-3);
    public static Unit Millilitre => Litre.WithPrefix(SiPrefix.Milli);
    public static Unit Microlitre => Litre.WithPrefix(SiPrefix.Micro);
    /// <summary>
    /// 231 cubic inches: 231 × 0.0254³ = 0.003785411784 m³.
    /// </summary>
    public static Unit UsGallon => Linear("gal", VolumeDim, 231.0 * Inch.Scale * Inch.Scale * Inch.Scale);
    /// <summary>
    /// Dividing by a dimensionless helper unit of scale 4 keeps the gallon's dimension and quarters
    /// its scale. WithSymbol then drops the helper's "4" from the result's symbol.
    /// </summary>
    public static Unit UsQuart => (UsGallon / Linear("4", OneDim, 4.0)).WithSymbol("qt");
    public static Unit UsPint => (UsGallon / Linear("8", OneDim, 8.0)).WithSymbol("pt");
    public static Unit UsCup => (UsGallon / Linear("16", OneDim, 16.0)).WithSymbol("cup");
    public static Unit UsFluidOunce => (UsGallon / Linear("128", OneDim, 128.0)).WithSymbol("fl oz");
    public static Unit ImperialGallon => Linear("galUK", VolumeDim, 4.54609e-3);
    public static Unit ImperialPint => (ImperialGallon / Linear("8", OneDim, 8.0)).WithSymbol("ptUK");
    /// <summary>
    /// 42 × 0.003785411784 = 0.158987294928 m³.
    /// </summary>
    public static Unit Barrel => Linear("bbl", VolumeDim, 42.0 * UsGallon.Scale);

    // Frequencies

    public static Unit Hertz => Linear("Hz", FrequencyDim, 1.0);
    /// <summary>
    /// One revolution per minute is 1/60 Hz, since the revolution itself adds no dimension.
    /// </summary>
    public static Unit RevolutionPerMinute => Linear("rpm", FrequencyDim, 1.0 / 60.0);

    // Amounts, currents

    public static Unit Mole => Linear("mol", AmountDim, 1.0);
    public static Unit Ampere => Linear("A", CurrentDim, 1.0);
    public static Unit Milliampere => Ampere.WithPrefix(SiPrefix.Milli);
    public static Unit Coulomb => Linear("C", ChargeDim, 1.0);
    public static Unit AmpereHour => Linear("Ah", ChargeDim, 3600.0);

    // Electrical and magnetic quantities

    public static Unit Volt => Linear("V", PowerDim / CurrentDim, 1.0);
    public static Unit Kilovolt => Volt.WithPrefix(SiPrefix.Kilo);
    /// <summary>
    /// Ohm, Siemens, Farad, Henry and Weber read Volt.Dimension or Tesla.Dimension, which rebuilds
    /// that whole Unit on each access. Their dimensions all trace back to Volt's PowerDim /
    /// CurrentDim.
    /// </summary>
    public static Unit Ohm => Linear("Ω", Volt.Dimension / CurrentDim, 1.0);
    public static Unit Siemens => Linear("S", CurrentDim / Volt.Dimension, 1.0);
    public static Unit Farad => Linear("F", ChargeDim / Volt.Dimension, 1.0);
    public static Unit Henry => Linear("H", Volt.Dimension * TimeDim / CurrentDim, 1.0);
    /// <summary>
    /// Tesla is force per current times length, matching the force on a current-carrying wire, F =
    /// I·L·B.
    /// </summary>
    public static Unit Tesla => Linear("T", ForceDim / (CurrentDim * LengthDim), 1.0);
    public static Unit Weber => Linear("Wb", Tesla.Dimension * AreaDim, 1.0);

    // Luminous and dimensionless quantities

    public static Unit Candela => Linear("cd", IntensityDim, 1.0);
    public static Unit Lux => Linear("lx", IntensityDim / AreaDim, 1.0);
    public static Unit One => Linear("1", OneDim, 1.0);
    /// <summary>
    /// Percent and the parts-per units are pure scales on OneDim, so 5 % has value 0.05.
    /// </summary>
    public static Unit Percent => Linear("%", OneDim, 1e-2);
    public static Unit PartPerMillion => Linear("ppm", OneDim, 1e-6);
    public static Unit PartPerBillion => Linear("ppb", OneDim, 1e-9);
    public static Unit PartPerTrillion => Linear("ppt", OneDim, 1e-12);

    // Composites most needed

    public static Unit KilogramPerCubicMetre => (Kilogram / CubicMetre).WithSymbol("kg/m³");
    public static Unit PoundPerCubicFoot => (Pound / (Foot * Foot * Foot)).WithSymbol("lb/ft³");
    /// <summary>
    /// 1e6 / 1000 = 1000, so 1 g/mL has scale 1000 against kg/m³. That equals Gram's 1e-3 divided
    /// by Millilitre's 1e-6.
    /// </summary>
    public static Unit GramPerMillilitre => Linear("g/mL", MassDim / VolumeDim, 1e6 / 1000.0);
}
