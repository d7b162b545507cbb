/*
 * Converts a reading in a named historical unit to coherent units and prints it with its
 * uncertainty and provenance, then prints two fixed conversions.
 */
using System.Globalization;
using Velreza.Units;

// Usage: dotnet run --project examples/Velreza.Units.Example -- [historical id] [reading]
var id = args.Length > 0 ? args[0] : "rom.mille";
// Invariant culture makes "1.5" parse the same under any locale.
var reading = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 1.0;

var unit = Historical.Get(id);
// A scale uncertainty grows with the reading's magnitude, e.g. reading -2 with scale 0.01 gives
// 0.02; without one it prints "exact".
var uncertainty = unit.ScaleStandardUncertainty is { } scale
    ? "± " + unit.Unit.Dimension * (Math.Abs(reading) * scale)
    : "exact";
Console.WriteLine($"{reading.ToString(CultureInfo.InvariantCulture)} {unit.Unit.Symbol} = {unit.ToCoherent(reading)} ({uncertainty})");
Console.WriteLine($"{unit.Place}, {unit.Period.Name} ({unit.Period.YearStart} to {unit.Period.YearEnd}), {unit.Kind}");
Console.WriteLine(unit.Authority);

var speed = NamedUnits.KilometrePerHour.ToCoherent(100);
// FromCoherent takes the coherent speed back out to miles per hour.
Console.WriteLine($"100 km/h = {speed} = {NamedUnits.MilePerHour.FromCoherent(speed):F2} mph");
Console.WriteLine($"1 W = {Decibel.DbmFromPower(NamedUnits.Watt.ToCoherent(1)):F1} dBm");
