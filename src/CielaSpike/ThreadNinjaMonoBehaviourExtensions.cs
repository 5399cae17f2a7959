/*
 * Wraps a routine in a Task and starts that Task as an ordinary Unity coroutine on the given
 * behaviour.
 */
using UnityEngine;
using System.Collections;

namespace CielaSpike
{
    static public class ThreadNinjaMonoBehaviourExtensions
    {
        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine, out Task task)
        {
            task = new Task(routine);

            return behaviour.StartCoroutine(task);
        }

        public static Coroutine StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
        {
            // This overload is for callers that need no handle: the Task is still created but
            // never returned.
            Task task;
            return behaviour.StartCoroutineAsync(routine, out task);
        }
    }
}
