/*
 * Handles in-game purchases of upgrades and weapons paid with soft or premium currency, and starts
 * real-money store purchases. BuyPrefs and BuyWeapon pick the currency and price, then call
 * CheckMoney, which deducts the price only when the balance covers it and refreshes the main
 * window's currency labels through SetValues. When the balance falls short, a popup offers to open
 * the matching shop page. BuyMoney hands off to the shop window's purchaser, and the outcome
 * arrives later through the store callbacks.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class BuyerManager : MonoBehaviour {

    /// <summary>
    /// Shared static field that BuyMoney sets before starting a store purchase, so it still holds
    /// the chosen entry while the asynchronous purchase is running.
    /// </summary>
    public static int buyId = 0;

    public bool BuyPrefs(PlayerInfo.Param param)
    {
        Debug.Log("BuyPref");
        // Buying stops at the level cap. At the cap, false is returned without a popup, so callers
        // cannot tell a capped item from a failed payment.
        if (PlayerInfo.Get(param) < HangarPrefs.GetMaxProgress(param))
        {
            // Premium items are paid in PremiumMoney, all others in Money. The level is raised by
            // one only after CheckMoney has deducted the price.
            if (HangarPrefs.isPremium(param))
            {
                if (CheckMoney(PlayerInfo.Param.PremiumMoney, HangarPrefs.GetPrice(param)))
                {
                    PlayerInfo.Add(param, 1);
                    return true;
                }
                else
                {
                    // The first button opens the premium shop page. The second and close buttons
                    // only dismiss the popup, and BuyPrefs then returns false.
                    Dordevel.Popup.Show(Dordevel.PopupBuilder.Create()
              .SetText(Localizator.s("end_money_text"))
              .SetTitle(Localizator.s("end_money_head"))
              .SetFirstButton(Localizator.s("go_shop"),
              () =>
              {

                  ShopWindow.ShowPremium();
              }, null, null)
              .SetSecondButton(Localizator.s("no"),
              () =>
              {

              }, null, null)

              .SetCloseButton(true, null)
              );


                }
            }
            else
            {
                if (CheckMoney(PlayerInfo.Param.Money, HangarPrefs.GetPrice(param)))
                {
                    PlayerInfo.Add(param, 1);
                    return true;
                }
                else
                {
                    Dordevel.Popup.Show(Dordevel.PopupBuilder.Create()
              .SetText(Localizator.s("end_money_text"))
              .SetTitle(Localizator.s("end_money_head"))
              .SetFirstButton(Localizator.s("go_shop"),
              () =>
              {

                  ShopWindow.ShowMoney();
              }, null, null)
              .SetSecondButton(Localizator.s("no"),
              () =>
              {

              }, null, null)


              .SetCloseButton(true, null)
              );


                }

            }

        }

        return false;
    }


    public bool CheckMoney(PlayerInfo.Param money, int price)
    {
        // The balance may reach exactly zero. With a balance of 100 and a price of 100, the check
        // passes and the balance becomes 0; with a balance of 99, it fails and nothing is
        // deducted.
        if (PlayerInfo.Get(money) - price >= 0)
        {
            PlayerInfo.Ded(money, price);

            // Refreshes the money labels right after the deduction, so the UI matches the new
            // balances.
            SetValues();
            return true;
        }


        return false;
    }

    public bool BuyWeapon(int weapon)
    {
        bool premium = WeaponList.isPremium(weapon);
        int price = WeaponList.GetPrice(weapon);

        if(premium)
        {
            if (CheckMoney(PlayerInfo.Param.PremiumMoney, price))
            {
                    // Sets the ammo of the weapon that GetCurrentWeapon maps this index to, using
                    // the menu count for that weapon.
                    PlayerInfo.SetWeaponAmmo( WeaponList.GetCurrentWeapon(weapon), WeaponList.GetMenuCount(weapon));

                return true;
            }
            else
            {
                Dordevel.Popup.Show(Dordevel.PopupBuilder.Create()
                    .SetText(Localizator.s("end_money_text"))
                    .SetTitle(Localizator.s("end_money_head"))
                    .SetFirstButton(Localizator.s("go_shop"),
                    () =>
                    {

                        ShopWindow.ShowPremium();
                    }, null, null)
                    .SetSecondButton(Localizator.s("no"),
                    () =>
                    {

                    }, null, null)

                    .SetCloseButton(true, null)
                    );

               
            }
        }
        else
        {
            if (CheckMoney(PlayerInfo.Param.Money, price))
            {
                    PlayerInfo.SetWeaponAmmo(WeaponList.GetCurrentWeapon(weapon), WeaponList.GetMenuCount(weapon));

                return true;
            }
            else
            {
                Dordevel.Popup.Show(Dordevel.PopupBuilder.Create()
                    .SetText(Localizator.s("end_money_text"))
                    .SetTitle(Localizator.s("end_money_head"))
                    .SetFirstButton(Localizator.s("go_shop"),
                    () =>
                    {

                        ShopWindow.ShowMoney();
                    }, null, null)
                    .SetSecondButton(Localizator.s("no"),
                    () =>
                    {

                    }, null, null)

                    .SetCloseButton(true, null)
                    );

               
            }
        }

        return false;
    }

    public void BuyMoney(int id)
    {
        buyId = id;
        // MoneyList.GetId turns the shop index into an index in Purchases.list, and that entry's
        // title is the store product id. The result reaches ProcessPurchase or OnPurchaseFailed
        // asynchronously.
        ShopWindow.instance.purchaser.BuyProductID(Dordevel.Purchasing.Purchases.list[MoneyList.GetId(id)].title);
    }

    public void SetValues(bool fuel = false)
    {
        // Exits quietly when no main window instance exists, so purchases still work outside that
        // screen.
        if (WindowMainController.instance == null) return;
        // With fuel set, only the fuel text is refreshed and the money labels are left as they
        // are.
        if (!fuel)
        {
            WindowMainController.instance.AllMoney.text = "$ " + SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.Money));
            WindowMainController.instance.PremiumMoney.text = SFun.SetPrice((int)PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        }
        else
        {
            WindowMainController.instance.RefreshFuelText();
        }
    }
}
