/*
 * Keeps the main window's texts and its single instance. Start calls ShopWindow.InvalidateViews,
 * so ShopWindow.instance and its buyerManager must be set before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowMainController : MonoBehaviour
{
    public static WindowMainController instance;

    public Text AllMoney;
    public Text PremiumMoney;
    public Text Fuel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShopWindow.InvalidateViews();
    }

    public void RefreshFuelText()
    {
        // The cast drops the fraction: 150.9 fuel shows as 150.
        Fuel.text = ((int)PlayerInfo.Get(PlayerInfo.Param.CurrentFuel)).ToString();
    }
}
