namespace VTP.Droid.FingerPrintAuth
{
    /// <summary>
    /// The fingerprint dialog of a TActivity screen.
    /// </summary>
    public class FingerprintManagerApiDialogFragment<TActivity> : AndroidX.Fragment.App.DialogFragment
    {
    }
}
