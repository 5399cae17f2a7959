/*
 * Two distinct sentinel objects, created once when the type loads; only their reference identity
 * distinguishes them.
 */
using UnityEngine;

namespace CielaSpike
{
    public static class Ninja
    {
        public static readonly object JumpToUnity;
        public static readonly object JumpBack;

        static Ninja()
        {
            JumpToUnity = new object();
            JumpBack = new object();
        }
    }
}
