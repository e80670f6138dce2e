/*
 * Shows and credits the coins earned while away: seconds times the runway's current earning per
 * second. For example, 600 s at 42 per second gives 25200 coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineEarning : MonoBehaviour
{
    public Text earningText;

    public void ShowEarning(int seconds)
    {
        int coins = seconds * HomeController.instance.slotManager.EarningPerSec;
        earningText.text = "While you were away: +" + coins + " coins";
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, coins);
    }
}
