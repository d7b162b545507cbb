/*
 * Marks a sourced unit's scale as exact or reconstructed, and that choice decides whether it
 * carries an uncertainty.
 */
namespace Velreza.Units;

public enum SourceKind
{
    Exact,
    Reconstructed,
}
