// Number formatting for labels.
using System.Globalization;

public static class StringFormater
{
    private static readonly NumberFormatInfo thousandSpaces = new NumberFormatInfo { NumberGroupSeparator = " " };

    /// <summary>12345 gives "12 345".</summary>
    public static string NumberThousandSpaces(int number)
    {
        return number.ToString("#,0", thousandSpaces);
    }
}
