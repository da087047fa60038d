// The start: plays the engine's part. It makes the scene, starts it, and turns each typed command into
// the tap the game's UI would make, printing the main window's texts, the popup and the shop's tab after it.
using System;
using Dordevel;
using Dordevel.Purchasing;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed by Run's default case: for an empty line, an unknown command, press with neither 1
    /// nor 2, or close when the popup has no close button.
    /// </summary>
    const string Commands = @"Commands:
  prefs PARAM      buy one level of a hangar upgrade (Engine, Armor)
  weapon N         buy the ammo of weapon menu item N
  money N          buy the shop's pack N
  buy PRODUCT_ID   buy a product of the store by its id
  restore          restore purchases
  press 1|press 2  press the popup's first or second button
  close            press the popup's close button
  notify SECONDS   schedule the notifications
  cancel           cancel the notifications";

    // The scene as the inspector wires it, started as the engine starts it before the first frame.
    public static BuyerManager MakeScene()
    {
        // AddComponent already runs Awake, so WindowMainController.instance and
        // ShopWindow.instance are set as each component is made.
        WindowMainController main = new GameObject().AddComponent<WindowMainController>();
        // PrintScreen reads these three texts after every command, so they must exist from the
        // start.
        main.AllMoney = new Text();
        main.PremiumMoney = new Text();
        main.Fuel = new Text();
        ShopWindow shop = new GameObject().AddComponent<ShopWindow>();
        shop.purchaser = new GameObject().AddComponent<Purchaser>();
        shop.buyerManager = new GameObject().AddComponent<BuyerManager>();
        // Start is sent only once every field is wired, since WindowMainController.Start reaches
        // ShopWindow.instance.buyerManager; the array fixes the order: main, shop, purchaser,
        // buyer manager.
        foreach (MonoBehaviour component in new MonoBehaviour[] { main, shop, shop.purchaser, shop.buyerManager })
        {
            component.SendMessage("Start");
        }
        return shop.buyerManager;
    }

    public static void Main()
    {
        BuyerManager buyer = MakeScene();
        string line;
        // ReadLine gives null at the end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(buyer, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A missing word, a bad number or enum name, or a press with no popup shown
                // throws; the error is printed here and the loop goes on.
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            // The screen is printed after every line, failed or not.
            PrintScreen();
        }
    }

    static void Run(BuyerManager buyer, string[] words)
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            // Enum.Parse is case-sensitive here: "engine" throws ArgumentException.
            case "prefs": Console.WriteLine(buyer.BuyPrefs(Enum.Parse<PlayerInfo.Param>(words[1]))); break;
            case "weapon": Console.WriteLine(buyer.BuyWeapon(int.Parse(words[1]))); break;
            case "money": buyer.BuyMoney(int.Parse(words[1])); break;
            case "buy": ShopWindow.instance.purchaser.BuyProductID(words[1]); break;
            case "restore": ShopWindow.instance.purchaser.RestorePurchases(); break;
            case "press" when words[1] == "1": Popup.Press(Popup.shown.firstAction); break;
            case "press" when words[1] == "2": Popup.Press(Popup.shown.secondAction); break;
            // With no popup shown, the when clause itself throws NullReferenceException;
            // Press(null) only closes the popup.
            case "close" when Popup.shown.closeButton: Popup.Press(null); break;
            case "notify": NotificationsMethod.SendNotificationManikinReady(int.Parse(words[1])); break;
            case "cancel": NotificationsMethod.CancelNotifications(); break;
            default: Console.WriteLine(Commands); break;
        }
    }

    static void PrintScreen()
    {
        WindowMainController main = WindowMainController.instance;
        Console.WriteLine("money: " + main.AllMoney.text + " | premium: " + main.PremiumMoney.text + " | fuel: " + main.Fuel.text);
        PopupBuilder popup = Popup.shown;
        if (popup != null)
        {
            Console.WriteLine("popup: " + popup.title + " | " + popup.text
                + (popup.firstText == null ? "" : " | [1] " + popup.firstText)
                + (popup.secondText == null ? "" : " | [2] " + popup.secondText)
                + (popup.closeButton ? " | [close]" : ""));
        }
        // Skipped while the shop is closed, when tab is null.
        if (ShopWindow.instance.tab != null) Console.WriteLine("shop: " + ShopWindow.instance.tab + " tab");
    }
}
