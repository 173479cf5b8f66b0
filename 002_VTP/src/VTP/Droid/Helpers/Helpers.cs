using syberia.Model;

namespace VTP.Droid.Helpers
{
    /// <summary>
    /// Inside VTP.Droid, "Helpers.Helpers" names this class; it hands over to syberia's.
    /// </summary>
    public static class Helpers
    {
        public static void TrackEvent(string eventName, string message, AnalyticType type = AnalyticType.Event)
        {
            global::syberia.Helpers.Helpers.TrackEvent(eventName, message, type);
        }
    }
}
