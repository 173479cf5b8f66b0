/*
 * Turns AndroidX biometric prompt results into internal events. A success raises
 * AuthenticationSuccessfull, an error raises AuthenticationError with its code, and a single
 * rejected attempt raises nothing.
 */
using System.Threading.Tasks;
using AndroidX.Biometric;

namespace syberia.Droid.Model;

public class ZenderoBiometricAuthenticationCallBack : BiometricPrompt.AuthenticationCallback
{
    public const int AUTHENTICATIONCANCELLEDERRORCODE = 13;

    internal event AuthenticationSuccessfullHandler AuthenticationSuccessfull;
    internal event AuthenticationErrorHandler AuthenticationError;

    public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
    {
        // The handler's returned Task is not awaited, so the base call runs without waiting for
        // subscribers.
        AuthenticationSuccessfull?.Invoke();
        base.OnAuthenticationSucceeded(result);
    }

    public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
    {
        // Only the numeric code reaches subscribers, while the error text goes just to the base
        // method.
        AuthenticationError?.Invoke(errorCode);
        base.OnAuthenticationError(errorCode, errString);
    }

    public override void OnAuthenticationFailed()
    {
        base.OnAuthenticationFailed();
    }

    internal delegate Task AuthenticationSuccessfullHandler();
    internal delegate Task AuthenticationErrorHandler(int errorCode);
}
