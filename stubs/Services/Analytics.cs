// Stand-in for App Center Analytics (Microsoft.AppCenter.Analytics), an outside service that can't be had here:
// each event's name goes to the console instead of to App Center.
using System;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.WriteLine("Analytics: " + name);
        }
    }
}
