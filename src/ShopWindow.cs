/*
 * Keeps the shop's single instance, which Awake sets and every static method here goes through, so
 * none of them works before Awake. It records the open tab, credits a bought pack and shows a
 * failed purchase.
 */
using Dordevel;
using Dordevel.Purchasing;
using UnityEngine;

public class ShopWindow : MonoBehaviour
{
    public static ShopWindow instance;

    public Purchaser purchaser;
    public BuyerManager buyerManager;

    // The open tab, "money" or "premium"; null while the shop is closed.
    public string tab;

    void Awake()
    {
        instance = this;
    }

    public static void ShowMoney()
    {
        instance.tab = "money";
    }

    public static void ShowPremium()
    {
        instance.tab = "premium";
    }

    // Credits the pack that BuyerManager.BuyMoney bought.
    public static void PackBuyed(PlayerInfo.Param param)
    {
        // Adds the amount of pack number BuyerManager.buyId to param: a pack titled
        // money_pack_5000k adds 5000 × 1000 = 5 000 000.
        PlayerInfo.Add(param, MoneyList.GetAmount(BuyerManager.buyId));
    }

    public static void PackFail()
    {
        Popup.Show(PopupBuilder.Create().SetText(Localizator.s("purchase_failed")).SetCloseButton(true, null));
    }

    public static void InvalidateViews()
    {
        instance.buyerManager.SetValues();
        instance.buyerManager.SetValues(true);
    }
}
