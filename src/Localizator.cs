using System.Collections.Generic;

// The game's English texts by key; a key it lacks comes back as itself.
public static class Localizator
{
    static readonly Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "end_money_head", "Not enough money" },
        { "end_money_text", "You don't have enough money for this." },
        { "go_shop", "To the shop" },
        { "no", "No" },
        { "dummiesReady", "The target dummies are ready!" },
        { "fuelReady", "Your fuel is refilled!" },
        { "purchase_failed", "The purchase failed." },
    };

    public static string s(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
