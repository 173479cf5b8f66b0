// Stand-in for Microsoft.AppCenter.Analytics: the analytics service cannot be had here, so each
// event is written to the device log (standard error) instead of being sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? "" : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            Console.Error.WriteLine($"analytics: {name} {details}");
        }
    }
}
