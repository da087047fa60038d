// The shop's weapon menu: each item the weapon whose ammo it sets, the ammo count, the price and whether it costs premium money.
public static class WeaponList
{
    static readonly (int weapon, int count, int price, bool premium)[] menu =
    {
        (0, 100, 500, false),
        (0, 500, 2000, false),
        (1, 10, 30, true),
        (1, 50, 120, true),
    };

    public static bool isPremium(int n) { return menu[n].premium; }

    public static int GetPrice(int n) { return menu[n].price; }

    public static int GetCurrentWeapon(int n) { return menu[n].weapon; }

    public static int GetMenuCount(int n) { return menu[n].count; }
}
