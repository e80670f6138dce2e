using Bravivio;

public class ShopDialog : Dialog
{
    public override void ShowDialog()
    {
        UpdateItems();
    }

    // An item's buy button passes its plane index. The bought plane comes in a gift box, which
    // CloseShop opens.
    public void BuyPlane(int index)
    {
        HomeController.instance.CheckAndSpawnNewPlane(index, true);
        UpdateItems();
    }

    void UpdateItems()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<PlaneItem>().UpdatePlaneItem(i < Utils.GetUnlockedPlaneLevel());
        }
    }
}
