namespace syberia.Model
{
    /// <summary>
    /// The session of the running app: the back-end session Guid sent with every request, the
    /// signed-in user named in analytics, and a one-shot message for the next screen.
    /// </summary>
    public static class AppSession
    {
        public static string SessionGuid { get; set; }
        public static string CurrentUser { get; set; }
        public static string SessionMessage { get; set; }
    }

    public enum CurrentUserType
    {
        Default,
        NewUser,
        Customer
    }

    public enum SignUpType
    {
        Manual,
        Social
    }
}
