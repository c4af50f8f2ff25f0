/*
 * Touch phases in the order Moved, Ended, Began, numbered 0 to 2.
 */
using UnityEngine;
public enum iPhoneTouchPhase
{
    Moved,
    Ended,
    Began
}
