/*
 * Turns each decimal digit of an exponent into its superscript glyph, so that unit text can show
 * powers such as m² or m¹².
 */
using System.Globalization;

namespace Velreza.Units;

public readonly partial struct SiUnit
{
    private const string SuperscriptDigits = "⁰¹²³⁴⁵⁶⁷⁸⁹";

    private static string Superscript(int power) => string.Concat(
        power.ToString(CultureInfo.InvariantCulture).Select(digit => SuperscriptDigits[digit - '0']));
}
