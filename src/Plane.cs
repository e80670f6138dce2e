/*
 * Handles a parked plane sprite that the player drags between parking places, merges with an
 * identical plane, sends flying from the launch slot, or sells at the delete bin. OnMouseDrag
 * makes the sprite follow the pointer, and OnMouseUp decides what the drop means from the nearest
 * place and the distances to the slot and the bin. Flying spawns a separate FlyPlane that points
 * back to this plane, while the parked copy stays half-transparent with `flying` set until
 * OnCompleteReturn. The same per-second earning value is passed to the slot manager when the plane
 * starts and when it is called back, so the two calls stay balanced.
 */
using System.Collections;
using Bravivio;
using UnityEngine;

public class Plane : MonoBehaviour
{
    public int level;
    public int earnings;
    public float speed;

    [HideInInspector]
    public bool flying;

    [HideInInspector]
    public ParkingPlace parkingPlace;

    public FlyPlane flyPlanePrefab;
    /// <summary>
    /// Set only by StartFly; the flying branch of OnMouseUp relies on it.
    /// </summary>
    FlyPlane flyPlane;

    void OnMouseDrag()
    {
        if (HomeController.instance.IsDialogShowed())
            return;
        if (!flying)
        {
            // A z of 10 places the world point 10 units in front of the camera. The sorting order
            // of 10 draws the dragged plane above the others until OnMouseUp resets it to 2.
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
            transform.position = worldPosition;
            GetComponent<SpriteRenderer>().sortingOrder = 10;
        }
    }

    void OnMouseUp()
    {
        if (HomeController.instance.IsDialogShowed())
            return;
        if (!flying)
        {
            // Only a place other than the current one counts as a target; dropping back on its own
            // place falls through to the slot, bin or snap-back checks.
            var nearPlace = HomeController.instance.parkingManager.GetNearestPlace(transform.position);
            if (nearPlace != null
                && nearPlace != parkingPlace)
            {
                if (!nearPlace.IsEmpty())
                {
                    var anotherPlane = nearPlace.GetPlane();
                    if (anotherPlane != null
                        && !anotherPlane.flying)
                    {
                        transform.position = nearPlace.transform.position;
                        // A merge needs equal levels and a level below the prefab count.
                        // Otherwise, two planes that differ or are at the top level swap places.
                        if (level == anotherPlane.level
                                && level < HomeController.instance.planePrefabs.Length) //Merge
                        {
                            if (!Utils.IsGuideDone())
                            {
                                Utils.SetMergedPlane();
                                HomeController.instance.guideManager.HideGuides();
                                HomeController.instance.guideManager.UpdateAfter(1f);
                            }
                            // The other plane is destroyed at once, and this one hides its sprite
                            // during the animation. After 0.5 s, the merged plane is spawned at
                            // the target place and this object is destroyed.
                            GetComponent<Animator>().Play("Merge");
                            GetComponent<SpriteRenderer>().enabled = false;
                            Destroy(anotherPlane.gameObject);
                            Timer.Schedule(this, 0.5f, delegate ()
                            {
                                HomeController.instance.SpawnAPlane(level, nearPlace, true);
                                Destroy(this.gameObject);
                            });

                            int maxLevel = Utils.GetUnlockedPlaneLevel();
                            // Reaching a level beyond the highest unlocked one raises the unlock
                            // and shows the new-plane dialog instead of playing the merge sound.
                            if (level + 1 > maxLevel) //Unlock new plane
                            {
                                Utils.SetUnlockedPlaneLevel(level + 1);
                                HomeController.instance.ShowMergeNewPlane(level - 1);
                            }
                            else
                            {
                                Sound.instance.Play(Sound.Others.Merge);
                            }

                            // The progress added is 1.5^level, truncated. For example, level 2
                            // gives 2.25, which becomes 2, and level 4 gives about 5.06, which
                            // becomes 5.
                            HomeController.instance.playerLevel.UpdateProgress((int)Mathf.Pow(1.5f, level));
                        }
                        else
                        {
                            // This plane already stands on nearPlace, so only the other plane
                            // animates, to the place this one left.
                            var oldPlace = parkingPlace;
                            parkingPlace = nearPlace;
                            transform.SetParent(nearPlace.transform);
                            anotherPlane.MoveToPlace(oldPlace);
                        }
                    }
                    else
                    {
                        // The target holds a flying plane (or none), so the dragged plane snaps
                        // back to its own place.
                        transform.position = parkingPlace.transform.position;
                        Sound.instance.Play(Sound.Others.Unswap);
                    }
                }
                else // Move to Empty place
                {
                    transform.position = nearPlace.transform.position;
                    parkingPlace = nearPlace;
                    transform.SetParent(nearPlace.transform);
                }
            }
            else if (!HomeController.instance.slotManager.IsFull()
                && Vector3.Distance(transform.position, HomeController.instance.slotManager.transform.position) < .5f)
            {
                StartFly();
                Sound.instance.Play(Sound.Others.Start);
            }
            else if (Vector3.Distance(transform.position, HomeController.instance.deleteBin.transform.position) < .5f)
            {
                DismantlePlane();
            }
            else
            {
                transform.position = parkingPlace.transform.position;
            }
        }
        else
        {
            // Tapping a flying plane calls it back unless it is already returning. StopAPlane
            // receives the same earning value that RunAPlane got in StartFly.
            if (!flyPlane.returning)
            {
                if (!Utils.IsGuideDone())
                {
                    Utils.SetReturnedPlane();
                    HomeController.instance.guideManager.HideGuides();
                    HomeController.instance.guideManager.UpdateAfter(1f);
                }
                flyPlane.Return();
                HomeController.instance.slotManager.StopAPlane(flyPlane.plane.GetEarningPerSecond());
            }
        }
        GetComponent<SpriteRenderer>().sortingOrder = 2;
    }

    void DismantlePlane()
    {
        Debug.Log("DismantlePlane: " + level + " Price: " + Utils.GetPrice(level - 1));
        Sound.instance.Play(Sound.Others.Goal);
        // Refunds half the current price for this plane's level, read at index level - 1. With the
        // fallback prices, a level 2 plane refunds half of 300, which is 150 coins.
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, Utils.GetPrice(level - 1) * 0.5f);
        HomeController.instance.ShowCoinEffect(HomeController.instance.deleteBin.transform.position);
        Destroy(this.gameObject);
    }

    public int GetEarningPerSecond()
    {
        // Rounds earnings * speed / 28. For example, earnings 100 at speed 2 gives 200 / 28 ≈
        // 7.14, which rounds to 7.
        return Mathf.RoundToInt(earnings * speed / 28f);
    }

    public void OnCompleteReturn()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        flying = false;
    }

    public void StartFly()
    {
        if (!Utils.IsGuideDone())
        {
            Utils.SetRunnedPlane();
            HomeController.instance.guideManager.HideGuides();
            HomeController.instance.guideManager.UpdateAfter(3f);
        }
        // The parked plane stays in its place, drawn half-transparent, while the FlyPlane copy
        // starts circling from the slot position.
        flying = true;
        flyPlane = SpawnAPlane();
        flyPlane.transform.position = HomeController.instance.slotManager.transform.position;
        flyPlane.FlyARound();
        transform.position = parkingPlace.transform.position;
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, .5f);
        HomeController.instance.slotManager.RunAPlane(flyPlane.plane.GetEarningPerSecond());
    }

    public void StartFlyInSecond(float time)
    {
        Timer.Schedule(this, time, delegate() {
            StartFly();
        });
    }

    FlyPlane SpawnAPlane()
    {
        var plane = Instantiate(flyPlanePrefab, Vector3.zero, Quaternion.identity);
        plane.transform.localScale = Vector3.one;
        // This back-reference is what OnMouseUp and StartFly use through flyPlane.plane.
        plane.plane = this;
        return plane;
    }

    public void MoveToPlace(ParkingPlace newPlace)
    {
        parkingPlace = newPlace;
        // The plane is reparented before the tween starts, so the hierarchy already reflects the
        // new place while it moves there at three times its speed.
        transform.SetParent(newPlace.transform);
        Hashtable hash = iTween.Hash(
            "position", newPlace.transform.position,
            "speed", speed * 3f,
            "easetype", iTween.EaseType.linear);
        iTween.MoveTo(gameObject, hash);
    }

    public void FinishRound()
    {
        Sound.instance.Play(Sound.Others.Goal);
        // Converts the 1-based unlocked airline level into an index for the multiplier table. The
        // credit is earnings times that entry, truncated; if the entry were 1.5, earnings of 100
        // would credit 150 coins.
        int airlineLevel = Utils.GetUnlockedAirlineLevel() - 1;
        CurrencyController.CreditBalance(CurrencyController.CurrencyType.Coin, (int)(earnings * Const.AIRLINE_INCREASE_PERCENT[airlineLevel]));
        HomeController.instance.slotManager.ShowGoalAnimation();
    }
}
