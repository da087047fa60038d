using Dordevel.Purchasing;

// The shop's packs: Purchases.list without "no ads", the one purchase that is no pack.
public static class MoneyList
{
    // The index in Purchases.list of the n-th pack.
    public static int GetId(int n)
    {
        for (int i = 0; i < Purchases.list.Length; i++)
        {
            if (Purchases.list[i].consumable && n-- == 0) return i;
        }
        return -1;
    }

    // What the n-th pack's product id says it holds: money_pack_5000k holds 5 000 000, fuel_pack_150 holds 150.
    public static int GetAmount(int n)
    {
        string title = Purchases.list[GetId(n)].title;
        string amount = title.Substring(title.LastIndexOf('_') + 1);
        return amount.EndsWith("k") ? int.Parse(amount.TrimEnd('k')) * 1000 : int.Parse(amount);
    }
}
