/*
 * Names a non-empty set of sourced units under an id of 1 to 64 non-blank characters.
 */
namespace Velreza.Units;

public sealed class Tradition
{
    public Tradition(string id, IReadOnlyList<SourcedUnit> units)
    {
        if (string.IsNullOrWhiteSpace(id) || id.Length > 64)
            throw new ArgumentException("The tradition id does not fit.", nameof(id));
        if (units is null || units.Count == 0)
            throw new ArgumentException("A tradition has at least one unit.", nameof(units));
        Id = id;
        // A copy, so later edits to the passed list don't show in Units.
        Units = units.ToArray();
    }

    public string Id { get; }

    public IReadOnlyList<SourcedUnit> Units { get; }
}
