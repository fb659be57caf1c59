/*
 * Task helpers built on a coroutine that waits a given number of seconds with WaitForSeconds.
 * WithDelay runs that wait after t finishes, and the generic form then yields t's own Result, only
 * later.
 */
using UnityEngine;
using Solleren.IteratorTasks;
using System.Collections;
using System.Collections.Generic;

namespace FennoRo.Infrastructure
{
    public static class TaskHelper
    {
        static IEnumerator Wait(float wait)
        {
            yield return new WaitForSeconds(wait);
        }

        public static Task CreateWaitTask(float second)
        {
            return new Task(Wait(second));
        }

        public static Task WithDelay(this Task t, float second)
        {
            return t.ContinueWithTask(() => CreateWaitTask(second));
        }

        public static Task<T> WithDelay<T>(this Task<T> t, float second)
        {
            return t.ContinueWithTask(() => CreateWaitTask(second).Select(() => t.Result));
        }
    }
}
