/*
 * Updates one shop row for the plane matching the row's sibling index. The first eight rows are
 * priced in coins through Utils.GetPrice and the rest in rubies through Utils.GetPriceRuby.
 */
using Bravivio;
using UnityEngine;
using UnityEngine.UI;

public class PlaneItem : MonoBehaviour
{
    public Image currency;
    public Image plane;
    public Text price;
    public Sprite activePlane;
    public Sprite inactivePlane;
    public Sprite greenBtn;
    public Sprite lockBtn;
    public Sprite coinSprite;
    public Sprite rubySprite;
    public Button buyBtn;

    public void UpdatePlaneItem(bool visible)
    {
        plane.sprite = visible ? activePlane : inactivePlane;
        int itemIndex = transform.GetSiblingIndex();
        // Coin prices are truncated to int. For example, a row at index 8 reads its ruby price,
        // with a fallback of 2^(8 - 6) = 4.
        int priceValue = (itemIndex < 8) ? (int)Utils.GetPrice(itemIndex) : Utils.GetPriceRuby(itemIndex);
        float balance = (itemIndex < 8) ? CurrencyController.GetBalance(CurrencyController.CurrencyType.Coin) : CurrencyController.GetBalance(CurrencyController.CurrencyType.Ruby);
        currency.gameObject.SetActive(visible);
        currency.sprite = (itemIndex < 8) ? coinSprite : rubySprite;
        price.text = visible ? priceValue.ToString() : string.Empty;
        // Buying needs the row to be visible and the matching balance to be at least the price.
        // Locked rows also hide the currency icon and the price text.
        buyBtn.interactable = visible && balance >= priceValue;
        buyBtn.GetComponent<Image>().sprite = visible ? greenBtn : lockBtn;
    }
}
