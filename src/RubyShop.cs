/*
 * Fills the ruby shop labels from the in-app product list and the rewarded-video amount from the
 * config. Purchase buttons pass their index on to HomeController.
 */
using Bravivio;
using UnityEngine;
using UnityEngine.UI;

public class RubyShop : MonoBehaviour
{
    public Text[] priceTexts;
    public Text[] valueTexts;
    public Text rewardValueText;

    void Start()
    {
        var index = 0;
        // Labels are filled in product-list order, so priceTexts needs at least one entry per
        // product, in the same order.
        foreach(var p in UM_InAppPurchaseManager.InAppProducts)
        {
            Debug.Log("Id: " + p.id);
            Debug.Log("IsConsumable: " + p.IsConsumable);
            Debug.Log("Title: " + p.Title);
            Debug.Log("Description: " + p.Description);
            Debug.Log("Price: " + p.LocalizedPrice);
            Debug.Log("IOSId: " + p.IOSId);
            Debug.Log("AndroidId: " + p.AndroidId);
            Debug.Log("WP8Id: " + p.WP8Id);
            priceTexts[index].text = p.LocalizedPrice;
            index++;
        }
        rewardValueText.text = ConfigController.Config.rewardedVideoAmount.ToString();
    }

    public void BuyRuby(int index)
    {
        Debug.Log("BuyRuby: " + index);
        // Forwards the button index unchanged; HomeController.BuyCoinIndex decides what is bought.
        HomeController.instance.BuyCoinIndex(index);
    }
}
