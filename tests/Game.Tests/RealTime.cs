using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>Engine frames paced to real time, as the player runs them (LiteNetLib runs on real time).</summary>
static class RealTime
{
    public static bool Run(Func<bool> done, double seconds, Action eachFrame = null)
    {
        var clock = Stopwatch.StartNew();
        double next = 0;
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            EngineHost.Step();
            eachFrame?.Invoke();
            next += EngineHost.FrameStep;
            double ahead = next - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        return done();
    }
}
