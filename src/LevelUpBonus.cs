/*
 * Fills in the bonus text for a new level and credits the five-ruby bonus every time it is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpBonus : MonoBehaviour
{
    public Text bonusText;

    public void ShowLevelUpBonus(int newLevel)
    {
        bonusText.text = "Level " + newLevel + "! +" + Const.LEVEL_UP_BONUS + " rubies";
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Ruby, Const.LEVEL_UP_BONUS);
    }
}
