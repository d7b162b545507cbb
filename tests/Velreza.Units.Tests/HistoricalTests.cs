/*
 * Checks that catalogue lookups return scales, provenance and standard uncertainties. An
 * uncertainty is carried through a squared or cubed basis by first-order propagation. The tests
 * also check the ordering and uniqueness of the full listing, and the validation in the record
 * constructors.
 */
using Velreza.Units;

namespace Velreza.Units.Tests;

// The historical catalogue.
public class HistoricalTests
{
    [Fact]
    public void ConvertsAReadingWithItsProvenanceAndUncertainty()
    {
        var mille = Historical.Get("rom.mille");
        // The scale is 5000 × 0.2957 m, so a reading of 2 doubles it. The uncertainty scales
        // linearly: 5000 × 0.0002.
        Assert.Equal(2 * 5000 * 0.2957, mille.ToCoherent(2).Value, 9);
        Assert.Equal(5000 * 0.0002, mille.ScaleStandardUncertainty!.Value, 12);
        Assert.Equal(SourceKind.Reconstructed, mille.Kind);
        Assert.Equal("Rome", mille.Place);
        Assert.Equal(new HistoricalPeriod("Pes monetalis", -299, 100), mille.Period); // 300 BCE is year -299
        Assert.StartsWith("Hultsch", mille.Authority);
        Assert.Equal("water", Historical.Get("rus.empire.1899.vedro").Commodity);
    }

    [Fact]
    public void ScalesUncertaintyByThePowerOfTheBasis()
    {
        var iugerum = Historical.Get("rom.iugerum");
        // For an area the basis is squared. The scale is 28800 × 0.2957², and d(a²) = 2a·da gives
        // an uncertainty of 28800 × 2 × 0.2957 × 0.0002.
        Assert.Equal(28800 * 0.2957 * 0.2957, iugerum.Unit.Scale, 9);
        Assert.Equal(28800 * 2 * 0.2957 * 0.0002, iugerum.ScaleStandardUncertainty!.Value, 12);
        Assert.Equal("1 m²", iugerum.Unit.Dimension.ToString());
        var khar = Historical.Get("egy.ok.khar");
        var cubit = 20.62 * 0.0254;
        // For a volume the basis length is cubed. With a cubit of 20.62 in and an uncertainty of
        // 0.01 in, the uncertainty is (2/3) × 3 × cubit² × 0.01 in.
        Assert.Equal(2.0 / 3 * 3 * cubit * cubit * 0.01 * 0.0254, khar.ScaleStandardUncertainty!.Value, 15);
        var mile = Historical.Get("us.survey.mile");
        // An exact unit has no uncertainty at all, rather than an uncertainty of zero.
        Assert.Equal(SourceKind.Exact, mile.Kind);
        Assert.Null(mile.ScaleStandardUncertainty);
        // 5280 feet, each foot being 1200/3937 m.
        Assert.Equal(5280 * 1200.0 / 3937, mile.ToCoherent(1).Value, 9);
    }

    [Fact]
    public void ListsEveryUnitOnceSortedById()
    {
        var ids = Historical.All.Select(unit => unit.Id).ToList();
        // The total must equal the sum of every tradition's unit count, so no unit is dropped or
        // added when the traditions are merged.
        Assert.Equal(Historical.Traditions.Sum(tradition => tradition.Units.Count), ids.Count);
        // The listing must already be in ordinal order and contain no repeated id.
        Assert.Equal(ids.Order(StringComparer.Ordinal), ids);
        Assert.Equal(ids.Count, ids.Distinct().Count());
    }

    [Fact]
    public void RefusesUnknownAndBlankIds()
    {
        Assert.False(Historical.TryGet("rom.nothing", out _));
        Assert.Throws<KeyNotFoundException>(() => Historical.Get("rom.nothing"));
        // A blank id is an argument error, not a missing key.
        Assert.Throws<ArgumentException>(() => Historical.Get(" "));
    }

    [Fact]
    public void RefusesInconsistentRecords()
    {
        var unit = NamedUnits.Metre;
        var period = new HistoricalPeriod("Test", 1800, 1900);
        // Exact with an uncertainty, reconstructed without one, an undefined kind, a period whose
        // start is after its end, and a tradition with no units are all refused.
        Assert.Throws<ArgumentException>(() => new SourcedUnit("x", unit, "Here", period, "Source", SourceKind.Exact, 0.1, null));
        Assert.Throws<ArgumentException>(() => new SourcedUnit("x", unit, "Here", period, "Source", SourceKind.Reconstructed, null, null));
        Assert.Throws<ArgumentOutOfRangeException>(() => new SourcedUnit("x", unit, "Here", period, "Source", (SourceKind)2, null, null));
        Assert.Throws<ArgumentOutOfRangeException>(() => new HistoricalPeriod("Test", 1900, 1800));
        Assert.Throws<ArgumentException>(() => new Tradition("x", []));
    }
}
