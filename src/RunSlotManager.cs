/*
 * Counts the planes on the runway against the slot count from Utils and sums their earnings per
 * second; InitSlots resets both.
 */
using Bravivio;
using UnityEngine;

public class RunSlotManager : MonoBehaviour
{
    [HideInInspector]
    public int numOfSlots;
    [HideInInspector]
    public int runningPlanes;
    [HideInInspector]
    public int EarningPerSec;

    public void InitSlots()
    {
        numOfSlots = Utils.GetNumOfSlot();
        runningPlanes = 0;
        EarningPerSec = 0;
    }

    public bool IsFull()
    {
        return runningPlanes >= numOfSlots;
    }

    public void RunAPlane(int earningPerSecond)
    {
        runningPlanes++;
        EarningPerSec += earningPerSecond;
    }

    /// <summary>
    /// Must receive the same earning that RunAPlane received, or the total drifts. Running 14 and
    /// 42 gives 56; stopping the 42 leaves 14.
    /// </summary>
    public void StopAPlane(int earningPerSecond)
    {
        runningPlanes--;
        EarningPerSec -= earningPerSecond;
    }

    public void ShowGoalAnimation()
    {
        GetComponent<Animator>().Play("Goal");
    }
}
