/*
 * After a delay, shows the single guide for the player's current tutorial step, or none once the
 * guide is done.
 */
using Bravivio;
using UnityEngine;

public class GuideManager : MonoBehaviour
{
    // One guide a step, in order: buy, merge, run, return.
    public GameObject[] guides;

    public void HideGuides()
    {
        foreach (GameObject guide in guides)
        {
            guide.SetActive(false);
        }
    }

    public void UpdateAfter(float delay)
    {
        Timer.Schedule(this, delay, ShowGuide);
    }

    void ShowGuide()
    {
        HideGuides();
        if (Utils.IsGuideDone())
        {
            return;
        }
        // Fewer than two planes bought gives step 0. Two bought but none merged gives 1, merged
        // but none run gives 2, and otherwise 3.
        int step = Utils.GetBuyedPlane() < 2 ? 0 : !Utils.GetMergedPlane() ? 1 : !Utils.GetRunnedPlane() ? 2 : 3;
        guides[step].SetActive(true);
    }
}
