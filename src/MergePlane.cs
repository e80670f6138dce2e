/*
 * Fills the merge dialog with two copies of a plane's sprite plus the next level's sprite and
 * level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class MergePlane : MonoBehaviour
{
    public Image fromPlane1;
    public Image fromPlane2;
    public Image newPlane;
    public Text levelText;

    /// <summary>
    /// fromIndex is a prefab index, and it must be below the last index. For example, 2 shows two
    /// level 3 planes and a new level 4 plane.
    /// </summary>
    public void ShowMergePlane(int fromIndex)
    {
        Plane[] planes = HomeController.instance.planePrefabs;
        fromPlane1.sprite = fromPlane2.sprite = planes[fromIndex].GetComponent<SpriteRenderer>().sprite;
        newPlane.sprite = planes[fromIndex + 1].GetComponent<SpriteRenderer>().sprite;
        levelText.text = "New plane: level " + planes[fromIndex + 1].level;
    }
}
