/*
 * Runs an action once after a delay, as a coroutine started on the given behaviour, so it runs
 * only while that behaviour's coroutines do.
 */
using System;
using System.Collections;
using UnityEngine;

public class Timer
{
    public static void Schedule(MonoBehaviour behaviour, float delay, Action action)
    {
        behaviour.StartCoroutine(Run(delay, action));
    }

    static IEnumerator Run(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
