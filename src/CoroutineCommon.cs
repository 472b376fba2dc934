/*
 * Runs an action after one frame or a delay by starting a coroutine on the SystemManager instance,
 * which must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JALRERA.Manager;

public static class CoroutineCommon
{
    public static void CallWaitForOneFrame(Action act)
    {
        SystemManager.Instance.StartCoroutine(DoCallWaitForOneFrame(act));
    }
    public static void CallWaitForSeconds(float time, Action onComplete)
    {
        SystemManager.Instance.StartCoroutine(DoCallWaitForSeconds(time, onComplete));
    }
    static IEnumerator DoCallWaitForOneFrame(Action act)
    {
        // Yielding 0 resumes on the next frame.
        yield return 0;
        act();
    }
    static IEnumerator DoCallWaitForSeconds(float seconds, Action act)
    {
        // WaitForSeconds counts scaled time.
        yield return new WaitForSeconds(seconds);
        act();
    }
}
