// Stand-in for the anti-cheat plug-in's online time: this machine's clock in milliseconds since
// 1970 (UTC). While the host says the device is offline it answers -1, as the real one does when no
// server answers. Safe to call from worker threads.
using System;
using StandIn;

namespace CodeStage.AntiCheat.Detectors
{
    public class TimeCheatingDetector
    {
        public static double GetOnlineTime(string server)
        {
            if (Host.Offline)
            {
                return -1;
            }
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
