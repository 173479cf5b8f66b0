/*
 * Callback contract for a Google sign-in flow reporting success with a token, failure, or
 * cancellation.
 */
using System;
namespace VTP.Droid.Models
{
    public interface IGoogleAuthenticationDelegate
    {
        void OnAuthenticationCompleted (GoogleOAuthToken token);
        void OnAuthenticationFailed (string message, Exception exception);
        void OnAuthenticationCanceled ();
    }
}
