/*
 * Lays out the parking places in a grid under this object and finds them by index, by nearness to
 * a drop position, or as the first empty one. It can also open every gift box. SpawnPlaces must
 * run first, since every lookup works on the places list it fills.
 */
using System.Collections.Generic;
using Bravivio;
using UnityEngine;

public class ParkingManager : MonoBehaviour
{
    public ParkingPlace placePrefab;
    public int columns = 2;
    public float spacing = 1.5f;

    [HideInInspector]
    public List<ParkingPlace> places = new List<ParkingPlace>();

    public void SpawnPlaces()
    {
        for (int i = 0; i < Utils.GetNumOfPlaces(); i++)
        {
            // The column is i % columns and the row is i / columns, with rows going downward. With
            // 2 columns and 1.5 spacing, place 5 sits at offset (1.5, -3).
            Vector3 offset = new Vector3(i % columns * spacing, -(i / columns) * spacing, 0);
            ParkingPlace place = Instantiate(placePrefab, transform.position + offset, Quaternion.identity);
            place.transform.SetParent(transform);
            // Each call appends to the list without clearing it.
            places.Add(place);
        }
    }

    // A drop counts for a place within half a unit of it, as the slot and the bin do in Plane.
    public ParkingPlace GetNearestPlace(Vector3 position)
    {
        ParkingPlace nearest = null;
        float nearestDistance = .5f;
        foreach (ParkingPlace place in places)
        {
            // The test is strict: a place exactly half a unit away misses, and on a tie the
            // earlier place is kept.
            float distance = Vector3.Distance(position, place.transform.position);
            if (distance < nearestDistance)
            {
                nearest = place;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    public ParkingPlace GetEmptyPlace()
    {
        // Returns the first empty place in index order, or null when every place holds something.
        return places.Find(place => place.IsEmpty());
    }

    public ParkingPlace GetPlace(int index)
    {
        return index >= 0 && index < places.Count ? places[index] : null;
    }

    public void OpenGiftBoxes()
    {
        foreach (ParkingPlace place in places)
        {
            GiftBox box = place.GetBox();
            if (box != null)
            {
                box.OpenBox();
            }
        }
    }
}
