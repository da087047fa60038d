using UnityEngine;

// The player's state, each Param kept in PlayerPrefs under its own name, so that it lasts between runs.
public static class PlayerInfo
{
    public enum Param { Money, PremiumMoney, CurrentFuel, Engine, Armor }

    public static float Get(Param param) { return PlayerPrefs.GetFloat(param.ToString()); }

    public static void Add(Param param, float value) { PlayerPrefs.SetFloat(param.ToString(), Get(param) + value); }

    public static void Ded(Param param, float value) { Add(param, -value); }

    public static void SetWeaponAmmo(int weapon, int count) { PlayerPrefs.SetInt("WeaponAmmo" + weapon, count); }
}
