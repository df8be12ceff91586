/*
 * Extension helpers that pull typed values out of a row of FileRowItem pairs. GetValue finds the
 * item by header name, and each To method parses its text form, returning null when parsing fails.
 */
using LANBERO.Infrastructure.Files.Models;

namespace LANBERO.Infrastructure.Files.Extensions;

public static class FileReaderExtension
{
    public static FileRowItem GetValue(this FileRowItem[] row, string header)
    {
        // Only the stored header is trimmed before a case-insensitive compare: " Email " matches
        // "email" but not " email". A null name is treated as empty.
        FileRowItem? value =  row.FirstOrDefault(x => HeaderMatch(x.Header, header ?? ""));
        // A missing item, a null value or the literal text NULL all give an item built from an
        // empty string, keeping the matched header or an empty one.
        if (value?.Value is null || value.Value.Equals("NULL"))
        {
            return FileRowItem.Create(string.Empty, value?.Header??"");
        }

        return value;
    }
    
    static bool HeaderMatch(string header, string value)
    {
        if (string.IsNullOrWhiteSpace(header))
        {
            return false;
        }

        return header.Trim().ToLower().Equals(value.ToLower());
    }

    public static int? ToInt(this FileRowItem rowItem)
    {
        if (int.TryParse(rowItem.AsString(), out int value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// float, double and DateTimeOffset parsing use the current culture's number and date formats.
    /// </summary>
    public static float? ToFloat(this FileRowItem rowItem)
    {
        if (float.TryParse(rowItem.AsString(), out float value))
        {
            return value;
        }

        return null;
    }

    public static double? ToDouble(this FileRowItem rowItem)
    {
        if (double.TryParse(rowItem.AsString(), out double value))
        {
            return value;
        }

        return null;
    }

    public static bool? ToBoolean(this FileRowItem rowItem)
    {
        string value = rowItem.AsString();
        // Maps 1 and 0 to True and False, since bool.TryParse accepts only true or false text;
        // "yes" gives null.
        value = value switch
        {
            "1" => "True",
            "0" => "False",
            _ => value
        };

        if (bool.TryParse(value, out bool result))
        {
            return result;
        }

        return null;
    }

    public static string AsString(this FileRowItem rowItem)
    {
        // A null item or value gives an empty string rather than null.
        return Convert.ToString(rowItem?.Value);
    }

    public static DateTimeOffset? ToDateTimeOffset(this FileRowItem rowItem)
    {
        string stringValue = rowItem.AsString();

        if (DateTimeOffset.TryParse(stringValue, out var dt))
        {
            return dt;
        }

        return null;
    }
}
