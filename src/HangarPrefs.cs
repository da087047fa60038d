using System.Collections.Generic;

// The hangar upgrades: the top level, whether a level costs premium money, and the price of a level.
public static class HangarPrefs
{
    static readonly Dictionary<PlayerInfo.Param, (int maxProgress, bool premium, int price)> upgrades =
        new Dictionary<PlayerInfo.Param, (int maxProgress, bool premium, int price)>
        {
            { PlayerInfo.Param.Engine, (5, false, 1500) },
            { PlayerInfo.Param.Armor, (3, true, 20) },
        };

    public static int GetMaxProgress(PlayerInfo.Param param) { return upgrades[param].maxProgress; }

    public static bool isPremium(PlayerInfo.Param param) { return upgrades[param].premium; }

    public static int GetPrice(PlayerInfo.Param param) { return upgrades[param].price; }
}
