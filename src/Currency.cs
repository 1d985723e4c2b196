using System.Globalization;

public class Currency
{
    /// <summary>
    /// The amount with thousands separators, for example 1,234,567.
    /// </summary>
    public static string currency(int a)
    {
        return a.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
