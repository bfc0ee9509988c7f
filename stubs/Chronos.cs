// Stand-in for the Chronos time-control asset: the real GlobalClock slows, stops and rewinds its timelines by localTimeScale; nothing here reads it.
using UnityEngine;

namespace Chronos
{
    public class GlobalClock : MonoBehaviour
    {
        public float localTimeScale = 1;
    }
}
