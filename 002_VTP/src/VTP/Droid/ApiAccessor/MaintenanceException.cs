using System;

namespace VTP.Droid.ApiAccessor.Exceptions
{
    /// <summary>
    /// The back end is down for maintenance (it answered HTTP 503).
    /// </summary>
    public class MaintenanceException : Exception
    {
        public MaintenanceException() : base("The service is down for maintenance.")
        {
        }
    }
}
