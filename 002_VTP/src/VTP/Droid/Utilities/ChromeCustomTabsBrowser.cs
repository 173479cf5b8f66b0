/*
 * Implements OidcClient's browser step by opening the start URL through an ACTION_VIEW intent. It
 * returns a task that completes when OidcCallbackActivity raises its static Callbacks event with
 * the redirect URL, or is cancelled through the token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using IdentityModel.OidcClient.Browser;
using VTP.Droid.Activities;

namespace VTP.Droid.Utilities
{
    /// <summary>
    /// Opens the sign-in page in the browser; the login completes when the provider's redirect comes
    /// back through OidcCallbackActivity.
    /// </summary>
    public class ChromeCustomTabsBrowser : IBrowser
    {
        private readonly Activity _activity;

        public ChromeCustomTabsBrowser(Activity activity)
        {
            _activity = activity;
        }

        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            // RunContinuationsAsynchronously keeps the awaiting sign-in code from running inline
            // inside the Callbacks event raise.
            var result = new TaskCompletionSource<BrowserResult>(TaskCreationOptions.RunContinuationsAsynchronously);

            void OnCallback(string url)
            {
                // Unsubscribing first stops a later redirect from reaching this finished request.
                // TrySetResult simply returns false if cancellation already completed the task.
                OidcCallbackActivity.Callbacks -= OnCallback;
                result.TrySetResult(new BrowserResult { ResultType = BrowserResultType.Success, Response = url });
            }

            OidcCallbackActivity.Callbacks += OnCallback;
            // Cancelling unsubscribes as well, so an abandoned sign-in leaves no handler on the
            // static event.
            cancellationToken.Register(() =>
            {
                OidcCallbackActivity.Callbacks -= OnCallback;
                result.TrySetCanceled();
            });

            _activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(options.StartUrl)));
            return result.Task;
        }
    }
}
