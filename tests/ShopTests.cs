/*
 * Runs each shop scenario on a fresh game: the constructor, which xUnit runs before every test,
 * wipes PlayerPrefs, the popup and the store's paying flag and receipts, then builds the scene.
 * The store declines every purchase unless a test sets UnityPurchasing.paying.
 */
using System;
using System.Reflection;
using Dordevel;
using Dordevel.Purchasing;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    BuyerManager buyer;

    public ShopTests()
    {
        PlayerPrefs.DeleteAll();
        Popup.shown = null;
        UnityPurchasing.paying = false;
        UnityPurchasing.receipts.Clear();
        Launch();
    }

    // A new run of the game: the store is initialized again.
    void Launch()
    {
        // Purchaser's private static field outlives the previous scene, so it is cleared before
        // the scene is built again.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        buyer = Program.MakeScene();
    }

    [Fact]
    public void BuyPrefsWithEnoughMoneyRaisesTheLevelForItsPrice()
    {
        PlayerInfo.Add(PlayerInfo.Param.Money, 5000);
        Assert.True(buyer.BuyPrefs(PlayerInfo.Param.Engine));
        Assert.Equal(1, PlayerInfo.Get(PlayerInfo.Param.Engine));
        // Engine is not premium and costs 1500: 5000 − 1500 = 3500.
        Assert.Equal("$ 3 500", WindowMainController.instance.AllMoney.text);
        Assert.Null(Popup.shown);
    }

    [Fact]
    public void BuyPrefsWithTooLittleMoneyTakesNothingAndOffersTheMoneyTab()
    {
        PlayerInfo.Add(PlayerInfo.Param.Money, 1000);
        // 1000 is below Engine's 1500, so nothing is taken; the popup's first button then closes
        // it and opens the money tab.
        Assert.False(buyer.BuyPrefs(PlayerInfo.Param.Engine));
        Assert.Equal(1000, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.Equal(0, PlayerInfo.Get(PlayerInfo.Param.Engine));
        Popup.Press(Popup.shown.firstAction);
        Assert.Null(Popup.shown);
        Assert.Equal("money", ShopWindow.instance.tab);
    }

    [Fact]
    public void BuyPrefsAtTheTopLevelTakesNothing()
    {
        PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, 1000);
        // Armor's top level is 3, so the level starts at the top.
        PlayerInfo.Add(PlayerInfo.Param.Armor, HangarPrefs.GetMaxProgress(PlayerInfo.Param.Armor));
        Assert.False(buyer.BuyPrefs(PlayerInfo.Param.Armor));
        Assert.Equal(1000, PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        Assert.Equal(HangarPrefs.GetMaxProgress(PlayerInfo.Param.Armor), PlayerInfo.Get(PlayerInfo.Param.Armor));
    }

    [Fact]
    public void BuyWeaponWithPremiumMoneySetsTheAmmo()
    {
        PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, 1000);
        // Menu item 2 costs 30 premium money and sets weapon 1's ammo to 10: 1000 − 30 = 970.
        Assert.True(buyer.BuyWeapon(2));
        Assert.Equal(10, PlayerPrefs.GetInt("WeaponAmmo1"));
        Assert.Equal("970", WindowMainController.instance.PremiumMoney.text);
    }

    [Fact]
    public void UnpaidStoreCreditsNothingAndShowsTheFailure()
    {
        // paying is false, so the store declines the purchase.
        buyer.BuyMoney(0);
        Assert.Equal(0, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.Equal(Localizator.s("purchase_failed"), Popup.shown.text);
    }

    [Fact]
    public void PaidPackCreditsItsAmount()
    {
        UnityPurchasing.paying = true;
        buyer.BuyMoney(1);
        Assert.Equal("$ 1 000 000", WindowMainController.instance.AllMoney.text);
        buyer.BuyMoney(11);
        Assert.Equal("150", WindowMainController.instance.Fuel.text);
        Assert.Null(Popup.shown);
    }

    [Fact]
    public void NoAdsTurnsAdsOffUntilAStoreStartWithoutItsReceipt()
    {
        Assert.Equal(1, PlayerPrefs.GetInt(Purchaser.AD_PREFS_KEY));
        UnityPurchasing.paying = true;
        // The first non-consumable in Purchases.list, bought with its title as the product id.
        ShopWindow.instance.purchaser.BuyProductID(Array.Find(Purchases.list, purchase => !purchase.consumable).title);
        Assert.Equal(0, PlayerPrefs.GetInt(Purchaser.AD_PREFS_KEY));
        // Its receipt stays in UnityPurchasing.receipts, so after the relaunch the product still
        // has it and ads stay off.
        Launch();
        Assert.Equal(0, PlayerPrefs.GetInt(Purchaser.AD_PREFS_KEY));
        UnityPurchasing.receipts.Clear();
        // Without the receipt, the relaunch turns ads back on.
        Launch();
        Assert.Equal(1, PlayerPrefs.GetInt(Purchaser.AD_PREFS_KEY));
    }
}
