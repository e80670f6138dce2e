/*
 * A place holds whatever is parked on it as child transforms, so it is empty only with no
 * children. GetPlane and GetBox return the first child carrying that component. GetPlaceIndex
 * gives the place's index in ParkingManager's list, or -1 if it is not there.
 */
using UnityEngine;

public class ParkingPlace : MonoBehaviour
{
    public bool IsEmpty()
    {
        return transform.childCount == 0;
    }

    public Plane GetPlane()
    {
        return GetParked<Plane>();
    }

    public GiftBox GetBox()
    {
        return GetParked<GiftBox>();
    }

    public int GetPlaceIndex()
    {
        return HomeController.instance.parkingManager.places.IndexOf(this);
    }

    T GetParked<T>() where T : Component
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            T parked = transform.GetChild(i).GetComponent<T>();
            if (parked != null)
            {
                return parked;
            }
        }
        return null;
    }
}
