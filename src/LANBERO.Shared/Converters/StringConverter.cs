using System.Globalization;

namespace LANBERO.Shared.Converters;

/// <summary>Turns a cell's text into a long, decimal or bool where that loses nothing; else keeps the text.</summary>
public class StringConverter
{
    public static StringConverter Default { get; } = new();

    public object? TryConvert(string value)
    {
        // Blank text gives null, not the text.
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        object? converted = long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole) ? whole
            : decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number) ? number
            : bool.TryParse(value, out bool flag) ? flag
            : null;

        // The parsed value is kept only if its invariant text equals the input. "007" parses as 7
        // but prints "7", so "007" is returned as a string.
        return converted is not null && Convert.ToString(converted, CultureInfo.InvariantCulture) == value ? converted : value;
    }
}
