/*
 * A gift box remembers which plane it holds and at which place. When opened, directly or one
 * second after StartAutoOpen, it spawns that plane there through HomeController and destroys
 * itself.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    [HideInInspector]
    public int planeIndex;
    [HideInInspector]
    public ParkingPlace parkPlace;

    public void SetUpBox(int planeIndex, ParkingPlace parkPlace)
    {
        this.planeIndex = planeIndex;
        this.parkPlace = parkPlace;
    }

    public void StartAutoOpen()
    {
        Timer.Schedule(this, 1f, OpenBox);
    }

    public void OpenBox()
    {
        HomeController.instance.SpawnAPlane(planeIndex, parkPlace);
        Destroy(gameObject);
    }
}
