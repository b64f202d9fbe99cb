using UnityEngine;
using System;
using System.Collections;

public static class Actions
{
    public static IEnumerator DelayCall(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    public static IEnumerator SetBool(Animator anim, int id, bool value, float delay)
    {
        return DelayCall(() => anim.SetBool(id, value), delay);
    }
}
