namespace syberia.Helpers
{
    /// <summary>
    /// How the current customer signed in.
    /// </summary>
    public enum SignInType
    {
        Google,
        Social,
        PreAppRegistered,
        Pincode
    }
}
