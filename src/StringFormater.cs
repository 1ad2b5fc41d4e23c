/*
 * Number formatting for labels.
 */
using System.Globalization;

public static class StringFormater
{
    private static readonly NumberFormatInfo thousandSpaces = new NumberFormatInfo { NumberGroupSeparator = " " };

    public static string NumberThousandSpaces(int number)
    {
        // Groups thousands with spaces: 1234567 gives "1 234 567", and -5000 gives "-5 000".
        return number.ToString("#,0", thousandSpaces);
    }
}
