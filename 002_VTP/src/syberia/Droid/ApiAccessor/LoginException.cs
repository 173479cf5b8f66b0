using System;

namespace syberia.Droid.ApiAccessor.Exceptions
{
    /// <summary>
    /// The back end refused the session Guid (a reply message with "M004"): sign in again.
    /// </summary>
    public class LoginException : Exception
    {
        public LoginException() : base("The session has expired, please sign in again.")
        {
        }
    }
}
