/*
 * Builds a fixed, in-memory catalogue of historical measurement units and serves lookups against
 * it. Static field initialisers run Build, which assembles every tradition and rejects a repeated
 * id. BuildIndex then maps ids to units by ordinal comparison, and Flat copies those units sorted
 * by id. Traditions, All, Get and TryGet only read these three structures, so no state changes
 * after type initialisation. Each tradition builder states its base units through Exact or
 * Reconstructed, then derives the rest through Multiple. Multiple raises the base's dimension and
 * scale to a power and carries any uncertainty into the derived unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velreza.Units;

/// <summary>
/// The class holds no instance state. Everything is built once when the type initialises, so a
/// repeated id detected in Build surfaces as a TypeInitializationException on the first touch of
/// any member.
/// </summary>
public static class Historical
{
    // The printed arshin is stated as 72 cm; its uncertainty is half that centimetre.
    private const double ArshinMetres = 0.72;
    /// <summary>
    /// This is half a centimetre, written in metres. It is also reused as the uncertainty of the
    /// three body sazhens and the lokot, because each of those is stated to the centimetre.
    /// </summary>
    private const double ArshinUncertainty = 0.005;

    // Kamentseva and Ustyugov state the late-17th-century funt as 409.512 g; uncertainty is half the last digit.
    private const double GrivenkaKilograms = 0.409512;
    /// <summary>
    /// This is half of the last stated digit (0.001 g), written in kilograms. MuscovyGrain
    /// multiplies it by the same pud count as the value, so 4 pud gives 160 × 5e-7 = 8e-5 kg.
    /// </summary>
    private const double GrivenkaUncertainty = 5e-7;

    /// <summary>
    /// This text becomes the cubit's authority. Every Egyptian multiple that passes no authority of
    /// its own inherits it through Multiple.
    /// </summary>
    private const string Petrie = "Petrie, Pyramids and Temples of Gizeh (1883), ch. 20: 20.62 +/- 0.01 inch.";
    /// <summary>
    /// Both arshin constructions, in MuscovyLength and MuscovyLand, cite this same text, so the two
    /// copies carry identical sources.
    /// </summary>
    private const string ArshinCitation = "Kamentseva and Ustyugov: the printed arshin is stated as 72 cm. Uncertainty is half that centimetre.";
    /// <summary>
    /// This text is shared by all three body sazhens, which also share ArshinUncertainty as their
    /// half-centimetre bound.
    /// </summary>
    private const string BodyCitation = "Kamentseva and Ustyugov state this sazhen to the centimetre. Uncertainty is half that centimetre.";
    /// <summary>
    /// This text is the authority for the grivenka, and through Multiple for every Muscovite weight
    /// derived from it.
    /// </summary>
    private const string MassCitation = "Kamentseva and Ustyugov state the late-17th-century funt as 409.512 g. Uncertainty is half the last digit.";
    /// <summary>
    /// Because no volume is given, MuscovyGrain stores each chetvert as a mass with the commodity
    /// "rye" rather than as a cubic measure.
    /// </summary>
    private const string GrainCitation = "Kamentseva and Ustyugov: the official chetvert held this many pud of rye. The sources give no volume.";

    /// <summary>
    /// The three static fields must stay in this textual order. Initialisers run top to bottom, and
    /// Index reads Catalog while Flat reads Index.
    /// </summary>
    private static readonly Tradition[] Catalog = Build();
    /// <summary>
    /// This maps each id to its unit. TryGet and Get consult only this dictionary.
    /// </summary>
    private static readonly Dictionary<string, SourcedUnit> Index = BuildIndex(Catalog);
    /// <summary>
    /// This is sorted by ordinal id, so All is stable across runs and independent of tradition
    /// order. For example, "cl.1848.vara" precedes "de.baden.fuss".
    /// </summary>
    private static readonly SourcedUnit[] Flat = Index.Values.OrderBy(unit => unit.Id, StringComparer.Ordinal).ToArray();

    /// <summary>
    /// Traditions come back in the order Build lists them, not sorted. The same array instance is
    /// returned on every call.
    /// </summary>
    public static IReadOnlyList<Tradition> Traditions
    {
        get
        {
            return Catalog;
        }
    }

    /// <summary>
    /// Every unit of every tradition is returned here, flattened and sorted by ordinal id. The
    /// collection is fixed after type initialisation.
    /// </summary>
    public static IReadOnlyList<SourcedUnit> All
    {
        get
        {
            return Flat;
        }
    }

    /// <summary>
    /// This is the throwing form of TryGet. A null or blank id still raises ArgumentException from
    /// TryGet, and a well-formed but unknown id raises KeyNotFoundException.
    /// </summary>
    public static SourcedUnit Get(string id)
    {
        SourcedUnit unit;
        // TryGet supplies both the validation and the lookup, so the two methods cannot disagree
        // about which ids exist.
        if (!TryGet(id, out unit))
        {
            throw new KeyNotFoundException("The historical unit is not in the catalogue.");
        }

        return unit;
    }

    /// <summary>
    /// The lookup returns false for an id that is not catalogued. It throws before the lookup for a
    /// null, empty or whitespace-only id.
    /// </summary>
    public static bool TryGet(string id, out SourcedUnit unit)
    {
        // Blank ids are rejected outright rather than reported as not found. This lets callers
        // tell malformed input apart from a genuine miss.
        if (string.IsNullOrWhiteSpace(id))
        {
            throw new ArgumentException("The historical id does not fit.", nameof(id));
        }

        // The comparison is ordinal, so matching is exact and case-sensitive: "Rom.pes" does not
        // find "rom.pes".
        return Index.TryGetValue(id, out unit);
    }

    /// <summary>
    /// This assembles every tradition and then verifies that no unit id appears twice across the
    /// whole catalogue. Symbols are not checked, so many units share "vara" or "libra".
    /// </summary>
    private static Tradition[] Build()
    {
        // Array order is the order exposed by Traditions. The three MuscovyGrain calls differ only
        // in year range, pud count and id prefix. The distinct prefixes keep their ids apart:
        // ".chetvert" under each prefix gives three separate ids.
        Tradition[] traditions = new[] { Survey(), MetricNames(), TemperatureScales(), Egypt(), MuscovyLength(), 
                              MuscovyBody(), MuscovyLokot(), MuscovyMass(), MuscovyLand(), 
                              MuscovyGrain(1600, 1623, 4, "rus.muscovy.grain.1600"), 
                              MuscovyGrain(1624, 1678, 6, "rus.muscovy.grain.1624"), 
                              MuscovyGrain(1679, 1724, 8, "rus.muscovy.grain.1679"),
                              Roman(), FrenchRoyal(), JapanShakkanho(), ChinaMarket(), RussianEmpire(),
                              Attic(), Prussian(), Viennese(), Castilian(), Swiss(), Baden(), Danish(), Swedish(),
                              Chilean(), Wurttemberg(), Zollverein(), Saxon(), Hamburg(), Schwerin(), Strelitz(), Hesse(),
                              Braunschweig(), BuenosAires(), Rijnland(), Nassau(), Hanover(), Frankfurt(), Mexican(), Polish(), Neuchatel(), Kurhessen(), SchleswigHolstein(), Granadan(),
                              Nicaraguan(), Cuban(), CostaRican(), Ottoman(), Thai(), PortugueseLeague(), FrenchUsual(),
                              GreekRoyal(), SpanishProvinces() };
        // The default string comparer is ordinal equality, matching the index's comparer. An id
        // passing here therefore cannot collide in BuildIndex.
        HashSet<string> seen = new HashSet<string>();
        foreach (Tradition tradition in traditions)
        {
            foreach (SourcedUnit unit in tradition.Units)
            {
                // HashSet.Add returns false for an id already seen. The first repeat stops the
                // build, without reporting which id it was.
                if (!seen.Add(unit.Id))
                {
                    // This runs during static initialisation. Any new tradition that reuses an
                    // existing id makes the whole class unusable until that id changes.
                    throw new InvalidOperationException("A historical id is repeated.");
                }
            }
        }

        return traditions;
    }

    /// <summary>
    /// Every unit is copied into an ordinal-keyed dictionary. No duplicate handling is needed
    /// because Build has already proved uniqueness.
    /// </summary>
    private static Dictionary<string, SourcedUnit> BuildIndex(IEnumerable<Tradition> traditions)
    {
        Dictionary<string, SourcedUnit> index = new Dictionary<string, SourcedUnit>(StringComparer.Ordinal);
        foreach (Tradition tradition in traditions)
        {
            foreach (SourcedUnit unit in tradition.Units)
            {
                // Dictionary.Add would also throw on a repeated key. Build checks first, so that
                // failure gives the clearer message.
                index.Add(unit.Id, unit);
            }
        }

        return index;
    }

    // The foot is 1200/3937 m; the mile is 5280 feet and the acre 43560 square feet, so both follow as integral factors.
    private static Tradition Survey()
    {
        // A single period is shared by the foot and, through Multiple, by every derived survey
        // unit.
        HistoricalPeriod survey = new HistoricalPeriod("US survey foot", 1893, 2022);
        // The scale is the decimal form of 1200/3937. The unit is Exact, so its uncertainty is
        // null, and every Multiple built on it also carries null uncertainty and the Exact kind.
        SourcedUnit foot = Exact("us.survey.foot", "ft-us", NamedUnits.Metre.Dimension, 0.3048006096012192, 0d, "United States", survey, "Mendenhall Order of 1893: 1200/3937 m exactly. NIST retired it on 1 January 2023.");
        // The derived scales are the foot to the given power times the factor. The mile is 5280 ×
        // 0.3048006096… ≈ 1609.347 m, and the acre, at power 2, is 43560 × foot² ≈ 4046.87 m².
        return new Tradition("us.survey", [foot,
            Multiple(foot, "us.survey.link", "li-us", 0.66, 1), Multiple(foot, "us.survey.rod", "rd-us", 16.5, 1),
            Multiple(foot, "us.survey.chain", "ch-us", 66, 1), Multiple(foot, "us.survey.furlong", "fur-us", 660, 1),
            Multiple(foot, "us.survey.mile", "mi-us", 5280, 1), Multiple(foot, "us.survey.acre", "ac-us", 43560, 2)]);
    }

    private static Tradition MetricNames()
    {
        // The start and end years are inclusive bounds as passed. Both metric names sit outside
        // the survey and temperature traditions.
        HistoricalPeriod law1795 = new HistoricalPeriod("French metric myria", 1795, 1960);
        HistoricalPeriod litre1901 = new HistoricalPeriod("Litre of 1901", 1901, 1964);
        SourcedUnit myria = Exact("fr.metric.myriametre", "myriam", NamedUnits.Metre.Dimension, 10000, 0d, "France", law1795, "French metric law of 7 April 1795: 10^4 metres.");
        // Unlike the myriametre this is Reconstructed, with a 1e-9 m³ uncertainty. Commodity is
        // passed as null explicitly, because the uncertainty argument comes just before it.
        SourcedUnit litre = Reconstructed("fr.cgpm.litre-1901", "L1901", NamedUnits.CubicMetre.Dimension, 0.001000028, 0d, "France", litre1901, "3rd CGPM (1901). The 11th CGPM (1960) says about 28 parts in 10^6 above the cubic decimetre. Abrogated in 1964.", 1e-9, null);
        return new Tradition("fr.metric-historical", [myria, litre]);
    }

    // Reaumur, 1730, and Romer, 1701, used different fixed points from Delisle, but these scales map by exact kelvin rationals.
    private static Tradition TemperatureScales()
    {
        // Each scale gets a one-year period, start equal to end, marking its year of introduction.
        HistoricalPeriod re = new HistoricalPeriod("Reaumur scale", 1730, 1730), ro = new HistoricalPeriod("Romer scale", 1701, 1701), de = new HistoricalPeriod("Delisle scale", 1732, 1732);

        // The numbers fit kelvin = reading × scale + offset. Ice at 0 Re gives 273.15, and steam
        // at 80 Re gives 80 × 1.25 + 273.15 = 373.15.
        SourcedUnit reaumur = Exact("temp.reaumur", "Re", NamedUnits.Kelvin.Dimension, 1.25, 273.15, "Europe", re,
            "Reaumur, 1730: ice at 0 and steam at 80, on the modern kelvin fixed points.");
        // Steam and ice are 52.5 degrees apart, so the scale is 100/52.5 ≈ 1.9047619. The offset
        // is 273.15 − 7.5 × 1.9047619 ≈ 258.8643, which puts ice at 273.15.
        SourcedUnit romer = Exact("temp.romer", "Ro", NamedUnits.Kelvin.Dimension, 1.9047619047619047, 258.8642857142857, "Europe", ro,
            "Romer, 1701: brine at 0, ice at 7.5, steam at 60, on the modern kelvin fixed points.");
        // The scale is negative because Delisle readings rise as temperature falls. 150 De gives
        // 373.15 − 150 × 2/3 = 273.15.
        SourcedUnit delisle = Exact("temp.delisle", "De", NamedUnits.Kelvin.Dimension, -0.6666666666666666, 373.15, "Europe", de,
            "Delisle, 1732: steam at 0 and ice at 150, on the modern kelvin fixed points.");
        return new Tradition("temp.historical", [reaumur, romer, delisle]);
    }

    // Petrie 1883, 20.62 +/- 0.01 inch.
    private static Tradition Egypt()
    {
        // Negative years stand for years before the common era, so this range runs forward from
        // −2685 to −2180.
        HistoricalPeriod old = new HistoricalPeriod("Old Kingdom", -2685, -2180);
        // Both the cubit's value and its uncertainty are multiplied by this same inch scale, so
        // they stay in the same unit.
        double inch = NamedUnits.Inch.Scale;

        // The royal cubit: seven palms.
        SourcedUnit cubit = Reconstructed("egy.ok.royal-cubit", "rc", NamedUnits.Metre.Dimension, 20.62 * inch,
            0d, "Egypt", old, Petrie, 0.01 * inch, null);

        // Factors are fractions of the 28-digit cubit: the palm is 4/28 = 1/7 and the remen 20/28
        // = 5/7. A power-1 multiple's uncertainty is the factor times the cubit's, so the palm
        // carries 0.01 inch / 7. The setjat (power 2) and khar (power 3) use the derivative rule
        // in Multiple.
        return new Tradition("egy.ok", [cubit,
            Multiple(cubit, "egy.ok.digit", "digit", 1.0 / 28.0, 1), Multiple(cubit, "egy.ok.palm", "palm", 1.0 / 7.0, 1),
            Multiple(cubit, "egy.ok.hand", "hand", 5.0 / 28.0, 1), Multiple(cubit, "egy.ok.fist", "fist", 3.0 / 14.0, 1),
            Multiple(cubit, "egy.ok.double-palm", "dbl-palm", 1.0 / 3.5, 1), Multiple(cubit, "egy.ok.small-span", "span-s", 3.0 / 7.0, 1),
            Multiple(cubit, "egy.ok.great-span", "span", 1.0 / 2.0, 1), Multiple(cubit, "egy.ok.sacred-cubit", "cubit-s", 4.0 / 7.0, 1),
            Multiple(cubit, "egy.ok.remen", "remen", 5.0 / 7.0, 1), Multiple(cubit, "egy.ok.small-cubit", "cubit", 6.0 / 7.0, 1),
            Multiple(cubit, "egy.ok.khet", "khet", 100d, 1), Multiple(cubit, "egy.ok.iteru", "iteru", 20000d, 1),
            Multiple(cubit, "egy.ok.setjat", "setjat", 10000d, 2), Multiple(cubit, "egy.ok.khar", "khar", 2.0 / 3, 3, "Chace, Rhind Papyrus: the khar is 2/3 of a cubic royal cubit. The cubit is Petrie 1883, 20.62 +/- 0.01 inch.")]);
    }

    // The iugerum is two square actus, 28800 square pedes; from Hultsch, whose citation is the uncertainty basis.
    private static Tradition Roman()
    {
        // This period is shared by the pes and, through Multiple, by all Roman units derived from
        // it.
        HistoricalPeriod monetalis = new HistoricalPeriod("Pes monetalis", -299, 100);
        // The 0.0002 m uncertainty is half the band the citation gives. Every Roman multiple below
        // scales this figure.
        SourcedUnit pes = Reconstructed("rom.pes", "pes", NamedUnits.Metre.Dimension, 0.2957, 0d, "Rome", monetalis,
            "Hultsch, Metrologie (1882): pes monetalis 0.2957 m. Rods about 295.6 mm, at most 296 mm. Uncertainty is half that band.", 0.0002, null);

        // The mille is 5000 × 0.2957 = 1478.5 m, with 5000 × 0.0002 = 1.0 m uncertainty. The
        // actus-quadratus at power 2 is 14400 × 0.2957² ≈ 1259.11 m², with 14400 × 2 × 0.2957 ×
        // 0.0002 ≈ 1.70 m².
        return new Tradition("rom", [pes,
            Multiple(pes, "rom.digitus", "digitus", 0.0625, 1), Multiple(pes, "rom.uncia", "uncia", 1 / 12.0, 1),
            Multiple(pes, "rom.palmus", "palmus", 0.25, 1), Multiple(pes, "rom.cubitus", "cubitus", 1.5, 1),
            Multiple(pes, "rom.gradus", "gradus", 2.5, 1), Multiple(pes, "rom.passus", "passus", 5d, 1),
            Multiple(pes, "rom.pertica", "pertica", 10d, 1), Multiple(pes, "rom.actus", "actus", 120d, 1),
            Multiple(pes, "rom.stadium", "stadium", 625d, 1), Multiple(pes, "rom.mille", "mille", 5000d, 1),
            Multiple(pes, "rom.leuga", "leuga", 7500d, 1), Multiple(pes, "rom.actus-quadratus", "actus-q", 14400d, 2),
            Multiple(pes, "rom.iugerum", "iugerum", 28800d, 2)]);
    }

    // France, 19 Frimaire year VIII: one metre is 443.296 lignes of the Toise du Perou.
    // Perche 18 pieds, land perche 22 pieds, arpents of 100 square perches, pinte 1/36 and muid 8 cubic pieds.
    private static Tradition FrenchRoyal()
    {
        // This period is shared by all three Exact base entries and, through Multiple, by the
        // multiples.
        HistoricalPeriod toise = new HistoricalPeriod("Toise du Perou", 1668, 1799);
        // 144 lignes to the pied gives 144 / 443.296 ≈ 0.3248394 m. The ligne and pouce are stored
        // as separate Exact entries, not as multiples of this.
        SourcedUnit pied = Exact("fr.royal.pied", "pied", NamedUnits.Metre.Dimension, 0.3248393849707645, 0d, "France", toise, "Law of 19 Frimaire year VIII: one metre is 443.296 lignes of the Toise du Perou.");
        // The ligne is 1/443.296 m and the pouce 12/443.296 m. The arpent is 48400 = 100 × 22²
        // square pieds (≈ 5107 m²) and the arpent-roi 32400 = 100 × 18². The muid is 8 cubic pieds
        // (≈ 0.274 m³) and the pinte 1/36 of one.
        return new Tradition("fr.royal", [Exact("fr.royal.ligne", "ligne", NamedUnits.Metre.Dimension, 0.0022558290622969753, 0d, "France", toise, "Law of 19 Frimaire year VIII: one metre is 443.296 lignes of the Toise du Perou."),
            Exact("fr.royal.pouce", "pouce", NamedUnits.Metre.Dimension, 0.027069948747563705, 0d, "France", toise, "Law of 19 Frimaire year VIII: one metre is 443.296 lignes of the Toise du Perou."),
            pied, Multiple(pied, "fr.royal.toise", "toise", 6d, 1), Multiple(pied, "fr.royal.perche-roi", "perche", 18d, 1),
            Multiple(pied, "fr.royal.perche-arpent", "perche-a", 22d, 1), Multiple(pied, "fr.royal.lieue-ancienne", "lieue-a", 10000d, 1),
            Multiple(pied, "fr.royal.lieue-paris", "lieue", 12000d, 1), Multiple(pied, "fr.royal.lieue-postes", "lieue-p", 13200d, 1),
            Multiple(pied, "fr.royal.lieue-tarif", "lieue-t", 14400d, 1), Multiple(pied, "fr.royal.arpent-roi", "arpent-r", 32400d, 2),
            Multiple(pied, "fr.royal.arpent", "arpent", 48400d, 2), Multiple(pied, "fr.royal.pinte", "pinte", 1.0 / 36, 3),
            Multiple(pied, "fr.royal.muid", "muid", 8d, 3)]);
    }

    // Japan, Weights and Measures Act of 1891: the shaku 10/33 m, the kujira-jaku 25/66 m and the kan 15/4 kg.
    // The tsubo is the square of a 6 shaku ken.
    private static Tradition JapanShakkanho()
    {
        // This period is shared by the shaku, kan and sho, and by every unit derived from them.
        HistoricalPeriod act = new HistoricalPeriod("Shaku-kan", 1891, 1958);
        // 10/33 m is computed in double arithmetic here, ≈ 0.303030 m. It is the basis of the sun,
        // bu, jo, ken, cho and ri.
        SourcedUnit shaku = Exact("jp.1891.shaku", "shaku", NamedUnits.Metre.Dimension, 10.0 / 33, 0d, "Japan", act,
            "Weights and Measures Act of 1891: the shaku is 10/33 m, the kujira-jaku is 25/66 m, and the kan is 15/4 kg.");
        // The ken is kept in a variable because the tsubo is derived from it, not from the shaku.
        // 6 × 10/33 gives ≈ 1.81818 m.
        SourcedUnit ken = Multiple(shaku, "jp.1891.ken", "ken", 6d, 1);
        // The kan is the mass basis. The momme is 1/1000 of it (3.75 g) and the kin 0.16 of it
        // (0.6 kg).
        SourcedUnit kan = Exact("jp.1891.kan", "kan", NamedUnits.Kilogram.Dimension, 3.75, 0d, "Japan", act, "Weights and Measures Act of 1891: the shaku is 10/33 m, the kujira-jaku is 25/66 m, and the kan is 15/4 kg.");
        // The sho is the volume basis. The go is a tenth of it and the to and koku are 10 and 100
        // times it.
        SourcedUnit sho = Exact("jp.1891.sho", "sho", NamedUnits.CubicMetre.Dimension, 1.8039068369646882E-3, 0d, "Japan", act,
            "Weights and Measures Act of 1891: the shaku is 10/33 m, the kujira-jaku is 25/66 m, and the kan is 15/4 kg.");
        // The tsubo is the ken squared with factor 1, ≈ 3.30579 m². The ri is 12960 × 10/33 ≈
        // 3927.27 m. The kujira is a separate Exact entry, not a multiple of the shaku.
        return new Tradition("jp.1891", [shaku, Multiple(shaku, "jp.1891.sun", "sun", 0.1, 1), Multiple(shaku, "jp.1891.bu", "bu", 0.01, 1),
            Multiple(shaku, "jp.1891.jo", "jo", 10d, 1), ken, Multiple(shaku, "jp.1891.cho", "cho", 360d, 1), Multiple(shaku, "jp.1891.ri", "ri", 12960d, 1),
            Exact("jp.1891.kujira", "kujira", NamedUnits.Metre.Dimension, 25.0 / 66, 0d, "Japan", act, "Weights and Measures Act of 1891: the shaku is 10/33 m, the kujira-jaku is 25/66 m, and the kan is 15/4 kg."),
            Multiple(ken, "jp.1891.tsubo", "tsubo", 1d, 2), kan, Multiple(kan, "jp.1891.momme", "momme", 1.0 / 1000, 1),
            Multiple(kan, "jp.1891.kin", "kin", 0.16, 1), sho, Multiple(sho, "jp.1891.go", "go", 0.1, 1),
            Multiple(sho, "jp.1891.to", "to", 10d, 1), Multiple(sho, "jp.1891.koku", "koku", 100d, 1)]);
    }

    // China, law of 16 February 1929: the chi a third of a metre, the jin half a kilogram, the sheng a litre.
    // The factors reduce to kg and cubic metre exactly.
    private static Tradition ChinaMarket()
    {
        // This period applies to all three bases and their multiples.
        HistoricalPeriod act = new HistoricalPeriod("Chinese market measures", 1930, 1959);
        // 1/3 m in double arithmetic. The cun, zhang, li and mu derive from it.
        SourcedUnit chi = Exact("cn.1929.chi", "chi", NamedUnits.Metre.Dimension, 1.0 / 3, 0d, "China", act,
            "Weights and Measures Law of 16 February 1929: the chi is 1/3 m, the jin is 1/2 kg, and the sheng is 1 L.");
        // The liang is 1/16 of this jin, 31.25 g, and the dan is 100 jin, 50 kg.
        SourcedUnit jin = Exact("cn.1929.jin", "jin", NamedUnits.Kilogram.Dimension, 0.5, 0d, "China", act,
            "Weights and Measures Law of 16 February 1929: the chi is 1/3 m, the jin is 1/2 kg, and the sheng is 1 L.");
        // The sheng is 0.001 m³. The dou and shi are 10 and 100 of it, so the shi is 0.1 m³.
        SourcedUnit sheng = Exact("cn.1929.sheng", "sheng", NamedUnits.CubicMetre.Dimension, 0.001, 0d, "China", act,
            "Weights and Measures Law of 16 February 1929: the chi is 1/3 m, the jin is 1/2 kg, and the sheng is 1 L.");
        // The mu is at power 2: 6000 × (1/3)² ≈ 666.67 m². The li is 1500 × 1/3 = 500 m.
        return new Tradition("cn.1929", [chi, Multiple(chi, "cn.1929.cun", "cun", 0.1, 1), Multiple(chi, "cn.1929.zhang", "zhang", 10d, 1),
            Multiple(chi, "cn.1929.li", "li", 1500d, 1), Multiple(chi, "cn.1929.mu", "mu", 6000d, 2), jin,
            Multiple(jin, "cn.1929.liang", "liang", 0.0625, 1), Multiple(jin, "cn.1929.dan", "dan", 100d, 1),
            sheng, Multiple(sheng, "cn.1929.dou", "dou", 10d, 1), Multiple(sheng, "cn.1929.shi", "shi", 100d, 1)]);
    }

    // Russian Empire, statute of 4 June 1899: the arshin 0.7112 m and the funt 0.40951241 kg.
    private static Tradition RussianEmpire()
    {
        // This period is shared by the arshin, the funt and every measure derived from them.
        HistoricalPeriod statute = new HistoricalPeriod("Russian imperial measures", 1899, 1918);
        // The sazhen is 3 arshin = 2.1336 m and the verst 1500 arshin = 1066.8 m. Exact kind gives
        // every multiple a null uncertainty.
        SourcedUnit arshin = Exact("rus.empire.1899.arshin", "arshin", NamedUnits.Metre.Dimension, 0.7112, 0d, "Russia", statute,
            "Statute of 4 June 1899: the arshin is 0.7112 m and the funt is 0.40951241 kg.");
        // This is the mass basis for the weights and for the dry and liquid measures, which are
        // all stored as funt of water.
        SourcedUnit funt = Exact("rus.empire.1899.funt", "funt", NamedUnits.Kilogram.Dimension, 0.40951241, 0d, "Russia", statute,
            "Statute of 4 June 1899: the arshin is 0.7112 m and the funt is 0.40951241 kg.");
        // Passing both authority and commodity overrides what Multiple would inherit from the
        // funt. The vedro is 30 × 0.40951241 ≈ 12.2854 kg with commodity "water", and it keeps a
        // mass dimension.
        SourcedUnit vedro = Multiple(funt, "rus.empire.1899.vedro", "vedro", 30d, 1, "The 1899 statute defines this measure as that many funt of water at 16 2/3 C. It is stored as that mass.", "water");
        // The foot is 3/7 of 0.7112 m = 0.3048 m, and the inch 1/28 = 0.0254 m. The chetvert is
        // 512 funt ≈ 209.67 kg of water. Each water measure repeats the same authority and
        // commodity arguments.
        return new Tradition("rus.empire.1899", [arshin, Multiple(arshin, "rus.empire.1899.vershok", "vershok", 0.0625, 1),
            Multiple(arshin, "rus.empire.1899.sazhen", "sazhen", 3d, 1), Multiple(arshin, "rus.empire.1899.verst", "verst", 1500d, 1),
            Multiple(arshin, "rus.empire.1899.foot", "ft", 3.0 / 7, 1), Multiple(arshin, "rus.empire.1899.inch", "in", 1.0 / 28, 1),
            funt, Multiple(funt, "rus.empire.1899.zolotnik", "zolotnik", 1.0 / 96, 1), Multiple(funt, "rus.empire.1899.lot", "lot", 1.0 / 32, 1),
            Multiple(funt, "rus.empire.1899.pud", "pud", 40d, 1), Multiple(funt, "rus.empire.1899.berkovets", "berkovets", 400d, 1),
            vedro, Multiple(funt, "rus.empire.1899.garnets", "garnets", 8d, 1, "The 1899 statute defines this measure as that many funt of water at 16 2/3 C. It is stored as that mass.", "water"),
            Multiple(funt, "rus.empire.1899.chetverik", "chetverik", 64d, 1, "The 1899 statute defines this measure as that many funt of water at 16 2/3 C. It is stored as that mass.", "water"),
            Multiple(funt, "rus.empire.1899.osmina", "osmina", 256d, 1, "The 1899 statute defines this measure as that many funt of water at 16 2/3 C. It is stored as that mass.", "water"),
            Multiple(funt, "rus.empire.1899.chetvert", "chetvert", 512d, 1, "The 1899 statute defines this measure as that many funt of water at 16 2/3 C. It is stored as that mass.", "water")]);
    }

    // The printed arshin is 72 cm. Its uncertainty is half that centimetre.
    private static Tradition MuscovyLength()
    {
        // The same name and years are rebuilt inside MuscovyLand, so the two arshin copies share a
        // period.
        HistoricalPeriod measures = new HistoricalPeriod("Muscovy printed measures", 1550, 1724);
        // The arshin is Reconstructed, so its uncertainty propagates. The sazhen gets 3 × 0.005 =
        // 0.015 m and the boundary verst 3000 × 0.005 = 15 m.
        SourcedUnit arshin = Reconstructed("rus.muscovy.length.arshin", "arshin", NamedUnits.Metre.Dimension, ArshinMetres, 0d, "Muscovy", measures, ArshinCitation, ArshinUncertainty);
        // The chetvert here has symbol "chet-l", which sets it apart from the grain chetvert. Ids
        // already differ through the "length" segment.
        return new Tradition("rus.muscovy.length", [arshin, Multiple(arshin, "rus.muscovy.length.vershok", "vershok", 0.0625, 1),
            Multiple(arshin, "rus.muscovy.length.chetvert", "chet-l", 0.25, 1), Multiple(arshin, "rus.muscovy.length.sazhen", "sazhen", 3d, 1),
            Multiple(arshin, "rus.muscovy.length.verst", "verst", 1500d, 1), Multiple(arshin, "rus.muscovy.length.verst-boundary", "verst-m", 3000d, 1)]);
    }

    // Kamentseva and Ustyugov state the same three Muscovite sazhen study lengths to the centimetre.
    // Uncertainty is half that centimetre.
    private static Tradition MuscovyBody()
    {
        // All three body sazhens share this period and the half-centimetre uncertainty.
        HistoricalPeriod measures = new HistoricalPeriod("Muscovy body measures", 1550, 1724);
        // Each sazhen is stated directly as its own Reconstructed entry, not derived from the
        // arshin, so none of them changes when ArshinMetres changes.
        return new Tradition("rus.muscovy.body", [
            Reconstructed("rus.muscovy.body.sazhen-simple", "sazhen-s", NamedUnits.Metre.Dimension, 1.52, 0d, "Muscovy", measures, BodyCitation, ArshinUncertainty),
            Reconstructed("rus.muscovy.body.sazhen-makhovaya", "sazhen-m", NamedUnits.Metre.Dimension, 1.76, 0d, "Muscovy", measures, BodyCitation, ArshinUncertainty),
            Reconstructed("rus.muscovy.body.sazhen-kosaya", "sazhen-k", NamedUnits.Metre.Dimension, 2.48, 0d, "Muscovy", measures, BodyCitation, ArshinUncertainty)]);
    }

    // E. B. Ginak, VNIIM: the lokot before the printed arshin is stated as 51 cm.
    private static Tradition MuscovyLokot()
    {
        // This period ends in the year the printed-measures period begins.
        HistoricalPeriod period = new HistoricalPeriod("Before the printed arshin", 1500, 1550);
        // The id sits under "rus.muscovy.length" while the tradition id is "rus.muscovy.lokot".
        // Unit ids need not share their tradition's prefix; only global uniqueness is checked.
        return new Tradition("rus.muscovy.lokot", [Reconstructed("rus.muscovy.length.lokot", "lokot", NamedUnits.Metre.Dimension, 0.51, 0d, "Muscovy", period, "E. B. Ginak, VNIIM: the pre-arshin lokot is stated as 51 cm. Uncertainty is half that centimetre.", ArshinUncertainty)]);
    }

    // Kamentseva and Ustyugov state the later statutory Muscovite funt as 409.512 g.
    // Uncertainty is half the last digit.
    private static Tradition MuscovyMass()
    {
        // This period applies to the grivenka and every weight derived from it.
        HistoricalPeriod measures = new HistoricalPeriod("Late 17th century weights", 1670, 1724);
        // The uncertainty is 5e-7 kg, so the pud (40×) carries 2e-5 kg and the last (2880×)
        // 1.44e-3 kg.
        SourcedUnit grivenka = Reconstructed("rus.muscovy.mass.grivenka", "grivenka", NamedUnits.Kilogram.Dimension, GrivenkaKilograms, 0d, "Muscovy", measures, MassCitation, GrivenkaUncertainty);
        // The last is 2880 × 0.409512 ≈ 1179.39 kg. The pochka, 1/2400, is ≈ 0.1706 g with ≈
        // 2.1e-10 kg uncertainty.
        return new Tradition("rus.muscovy.mass", [grivenka, Multiple(grivenka, "rus.muscovy.mass.grivenka-small", "grivenka-s", 1.0 / 2, 1),
            Multiple(grivenka, "rus.muscovy.mass.zolotnik", "zolotnik", 1.0 / 96, 1), Multiple(grivenka, "rus.muscovy.mass.pochka", "pochka", 1.0 / 2400, 1),
            Multiple(grivenka, "rus.muscovy.mass.bezmen", "bezmen", 2.5, 1), Multiple(grivenka, "rus.muscovy.mass.pud", "pud", 40d, 1),
            Multiple(grivenka, "rus.muscovy.mass.kontar", "kontar", 100d, 1), Multiple(grivenka, "rus.muscovy.mass.berkovets", "berkovets", 400d, 1),
            Multiple(grivenka, "rus.muscovy.mass.last", "last", 2880d, 1)]);
    }

    // Land rectangles of the official sazhen, as fixed by the 1629 book and the Ulozhenie.
    private static Tradition MuscovyLand()
    {
        // The arshin and sazhen are rebuilt here only as a basis, with the same ids as in
        // MuscovyLength. Neither enters this tradition's list, so Build's duplicate check stays
        // satisfied; adding this sazhen to the list would trip it.
        SourcedUnit sazhen = Multiple(Reconstructed("rus.muscovy.length.arshin", "arshin", NamedUnits.Metre.Dimension, ArshinMetres, 0d, "Muscovy", new HistoricalPeriod("Muscovy printed measures", 1550, 1724), ArshinCitation, ArshinUncertainty), "rus.muscovy.length.sazhen", "sazhen", 3d, 1);
        // One citation string overrides the inherited arshin authority for all four rectangles.
        string record = "The 1629 Book of Sokha Notation and the 1649 Ulozhenie fix these rectangles of the official sazhen.";
        // The desyatina is 2400 × 2.16² = 2400 × 4.6656 ≈ 11197.44 m². Its uncertainty is 2400 × 2
        // × 2.16 × 0.015 ≈ 155.52 m², from the sazhen's 0.015 m.
        return new Tradition("rus.muscovy.land", [Multiple(sazhen, "rus.muscovy.land.desyatina", "desyatina", 2400d, 2, record), Multiple(sazhen, "rus.muscovy.land.desyatina-estate", "desyatina-e", 3200d, 2, record), Multiple(sazhen, "rus.muscovy.land.desyatina-round", "desyatina-r", 3025d, 2, record), Multiple(sazhen, "rus.muscovy.land.chet", "chet", 1200d, 2, record)]);
    }

    // Muscovite chetvert of rye: the given number of puds of 40 funt at 409.512 g each, as stated by Kamentseva and Ustyugov.
    private static Tradition MuscovyGrain(int yearStart, int yearEnd, double puds, string idPrefix)
    {
        // Each call makes its own period from the years given. The three calls in Build therefore
        // produce three independent traditions.
        HistoricalPeriod issued = new HistoricalPeriod("Muscovite rye chetvert", yearStart, yearEnd);
        // The mass is puds × 40 × 0.409512 kg, so 4 pud gives 65.52192 kg and 8 pud 131.04384 kg.
        // The uncertainty scales the same way, and commodity "rye" is set on the basis.
        SourcedUnit chetvert = Reconstructed(idPrefix + ".chetvert", "chetvert", NamedUnits.Kilogram.Dimension, puds * 40.0 * GrivenkaKilograms, 0d, "Muscovy", issued, GrainCitation, puds * 40.0 * GrivenkaUncertainty, "rye");
        // The osmina, chetverik and tretnik inherit "rye" and the basis's authority from Multiple.
        // The 6-pud osmina is 49.14144 kg.
        return new Tradition(idPrefix, [chetvert, Multiple(chetvert, idPrefix + ".osmina", "osmina", 0.5, 1), Multiple(chetvert, idPrefix + ".chetverik", "chetverik", 0.125, 1), Multiple(chetvert, idPrefix + ".tretnik", "tretnik", 1.0 / 3, 1)]);
    }

    // Hultsch, Metrologie (1882): Attic foot 0.3083 m; dactylos 1/16, palaiste 1/4, pechys 3/2, orgyia 6, plethron 100, stadion 600 feet.
    private static Tradition Attic()
    {
        // Negative years mark dates before the common era.
        HistoricalPeriod classical = new HistoricalPeriod("Attic foot", -499, -299);
        // The 0.00005 m uncertainty is half of 0.1 mm. The stadion, 600 feet, carries 0.03 m.
        SourcedUnit pous = Reconstructed("grc.attic.pous", "pous", NamedUnits.Metre.Dimension, 0.3083, 0d, "Attica", classical, "Hultsch, Metrologie (1882): the Attic foot is stated as 308.3 mm. Uncertainty is half that tenth of a millimetre.", 0.00005);
        // The stadion is 600 × 0.3083 = 184.98 m and the plethron 30.83 m.
        return new Tradition("grc.attic", [pous, Multiple(pous, "grc.attic.daktylos", "daktylos", 0.0625, 1), Multiple(pous, "grc.attic.palaiste", "palaiste", 0.25, 1),
            Multiple(pous, "grc.attic.pechus", "pechus", 1.5, 1), Multiple(pous, "grc.attic.orgyia", "orgyia", 6d, 1),
            Multiple(pous, "grc.attic.plethron", "plethron", 100d, 1), Multiple(pous, "grc.attic.stadion", "stadion", 600d, 1)]);
    }

    // Prussia, order of 16 May 1816: fuss 139.13 Paris lines.
    // Zoll a twelfth, linie a 144th, elle 25.5 zoll, lachter 80 zoll, rute 12 feet, meile 2000 ruthen.
    private static Tradition Prussian()
    {
        // This period covers the fuss and, through Multiple, every derived Prussian unit.
        HistoricalPeriod law = new HistoricalPeriod("Prussian foot", 1816, 1871);
        // 139.13 Paris lines at 443.296 lines per metre gives 139.13 / 443.296 ≈ 0.3138535 m.
        SourcedUnit fuss = Exact("de.prussia.foot", "fuss", NamedUnits.Metre.Dimension, 0.31385349743737817, 0d, "Prussia", law, "Prussian weights and measures order of 16 May 1816: the foot is 139.13 Paris lines.");
        // The elle factor 2.125 is 25.5 zoll / 12 and the lachter 6.667 is 80 / 12. The meile is
        // 2000 ruthen × 12 = 24000 feet ≈ 7532.48 m.
        return new Tradition("de.prussia", [fuss, Multiple(fuss, "de.prussia.zoll", "zoll", 0.08333333333333333, 1), Multiple(fuss, "de.prussia.linie", "linie", 1.0 / 144, 1),
            Multiple(fuss, "de.prussia.elle", "elle", 2.125, 1), Multiple(fuss, "de.prussia.lachter", "lachter", 6.666666666666667, 1),
            Multiple(fuss, "de.prussia.ruthe", "ruthe", 12d, 1), Multiple(fuss, "de.prussia.meile", "meile", 24000d, 1)]);
    }

    /// <summary>
    /// The klafter is the base here; smaller units are fractions of it rather than multiples of the
    /// foot.
    /// </summary>
    private static Tradition Viennese()
    {
        HistoricalPeriod law = new HistoricalPeriod("Viennese klafter", 1871, 1875);
        // The meile is 4000 × 1.896484 = 7585.936 m. The fuss is a sixth, ≈ 0.316081 m.
        SourcedUnit klafter = Exact("at.vienna.klafter", "klafter", NamedUnits.Metre.Dimension, 1.896484, 0d, "Austria", law, "Austrian law of 23 July 1871: the Viennese klafter is 1.896484 m.");
        // The rute factor 1.6667 is 10 fuss expressed in klafter (10/6). The zoll is 1/72 klafter,
        // a twelfth of the fuss.
        return new Tradition("at.vienna", [klafter, Multiple(klafter, "at.vienna.fuss", "fuss", 1.0 / 6, 1), Multiple(klafter, "at.vienna.zoll", "zoll", 1.0 / 72, 1),
            Multiple(klafter, "at.vienna.elle", "elle", 0.41, 1), Multiple(klafter, "at.vienna.rute", "rute", 1.6666666666666667, 1), Multiple(klafter, "at.vienna.meile", "meile", 4000d, 1)]);
    }

    // Royal order of 9 December 1852: the Burgos vara is 0.835905 m.
    // The pie is a third of the vara, the pulgada a 36th, and the fanega 9216 square varas.
    private static Tradition Castilian()
    {
        // This period applies to the vara and its three derived units.
        HistoricalPeriod castilian = new HistoricalPeriod("Castilian vara", 1568, 1880);
        // The pie is a third, ≈ 0.278635 m, and the pulgada a 36th.
        SourcedUnit vara = Exact("es.castile.vara", "vara", NamedUnits.Metre.Dimension, 0.835905, 0d, "Castile", castilian, "Royal order of 9 December 1852: the Burgos vara is 0.835905 m.");
        // The fanega is at power 2: 9216 × 0.835905² ≈ 6439.6 m².
        return new Tradition("es.castile", [vara, Multiple(vara, "es.castile.pie", "pie", 1.0 / 3, 1), Multiple(vara, "es.castile.pulgada", "pulgada", 1.0 / 36, 1),
            Multiple(vara, "es.castile.fanega", "fanega", 9216d, 2)]);
    }

    // Switzerland, concordat of 17 August 1835: the fuss 0.3 m, the pound 0.5 kg.
    // The zoll a tenth, the linie a hundredth of the fuss, the strich a thousandth, elle 2, stab 4, klafter 6, ruthe 10, pfund 32 lot.
    private static Tradition Swiss()
    {
        // The fuss and pfund share this period and authority text.
        HistoricalPeriod law = new HistoricalPeriod("Swiss foot", 1838, 1876);
        // Decimal subdivisions follow from factors of powers of ten: the zoll is 0.03 m and the
        // strich 0.3 mm. The klafter is 1.8 m.
        SourcedUnit fuss = Exact("ch.1835.fuss", "fuss", NamedUnits.Metre.Dimension, 0.3, 0d, "Switzerland", law, "Swiss concordat of 17 August 1835: the foot is 3/10 m and the pound is 1/2 kg.");
        SourcedUnit pfund = Exact("ch.1835.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Switzerland", law, "Swiss concordat of 17 August 1835: the foot is 3/10 m and the pound is 1/2 kg.");
        // The lot is 1/32 of 0.5 kg = 15.625 g.
        return new Tradition("ch.1835", [fuss, Multiple(fuss, "ch.1835.zoll", "zoll", 1.0 / 10, 1), Multiple(fuss, "ch.1835.linie", "linie", 1.0 / 100, 1),
            Multiple(fuss, "ch.1835.strich", "strich", 1.0 / 1000, 1), Multiple(fuss, "ch.1835.elle", "elle", 2d, 1), Multiple(fuss, "ch.1835.stab", "stab", 4d, 1),
            Multiple(fuss, "ch.1835.klafter", "klafter", 6d, 1), Multiple(fuss, "ch.1835.ruthe", "ruthe", 10d, 1), pfund,
            Multiple(pfund, "ch.1835.lot", "lot", 1.0 / 32, 1)]);
    }

    // Baden, edict of 1810: the fuss 3/10 m. The ruthe, klafter, elle, morgen, pfund, sester and mass follow the
    // comparison of 25 January 1870: the morgen is 400 square ruthen.
    private static Tradition Baden()
    {
        // This period is shared by every Baden entry, including those citing the later comparison.
        HistoricalPeriod law = new HistoricalPeriod("Baden foot", 1810, 1871);
        // The zoll and linie inherit this edict's authority, while the elle, klafter, ruthe and
        // morgen override it with the comparison text.
        SourcedUnit fuss = Exact("de.baden.fuss", "fuss", NamedUnits.Metre.Dimension, 0.3, 0d, "Baden", law, "Baden measure order of 1810: the foot is 3/10 m.");
        // The ruthe is kept so the morgen can derive from it. 10 × 0.3 = 3 m.
        SourcedUnit ruthe = Multiple(fuss, "de.baden.ruthe", "rute", 10d, 1, "Baden comparison of 25 January 1870: the printed metric value of the old measure.");
        // The morgen is 400 × 3² = 3600 m². The pfund, sester and mass are Exact entries, not
        // multiples.
        return new Tradition("de.baden", [fuss, Multiple(fuss, "de.baden.zoll", "zoll", 1.0 / 10, 1), Multiple(fuss, "de.baden.linie", "linie", 1.0 / 100, 1),
            Multiple(fuss, "de.baden.elle", "elle", 2d, 1, "Baden comparison of 25 January 1870: the printed metric value of the old measure."),
            Multiple(fuss, "de.baden.klafter", "klafter", 6d, 1, "Baden comparison of 25 January 1870: the printed metric value of the old measure."),
            ruthe, Multiple(ruthe, "de.baden.morgen", "morgen", 400d, 2, "Baden comparison of 25 January 1870: the printed metric value of the old measure."),
            Exact("de.baden.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Baden", law, "Baden comparison of 25 January 1870: the printed metric value of the old measure."),
            Exact("de.baden.sester", "sester", NamedUnits.CubicMetre.Dimension, 0.015, 0d, "Baden", law, "Baden comparison of 25 January 1870: the printed metric value of the old measure."),
            Exact("de.baden.mass", "mass", NamedUnits.CubicMetre.Dimension, 0.0015, 0d, "Baden", law, "Baden comparison of 25 January 1870: the printed metric value of the old measure.")]);
    }

    // Denmark, law of 1875: the fod 0.3138535 m.
    // Tomme 1/12 fod, alen 2 fod, favn 3 alen, mil 4000 favne.
    private static Tradition Danish()
    {
        // This period covers the fod and its multiples.
        HistoricalPeriod law = new HistoricalPeriod("Danish foot", 1875, 1907);
        // The other Danish units derive from this scale by factor alone.
        SourcedUnit fod = Exact("dk.fod", "fod", NamedUnits.Metre.Dimension, 0.3138535, 0d, "Denmark", law, "Danish law of 1875: the foot is 0.3138535 m.");
        // The favn is 3 alen × 2 = 6 fod, and the mil 4000 favne × 6 = 24000 fod ≈ 7532.48 m.
        return new Tradition("dk", [fod, Multiple(fod, "dk.tomme", "tomme", 1.0 / 12, 1), Multiple(fod, "dk.alen", "alen", 2d, 1),
            Multiple(fod, "dk.favn", "favn", 6d, 1), Multiple(fod, "dk.mil", "mil", 24000d, 1)]);
    }

    // Sweden, ordinance of 1855: the fot 0.29690 m.
    // Tum 1/10 fot, linje 1/100 fot, aln 2 fot, famn 3 aln, stang 5 aln, rev 50 aln, mil 6000 famnar.
    private static Tradition Swedish()
    {
        // This period covers the fot and its multiples.
        HistoricalPeriod ordinance = new HistoricalPeriod("Swedish foot", 1855, 1888);
        // 0.2969 m is the basis of every Swedish length below.
        SourcedUnit fot = Exact("se.fot", "fot", NamedUnits.Metre.Dimension, 0.2969, 0d, "Sweden", ordinance, "Swedish ordinance of 1855: the foot is 0.29690 m.");
        // The famn is 3 aln × 2 = 6 fot, the stang 5 aln = 10, the rev 50 aln = 100, and the mil
        // 6000 × 6 = 36000 fot ≈ 10688.4 m.
        return new Tradition("se", [fot, Multiple(fot, "se.tum", "tum", 1.0 / 10, 1), Multiple(fot, "se.linje", "linje", 1.0 / 100, 1),
            Multiple(fot, "se.aln", "aln", 2d, 1), Multiple(fot, "se.famn", "famn", 6d, 1), Multiple(fot, "se.stang", "stang", 10d, 1),
            Multiple(fot, "se.rev", "rev", 100d, 1), Multiple(fot, "se.mil", "mil", 36000d, 1)]);
    }

    // Chile, law of 29 January 1848: the printed metric value of each old measure, art. 14.
    private static Tradition Chilean()
    {
        // This period is shared by all nine Chilean entries.
        HistoricalPeriod law = new HistoricalPeriod("Chilean customary measures", 1848, 1858);
        // Every entry is an independent Exact value, with no Multiple. The printed values need not
        // agree with each other as fractions.
        return new Tradition("cl.1848", [Exact("cl.1848.vara", "vara", NamedUnits.Metre.Dimension, 0.836, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.pie", "pie", NamedUnits.Metre.Dimension, 0.279, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.cuadra", "cuadra", NamedUnits.Metre.Dimension, 125.39, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.libra", "libra", NamedUnits.Kilogram.Dimension, 0.46, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.onza", "onza", NamedUnits.Kilogram.Dimension, 0.0287, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.arroba", "arroba", NamedUnits.Kilogram.Dimension, 11.5, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.grano", "grano", NamedUnits.Kilogram.Dimension, 0.00004990, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.cuartillo", "cuartillo", NamedUnits.CubicMetre.Dimension, 0.0011, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value."),
            Exact("cl.1848.fanega", "fanega", NamedUnits.CubicMetre.Dimension, 0.097, 0d, "Chile", law, "Chilean law of 29 January 1848, article 14: each old measure has this printed metric value.")]);
    }

    // Wurttemberg, measure order of 1806: the fuss 127 Paris lines; zoll a tenth, linie a hundredth of it,
    // lachter 7, rute 10, meile 26000 feet and the morgen 384 square rods.
    private static Tradition Wurttemberg()
    {
        // This period covers the fuss and every derived Wurttemberg unit.
        HistoricalPeriod law = new HistoricalPeriod("Wurttemberg foot", 1806, 1871);
        // 127 Paris lines gives 127 / 443.296 ≈ 0.2864903 m.
        SourcedUnit fuss = Exact("de.wurttemberg.fuss", "fuss", NamedUnits.Metre.Dimension, 0.2864902909117159, 0d, "Wurttemberg", law, "Wurttemberg measure order of 1806: the foot is 127 Paris lines.");
        // The rute is kept in a variable as the morgen's basis, ≈ 2.864903 m.
        SourcedUnit ruthe = Multiple(fuss, "de.wurttemberg.rute", "rute", 10d, 1);
        // The morgen is 384 × 2.864903² ≈ 3151.7 m², with its own authority text overriding the
        // inherited one.
        return new Tradition("de.wurttemberg", [fuss, Multiple(fuss, "de.wurttemberg.zoll", "zoll", 1.0 / 10, 1), Multiple(fuss, "de.wurttemberg.linie", "linie", 1.0 / 100, 1),
            Multiple(fuss, "de.wurttemberg.lachter", "lachter", 7d, 1), ruthe, Multiple(fuss, "de.wurttemberg.meile", "meile", 26000d, 1),
            Multiple(ruthe, "de.wurttemberg.morgen", "morgen", 384d, 2, "Wurttemberg measure order of 1806: the morgen is 384 square rods.")]);
    }

    // Zollverein, decision of 1854: the pound 500 g, with 32 lot; the zentner 100 pounds.
    private static Tradition Zollverein()
    {
        // This period covers the pfund and its two multiples.
        HistoricalPeriod law = new HistoricalPeriod("Zollverein pound", 1858, 1871);
        SourcedUnit pfund = Exact("de.zollverein.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Zollverein", law, "Zollverein decision of 1854: the pound is 500 g.");
        // The lot is 1/32 of 0.5 kg = 15.625 g, and the zentner 100 × 0.5 = 50 kg.
        return new Tradition("de.zollverein", [pfund, Multiple(pfund, "de.zollverein.lot", "lot", 1.0 / 32, 1), Multiple(pfund, "de.zollverein.zentner", "zentner", 100d, 1)]);
    }

    // Saxony, standard of 1858: the Leipzig foot 125.537 Paris lines.
    // Zoll a twelfth, elle 2, klafter 6, field rute 12, street rute 16 of the foot.
    private static Tradition Saxon()
    {
        // This period covers the fuss and every derived Saxon unit.
        HistoricalPeriod standard = new HistoricalPeriod("Leipzig foot", 1858, 1871);
        // 125.537 / 443.296 ≈ 0.2831900 m.
        SourcedUnit fuss = Exact("de.saxony.fuss", "fuss", NamedUnits.Metre.Dimension, 0.28319001299357544, 0d, "Saxony", standard, "Saxon standard of 1858: the Leipzig foot is 125.537 Paris lines.");
        // The two rute lengths come from factors 12 and 16 of the same foot, ≈ 3.39828 m and
        // 4.53104 m.
        return new Tradition("de.saxony", [fuss, Multiple(fuss, "de.saxony.zoll", "zoll", 1.0 / 12, 1), Multiple(fuss, "de.saxony.elle", "elle", 2d, 1),
            Multiple(fuss, "de.saxony.klafter", "klafter", 6d, 1), Multiple(fuss, "de.saxony.acker-rute", "rute-a", 12d, 1),
            Multiple(fuss, "de.saxony.strassenrute", "rute-s", 16d, 1)]);
    }

    // Hamburg, notice of 2 April 1869: the printed value of each old measure.
    private static Tradition Hamburg()
    {
        // This period is shared by all four Hamburg entries.
        HistoricalPeriod law = new HistoricalPeriod("Hamburg measures", 1869, 1871);
        // These are four independent Exact values. The elle is stored as its own figure, not as a
        // multiple of the fuss.
        return new Tradition("de.hamburg", [Exact("de.hamburg.fuss", "fuss", NamedUnits.Metre.Dimension, 0.28657, 0d, "Hamburg", law, "Hamburg notice of 2 April 1869: the printed metric value of the old measure."),
            Exact("de.hamburg.elle", "elle", NamedUnits.Metre.Dimension, 0.57314, 0d, "Hamburg", law, "Hamburg notice of 2 April 1869: the printed metric value of the old measure."),
            Exact("de.hamburg.brabanter-elle", "elle-b", NamedUnits.Metre.Dimension, 0.69144, 0d, "Hamburg", law, "Hamburg notice of 2 April 1869: the printed metric value of the old measure."),
            Exact("de.hamburg.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Hamburg", law, "Hamburg notice of 2 April 1869: the printed metric value of the old measure.")]);
    }

    // Mecklenburg-Schwerin, notice of 19 April 1869: the printed value of each old measure.
    private static Tradition Schwerin()
    {
        // This period is shared by all five Schwerin entries.
        HistoricalPeriod law = new HistoricalPeriod("Schwerin measures", 1869, 1871);
        // Each value is stored as printed, and none derives from another.
        return new Tradition("de.schwerin", [Exact("de.schwerin.fuss", "fuss", NamedUnits.Metre.Dimension, 0.2864880, 0d, "Schwerin", law, "Mecklenburg-Schwerin notice of 19 April 1869: the printed metric value of the old measure."),
            Exact("de.schwerin.elle", "elle", NamedUnits.Metre.Dimension, 0.5729760, 0d, "Schwerin", law, "Mecklenburg-Schwerin notice of 19 April 1869: the printed metric value of the old measure."),
            Exact("de.schwerin.ruthe", "rute", NamedUnits.Metre.Dimension, 4.5838080, 0d, "Schwerin", law, "Mecklenburg-Schwerin notice of 19 April 1869: the printed metric value of the old measure."),
            Exact("de.schwerin.feldfuss", "fuss-f", NamedUnits.Metre.Dimension, 0.2910020, 0d, "Schwerin", law, "Mecklenburg-Schwerin notice of 19 April 1869: the printed metric value of the old measure."),
            Exact("de.schwerin.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.500001, 0d, "Schwerin", law, "Mecklenburg-Schwerin notice of 19 April 1869: the printed metric value of the old measure.")]);
    }

    // Mecklenburg-Strelitz, notice of 4 May 1869: the printed value of each old measure.
    private static Tradition Strelitz()
    {
        // This period is shared by all five Strelitz entries.
        HistoricalPeriod law = new HistoricalPeriod("Strelitz measures", 1869, 1871);
        // Each value is stored as printed, and none derives from another.
        return new Tradition("de.strelitz", [Exact("de.strelitz.fuss", "fuss", NamedUnits.Metre.Dimension, 0.31385354, 0d, "Strelitz", law, "Mecklenburg-Strelitz notice of 4 May 1869: the printed metric value of the old measure."),
            Exact("de.strelitz.dezimalfuss", "fuss-d", NamedUnits.Metre.Dimension, 0.37662425, 0d, "Strelitz", law, "Mecklenburg-Strelitz notice of 4 May 1869: the printed metric value of the old measure."),
            Exact("de.strelitz.feldfuss", "fuss-f", NamedUnits.Metre.Dimension, 0.29100199, 0d, "Strelitz", law, "Mecklenburg-Strelitz notice of 4 May 1869: the printed metric value of the old measure."),
            Exact("de.strelitz.elle", "elle", NamedUnits.Metre.Dimension, 0.66693877, 0d, "Strelitz", law, "Mecklenburg-Strelitz notice of 4 May 1869: the printed metric value of the old measure."),
            Exact("de.strelitz.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.6, 0d, "Strelitz", law, "Mecklenburg-Strelitz notice of 4 May 1869: the printed metric value of the old measure.")]);
    }

    // Hesse-Darmstadt, law of 10 December 1817: the zoll a fortieth of a metre and twelve of them the werkfuss.
    // Dezimalfuss 10 zoll, elle 24 zoll, pfund 32 loth, schoppen half a litre.
    private static Tradition Hesse()
    {
        // This period covers the zoll, pfund, schoppen and their multiples.
        HistoricalPeriod law = new HistoricalPeriod("Hesse-Darmstadt measures", 1818, 1871);
        // The zoll of 0.025 m is the basis: the dezimalfuss is 0.25 m, the werkfuss 0.3 m and the
        // elle 0.6 m.
        SourcedUnit zoll = Exact("de.hessen.zoll", "zoll", NamedUnits.Metre.Dimension, 0.025, 0d, "Hesse-Darmstadt", law, "Hesse law of 10 December 1817: the zoll is 1/40 m, and 12 zoll make the werkfuss.");
        SourcedUnit pfund = Exact("de.hessen.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Hesse-Darmstadt", law, "Hesse law of 10 December 1817: the zoll is 1/40 m, and 12 zoll make the werkfuss.");
        // The loth is 1/32 of 0.5 kg = 15.625 g. The schoppen is an Exact 0.0005 m³.
        return new Tradition("de.hessen", [zoll, Multiple(zoll, "de.hessen.dezimalfuss", "fuss-d", 10d, 1), Multiple(zoll, "de.hessen.werkfuss", "fuss", 12d, 1),
            Multiple(zoll, "de.hessen.elle", "elle", 24d, 1), pfund, Multiple(pfund, "de.hessen.loth", "loth", 1.0 / 32, 1),
            Exact("de.hessen.schoppen", "schoppen", NamedUnits.CubicMetre.Dimension, 0.0005, 0d, "Hesse-Darmstadt", law, "Hesse law of 10 December 1817: the zoll is 1/40 m, and 12 zoll make the werkfuss.")]);
    }

    // Braunschweig, law of 30 March 1837: the werkfuss of 126.5 Paris lines.
    // Zoll a twelfth, elle 2, rute 16 and meile 26000 of the foot.
    private static Tradition Braunschweig()
    {
        // This period covers the fuss and every derived Braunschweig unit.
        HistoricalPeriod law = new HistoricalPeriod("Braunschweig foot", 1838, 1871);
        // 126.5 / 443.296 ≈ 0.2853624 m.
        SourcedUnit fuss = Exact("de.braunschweig.fuss", "fuss", NamedUnits.Metre.Dimension, 0.28536237638056741, 0d, "Braunschweig", law, "Braunschweig law of 30 March 1837: the werkfuss is 126.5 Paris lines.");
        // The meile is 26000 × 0.2853624 ≈ 7419.42 m and the rute 16 feet ≈ 4.5658 m.
        return new Tradition("de.braunschweig", [fuss, Multiple(fuss, "de.braunschweig.zoll", "zoll", 1.0 / 12, 1), Multiple(fuss, "de.braunschweig.elle", "elle", 2d, 1),
            Multiple(fuss, "de.braunschweig.ruthe", "rute", 16d, 1), Multiple(fuss, "de.braunschweig.meile", "meile", 26000d, 1)]);
    }

    // Buenos Aires, Senillosa's 1835 comparison of the vara. The pie and the cuadra are its stated fractions and multiples.
    private static Tradition BuenosAires()
    {
        // This period covers the vara and its two multiples.
        HistoricalPeriod comparison = new HistoricalPeriod("Buenos Aires vara", 1835, 1863);
        // 0.00005 m is half the last stated digit of 0.8666 m.
        SourcedUnit vara = Reconstructed("ar.buenos-aires.vara", "vara", NamedUnits.Metre.Dimension, 0.8666, 0d, "Buenos Aires", comparison, "Senillosa, 1835: the Buenos Aires bronze vara measured 0.8666 m. Uncertainty is half the last digit.", 0.00005);
        // The cuadra is 150 × 0.8666 = 129.99 m, with 150 × 0.00005 = 0.0075 m uncertainty.
        return new Tradition("ar.buenos-aires", [vara, Multiple(vara, "ar.buenos-aires.pie", "pie", 1.0 / 3, 1), Multiple(vara, "ar.buenos-aires.cuadra", "cuadra", 150d, 1)]);
    }

    // Holland, de Gelder, 1807: the Leiden copy of the Rijnland foot is 0.3139465 m; the uncertainty is the last digit's half.
    // The duim is a twelfth of the voet and the roede 12 voet.
    private static Tradition Rijnland()
    {
        // This period covers the voet and its two multiples.
        HistoricalPeriod standard = new HistoricalPeriod("Rijnland foot", 1621, 1820);
        // 5e-8 m is half the last of seven decimals.
        SourcedUnit voet = Reconstructed("nl.rijnland.voet", "voet", NamedUnits.Metre.Dimension, 0.3139465, 0d, "Holland", standard, "de Gelder, 1807: the Leiden copy of the Rijnland foot is 0.3139465 m. Uncertainty is half the last digit.", 0.00000005);
        // The roede is 12 × 0.3139465 ≈ 3.767358 m, with 6e-7 m uncertainty.
        return new Tradition("nl.rijnland", [voet, Multiple(voet, "nl.rijnland.duim", "duim", 1.0 / 12, 1), Multiple(voet, "nl.rijnland.roede", "roede", 12d, 1)]);
    }

    // Nassau, comparison of 13 May 1869: the werkfuss 0.3 m and the feldruthe 5 m,
    // with the feldschuh a tenth of the feldruthe.
    private static Tradition Nassau()
    {
        // This period is shared by both bases and every Nassau multiple.
        HistoricalPeriod law = new HistoricalPeriod("Nassau measures", 1852, 1871);
        // The werkfuss basis gives the zoll 0.03 m, the elle 0.6 m and the werkruthe 3 m.
        SourcedUnit werkfuss = Exact("de.nassau.werkfuss", "fuss", NamedUnits.Metre.Dimension, 0.3, 0d, "Nassau", law, "Nassau comparison of 13 May 1869: the werkfuss is 0.3 m and the feldruthe is 5 m.");
        // The feldruthe is a separate Exact basis. The feldschuh is its tenth, 0.5 m, not a
        // multiple of the werkfuss.
        SourcedUnit feldruthe = Exact("de.nassau.feldruthe", "rute-f", NamedUnits.Metre.Dimension, 5d, 0d, "Nassau", law, "Nassau comparison of 13 May 1869: the werkfuss is 0.3 m and the feldruthe is 5 m.");
        return new Tradition("de.nassau", [werkfuss, Multiple(werkfuss, "de.nassau.werkzoll", "zoll", 1.0 / 10, 1), Multiple(werkfuss, "de.nassau.elle", "elle", 2d, 1),
            Multiple(werkfuss, "de.nassau.werkruthe", "rute", 10d, 1), feldruthe, Multiple(feldruthe, "de.nassau.feldschuh", "schuh", 1.0 / 10, 1),
            Exact("de.nassau.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Nassau", law, "Nassau comparison of 13 May 1869: the werkfuss is 0.3 m and the feldruthe is 5 m.")]);
    }

    // Hanover: the foot of 0.29209 m; zoll a twelfth, elle 2, rute 16 and meile 25400 of the foot.
    private static Tradition Hanover()
    {
        // This period covers the fuss and its multiples.
        HistoricalPeriod law = new HistoricalPeriod("Hanover foot", 1837, 1871);
        SourcedUnit fuss = Exact("de.hanover.fuss", "fuss", NamedUnits.Metre.Dimension, 0.29209, 0d, "Hanover", law, "Hanover comparison of 13 May 1869: the foot is 0.29209 m.");
        // The meile is 25400 × 0.29209 ≈ 7419.09 m and the rute 16 × 0.29209 = 4.67344 m.
        return new Tradition("de.hanover", [fuss, Multiple(fuss, "de.hanover.zoll", "zoll", 1.0 / 12, 1), Multiple(fuss, "de.hanover.elle", "elle", 2d, 1),
            Multiple(fuss, "de.hanover.ruthe", "rute", 16d, 1), Multiple(fuss, "de.hanover.meile", "meile", 25400d, 1)]);
    }

    // Frankfurt measures: the foot of 126 1/6 Paris lines and the ell of 242.616 Paris lines.
    private static Tradition Frankfurt()
    {
        // This period is shared by every Frankfurt entry.
        HistoricalPeriod law = new HistoricalPeriod("Frankfurt measures", 1815, 1866);
        // 126 1/6 Paris lines gives 126.1667 / 443.296 ≈ 0.2846104 m.
        SourcedUnit fuss = Exact("de.frankfurt.fuss", "fuss", NamedUnits.Metre.Dimension, 0.28461043335980174, 0d, "Frankfurt", law, "Frankfurt measures: the foot is 126 1/6 Paris lines and the ell is 242.616 Paris lines.");
        // The feldruthe is 12.5 feet ≈ 3.5576 m. The elle, 242.616 / 443.296 ≈ 0.5473002 m, and
        // the other ell entries are independent Exact values.
        return new Tradition("de.frankfurt", [fuss, Multiple(fuss, "de.frankfurt.zoll", "zoll", 1.0 / 12, 1), Multiple(fuss, "de.frankfurt.feldruthe", "rute", 12.5, 1),
            Exact("de.frankfurt.elle", "elle", NamedUnits.Metre.Dimension, 0.54730022377824310, 0d, "Frankfurt", law, "Frankfurt measures: the foot is 126 1/6 Paris lines and the ell is 242.616 Paris lines."),
            Exact("de.frankfurt.stab", "stab", NamedUnits.Metre.Dimension, 1.18200028874612, 0d, "Frankfurt", law, "Frankfurt measures: the foot is 126 1/6 Paris lines and the ell is 242.616 Paris lines."),
            Exact("de.frankfurt.brabanter-elle", "elle-b", NamedUnits.Metre.Dimension, 0.69920098534613440, 0d, "Frankfurt", law, "Frankfurt measures: the foot is 126 1/6 Paris lines and the ell is 242.616 Paris lines.")]);
    }

    // Mexico, regulation of 20 February 1896: the vara 0.838 m.
    // Galvan, 1844: 3 pies to the vara, 50 varas to the cordel and 5000 to the legua.
    private static Tradition Mexican()
    {
        // This period covers the vara and its multiples.
        HistoricalPeriod law = new HistoricalPeriod("Mexican vara", 1844, 1896);
        SourcedUnit vara = Exact("mx.vara", "vara", NamedUnits.Metre.Dimension, 0.838, 0d, "Mexico", law, "Mexican regulation of 20 February 1896: the vara is 0.838 m. Galvan, 1844, counts 3 pies and 5000 varas to the legua.");
        // The legua is 5000 × 0.838 = 4190 m and the cordel 50 × 0.838 = 41.9 m. The pulgada is
        // 1/36 vara, a twelfth of the pie.
        return new Tradition("mx", [vara, Multiple(vara, "mx.pie", "pie", 1.0 / 3, 1), Multiple(vara, "mx.pulgada", "pulgada", 1.0 / 36, 1),
            Multiple(vara, "mx.cordel", "cordel", 50d, 1), Multiple(vara, "mx.legua", "legua", 5000d, 1)]);
    }

    // New Polish measures, decree of 13 June 1818, in force 1819: the lokiec (ell) 576 mm, the stopa (foot) half of it
    // and the cal a 24th of it; the funt (pound) 405 g and the kwarta (quart) 1 litre.
    private static Tradition Polish()
    {
        // This period is shared by all five Polish entries.
        HistoricalPeriod decree = new HistoricalPeriod("New Polish measures", 1819, 1849);
        SourcedUnit lokiec = Exact("pl.1819.lokiec", "lokiec", NamedUnits.Metre.Dimension, 0.576, 0d, "Poland", decree, "Decree of 13 June 1818, in force 1819: the ell is 576 mm, the pound is 405 g, and the quart is 1 litre.");
        // The stopa is 0.288 m and the cal 0.024 m. The funt and kwarta are independent Exact
        // values.
        return new Tradition("pl.1819", [lokiec, Multiple(lokiec, "pl.1819.stopa", "stopa", 1.0 / 2, 1), Multiple(lokiec, "pl.1819.cal", "cal", 1.0 / 24, 1),
            Exact("pl.1819.funt", "funt", NamedUnits.Kilogram.Dimension, 0.405, 0d, "Poland", decree, "Decree of 13 June 1818, in force 1819: the ell is 576 mm, the pound is 405 g, and the quart is 1 litre."),
            Exact("pl.1819.kwarta", "kwarta", NamedUnits.CubicMetre.Dimension, 0.001, 0d, "Poland", decree, "Decree of 13 June 1818, in force 1819: the ell is 576 mm, the pound is 405 g, and the quart is 1 litre.")]);
    }

    // Neuchatel, regulation of 1805: the pied de terre of 130 Paris lines, the field foot 11.75 land inches, the perche 16 feet,
    // and the aune (ell) 246.2755 Paris lines.
    private static Tradition Neuchatel()
    {
        // This period covers every Neuchatel entry.
        HistoricalPeriod regulation = new HistoricalPeriod("Neuchatel foot", 1805, 1848);
        // 130 / 443.296 ≈ 0.2932578 m. This land foot is the basis for the pouce, field foot and
        // perche.
        SourcedUnit land = Exact("ch.neuchatel.pied", "pied", NamedUnits.Metre.Dimension, 0.2932577780986068, 0d, "Neuchatel", regulation, "Neuchatel regulation of 1805: the land foot is 130 Paris lines, the field foot is 11.75 land inches, and the ell is 246.2755 Paris lines.");
        // The field foot is 11.75 land inches, factor 11.75/12 ≈ 0.28714 m. The perche is 16 ×
        // 0.2932578 ≈ 4.6921 m. The elle, 246.2755 / 443.296, is stored separately.
        return new Tradition("ch.neuchatel", [land, Multiple(land, "ch.neuchatel.pouce", "pouce", 1.0 / 12, 1), Multiple(land, "ch.neuchatel.pied-champ", "pied-f", 11.75 / 12, 1),
            Multiple(land, "ch.neuchatel.perche", "perche", 16d, 1),
            Exact("ch.neuchatel.elle", "elle", NamedUnits.Metre.Dimension, 0.5555554302317187, 0d, "Neuchatel", regulation, "Neuchatel regulation of 1805: the land foot is 130 Paris lines, the field foot is 11.75 land inches, and the ell is 246.2755 Paris lines.")]);
    }

    // Kurhessen: the werkfuss of 11 Rhenish inches and the cadastral foot of 126.3 Paris lines;
    // the elle 2 and the kataster rute 14 cadastral feet.
    private static Tradition Kurhessen()
    {
        // This period covers all Kurhessen entries.
        HistoricalPeriod standard = new HistoricalPeriod("Kurhessen measures", 1816, 1866);
        // 126.3 / 443.296 ≈ 0.2849112 m. The elle and rute derive from this cadastral foot, not
        // from the werkfuss.
        SourcedUnit katasterfuss = Exact("de.kurhessen.katasterfuss", "fuss-k", NamedUnits.Metre.Dimension, 0.284911210568108, 0d, "Kurhessen", standard, "Kurhessen: the werkfuss is 11 Rhenish inches and the cadastral foot is 126.3 Paris lines.");
        // The katasterruthe is 14 × 0.2849112 ≈ 3.98876 m.
        return new Tradition("de.kurhessen", [Exact("de.kurhessen.werkfuss", "fuss", NamedUnits.Metre.Dimension, 0.28769903931759666, 0d, "Kurhessen", standard, "Kurhessen: the werkfuss is 11 Rhenish inches and the cadastral foot is 126.3 Paris lines."),
            katasterfuss, Multiple(katasterfuss, "de.kurhessen.elle", "elle", 2d, 1), Multiple(katasterfuss, "de.kurhessen.katasterruthe", "rute", 14d, 1),
            Exact("de.kurhessen.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Kurhessen", standard, "Kurhessen: the werkfuss is 11 Rhenish inches and the cadastral foot is 126.3 Paris lines.")]);
    }

    // Schleswig-Holstein, comparison of 13 May 1869: the printed value of each old measure.
    // The 16-foot rute, the tonne of 260 square ruten, the 6-foot klafter and the pound of 500 grams.
    private static Tradition SchleswigHolstein()
    {
        // This period covers every Schleswig-Holstein entry.
        HistoricalPeriod law = new HistoricalPeriod("Schleswig-Holstein measures", 1869, 1871);
        // The fuss is the basis for the klafter and the ruthe.
        SourcedUnit fuss = Exact("de.schleswig.fuss", "fuss", NamedUnits.Metre.Dimension, 0.28657, 0d, "Schleswig-Holstein", law, "Schleswig-Holstein comparison of 13 May 1869: the foot is 0.28657 m and the ell is 0.57314 m.");
        // The ruthe of 16 feet ≈ 4.58512 m is kept as the tonne's basis.
        SourcedUnit ruthe = Multiple(fuss, "de.schleswig.ruthe", "rute", 16d, 1);
        // The tonne is 260 × 4.58512² ≈ 5466.06 m². The elle is an independent Exact value, not
        // two feet through Multiple.
        return new Tradition("de.schleswig", [fuss, Exact("de.schleswig.elle", "elle", NamedUnits.Metre.Dimension, 0.57314, 0d, "Schleswig-Holstein", law, "Schleswig-Holstein comparison of 13 May 1869: the foot is 0.28657 m and the ell is 0.57314 m."),
            Multiple(fuss, "de.schleswig.klafter", "klafter", 6d, 1), ruthe, Multiple(ruthe, "de.schleswig.tonne", "tonne", 260d, 2),
            Exact("de.schleswig.pfund", "pfund", NamedUnits.Kilogram.Dimension, 0.5, 0d, "Schleswig-Holstein", law, "Schleswig-Holstein comparison of 13 May 1869: the foot is 0.28657 m and the ell is 0.57314 m.")]);
    }

    // New Granada, law of 26 May 1836: the vara of 8 decimetres, with 40 pulgadas.
    private static Tradition Granadan()
    {
        // This period covers the vara and its fractions.
        HistoricalPeriod law = new HistoricalPeriod("Granadan vara", 1836, 1853);
        SourcedUnit vara = Exact("co.1836.vara", "vara", NamedUnits.Metre.Dimension, 0.8, 0d, "New Granada", law, "New Granada law of 26 May 1836: the vara is 8 decimetres, with 40 pulgadas.");
        // The pulgada is 0.8 / 40 = 0.02 m and the linea a tenth of that, 0.002 m.
        return new Tradition("co.1836", [vara, Multiple(vara, "co.1836.cuarta", "cuarta", 1.0 / 4, 1), Multiple(vara, "co.1836.octava", "octava", 1.0 / 8, 1),
            Multiple(vara, "co.1836.pulgada", "pulgada", 1.0 / 40, 1), Multiple(vara, "co.1836.linea", "linea", 1.0 / 400, 1)]);
    }

    // Nicaragua, law of 17 September 1857: the vara 3 feet of 28 cm.
    private static Tradition Nicaraguan()
    {
        // This is a one-year period, start equal to end.
        HistoricalPeriod law = new HistoricalPeriod("Nicaraguan foot", 1857, 1857);
        SourcedUnit pie = Exact("ni.1857.pie", "pie", NamedUnits.Metre.Dimension, 0.28, 0d, "Nicaragua", law, "Nicaragua law of 17 September 1857: the foot is 28 cm and the vara is 3 feet.");
        // The vara is 3 × 0.28 = 0.84 m.
        return new Tradition("ni.1857", [pie, Multiple(pie, "ni.1857.vara", "vara", 3d, 1)]);
    }

    // Cuba, prontuario of 1862 on the law of 19 July 1849: the vara 0.848 m.
    private static Tradition Cuban()
    {
        // This period covers the single Cuban entry.
        HistoricalPeriod prontuario = new HistoricalPeriod("Cuban vara", 1849, 1862);
        return new Tradition("cu.1849", [Exact("cu.1849.vara", "vara", NamedUnits.Metre.Dimension, 0.848, 0d, "Cuba", prontuario, "Cuban prontuario of 1862, on the law of 19 July 1849: the vara is 0.848 m.")]);
    }

    // Costa Rica, equivalence table of 1885: the vara of 83.600 cm.
    private static Tradition CostaRican()
    {
        // This is a one-year period covering the single Costa Rican entry.
        HistoricalPeriod table = new HistoricalPeriod("Costa Rican vara", 1885, 1885);
        return new Tradition("cr.1885", [Exact("cr.1885.vara", "vara", NamedUnits.Metre.Dimension, 0.836, 0d, "Costa Rica", table, "Costa Rica equivalence table of 1885: the vara is 83.600 cm.")]);
    }

    // Ottoman Empire, kanunname of 26 September 1869: the decimal arsin the metre; the osr, asir and misar its tenth, hundredth
    // and thousandth, the mil 1000 m, the fersah 10 kilometres, and the murabba and cerib 100 and 10000 square arsin.
    private static Tradition Ottoman()
    {
        // This period covers the zira and every derived Ottoman unit.
        HistoricalPeriod decree = new HistoricalPeriod("Ottoman decimal arsin", 1871, 1931);
        // A scale of 1.0 makes each multiple's factor its value in metres or square metres.
        SourcedUnit zira = Exact("tr.1869.zira", "zira", NamedUnits.Metre.Dimension, 1.0, 0d, "Ottoman Empire", decree, "Ottoman kanunname of 26 September 1869: the decimal arsin is the metre and the fersah is 10 km.");
        // The murabba is 100 m² and the cerib 10000 m² at power 2. The fersah is 10000 m.
        return new Tradition("tr.1869", [zira, Multiple(zira, "tr.1869.osr", "osr", 1.0 / 10, 1), Multiple(zira, "tr.1869.asir", "asir", 1.0 / 100, 1),
            Multiple(zira, "tr.1869.misar", "misar", 1.0 / 1000, 1), Multiple(zira, "tr.1869.mil", "mil", 1000d, 1), Multiple(zira, "tr.1869.fersah", "fersah", 10000d, 1),
            Multiple(zira, "tr.1869.murabba", "murabba", 100d, 2), Multiple(zira, "tr.1869.cerib", "cerib", 10000d, 2)]);
    }

    // Thailand, metric conversion of 1923: the wa 2 m, the sok a quarter of it, the sen 20 wa, the yot 8000 wa,
    // the rai 400 square wa, the baht 15 g, the chang 1.2 kg and the hap 60 kg.
    private static Tradition Thai()
    {
        // This period covers every Thai entry.
        HistoricalPeriod act = new HistoricalPeriod("Thai metric names", 1923, 2026);
        // The wa of 2 m is the length basis. The mass units are separate Exact entries.
        SourcedUnit wa = Exact("th.1923.wa", "wa", NamedUnits.Metre.Dimension, 2d, 0d, "Thailand", act, "Thai metric conversion of 1923: the wa is 2 m. The baht is 15 g.");
        // The sok is 0.5 m, the sen 40 m and the yot 16000 m. The rai is 400 × 2² = 1600 m².
        return new Tradition("th.1923", [wa, Multiple(wa, "th.1923.sok", "sok", 1.0 / 4, 1), Multiple(wa, "th.1923.sen", "sen", 20d, 1),
            Multiple(wa, "th.1923.yot", "yot", 8000d, 1), Multiple(wa, "th.1923.rai", "rai", 400d, 2),
            Exact("th.1923.baht", "baht", NamedUnits.Kilogram.Dimension, 0.015, 0d, "Thailand", act, "Thai metric conversion of 1923: the wa is 2 m. The baht is 15 g."),
            Exact("th.1923.chang", "chang", NamedUnits.Kilogram.Dimension, 1.2, 0d, "Thailand", act, "Thai metric conversion of 1923: the wa is 2 m. The baht is 15 g."),
            Exact("th.1923.hap", "hap", NamedUnits.Kilogram.Dimension, 60d, 0d, "Thailand", act, "Thai metric conversion of 1923: the wa is 2 m. The baht is 15 g.")]);
    }

    // Portugal, decree of 2 May 1855: the metric league of 5000 metres.
    private static Tradition PortugueseLeague()
    {
        // This is a one-year period covering the single league entry.
        HistoricalPeriod law = new HistoricalPeriod("Portuguese metric league", 1855, 1855);
        return new Tradition("pt.1855", [Exact("pt.1855.legoa", "legoa", NamedUnits.Metre.Dimension, 5000d, 0d, "Portugal", law, "Portuguese decree of 2 May 1855: the metric league is 5000 m.")]);
    }

    // French usual measures, decree of 12 February 1812: the toise 2 m, its foot a sixth of it, the pouce a twelfth
    // of the foot and the ligne a twelfth of the pouce; the aune 12 decimetres and the boisseau 12.5 litres;
    // the pound 500 g, the once a sixteenth of the livre and the gros an eighth of the once.
    private static Tradition FrenchUsual()
    {
        // This period covers every entry of the usual measures.
        HistoricalPeriod decree = new HistoricalPeriod("French usual measures", 1812, 1839);
        // The toise is the root of a chain: pied from toise, pouce from pied, ligne from pouce.
        // Each step multiplies scales, so the ligne is 2 / 6 / 12 / 12 = 1/432 m ≈ 2.3148 mm.
        SourcedUnit toise = Exact("fr.1812.toise", "toise", NamedUnits.Metre.Dimension, 2d, 0d, "France", decree, "French decree of 12 February 1812: the toise is 2 m, the foot is one sixth of that toise, the aune is 12 dm, and the pound is 500 g.");
        SourcedUnit pied = Multiple(toise, "fr.1812.pied", "pied", 1.0 / 6, 1);
        SourcedUnit pouce = Multiple(pied, "fr.1812.pouce", "pouce", 1.0 / 12, 1);
        // The livre is the mass root. The once is 1/16, 31.25 g, and the gros 1/8 of that, 3.90625
        // g.
        SourcedUnit livre = Exact("fr.1812.livre", "livre", NamedUnits.Kilogram.Dimension, 0.5, 0d, "France", decree, "French decree of 12 February 1812: the toise is 2 m, the foot is one sixth of that toise, the aune is 12 dm, and the pound is 500 g.");
        SourcedUnit once = Multiple(livre, "fr.1812.once", "once", 1.0 / 16, 1);
        // The aune and boisseau are Exact values, not multiples of the toise.
        return new Tradition("fr.1812", [toise, pied, pouce, Multiple(pouce, "fr.1812.ligne", "ligne", 1.0 / 12, 1),
            Exact("fr.1812.aune", "aune", NamedUnits.Metre.Dimension, 1.2, 0d, "France", decree, "French decree of 12 February 1812: the toise is 2 m, the foot is one sixth of that toise, the aune is 12 dm, and the pound is 500 g."),
            Exact("fr.1812.boisseau", "boisseau", NamedUnits.CubicMetre.Dimension, 0.0125, 0d, "France", decree, "French decree of 12 February 1812: the toise is 2 m, the foot is one sixth of that toise, the aune is 12 dm, and the pound is 500 g."),
            livre, once, Multiple(once, "fr.1812.gros", "gros", 1.0 / 8, 1)]);
    }

    // Greek royal measures, decree of 28 September 1836: the royal pechus the metre, with the palame, daktylos and grammi
    // its tenth, hundredth and thousandth, the stremma 1000 square pechus, the oka 1280 g and the mna 1.5 kg.
    private static Tradition GreekRoyal()
    {
        // This period covers every Greek entry.
        HistoricalPeriod royal = new HistoricalPeriod("Greek royal measures", 1836, 1959);
        // A scale of 1.0 means the palame, daktylos and grammi are 0.1, 0.01 and 0.001 m. The
        // stremma is 1000 m².
        SourcedUnit pechus = Exact("gr.1836.pechus", "pechus", NamedUnits.Metre.Dimension, 1.0, 0d, "Greece", royal, "Greek decree of 28 September 1836: the royal pechus is the metre, and the oka is 1280 g.");
        // The oka and mna are separate Exact masses with no multiple relation between them.
        return new Tradition("gr.1836", [pechus, Multiple(pechus, "gr.1836.palame", "palame", 1.0 / 10, 1), Multiple(pechus, "gr.1836.daktylos", "daktylos", 1.0 / 100, 1),
            Multiple(pechus, "gr.1836.grammi", "grammi", 1.0 / 1000, 1), Multiple(pechus, "gr.1836.stremma", "stremma", 1000d, 2),
            Exact("gr.1836.oka", "oka", NamedUnits.Kilogram.Dimension, 1.28, 0d, "Greece", royal, "Greek decree of 28 September 1836: the royal pechus is the metre, and the oka is 1280 g."),
            Exact("gr.1836.mna", "mna", NamedUnits.Kilogram.Dimension, 1.5, 0d, "Greece", royal, "Greek decree of 28 September 1836: the royal pechus is the metre, and the oka is 1280 g.")]);
    }

    /// <summary>
    /// Each entry is a provincial value tied to its place. Provinces with the same printed figure
    /// get separate entries with distinct ids rather than sharing one unit.
    /// </summary>
    private static Tradition SpanishProvinces()
    {
        // One period is shared by every provincial entry.
        HistoricalPeriod tables = new HistoricalPeriod("Spanish provincial tables", 1852, 1880);
        // Entries with equal scales, such as Valencia and Castellon at 0.906 m, are independent.
        // Changing one leaves the other unchanged.
        return new Tradition("es.1852", [
            Exact("es.1852.albacete.vara", "vara", NamedUnits.Metre.Dimension, 0.837, 0d, "Albacete", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.albacete.libra", "libra", NamedUnits.Kilogram.Dimension, 0.458, 0d, "Albacete", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.alicante.vara", "vara", NamedUnits.Metre.Dimension, 0.912, 0d, "Alicante", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.alicante.libra", "libra", NamedUnits.Kilogram.Dimension, 0.533, 0d, "Alicante", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.barcelona.cana", "cana", NamedUnits.Metre.Dimension, 1.555, 0d, "Barcelona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.castellon.vara", "vara", NamedUnits.Metre.Dimension, 0.906, 0d, "Castellon", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.valencia.vara", "vara", NamedUnits.Metre.Dimension, 0.906, 0d, "Valencia", tables, "Spanish royal order of 9 December 1852: the Valencia vara is the Castellon vara of 906 mm."),
            Exact("es.1852.teruel.vara", "vara", NamedUnits.Metre.Dimension, 0.768, 0d, "Teruel", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.teruel.libra", "libra", NamedUnits.Kilogram.Dimension, 0.367, 0d, "Teruel", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.zaragoza.vara", "vara", NamedUnits.Metre.Dimension, 0.772, 0d, "Zaragoza", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.zaragoza.libra", "libra", NamedUnits.Kilogram.Dimension, 0.350, 0d, "Zaragoza", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.almeria.vara", "vara", NamedUnits.Metre.Dimension, 0.833, 0d, "Almeria", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.palma.cana", "cana-m", NamedUnits.Metre.Dimension, 0.782, 0d, "Palma", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.palma.libra", "libra", NamedUnits.Kilogram.Dimension, 0.407, 0d, "Palma", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.ciudad-real.vara", "vara", NamedUnits.Metre.Dimension, 0.839, 0d, "Ciudad-Real", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.jaen.vara", "vara", NamedUnits.Metre.Dimension, 0.839, 0d, "Jaen", tables, "Spanish royal order of 9 December 1852: the Jaen vara is the Ciudad-Real vara of 839 mm."),
            Exact("es.1852.gerona.cana", "cana", NamedUnits.Metre.Dimension, 1.559, 0d, "Gerona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.gerona.libra", "libra", NamedUnits.Kilogram.Dimension, 0.400, 0d, "Gerona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.huesca.vara", "vara", NamedUnits.Metre.Dimension, 0.772, 0d, "Huesca", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.lerida.cana", "cana-m", NamedUnits.Metre.Dimension, 0.778, 0d, "Lerida", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.lerida.libra", "libra", NamedUnits.Kilogram.Dimension, 0.401, 0d, "Lerida", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.lugo.vara", "vara", NamedUnits.Metre.Dimension, 0.855, 0d, "Lugo", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.lugo.libra", "libra", NamedUnits.Kilogram.Dimension, 0.573, 0d, "Lugo", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.madrid.vara", "vara", NamedUnits.Metre.Dimension, 0.843, 0d, "Madrid", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.logrono.vara", "vara", NamedUnits.Metre.Dimension, 0.837, 0d, "Logrono", tables, "Spanish royal order of 9 December 1852: the Logrono vara is the Albacete vara of 837 mm."),
            Exact("es.1852.coruna.vara", "vara", NamedUnits.Metre.Dimension, 0.843, 0d, "Coruna", tables, "Spanish royal order of 9 December 1852: the Coruna vara is the Madrid vara of 843 mm."),
            Exact("es.1852.pamplona.vara", "vara", NamedUnits.Metre.Dimension, 0.785, 0d, "Pamplona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.pamplona.libra", "libra", NamedUnits.Kilogram.Dimension, 0.372, 0d, "Pamplona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.barcelona.libra", "libra", NamedUnits.Kilogram.Dimension, 0.400, 0d, "Barcelona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.barcelona.libra-med", "libra-m", NamedUnits.Kilogram.Dimension, 0.300, 0d, "Barcelona", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.caceres.libra", "libra", NamedUnits.Kilogram.Dimension, 0.456, 0d, "Caceres", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.castellon.libra", "libra", NamedUnits.Kilogram.Dimension, 0.358, 0d, "Castellon", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.coruna.libra", "libra", NamedUnits.Kilogram.Dimension, 0.575, 0d, "Coruna", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.orense.libra", "libra", NamedUnits.Kilogram.Dimension, 0.574, 0d, "Orense", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure."),
            Exact("es.1852.pontevedra.libra", "libra", NamedUnits.Kilogram.Dimension, 0.579, 0d, "Pontevedra", tables, "Spanish royal order of 9 December 1852: the printed metric value of the provincial measure.")]);
    }

    /// <summary>
    /// This wraps a unit of known value: the kind is Exact and the uncertainty is null. Any
    /// Multiple built on it also carries null uncertainty.
    /// </summary>
    private static SourcedUnit Exact(string id, string symbol, SiUnit dimension, double scale, double offset,
        string place, HistoricalPeriod period, string authority, string? commodity = null)
    {
        // The symbol, dimension, scale and offset go into a new Unit, and the metadata goes into
        // the SourcedUnit around it.
        return new SourcedUnit(id, new Unit(symbol, dimension, scale, offset), place, period, authority, SourceKind.Exact, null, commodity);
    }

    /// <summary>
    /// This is the same as Exact but takes a required standard uncertainty and marks the kind
    /// Reconstructed, so Multiple can propagate that uncertainty.
    /// </summary>
    private static SourcedUnit Reconstructed(string id, string symbol, SiUnit dimension, double scale, double offset,
        string place, HistoricalPeriod period, string authority, double uncertainty, string? commodity = null)
    {
        // The uncertainty is stored in the same unit as the scale, for example metres for a length
        // basis.
        return new SourcedUnit(id, new Unit(symbol, dimension, scale, offset), place, period, authority, SourceKind.Reconstructed, uncertainty, commodity);
    }

    // The standard uncertainty of an integer power of the basis's length factor, held as a derivative times the basis's uncertainty.
    private static SourcedUnit Multiple(SourcedUnit basis, string id, string symbol, double factor, int power,
        string? authority = null, string? commodity = null)
    {
        // The derived unit is basis^power × factor. Dimension and scale start at the first power
        // and are multiplied in once per extra power. Power 2 of a metre basis yields an area
        // dimension with scale s².
        SiUnit dimension = basis.Unit.Dimension;
        double scale = basis.Unit.Scale;
        // Every call passes power 1, 2 or 3. At 1 the loop is skipped and the basis's dimension
        // and scale are used as they are.
        for (int step = 1; step < power; step++)
        {
            dimension = dimension * basis.Unit.Dimension;
            scale *= basis.Unit.Scale;
        }

        // For value = factor × s^power, the derivative is factor × power × s^(power−1).
        // Multiplying it by the basis uncertainty gives the propagated uncertainty. A basis with
        // null uncertainty yields null here.
        double? uncertainty = basis.ScaleStandardUncertainty is double basisUncertainty
            ? Math.Abs(factor) * power * Span(basis.Unit.Scale, power) * basisUncertainty
            : null;

        // The offset is fixed at 0, so a derived unit is a pure scaling. Authority and commodity
        // fall back to the basis's when not given, while place, period and kind are always
        // inherited.
        return new SourcedUnit(id, new Unit(symbol, dimension, scale * factor, 0d),
            basis.Place, basis.Period, authority ?? basis.Authority, basis.Kind, uncertainty, commodity ?? basis.Commodity);
    }

    /// <summary>
    /// This returns |scale| raised to power − 1, the s^(power−1) term of the derivative in
    /// Multiple. For power 1 it is 1.
    /// </summary>
    private static double Span(double scale, int power)
    {
        // Starting from 1 makes power 1 return 1 with no multiplications.
        double span = 1d;
        // The absolute value keeps the propagated uncertainty non-negative, even for a negative
        // scale.
        double step = Math.Abs(scale);
        // The loop runs power − 1 times. For power 3 and scale 0.5 it gives 0.25.
        for (int count = 1; count < power; count++)
        {
            span *= step;
        }

        // For power 2 this is |scale|, so a square unit's uncertainty becomes factor × 2 × s × u.
        return span;
    }
}
