/*
 * Declares a callback type that takes a native-sized integer and an int flag.
 */
using System;

namespace SyroNor.Utility
{
    internal delegate void WaitOrTimerCallback(nint lpParameter, int TimerOrWaitFired);
}
