using System.Globalization;

public static class SFun
{
    // The number in groups of three digits: 1500000 gives "1 500 000".
    public static string SetPrice(int price)
    {
        return price.ToString("#,0", new NumberFormatInfo { NumberGroupSeparator = " " });
    }
}
