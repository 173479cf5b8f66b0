/*
 * Builds the prompt, tied to an activity and a ZenderoBiometricAuthenticationCallBack, and the
 * settings that go with it when it is shown.
 */
using AndroidX.AppCompat.App;
using AndroidX.Biometric;
using AndroidX.Core.Content;

namespace syberia.Droid.Model;

public static class ZenderoBiometricHelper
{
    public static BiometricPrompt CreateBiometricPrompt(AppCompatActivity activity, ZenderoBiometricAuthenticationCallBack callBack)
    {
        // The main executor makes the callback's events run on the UI thread.
        var mainExecutor = ContextCompat.GetMainExecutor(activity);
        return new BiometricPrompt(activity, mainExecutor, callBack);
    }

    public static BiometricPrompt.PromptInfo CreatePromptInfo(string title, string subTitle, string negativeButtonText)
    {
        // Only strong biometrics are allowed and no extra confirm tap is asked for, so the
        // negative button text must be set or Build fails.
        return new BiometricPrompt.PromptInfo.Builder()
         .SetTitle(title)
         .SetSubtitle(subTitle)
         .SetAllowedAuthenticators(BiometricManager.Authenticators.BiometricStrong)
         .SetConfirmationRequired(false)
         .SetNegativeButtonText(negativeButtonText)
         .Build();
    }
}
